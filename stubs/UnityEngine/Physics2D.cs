// Stand-in for the Unity engine (UnityEngine): 2D physics reduced to what the game asks of it.
// Each frame the enabled colliders of active objects are tested for overlap, and
// OnTriggerEnter2D/Stay2D/Exit2D go to the scripts of both objects when either collider is a
// trigger; Physics2D.OverlapCircleAll looks over the same colliders. No forces, no contacts.
// Physics (3D) answers that nothing is hit. Not Unity's code.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Stands in for Unity's 2D physics. Live colliders register themselves in one list, which
    /// overlap queries and the per-frame Simulate step read. Simulate compares this frame's
    /// touching pairs with the last frame's to choose between Enter, Stay and Exit.
    /// </summary>
    public abstract class Collider2D : Behaviour
    {
        internal static readonly List<Collider2D> All = new List<Collider2D>();

        public bool isTrigger;
        public Vector2 offset;
        public bool usedByEffector;
        public PhysicsMaterial2D sharedMaterial;

        public Rigidbody2D attachedRigidbody { get { return GetComponentInParent<Rigidbody2D>(); } }

        internal bool IsLive { get { return !destroyed && enabled && owner != null && owner.IsLive; } }

        internal Vector2 Center { get { return (Vector2)transform.TransformPoint(offset); } }

        public Bounds bounds { get { Vector2 h = HalfExtents; return new Bounds(Center, new Vector3(h.x * 2, h.y * 2, 0)); } }

        internal abstract Vector2 HalfExtents { get; }

        /// <summary>The radius when the collider is a circle, else negative.</summary>
        internal virtual float Radius { get { return -1f; } }

        public bool OverlapPoint(Vector2 point) { return Physics2D.Overlaps(this, point, 0f); }

        public bool IsTouching(Collider2D other) { return Physics2D.Overlaps(this, other); }

        internal override void OnAttached() { All.Add(this); }
        internal override void OnDetached() { All.Remove(this); }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;

        internal override Vector2 HalfExtents
        {
            get { Vector3 s = transform.lossyScale; return new Vector2(Math.Abs(size.x * s.x) / 2f, Math.Abs(size.y * s.y) / 2f); }
        }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;

        internal override float Radius
        {
            get { Vector3 s = transform.lossyScale; return radius * Math.Max(Math.Abs(s.x), Math.Abs(s.y)); }
        }

        internal override Vector2 HalfExtents { get { float r = Radius; return new Vector2(r, r); } }
    }

    /// <summary>
    /// Takes the shape of a box of the inherited size, while in Unity a polygon collider follows
    /// its points.
    /// </summary>
    public class PolygonCollider2D : BoxCollider2D
    {
    }

    public class PhysicsMaterial2D : Object
    {
        public float bounciness;
        public float friction;
    }

    public enum RigidbodyType2D
    {
        Dynamic,
        Kinematic,
        Static
    }

    public enum ForceMode2D
    {
        Force,
        Impulse
    }

    /// <summary>Holds its values; bodies move only where the game moves them, by velocity each frame.</summary>
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float angularVelocity;
        public float gravityScale = 1f;
        public float mass = 1f;
        public bool isKinematic;
        public bool simulated = true;
        public RigidbodyType2D bodyType;

        public void AddForce(Vector2 force) { AddForce(force, ForceMode2D.Force); }
        public void AddForce(Vector2 force, ForceMode2D mode) { velocity += mode == ForceMode2D.Impulse ? force / mass : force * Time.deltaTime / mass; }
        /// <summary>
        /// Sets the position at once, while Unity moves the body during the next physics step.
        /// </summary>
        public void MovePosition(Vector2 position) { transform.position = new Vector3(position.x, position.y, transform.position.z); }
        public void Sleep() { velocity = Vector2.zero; }
        public void WakeUp() { }
    }

    public static class Physics2D
    {
        private static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius)
        {
            // With no layer mask every layer is searched, while Unity's default mask leaves out
            // the Ignore Raycast layer.
            return Collider2D.All.Where(c => c.IsLive && Overlaps(c, point, radius)).ToArray();
        }

        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask)
        {
            return OverlapCircleAll(point, radius).Where(c => (layerMask & (1 << c.gameObject.layer)) != 0).ToArray();
        }

        public static Collider2D OverlapPoint(Vector2 point) { return OverlapCircleAll(point, 0f).FirstOrDefault(); }

        internal static bool Overlaps(Collider2D c, Vector2 point, float radius)
        {
            Vector2 center = c.Center;
            if (c.Radius >= 0) return Vector2.Distance(center, point) <= c.Radius + radius;
            Vector2 h = c.HalfExtents;
            float dx = Math.Max(Math.Abs(point.x - center.x) - h.x, 0f);
            float dy = Math.Max(Math.Abs(point.y - center.y) - h.y, 0f);
            return dx * dx + dy * dy <= radius * radius;
        }

        internal static bool Overlaps(Collider2D a, Collider2D b)
        {
            if (a.Radius >= 0) return Overlaps(b, a.Center, a.Radius);
            if (b.Radius >= 0) return Overlaps(a, b.Center, b.Radius);
            Vector2 ca = a.Center, cb = b.Center, ha = a.HalfExtents, hb = b.HalfExtents;
            // Boxes are compared axis-aligned, so rotation is ignored, unlike Unity.
            return Math.Abs(ca.x - cb.x) <= ha.x + hb.x && Math.Abs(ca.y - cb.y) <= ha.y + hb.y;
        }

        /// <summary>One physics step: moves bodies by their velocity, then sends the trigger messages.</summary>
        internal static void Simulate()
        {
            Collider2D[] live = Collider2D.All.Where(c => c.IsLive).ToArray();
            foreach (Rigidbody2D body in live.Select(c => c.attachedRigidbody).Where(b => b != null && b.simulated && b.velocity != Vector2.zero).Distinct())
            {
                body.transform.position += (Vector3)(body.velocity * Time.deltaTime);
            }
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < live.Length; i++)
            {
                for (int j = i + 1; j < live.Length; j++)
                {
                    Collider2D a = live[i], b = live[j];
                    // No Rigidbody2D is needed for trigger messages here, while Unity sends them
                    // only when one of the two objects has one.
                    if ((!a.isTrigger && !b.isTrigger) || a.gameObject == b.gameObject) continue;
                    if (Overlaps(a, b)) now.Add((a, b));
                }
            }
            HashSet<(Collider2D, Collider2D)> before = touching;
            touching = now;
            foreach (var pair in now)
            {
                string message = before.Contains(pair) ? "OnTriggerStay2D" : "OnTriggerEnter2D";
                Send(pair.Item1, pair.Item2, message);
            }
            foreach (var pair in before)
            {
                if (!now.Contains(pair)) Send(pair.Item1, pair.Item2, "OnTriggerExit2D");
            }
        }

        private static void Send(Collider2D a, Collider2D b, string message)
        {
            if (a.IsLive || message == "OnTriggerExit2D") Deliver(a, b, message);
            if (b.IsLive || message == "OnTriggerExit2D") Deliver(b, a, message);
        }

        private static void Deliver(Collider2D self, Collider2D other, string message)
        {
            if (self.destroyed || other.destroyed || self.owner == null || !self.owner.activeInHierarchy) return;
            foreach (Component c in self.owner.components.ToArray())
            {
                if (c is MonoBehaviour mb && mb.enabled && !mb.disposed) Messages.Call(mb, message, other, false);
            }
        }

        internal static void Reset() { touching.Clear(); Collider2D.All.Clear(); }
    }

    public struct Ray
    {
        public Vector3 origin;
        public Vector3 direction;

        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public Transform transform;
        public Collider collider;
    }

    public class Collider : Behaviour
    {
    }

    public static class Physics
    {
        /// <summary>There are no 3D colliders here: nothing is hit.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hit) { hit = default(RaycastHit); return false; }
        public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance) { hit = default(RaycastHit); return false; }
    }
}
