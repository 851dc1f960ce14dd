// Stand-in for the Unity engine's 2D physics: box colliders as world boxes (transform position,
// offset, size and scale); each fixed step moves rigid bodies by their velocity and gravity, then
// overlapping pairs where one collider is a trigger and one side has a Rigidbody2D get
// OnTriggerEnter2D / OnTriggerStay2D / OnTriggerExit2D.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum RigidbodyType2D { Dynamic, Kinematic }
    public enum ForceMode2D { Force, Impulse }

    public class Collider2D : Behaviour
    {
        public bool isTrigger { get; set; }
        public Vector2 offset { get; set; }
        public Rigidbody2D attachedRigidbody => GetComponentInParent<Rigidbody2D>();
        internal virtual Rect WorldBox() { var p = transform.position; return new Rect(p.x, p.y, 0, 0); }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = Vector2.one;
        internal override Rect WorldBox()
        {
            Vector3 s = transform.lossyScale;
            Vector3 c = transform.TransformPoint(new Vector3(offset.x, offset.y, 0));
            float w = Math.Abs(size.x * s.x), h = Math.Abs(size.y * s.y);
            return new Rect(c.x - w / 2, c.y - h / 2, w, h);
        }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius { get; set; } = 0.5f;
        /// <summary>
        /// The circle is widened to its square bounding box, so the corners of that square count as
        /// overlap here, unlike Unity, which tests the real circle.
        /// </summary>
        internal override Rect WorldBox()
        {
            Vector3 s = transform.lossyScale;
            Vector3 c = transform.TransformPoint(new Vector3(offset.x, offset.y, 0));
            float r = Math.Abs(radius * Math.Max(Math.Abs(s.x), Math.Abs(s.y)));
            return new Rect(c.x - r, c.y - r, 2 * r, 2 * r);
        }
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity { get; set; }
        public float gravityScale { get; set; } = 1f;
        public float mass { get; set; } = 1f;
        public float drag { get; set; }
        public RigidbodyType2D bodyType { get; set; }
        public bool simulated { get; set; } = true;
        public Vector2 position { get => transform.position; set => transform.position = new Vector3(value.x, value.y, transform.position.z); }
        public void AddForce(Vector2 force) => AddForce(force, ForceMode2D.Force);
        public void AddForce(Vector2 force, ForceMode2D mode)
        {
            if (bodyType != RigidbodyType2D.Dynamic) return;
            velocity += mode == ForceMode2D.Impulse ? force / mass : force / mass * Time.fixedDeltaTime;
        }
    }

    public static class Physics2D
    {
        public static Vector2 gravity { get; set; } = new Vector2(0, -9.81f);
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        internal static bool Overlaps(Collider2D a, Collider2D b)
        {
            Rect x = a.WorldBox(), y = b.WorldBox();
            return x.xMin <= y.xMax && x.xMax >= y.xMin && x.yMin <= y.yMax && x.yMax >= y.yMin;
        }

        static bool Live(Component c) => c && c.gameObject.activeInHierarchy && (!(c is Behaviour b) || b.enabled) && !c.gameObject.isPrefab;

        internal static void Simulate()
        {
            float dt = Time.fixedDeltaTime * Time.timeScale;
            foreach (var rb in Object.FindObjectsOfType<Rigidbody2D>())
            {
                if (!rb.simulated || rb.bodyType != RigidbodyType2D.Dynamic) continue;
                rb.velocity += gravity * rb.gravityScale * dt;
                if (rb.drag > 0) rb.velocity *= Math.Max(0f, 1f - rb.drag * dt);
                rb.position += rb.velocity * dt;
            }

            var colliders = Object.FindObjectsOfType<Collider2D>().Where(Live).ToArray();
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Length; i++)
                for (int j = i + 1; j < colliders.Length; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    // Pairs with no trigger are skipped, so this stub never pushes solid colliders
                    // apart or sends collision messages, unlike Unity.
                    if (!(a.isTrigger || b.isTrigger) || (a.attachedRigidbody == null && b.attachedRigidbody == null)) continue;
                    if (a.attachedRigidbody != null && a.attachedRigidbody == b.attachedRigidbody) continue;
                    if (Overlaps(a, b)) now.Add((a, b));
                }
            var before = touching;
            touching = now;
            foreach (var pair in before.Where(p => !now.Contains(p)).ToArray()) Send(pair, "OnTriggerExit2D");
            foreach (var pair in now.ToArray())
                Send(pair, before.Contains(pair) ? "OnTriggerStay2D" : "OnTriggerEnter2D");
        }

        static void Send((Collider2D a, Collider2D b) pair, string message)
        {
            Deliver(pair.a, pair.b, message);
            Deliver(pair.b, pair.a, message);
        }

        static void Deliver(Collider2D self, Collider2D other, string message)
        {
            if (!self || !other) return;
            // Disabled MonoBehaviours get no trigger message in this stub, while Unity sends
            // trigger events to disabled MonoBehaviours too.
            foreach (var mb in self.gameObject.GetComponents<MonoBehaviour>())
                if (!mb.destroyed && mb.enabled) Engine.Call(mb, message, other);
        }
    }
}
