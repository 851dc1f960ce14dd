// Stand-in for UnityEngine.Events: UnityEvent with runtime listeners (AddListener) and persistent
// ones (wired as a scene or prefab would, and kept, retargeted, when Instantiate copies them).
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    [Serializable]
    public abstract class UnityEventBase
    {
        internal readonly List<(Object target, MethodInfo method)> persistent = new List<(Object, MethodInfo)>();
        internal readonly List<Delegate> runtime = new List<Delegate>();
        public void RemoveAllListeners() => runtime.Clear();

        /// <summary>Host: wires a call as the scene or prefab file would; the target must be an Object.</summary>
        public void AddPersistentListener(Delegate call)
        {
            if (!(call.Target is Object target)) throw new ArgumentException("A persistent listener needs an Object target.");
            persistent.Add((target, call.Method));
        }

        internal UnityEventBase CloneFor(Dictionary<object, object> map)
        {
            var copy = (UnityEventBase)Activator.CreateInstance(GetType(), true);
            foreach (var (target, method) in persistent)
                copy.persistent.Add((map.TryGetValue(target, out var t) ? (Object)t : target, method));
            return copy;
        }

        protected void InvokeAll(object[] args)
        {
            foreach (var (target, method) in persistent.ToArray())
                if (target) Call(() => method.Invoke(target, method.GetParameters().Length == 0 ? null : args));
            foreach (var d in runtime.ToArray()) Call(() => d.DynamicInvoke(args));
        }

        static void Call(Action a)
        {
            try { a(); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
        }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) => runtime.Add(call);
        public void Invoke() => InvokeAll(new object[0]);
    }
}
