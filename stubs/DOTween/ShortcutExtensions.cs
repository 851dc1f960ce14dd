// Stand-in for DOTween's Transform shortcuts: punches of the local position or scale, which swing
// about the value they start from and settle back on it at the end.
using UnityEngine;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        public static Tweener DOPunchPosition(this Transform target, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1f)
        {
            Vector3 start = target.localPosition;
            return new Tweener(target, duration, p => target.localPosition = start + punch * Punch(p, vibrato, elasticity));
        }

        public static Tweener DOPunchScale(this Transform target, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1f)
        {
            Vector3 start = target.localScale;
            return new Tweener(target, duration, p => target.localScale = start + punch * Punch(p, vibrato, elasticity));
        }

        /// <summary>vibrato half-swings that fade out; the backward ones are scaled by elasticity.</summary>
        static float Punch(float p, int vibrato, float elasticity)
        {
            float s = Mathf.Sin(p * Mathf.PI * Mathf.Max(1, vibrato));
            return (s < 0f ? s * elasticity : s) * (1f - p);
        }
    }
}
