// Stand-in for UnityEngine.SceneManagement: scenes are built by the host's scene builders (the
// scenes' files are not here). LoadScene takes effect at the end of the frame: the objects of the
// loaded scene go (DontDestroyOnLoad ones stay), the builder of the new scene runs, its objects
// wake, and sceneLoaded fires.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single }

    public struct Scene
    {
        public string name { get; internal set; }
        public int buildIndex { get; internal set; }
        public int handle { get; internal set; }
    }

    public static class SceneManager
    {
        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        static readonly List<string> buildOrder = new List<string>();
        static Scene active = new Scene { name = "", handle = 1, buildIndex = -1 };
        static string pending;
        static AsyncOperation pendingOperation;

        public static event Action<Scene, LoadSceneMode> sceneLoaded;
        public static event Action<Scene> sceneUnloaded;
        public static event Action<Scene, Scene> activeSceneChanged;

        /// <summary>Host: the code that builds a scene's objects, by scene name.</summary>
        public static void AddSceneBuilder(string name, Action build) { builders[name] = build; if (!buildOrder.Contains(name)) buildOrder.Add(name); }

        public static Scene GetActiveScene() => active;

        public static void LoadScene(string name) => LoadScene(name, LoadSceneMode.Single);
        public static void LoadScene(string name, LoadSceneMode mode) { pending = name; }

        internal static void LoadPending()
        {
            if (pending == null) return;
            string name = pending;
            var op = pendingOperation;
            pending = null; pendingOperation = null;
            var old = active;
            Engine.UnloadScene();
            sceneUnloaded?.Invoke(old);
            active = new Scene { name = name, handle = old.handle + 1, buildIndex = buildOrder.IndexOf(name) };
            Engine.activeSceneHandle = active.handle;
            Console.Out.WriteLine("[scene] " + name);
            if (builders.TryGetValue(name, out var build)) Engine.Build(build);
            else Console.Out.WriteLine("[scene] the host has no builder for the scene \"" + name + "\"; it stays empty");
            Time.LevelLoaded();
            activeSceneChanged?.Invoke(old, active);
            sceneLoaded?.Invoke(active, LoadSceneMode.Single);
            op?.Complete();
        }
    }
}
