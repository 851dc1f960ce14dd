// Stand-in for DOTween's Tween: something that runs over a duration (with loops, an ease and an id),
// renders its eased progress, and calls OnComplete at its end (then is killed unless told to stay).
using UnityEngine;

namespace DG.Tweening
{
    public abstract class Tween
    {
        internal object id, target;
        internal float duration, elapsed;
        internal int loops = 1, completedLoops;
        internal LoopType loopType;
        /// <summary>
        /// Starts as Linear here, while DOTween's default ease for tweens is OutQuad, so a tween
        /// with no SetEase moves at an even rate in this stub.
        /// </summary>
        internal Ease ease;
        internal AnimationCurve easeCurve;
        internal bool playing = true, complete, killed, autoKill = true;
        internal TweenCallback onComplete;

        internal Tween(object target, float duration)
        {
            this.target = target;
            this.duration = duration;
            DOTween.Add(this);
        }

        /// <summary>Shows the tween at an eased progress from 0 (start) to 1 (end).</summary>
        internal abstract void Apply(float progress);

        public void Kill(bool complete = false)
        {
            if (killed) return;
            killed = true;
            DOTween.Remove(this);
            if (complete && !this.complete) Finish();
        }

        internal void Play() { if (!complete) playing = true; }

        internal void Restart()
        {
            if (killed) return;
            elapsed = 0f; completedLoops = 0; complete = false; playing = true;
            Render(0f);
        }

        internal void Update(float dt)
        {
            if (!playing || complete) return;
            if (target is UnityEngine.Object o && !o) { Kill(); return; }
            elapsed += dt;
            if (duration > 0f)
                while (elapsed >= duration && (loops < 0 || completedLoops + 1 < loops)) { elapsed -= duration; completedLoops++; }
            if (duration <= 0f || elapsed >= duration) Finish();
            else Render(elapsed / duration);
        }

        void Finish()
        {
            Render(1f);
            complete = true; playing = false;
            onComplete?.Invoke();
            if (autoKill) Kill();
        }

        internal void Render(float t)
        {
            if (loopType == LoopType.Yoyo && completedLoops % 2 == 1) t = 1f - t;
            Apply(Eased(t));
        }

        float Eased(float t)
        {
            if (easeCurve != null) return easeCurve.Evaluate(t);
            if (ease == Ease.InOutQuad) return t < 0.5f ? 2f * t * t : 1f - (2f - 2f * t) * (2f - 2f * t) / 2f;
            return t;
        }
    }
}
