// Stand-in for DOTween's Sequence: tweens appended one after another, played as one tween.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public class Sequence : Tween
    {
        readonly List<KeyValuePair<float, Tween>> items = new List<KeyValuePair<float, Tween>>();

        internal Sequence() : base(null, 0f) { }

        public Sequence Append(Tween t)
        {
            DOTween.Remove(t);
            items.Add(new KeyValuePair<float, Tween>(duration, t));
            // Adds only one loop's length, so a nested tween's loops are dropped; DOTween counts
            // every loop of a nested tween.
            duration += t.duration;
            return this;
        }

        internal override void Apply(float progress)
        {
            float time = progress * duration;
            foreach (var item in items)
            {
                var t = item.Value;
                t.Render(t.duration > 0f ? Mathf.Clamp01((time - item.Key) / t.duration) : time >= item.Key ? 1f : 0f);
            }
        }
    }
}
