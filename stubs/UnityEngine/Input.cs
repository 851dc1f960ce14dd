// Stand-in for the Unity engine's input and camera: the mouse comes from the host's commands
// (down/up at a screen point, move while held: a drag); there are no touches. Camera.main is an orthographic camera over a
// fixed 1920x1080 screen.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TouchPhase { Began, Moved, Ended }
    public struct Touch { public int fingerId; public Vector2 position; public TouchPhase phase; }

    public static class Input
    {
        static readonly Queue<(bool? down, Vector3 at)> queued = new Queue<(bool?, Vector3)>();
        static bool held, pressedThisFrame, releasedThisFrame;
        public static Vector3 mousePosition { get; private set; }
        public static int touchCount => 0;
        public static Touch GetTouch(int index) => throw new System.ArgumentException("Index out of bounds.");
        public static bool GetMouseButtonDown(int button) => button == 0 && pressedThisFrame;
        public static bool GetMouseButtonUp(int button) => button == 0 && releasedThisFrame;
        public static bool GetMouseButton(int button) => button == 0 && held;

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

    public class Camera : Behaviour
    {
        public float orthographicSize { get; set; } = 5f;
        public float aspect => (float)Screen.width / Screen.height;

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
    }
}
