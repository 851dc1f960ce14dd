// Stand-in for the Unity engine's renderers, audio, animation and particle components. Nothing is
// drawn or heard: they keep their state (enabled, sprite, color, clip, playing) for the code that
// reads it back.
using System;

namespace UnityEngine
{
    /// <summary>
    /// Play only records the call's game time; unlike Unity's AudioSource, no clip is heard.
    /// </summary>
    public class Renderer : Component
    {
        bool on = true;
        public bool enabled { get => on; set => on = value; }
        public int sortingOrder { get; set; }
    }

    public class MeshRenderer : Renderer { }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
    }

    public class AudioClip : Object
    {
        public float length { get; set; }
    }

    public class AudioSource : Behaviour
    {
        float startedAt = -1f;
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public bool loop { get; set; }
        public bool mute { get; set; }
        public void Play() { startedAt = Time.time; }
        public void Stop() { startedAt = -1f; }
    }

    [Serializable]
    public struct Keyframe
    {
        public float time, value;
    }

    /// <summary>A curve through its keys, linear between them, flat beyond the ends.</summary>
    [Serializable]
    public class AnimationCurve
    {
        public Keyframe[] keys = new Keyframe[0];
        public float Evaluate(float t)
        {
            if (keys.Length == 0) return 0f;
            if (t <= keys[0].time) return keys[0].value;
            for (int i = 1; i < keys.Length; i++)
                if (t <= keys[i].time)
                {
                    var a = keys[i - 1]; var b = keys[i];
                    return b.time == a.time ? b.value : a.value + (b.value - a.value) * (t - a.time) / (b.time - a.time);
                }
            return keys[keys.Length - 1].value;
        }
    }

    public class Animator : Behaviour
    {
    }

    public class Animation : Behaviour
    {
        public bool isPlaying { get; private set; }
        public bool Play() { isPlaying = true; return true; }
        public void Stop() { isPlaying = false; }
    }

    public class ParticleSystem : Component
    {
        /// <summary>
        /// Each read gives a new MainModule with duration fixed at 1, and its setters change only
        /// that copy; Unity's MainModule reads and writes the system's own settings.
        /// </summary>
        public MainModule main => new MainModule();
        public struct MainModule { public float duration => 1f; public MinMaxCurve startLifetime { get; set; } public MinMaxCurve startRotation { get; set; } }
        public struct MinMaxCurve { public float constantMax; public static implicit operator MinMaxCurve(float constant) => new MinMaxCurve { constantMax = constant }; }
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject => Activator.CreateInstance<T>();
    }
}
