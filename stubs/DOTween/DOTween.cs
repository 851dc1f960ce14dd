// Stand-in for DOTween's DOTween class: keeps the tweens that play, advances them once a frame by
// game time (Time.deltaTime) from the player loop, and plays, pauses or restarts them by id or
// target. Also the namespace's small types: TweenCallback, Ease, LoopType.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();
    public enum Ease { Linear, InOutQuad }
    public enum LoopType { Restart, Yoyo }

    public static class DOTween
    {
        static readonly List<Tween> tweens = new List<Tween>();

        static DOTween() { Engine.UpdateHooks += Update; }

        internal static void Add(Tween t) => tweens.Add(t);
        internal static void Remove(Tween t) => tweens.Remove(t);

        public static Sequence Sequence() => new Sequence();

        public static void Play(object targetOrId) => Each(targetOrId, t => t.Play());
        public static void Pause(object targetOrId) => Each(targetOrId, t => t.playing = false);
        public static void Restart(object targetOrId) => Each(targetOrId, t => t.Restart());

        static void Each(object targetOrId, Action<Tween> action)
        {
            foreach (var t in tweens.ToArray())
                if ((t.id != null && t.id.Equals(targetOrId)) || (t.target != null && ReferenceEquals(t.target, targetOrId))) action(t);
        }

        static void Update()
        {
            float dt = Time.deltaTime;
            foreach (var t in tweens.ToArray())
                if (!t.killed) t.Update(dt);
        }
    }
}
