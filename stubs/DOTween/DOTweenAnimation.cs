// Stand-in for DOTween's DOTweenAnimation component: a tween set up in the inspector (here by the
// host's builders) that moves or scales its object from the value it has on Awake to the end
// value, with an id by which DOTween plays, pauses or restarts it, and an onComplete event. The
// tween stays after it ends, so it can be restarted.
using System;
using UnityEngine;
using UnityEngine.Events;

namespace DG.Tweening
{
    public class DOTweenAnimation : MonoBehaviour
    {
        public enum AnimationType { LocalMove, Scale }

        public AnimationType animationType;
        public string id = "";
        public float duration = 1f;
        public int loops = 1;
        public LoopType loopType;
        public Vector3 endValueV3;
        public bool autoPlay = true;
        public UnityEvent onComplete = new UnityEvent();
        [NonSerialized] Tween tween;

        void Awake()
        {
            Transform t = transform;
            Vector3 from = animationType == AnimationType.Scale ? t.localScale : t.localPosition;
            Action<float> apply;
            if (animationType == AnimationType.LocalMove) apply = p => t.localPosition = Vector3.LerpUnclamped(from, endValueV3, p);
            else apply = p => t.localScale = Vector3.LerpUnclamped(from, endValueV3, p);
            tween = new Tweener(t, duration, apply)
            {
                id = string.IsNullOrEmpty(id) ? null : id, loops = loops, loopType = loopType,
                autoKill = false, playing = autoPlay, onComplete = onComplete.Invoke
            };
        }

        void OnDestroy() => tween?.Kill();

        public void DOPlay() => tween?.Play();
        public void DOPause() { if (tween != null) tween.playing = false; }
        public void DORestart() => tween?.Restart();
    }
}
