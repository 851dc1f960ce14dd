// Stand-in for the Unity engine's input and camera: the mouse comes from the host's commands
// (down/up at a screen point, move while held: a drag); there are no touches. Camera.main is an orthographic camera over a
// fixed 1920x1080 screen.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
    public struct Touch { public int fingerId; public Vector2 position; public TouchPhase phase; public Vector2 deltaPosition; }

    public enum KeyCode { None, Escape, Space, Return, Mouse0, A, D, S, W }

    public static class Input
    {
        static readonly Queue<(bool? down, Vector3 at)> queued = new Queue<(bool?, Vector3)>();
        static bool held, pressedThisFrame, releasedThisFrame;
        public static Vector3 mousePosition { get; private set; }
        public static int touchCount => 0;
        public static bool touchSupported => false;
        public static bool multiTouchEnabled { get; set; }
        public static Touch GetTouch(int index) => throw new System.ArgumentException("Index out of bounds.");
        public static bool GetMouseButtonDown(int button) => button == 0 && pressedThisFrame;
        public static bool GetMouseButtonUp(int button) => button == 0 && releasedThisFrame;
        public static bool GetMouseButton(int button) => button == 0 && held;
        public static bool GetKeyDown(KeyCode key) => false;
        public static bool GetKeyUp(KeyCode key) => false;
        public static bool GetKey(KeyCode key) => false;
        public static float GetAxis(string axis) => 0f;
        public static bool anyKeyDown => pressedThisFrame;

        /// <summary>Host: the left mouse button goes down (or up, or null: the mouse only moves) at a screen point in the next frame.</summary>
        public static void QueueMouse(bool? down, Vector2 screenPoint) => queued.Enqueue((down, screenPoint));

        internal static void BeginFrame()
        {
            if (queued.Count == 0) return;
            var (down, at) = queued.Dequeue();
            mousePosition = at;
            if (down == true) { held = true; pressedThisFrame = true; }
            else if (down == false) { held = false; releasedThisFrame = true; }
        }

        internal static void EndFrame() { pressedThisFrame = false; releasedThisFrame = false; }
    }

    public enum CameraClearFlags { Skybox, SolidColor, Depth, Nothing }

    public class Camera : Behaviour
    {
        public bool orthographic { get; set; } = true;
        public float orthographicSize { get; set; } = 5f;
        public float fieldOfView { get; set; } = 60f;
        public float aspect => (float)Screen.width / Screen.height;
        public float depth { get; set; }
        public Color backgroundColor { get; set; }
        public CameraClearFlags clearFlags { get; set; }
        public int cullingMask { get; set; } = -1;
        public Rect pixelRect => new Rect(0, 0, Screen.width, Screen.height);
        public int pixelWidth => Screen.width;
        public int pixelHeight => Screen.height;

        /// <summary>The first active camera tagged MainCamera.</summary>
        public static Camera main
        {
            get
            {
                foreach (var go in Engine.FindAllWithTag("MainCamera"))
                {
                    var c = go.GetComponent<Camera>();
                    if (c != null && c.enabled) return c;
                }
                return null;
            }
        }

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            float halfH = orthographicSize, halfW = orthographicSize * aspect;
            return new Vector3(c.x + (p.x / Screen.width - 0.5f) * 2f * halfW, c.y + (p.y / Screen.height - 0.5f) * 2f * halfH, c.z + p.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 w)
        {
            Vector3 c = transform.position;
            float halfH = orthographicSize, halfW = orthographicSize * aspect;
            return new Vector3(((w.x - c.x) / (2f * halfW) + 0.5f) * Screen.width, ((w.y - c.y) / (2f * halfH) + 0.5f) * Screen.height, w.z - c.z);
        }

        public Vector3 ViewportToWorldPoint(Vector3 v) => ScreenToWorldPoint(new Vector3(v.x * Screen.width, v.y * Screen.height, v.z));
        public Vector3 WorldToViewportPoint(Vector3 w) { var s = WorldToScreenPoint(w); return new Vector3(s.x / Screen.width, s.y / Screen.height, s.z); }
        public Ray ScreenPointToRay(Vector3 p) => new Ray(ScreenToWorldPoint(p), Vector3.forward);
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
    }
}
