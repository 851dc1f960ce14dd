// Stand-in for MovementEffects' movement over time: applies its progress (0 to 1) to its object each
// frame for its duration, then starts over while Loop is set; it ends with its object.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace MovementEffects
{
    public class MovementOverTime
    {
        public bool Loop;
        readonly UnityEngine.Object target;
        readonly float duration;
        readonly Action<float> apply;

        public MovementOverTime(UnityEngine.Object target, float duration, Action<float> apply)
        {
            this.target = target; this.duration = duration; this.apply = apply;
        }

        internal IEnumerator<float> Play()
        {
            do
            {
                for (float t = 0f; t < duration; t += Time.deltaTime)
                {
                    if (!target) yield break;
                    apply(t / duration);
                    yield return 0f;
                }
                if (!target) yield break;
                apply(1f);
                yield return 0f;
            } while (Loop);
        }
    }
}
