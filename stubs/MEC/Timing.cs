// Stand-in for MEC (More Effective Coroutines)' Timing: a scheduler of IEnumerator<float>
// coroutines that the player loop advances once a frame, in game time (Time.deltaTime). A coroutine
// runs its first step at once; a yielded float is the seconds to wait (0: the next frame; no two
// steps fall in one frame), and WaitUntilDone waits for another coroutine to end. Coroutines carry
// an optional tag and layer by which they are killed, paused and resumed; a paused coroutine's
// wait does not run down.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace MEC
{
    public static class Timing
    {
        sealed class Routine
        {
            public int id, layer, frame;
            public string tag;
            public IEnumerator<float> body;
            public float wait;
            public CoroutineHandle waitingFor;
            public bool paused, done;
        }

        static readonly List<Routine> routines = new List<Routine>();
        static Routine current;
        static int lastId;

        static Timing() { Engine.UpdateHooks += Update; }

        public static CoroutineHandle RunCoroutine(IEnumerator<float> coroutine) => RunCoroutine(coroutine, 0, null);
        public static CoroutineHandle RunCoroutine(IEnumerator<float> coroutine, string tag) => RunCoroutine(coroutine, 0, tag);
        public static CoroutineHandle RunCoroutine(IEnumerator<float> coroutine, int layer, string tag)
        {
            if (coroutine == null) return default(CoroutineHandle);
            var r = new Routine { id = ++lastId, layer = layer, tag = tag, body = coroutine };
            routines.Add(r);
            Step(r);
            return new CoroutineHandle(r.id);
        }

        public static CoroutineHandle CallDelayed(float delay, Action action) => RunCoroutine(Delayed(delay, action));
        public static CoroutineHandle CallDelayed(float delay, Action action, GameObject cancelWith) => RunCoroutine(Delayed(delay, action).CancelWith(cancelWith));

        static IEnumerator<float> Delayed(float delay, Action action)
        {
            yield return WaitForSeconds(delay);
            action();
        }

        public static float WaitForSeconds(float waitTime) => waitTime;

        /// <summary>Makes the running coroutine wait until the other one has ended.</summary>
        public static float WaitUntilDone(CoroutineHandle otherCoroutine)
        {
            if (current != null) current.waitingFor = otherCoroutine;
            return 0f;
        }

        public static void KillCoroutines() => Each(r => true, r => r.done = true);
        public static void KillCoroutines(string tag) => Each(r => r.tag == tag, r => r.done = true);
        public static void KillCoroutines(CoroutineHandle handle) => Each(r => r.id == handle.id, r => r.done = true);
        /// <summary>Kills the coroutines run on the layer of that object's instance id.</summary>
        public static void KillCoroutines(GameObject gameObj) => Each(r => r.layer == gameObj.GetInstanceID(), r => r.done = true);
        public static void PauseCoroutines(string tag) => Each(r => r.tag == tag, r => r.paused = true);
        public static void ResumeCoroutines(string tag) => Each(r => r.tag == tag, r => r.paused = false);

        static bool IsRunning(CoroutineHandle handle) => routines.Exists(r => r.id == handle.id && !r.done);

        static void Each(Predicate<Routine> match, Action<Routine> action)
        {
            foreach (var r in routines.ToArray())
                if (!r.done && match(r)) action(r);
        }

        static void Step(Routine r)
        {
            var outer = current;
            current = r;
            r.frame = Time.frameCount;
            try
            {
                if (r.body.MoveNext()) r.wait = r.body.Current;
                else r.done = true;
            }
            catch (Exception e) { Debug.LogException(e); r.done = true; }
            finally { current = outer; }
        }

        static void Update()
        {
            foreach (var r in routines.ToArray())
            {
                if (r.done || r.paused || r.frame == Time.frameCount) continue;
                if (r.waitingFor.id != 0)
                {
                    if (IsRunning(r.waitingFor)) continue;
                    r.waitingFor = default(CoroutineHandle);
                }
                else if ((r.wait -= Time.deltaTime) > 1e-5f) continue;
                Step(r);
            }
            routines.RemoveAll(r => r.done);
        }
    }
}
