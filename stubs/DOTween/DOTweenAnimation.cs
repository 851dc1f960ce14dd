// Stand-in for DOTween's DOTweenAnimation component: a tween set up in the inspector (here by the
// host's builders) that moves, scales or fades its object from the value it has on Awake to the end
// value, with an id by which DOTween plays, pauses or restarts it, and an onComplete event. The
// tween stays after it ends, so it can be restarted.
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace DG.Tweening
{
    public class DOTweenAnimation : MonoBehaviour
    {
        public enum AnimationType { LocalMove, Scale, Fade }

        public AnimationType animationType;
        public string id = "";
        public float duration = 1f;
        public int loops = 1;
        public LoopType loopType;
        public Vector3 endValueV3;
        public float endValueFloat;
        public bool autoPlay = true;
        public UnityEvent onComplete = new UnityEvent();
        [NonSerialized] Tween tween;

        void Awake()
        {
            Transform t = transform;
            Vector3 from = animationType == AnimationType.Scale ? t.localScale : t.localPosition;
            Graphic graphic = GetComponent<Graphic>();
            float alpha = graphic != null ? graphic.color.a : 1f;
            Action<float> apply;
            if (animationType == AnimationType.LocalMove) apply = p => t.localPosition = Vector3.LerpUnclamped(from, endValueV3, p);
            else if (animationType == AnimationType.Scale) apply = p => t.localScale = Vector3.LerpUnclamped(from, endValueV3, p);
            else apply = p => { if (graphic == null) return; var c = graphic.color; c.a = alpha + (endValueFloat - alpha) * p; graphic.color = c; };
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
