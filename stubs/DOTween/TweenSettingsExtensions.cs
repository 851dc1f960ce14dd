// Stand-in for DOTween's settings extensions: ease, loops, relative, OnComplete and Play, each
// returning the tween for chaining.
using UnityEngine;

namespace DG.Tweening
{
    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; t.easeCurve = null; return t; }
        public static T SetEase<T>(this T t, AnimationCurve curve) where T : Tween { t.easeCurve = curve; return t; }
        /// <summary>The number of times it plays; -1 plays forever.</summary>
        public static T SetLoops<T>(this T t, int loops) where T : Tween { t.loops = loops; return t; }
        /// <summary>The callers set it on sequences, where it changes nothing.</summary>
        public static T SetRelative<T>(this T t, bool isRelative) where T : Tween => t;
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
        public static T Play<T>(this T t) where T : Tween { t.Play(); return t; }
    }
}
