// Stand-in for the Unity engine (UnityEngine): plain physics. A collider is a box at its transform
// (center and size scaled by the object's scale); a ray hits the nearest box it enters within its
// distance, except on the Ignore Raycast layer; a trigger that starts or stops overlapping another
// collider sends OnTriggerEnter or OnTriggerExit to both objects; CharacterController.Move moves
// the transform and lands a fall on a solid below; forces only add to the velocity.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum CollisionFlags { None = 0, Sides = 1, Above = 2, Below = 4 }

    public struct Bounds
    {
        public Vector3 center, size;

        public Bounds(Vector3 center, Vector3 size) { this.center = center; this.size = size; }

        public Vector3 min { get { return center - size / 2; } }
        public Vector3 max { get { return center + size / 2; } }

        public bool Contains(Vector3 p)
        {
            Vector3 a = min, b = max;
            return p.x >= a.x && p.x <= b.x && p.y >= a.y && p.y <= b.y && p.z >= a.z && p.z <= b.z;
        }

        public bool Intersects(Bounds o)
        {
            Vector3 a = min, b = max, c = o.min, d = o.max;
            return a.x <= d.x && b.x >= c.x && a.y <= d.y && b.y >= c.y && a.z <= d.z && b.z >= c.z;
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;

        protected virtual Vector3 LocalCenter { get { return Vector3.zero; } }
        protected virtual Vector3 LocalSize { get { return Vector3.one; } }

        public Bounds bounds
        {
            get { return new Bounds(transform.position + Vector3.Scale(transform.localScale, LocalCenter), Vector3.Scale(transform.localScale, LocalSize)); }
        }

        internal bool IsLive { get { return enabled && !destroyed && gameObject.activeInHierarchy && !gameObject.prefab; } }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center = Vector3.zero, size = Vector3.one;

        protected override Vector3 LocalCenter { get { return center; } }
        protected override Vector3 LocalSize { get { return size; } }
    }

    /// <summary>
    /// A box of the capsule's height and width; Move takes the step as it is, except that a fall stops on
    /// the top of a solid collider below (then it is grounded). Gravity is the mover's part.
    /// </summary>
    public class CharacterController : Collider
    {
        public float height = 2f, radius = 0.5f;
        public Vector3 center = Vector3.zero;
        public Vector3 velocity { get; private set; }
        public bool isGrounded { get; private set; }

        protected override Vector3 LocalCenter { get { return center; } }
        protected override Vector3 LocalSize { get { return new Vector3(radius * 2, height, radius * 2); } }

        public CollisionFlags Move(Vector3 motion)
        {
            float bottom = bounds.min.y;
            transform.position += motion;
            isGrounded = motion.y >= 0;
            Bounds now = bounds;
            foreach (Collider c in Physics.Colliders().Where(c => !c.isTrigger && c != this))
            {
                Bounds b = c.bounds;
                if (motion.y < 0 && b.max.y <= bottom + 1e-4f && b.max.y > now.min.y && now.min.x < b.max.x && now.max.x > b.min.x && now.min.z < b.max.z && now.max.z > b.min.z)
                {
                    transform.position += new Vector3(0, b.max.y - now.min.y, 0);
                    motion.y += b.max.y - now.min.y;
                    now = bounds;
                    isGrounded = true;
                }
            }
            velocity = Time.deltaTime > 0 ? motion / Time.deltaTime : Vector3.zero;
            return isGrounded ? CollisionFlags.Below : CollisionFlags.None;
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;

        public void AddForce(Vector3 force) { velocity += force * Time.fixedDeltaTime; }
    }

    public struct Ray
    {
        public Vector3 origin, direction;

        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public Vector3 point { get; internal set; }
        public float distance { get; internal set; }
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);
        /// <summary>Rays pass through objects on this layer ("Ignore Raycast"), as by default in Unity.</summary>
        public const int IgnoreRaycastLayer = 2;
        private static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            return Raycast(ray.origin, ray.direction, out hitInfo, maxDistance);
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default(RaycastHit);
            float length = direction.magnitude;
            if (length == 0) return false;
            Vector3 dir = direction / length;
            float best = maxDistance;
            foreach (Collider c in Colliders().Where(c => c.gameObject.layer != IgnoreRaycastLayer))
            {
                Bounds b = c.bounds;
                if (b.Contains(origin)) continue;
                float near = 0, far = float.MaxValue;
                if (!Slab(origin.x, dir.x, b.min.x, b.max.x, ref near, ref far) || !Slab(origin.y, dir.y, b.min.y, b.max.y, ref near, ref far)
                    || !Slab(origin.z, dir.z, b.min.z, b.max.z, ref near, ref far) || near > best) continue;
                best = near;
                hitInfo = new RaycastHit { collider = c, distance = near, point = origin + dir * near };
            }
            return hitInfo.collider != null;
        }

        private static bool Slab(float o, float d, float min, float max, ref float near, ref float far)
        {
            if (Math.Abs(d) < 1e-8f) return o >= min && o <= max;
            float t1 = (min - o) / d, t2 = (max - o) / d;
            near = Math.Max(near, Math.Min(t1, t2));
            far = Math.Min(far, Math.Max(t1, t2));
            return near <= far;
        }

        internal static List<Collider> Colliders()
        {
            return Engine.Objects.SelectMany(o => o.GetComponents<Collider>()).Where(c => c.IsLive).ToList();
        }

        /// <summary>Trigger enter and exit messages for the overlaps that began or ended since the last frame.</summary>
        internal static void Step()
        {
            List<Collider> all = Colliders();
            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
            foreach (Collider a in all.Where(c => c.isTrigger))
                foreach (Collider b in all)
                    if (a != b && a.gameObject != b.gameObject && !(b.isTrigger && now.Contains((b, a))) && a.bounds.Intersects(b.bounds)) now.Add((a, b));
            foreach ((Collider a, Collider b) in touching.Where(p => !now.Contains(p)).ToList()) Tell(a, b, "OnTriggerExit");
            foreach ((Collider a, Collider b) in now.Where(p => !touching.Contains(p)).ToList()) Tell(a, b, "OnTriggerEnter");
            touching.Clear();
            touching.UnionWith(now);
        }

        private static void Tell(Collider a, Collider b, string message)
        {
            if (!a.destroyed) a.gameObject.SendMessage(message, b, SendMessageOptions.DontRequireReceiver);
            if (!b.destroyed) b.gameObject.SendMessage(message, a, SendMessageOptions.DontRequireReceiver);
        }
    }
}
