// Stand-in for DOTween's Tweener: a tween of one value, set through the function it is made with.
using System;

namespace DG.Tweening
{
    public class Tweener : Tween
    {
        readonly Action<float> apply;

        internal Tweener(object target, float duration, Action<float> apply) : base(target, duration) { this.apply = apply; }

        internal override void Apply(float progress) => apply(progress);
    }
}
