// The stand-in engine's core: the life cycle of objects (Awake, OnEnable, Start, Update...,
// OnDisable, OnDestroy), Instantiate by cloning a hierarchy, Destroy at the end of the frame,
// coroutines, Invoke, scene loading and the player loop that the host advances frame by frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public static class Engine
    {
        public const int AssetSlot = -2, DontDestroySlot = -1;
        internal static int activeSceneHandle = 1;
        internal static int NewObjectSlot => activeSceneHandle;

        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Coroutine> running = new List<Coroutine>();
        static readonly List<Object> pendingDestroy = new List<Object>();
        static readonly List<KeyValuePair<float, Object>> timedDestroy = new List<KeyValuePair<float, Object>>();
        static readonly List<GameObject> pendingActivation = new List<GameObject>();
        static int suspended;

        /// <summary>Called once a frame after Update (the package schedulers hook in here).</summary>
        public static event Action UpdateHooks;

        internal static void Register(GameObject go) { objects.Add(go); if (suspended > 0) pendingActivation.Add(go); }

        // ---------------------------------------------------------------- suspension

        /// <summary>Runs build with the life cycle held back, then wakes what it made (as a scene load does).</summary>
        public static void Build(Action build)
        {
            suspended++;
            try { build(); }
            finally
            {
                if (--suspended == 0)
                {
                    var list = pendingActivation.ToList();
                    pendingActivation.Clear();
                    foreach (var go in list)
                        if (go && go.transform.parent == null) ActivateTree(go);
                }
            }
        }

        // ---------------------------------------------------------------- hierarchy and activation

        internal static void Walk(GameObject go, Action<GameObject> action)
        {
            action(go);
            foreach (var c in go.transform.children.ToArray()) Walk(c.gameObject, action);
        }

        internal static void Reparent(Transform t, Transform p)
        {
            bool was = t.gameObject.activeInHierarchy;
            t.parentTransform?.children.Remove(t);
            t.parentTransform = p;
            if (p != null)
            {
                p.children.Add(t);
                int slot = p.gameObject.slot;
                Walk(t.gameObject, g => g.slot = slot);
            }
            bool now = t.gameObject.activeInHierarchy;
            if (!was && now) ActivateTree(t.gameObject);
            else if (was && !now) DeactivateTree(t.gameObject);
        }

        internal static void ReplaceTransform(GameObject go)
        {
            var old = go.transform;
            var rt = new RectTransform { gameObject = go, localPosition = old.localPosition, localRotation = old.localRotation, localScale = old.localScale };
            rt.parentTransform = old.parentTransform;
            if (old.parentTransform != null) old.parentTransform.children[old.parentTransform.children.IndexOf(old)] = rt;
            foreach (var c in old.children) { rt.children.Add(c); c.parentTransform = rt; }
            go.components[0] = rt;
            go.transform = rt;
        }

        static bool Runs(GameObject go) => go.slot != AssetSlot && suspended == 0 && !go.destroyed;

        internal static void SetActive(GameObject go, bool value)
        {
            if (go.activeSelfFlag == value) return;
            bool was = go.activeInHierarchy;
            go.activeSelfFlag = value;
            bool now = go.activeInHierarchy;
            if (!was && now) ActivateTree(go);
            else if (was && !now) DeactivateTree(go);
        }

        static void ActivateTree(GameObject root)
        {
            if (!Runs(root)) return;
            Walk(root, go =>
            {
                foreach (var c in go.components.ToArray())
                    if (c is MonoBehaviour mb) Wake(mb);
            });
        }

        static void Wake(MonoBehaviour mb)
        {
            if (mb.destroyed || !mb.gameObject.activeInHierarchy || !Runs(mb.gameObject)) return;
            if (!mb.awoken) { mb.awoken = true; Call(mb, "Awake"); }
            if (mb.enabledFlag && !mb.enabledCalled && !mb.destroyed && mb.gameObject.activeInHierarchy)
            {
                mb.enabledCalled = true;
                Call(mb, "OnEnable");
            }
        }

        static void DeactivateTree(GameObject root)
        {
            Walk(root, go =>
            {
                foreach (var c in go.components.ToArray())
                    if (c is MonoBehaviour mb) Disable(mb);
            });
        }

        static void Disable(MonoBehaviour mb)
        {
            foreach (var co in mb.coroutines.ToArray()) co.Stop();
            if (!mb.enabledCalled) return;
            mb.enabledCalled = false;
            Call(mb, "OnDisable");
        }

        internal static void SetEnabled(Behaviour b, bool value)
        {
            if (b.enabledFlag == value) return;
            b.enabledFlag = value;
            if (!(b is MonoBehaviour mb) || !mb.gameObject.activeInHierarchy || !Runs(mb.gameObject)) return;
            if (value) Wake(mb);
            else if (mb.enabledCalled) { mb.enabledCalled = false; Call(mb, "OnDisable"); }
        }

        internal static void ComponentAdded(Component c)
        {
            if (c is MonoBehaviour mb && c.gameObject.activeInHierarchy && Runs(c.gameObject)) Wake(mb);
        }

        internal static void DontDestroyOnLoad(Object target)
        {
            var go = target as GameObject ?? (target as Component)?.gameObject;
            if (go == null) return;
            if (go.transform.parent != null) { Debug.LogWarning("DontDestroyOnLoad only works for root GameObjects or components on root GameObjects."); return; }
            if (go.slot != AssetSlot) Walk(go, g => g.slot = DontDestroySlot);
        }

        // ---------------------------------------------------------------- find

        internal static IEnumerable<GameObject> Live => objects.Where(g => !g.destroyed && g.slot != AssetSlot);

        internal static GameObject Find(string name)
        {
            if (name.Contains("/"))
            {
                var parts = name.TrimStart('/').Split(new[] { '/' }, 2);
                foreach (var root in Live.Where(g => g.transform.parent == null && g.name == parts[0]))
                {
                    var t = parts.Length > 1 ? root.transform.Find(parts[1]) : root.transform;
                    if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
                }
                return null;
            }
            return Live.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        }

        internal static IEnumerable<GameObject> FindAllWithTag(string tag) => Live.Where(g => g.tag == tag && g.activeInHierarchy);

        internal static IEnumerable<Object> FindObjectsOfType(Type type, bool includeInactive)
        {
            foreach (var go in Live.ToArray())
            {
                if (!includeInactive && !go.activeInHierarchy) continue;
                if (type == typeof(GameObject)) { yield return go; continue; }
                foreach (var c in go.components.ToArray())
                    if (!c.destroyed && type.IsInstanceOfType(c)) yield return c;
            }
        }

        /// <summary>Every live root object, in creation order (the host's text dump walks these).</summary>
        public static IEnumerable<GameObject> Roots => Live.Where(g => g.transform.parent == null).ToArray();

        // ---------------------------------------------------------------- messages

        static readonly Dictionary<(Type, string), MethodInfo> methodCache = new Dictionary<(Type, string), MethodInfo>();

        internal static MethodInfo FindMethod(Type type, string name)
        {
            if (methodCache.TryGetValue((type, name), out var m)) return m;
            for (var t = type; t != null && t != typeof(MonoBehaviour) && m == null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                     .Where(x => x.Name == name && x.GetParameters().Length <= 1 && !x.IsGenericMethodDefinition)
                     .OrderBy(x => x.GetParameters().Length).FirstOrDefault();
            return methodCache[(type, name)] = m;
        }

        internal static object Call(MonoBehaviour mb, string name, object arg = null)
        {
            var m = FindMethod(mb.GetType(), name);
            if (m == null) return null;
            return Invoke(mb, m, arg);
        }

        static object Invoke(MonoBehaviour mb, MethodInfo m, object arg)
        {
            try
            {
                var result = m.Invoke(mb, m.GetParameters().Length == 0 ? null : new[] { arg });
                if (result is IEnumerator e && (m.Name == "Start" || m.Name == "Awake" || m.Name == "OnEnable")) StartCoroutine(mb, e);
                return result;
            }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); return null; }
        }

        internal static object CallByName(MonoBehaviour mb, string name, object arg)
        {
            var m = FindMethod(mb.GetType(), name);
            if (m == null) { Debug.LogError("Method " + name + " not found on " + mb.GetType().Name); return null; }
            return Invoke(mb, m, arg);
        }

        // ---------------------------------------------------------------- coroutines and invoke

        internal sealed class InvokeEntry
        {
            public readonly string method; public float time; public readonly float repeat;
            public InvokeEntry(string method, float time, float repeat) { this.method = method; this.time = time; this.repeat = repeat; }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null) return null;
            if (!owner.gameObject.activeInHierarchy && owner.gameObject.slot != AssetSlot)
            {
                Debug.LogWarning("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var co = new Coroutine(owner, routine);
            owner.coroutines.Add(co);
            running.Add(co);
            Step(co);
            return co;
        }

        static void Step(Coroutine co)
        {
            co.lastFrame = Time.frameCount;
            while (!co.done)
            {
                if (co.owner != null && co.owner.destroyed) { co.Stop(); return; }
                var top = co.stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); co.Stop(); return; }
                if (!moved)
                {
                    co.stack.Pop();
                    if (co.stack.Count == 0) { co.Stop(); return; }
                    continue;
                }
                var y = top.Current;
                co.waitingFor = y;
                if (y is WaitForSeconds ws) co.waitUntil = Time.time + ws.seconds;
                else if (y is IEnumerator nested) { co.stack.Push(nested); co.waitingFor = null; continue; }
                return;
            }
        }

        enum Phase { Fixed, Update, EndOfFrame }

        static bool Ready(Coroutine co, Phase phase)
        {
            var w = co.waitingFor;
            if (w is WaitForFixedUpdate) return phase == Phase.Fixed;
            if (w is WaitForEndOfFrame) return phase == Phase.EndOfFrame;
            if (phase != Phase.Update || co.lastFrame >= Time.frameCount) return false;
            switch (w)
            {
                case WaitForSeconds _: return Time.time >= co.waitUntil - 1e-5f;
                case Coroutine other: return other.done;
                case AsyncOperation op: return op.isDone;
                default: return true;
            }
        }

        static void RunCoroutines(Phase phase)
        {
            foreach (var co in running.ToArray())
                if (!co.done && Ready(co, phase)) Step(co);
            running.RemoveAll(c => c.done);
        }

        static void RunInvokes()
        {
            foreach (var go in Live.ToArray())
                foreach (var c in go.components.ToArray())
                {
                    if (!(c is MonoBehaviour mb) || mb.invokes.Count == 0) continue;
                    foreach (var entry in mb.invokes.ToArray())
                    {
                        if (mb.destroyed || Time.time < entry.time - 1e-5f || !mb.invokes.Contains(entry)) continue;
                        if (entry.repeat > 0) entry.time += entry.repeat; else mb.invokes.Remove(entry);
                        CallByName(mb, entry.method, null);
                    }
                }
        }

        // ---------------------------------------------------------------- destroy

        internal static void Destroy(Object obj, float t)
        {
            if (obj == null) return;
            if (t > 0) timedDestroy.Add(new KeyValuePair<float, Object>(Time.time + t, obj));
            else if (!pendingDestroy.Contains(obj)) pendingDestroy.Add(obj);
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj == null) return;
            if (obj is GameObject go)
            {
                if (go.activeInHierarchy && go.slot != AssetSlot) DeactivateTree(go);
                Walk(go, g =>
                {
                    foreach (var c in g.components.ToArray())
                    {
                        if (c is MonoBehaviour mb && mb.awoken) Call(mb, "OnDestroy");
                        c.destroyed = true;
                        if (c is MonoBehaviour behaviour) { behaviour.invokes.Clear(); foreach (var co in behaviour.coroutines.ToArray()) co.Stop(); }
                    }
                });
                go.transform.parentTransform?.children.Remove(go.transform);
                go.transform.parentTransform = null;
                Walk(go, g => g.destroyed = true);
                objects.RemoveAll(g => g.destroyed);
            }
            else if (obj is Component comp)
            {
                // Destroying a Transform destroys its whole GameObject here, whereas Unity refuses
                // to destroy a Transform, logs an error and leaves the object in place.
                if (comp is Transform) { DestroyNow(comp.gameObject); return; }
                if (comp is MonoBehaviour mb)
                {
                    Disable(mb);
                    if (mb.awoken) Call(mb, "OnDestroy");
                    mb.invokes.Clear();
                }
                comp.destroyed = true;
                comp.gameObject.components.Remove(comp);
            }
            else obj.destroyed = true;
        }

        // ---------------------------------------------------------------- Instantiate

        internal static Object Clone(Object original, Transform parent, bool worldStays, Vector3? position, Quaternion? rotation)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            var srcGo = original as GameObject ?? (original as Component)?.gameObject;
            if (srcGo == null)
            {
                var copy = (Object)RuntimeHelpers.GetUninitializedObject(original.GetType());
                // A plain Object such as a ScriptableObject is copied field by field here, every
                // instance field including private and non-serialized ones, with references
                // shared; Unity's Instantiate copies only what its serializer keeps.
                foreach (var f in AllFields(original.GetType())) if (f.Name != "instanceId") f.SetValue(copy, f.GetValue(original));
                copy.name = original.name + "(Clone)";
                return copy;
            }
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject root = null;
            Build(() =>
            {
                root = CloneTree(srcGo, map);
                foreach (var pair in map.ToArray())
                    if (pair.Key is Component sc && !(sc is Transform)) CopyFields(sc, (Component)pair.Value, map);
                foreach (var v in map.Values) if (v is Component c && !(c is Transform)) InitSerializedFields(c);
                root.name = srcGo.name + "(Clone)";
                root.slot = activeSceneHandle;
                Walk(root, g => g.slot = activeSceneHandle);
                if (parent != null) Reparent(root.transform, parent);
                if (position.HasValue) { root.transform.position = position.Value; root.transform.rotation = rotation.Value; }
                else if (parent != null && worldStays) { root.transform.position = srcGo.transform.position; root.transform.rotation = srcGo.transform.rotation; }
            });
            return (Object)map[original];
        }

        static GameObject CloneTree(GameObject src, Dictionary<object, object> map)
        {
            var go = new GameObject(src.name) { tag = src.tag };
            go.activeSelfFlag = src.activeSelfFlag;
            if (src.transform is RectTransform srt)
            {
                ReplaceTransform(go);
                var rt = (RectTransform)go.transform;
                rt.sizeDelta = srt.sizeDelta; rt.anchorMin = srt.anchorMin; rt.anchorMax = srt.anchorMax; rt.pivot = srt.pivot;
                rt.offsetMin = srt.offsetMin; rt.offsetMax = srt.offsetMax;
            }
            go.transform.localPosition = src.transform.localPosition;
            go.transform.localRotation = src.transform.localRotation;
            go.transform.localScale = src.transform.localScale;
            map[src] = go;
            map[src.transform] = go.transform;
            foreach (var c in src.components)
            {
                if (c is Transform || c.destroyed) continue;
                var nc = (Component)Activator.CreateInstance(c.GetType(), true);
                nc.gameObject = go;
                go.components.Add(nc);
                map[c] = nc;
            }
            foreach (var child in src.transform.children)
            {
                var cc = CloneTree(child.gameObject, map);
                cc.transform.parentTransform = go.transform;
                go.transform.children.Add(cc.transform);
            }
            return go;
        }

        static readonly Assembly engineAssembly = typeof(Engine).Assembly;
        static bool IsEngineType(Type t) => t.Assembly == engineAssembly;

        static IEnumerable<FieldInfo> AllFields(Type type)
        {
            for (var t = type; t != null && t != typeof(object); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    yield return f;
        }

        static bool IsLifeCycleField(FieldInfo f) =>
            f.DeclaringType == typeof(Object) || f.DeclaringType == typeof(Component) || f.DeclaringType == typeof(MonoBehaviour);

        /// <summary>The fields Unity's serializer keeps: public or [SerializeField], not static, readonly or [NonSerialized].</summary>
        static bool IsSerialized(FieldInfo f)
        {
            if (f.IsInitOnly || f.IsLiteral || f.IsNotSerialized) return false;
            if (IsEngineType(f.DeclaringType)) return !IsLifeCycleField(f);
            return f.IsPublic || f.IsDefined(typeof(SerializeField), true);
        }

        static void CopyFields(object src, object dst, Dictionary<object, object> map)
        {
            foreach (var f in AllFields(src.GetType()))
            {
                if (!IsSerialized(f)) continue;
                if (MapValue(f.GetValue(src), map, out var v, 0)) f.SetValue(dst, v);
            }
        }

        static bool MapValue(object v, Dictionary<object, object> map, out object result, int depth)
        {
            result = v;
            if (v == null || v is string || v.GetType().IsPrimitive || v.GetType().IsEnum) return true;
            if (v is Object o) { result = map.TryGetValue(o, out var m) ? m : o; return true; }
            if (v.GetType().IsValueType) return true;
            if (v is Events.UnityEventBase ev) { result = ev.CloneFor(map); return true; }
            if (v is Delegate || depth > 7) return false;
            if (v is Array arr)
            {
                var na = Array.CreateInstance(arr.GetType().GetElementType(), arr.Length);
                for (int i = 0; i < arr.Length; i++) if (MapValue(arr.GetValue(i), map, out var e, depth + 1)) na.SetValue(e, i);
                result = na; return true;
            }
            var type = v.GetType();
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                var nl = (IList)Activator.CreateInstance(type);
                foreach (var item in (IList)v) nl.Add(MapValue(item, map, out var e, depth + 1) ? e : null);
                result = nl; return true;
            }
            if (!type.IsSerializable || v is IDictionary) return false;
            var copy = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                ? Activator.CreateInstance(type, true) : RuntimeHelpers.GetUninitializedObject(type);
            foreach (var f in AllFields(type))
                if (!f.IsStatic && !f.IsNotSerialized && !f.IsLiteral && MapValue(f.GetValue(v), map, out var fv, depth + 1)) f.SetValue(copy, fv);
            result = copy; return true;
        }

        /// <summary>As Unity's serializer does for a new component: strings, lists, arrays and
        /// [Serializable] objects of the game's serialized fields start empty rather than null.</summary>
        internal static void InitSerializedFields(object target, int depth = 0)
        {
            if (IsEngineType(target.GetType()) || depth > 6) return;
            foreach (var f in AllFields(target.GetType()))
            {
                if (!IsSerialized(f) || f.GetValue(target) != null) continue;
                var t = f.FieldType;
                object value = null;
                if (t == typeof(string)) value = "";
                else if (t.IsArray && t.GetArrayRank() == 1) value = Array.CreateInstance(t.GetElementType(), 0);
                else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) value = Activator.CreateInstance(t);
                else if (t.IsClass && !t.IsAbstract && t.IsSerializable && !typeof(Object).IsAssignableFrom(t) && !typeof(Delegate).IsAssignableFrom(t)
                         && !typeof(IDictionary).IsAssignableFrom(t) && !t.IsGenericType)
                {
                    value = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                        ? Activator.CreateInstance(t, true) : RuntimeHelpers.GetUninitializedObject(t);
                    InitSerializedFields(value, depth + 1);
                }
                if (value != null) f.SetValue(target, value);
            }
        }

        // ---------------------------------------------------------------- the player loop

        /// <summary>Runs one frame of the player loop.</summary>
        public static void Step()
        {
            Time.BeginFrame();
            Input.BeginFrame();
            var behaviours = Behaviours();
            foreach (var mb in behaviours)
                if (!mb.started && Alive(mb)) { mb.started = true; Call(mb, "Start"); }
            // FixedUpdate, the 2D physics step and the WaitForFixedUpdate resumptions each run
            // exactly once per frame here, whatever the frame time. Unity instead runs as many
            // fixed steps as its fixed timestep fits into the elapsed time, which can be none or
            // several in one frame.
            foreach (var mb in behaviours) if (Alive(mb)) Call(mb, "FixedUpdate");
            Physics2D.Simulate();
            RunCoroutines(Phase.Fixed);
            foreach (var mb in behaviours) if (Alive(mb) && mb.started) Call(mb, "Update");
            UpdateHooks?.Invoke();
            RunInvokes();
            RunCoroutines(Phase.Update);
            foreach (var mb in behaviours) if (Alive(mb) && mb.started) Call(mb, "LateUpdate");
            RunCoroutines(Phase.EndOfFrame);
            EndOfFrame();
            Input.EndFrame();
        }

        /// <summary>Runs the player loop for that much game time.</summary>
        public static void Run(float seconds)
        {
            int frames = Math.Max(1, (int)Math.Round(seconds / Time.FrameStep));
            for (int i = 0; i < frames; i++) Step();
        }

        static bool Alive(MonoBehaviour mb) => !mb.destroyed && mb.enabledFlag && mb.gameObject.activeInHierarchy && Runs(mb.gameObject);

        static List<MonoBehaviour> Behaviours()
        {
            var list = new List<MonoBehaviour>();
            foreach (var go in Live.ToArray())
                if (go.activeInHierarchy)
                    foreach (var c in go.components) if (c is MonoBehaviour mb) list.Add(mb);
            return list;
        }

        static void EndOfFrame()
        {
            foreach (var due in timedDestroy.Where(p => p.Key <= Time.time + 1e-5f).ToArray())
            {
                timedDestroy.Remove(due);
                pendingDestroy.Add(due.Value);
            }
            while (pendingDestroy.Count > 0)
            {
                var list = pendingDestroy.ToArray();
                pendingDestroy.Clear();
                foreach (var o in list) DestroyNow(o);
            }
            SceneManagement.SceneManager.LoadPending();
        }

        /// <summary>Destroys every object of the scenes that are loaded (not DontDestroyOnLoad ones, not assets).</summary>
        internal static void UnloadScene()
        {
            foreach (var go in Live.Where(g => g.transform.parent == null && g.slot != DontDestroySlot).ToArray()) DestroyNow(go);
        }
    }

    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Method)] public sealed class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)] public sealed class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    [AttributeUsage(AttributeTargets.Field)] public sealed class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }
    [AttributeUsage(AttributeTargets.Field)] public sealed class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
    [AttributeUsage(AttributeTargets.Method)] public sealed class ContextMenu : Attribute { public ContextMenu(string name) { } }
    [AttributeUsage(AttributeTargets.Class)] public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menu) { } }
}
