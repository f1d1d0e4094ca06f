// Stand-in for UnityEngine's physics: colliders with world bounds, CharacterController, Rigidbody, Physics.Raycast, Collision. No simulation.
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

    public struct Bounds
    {
        public Vector3 center, extents;
        public Bounds(Vector3 center, Vector3 size) { this.center = center; extents = size * 0.5f; }
        public Vector3 min { get { return center - extents; } }
        public Vector3 max { get { return center + extents; } }

        public bool Contains(Vector3 p)
        {
            return p.x >= min.x && p.x <= max.x && p.y >= min.y && p.y <= max.y && p.z >= min.z && p.z <= max.z;
        }

        // Slab test: distance along a unit direction to the box, or -1 when the ray misses.
        internal float Intersect(Vector3 origin, Vector3 dir)
        {
            float near = 0f, far = float.MaxValue;
            float[] o = { origin.x, origin.y, origin.z }, d = { dir.x, dir.y, dir.z };
            float[] lo = { min.x, min.y, min.z }, hi = { max.x, max.y, max.z };
            for (int i = 0; i < 3; i++)
            {
                if (System.Math.Abs(d[i]) < 1e-8f)
                {
                    if (o[i] < lo[i] || o[i] > hi[i]) return -1f;
                    continue;
                }
                float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
                if (t1 > t2) { float s = t1; t1 = t2; t2 = s; }
                near = System.Math.Max(near, t1);
                far = System.Math.Min(far, t2);
                if (near > far) return -1f;
            }
            return near;
        }
    }

    public class Collider : Component
    {
        bool enabledField = true;
        public bool enabled { get { return enabledField; } set { enabledField = value; } }
        public bool isTrigger;
        public Rigidbody attachedRigidbody { get { return GetComponentInParent<Rigidbody>(); } }
        internal virtual Vector3 Size { get { return Vector3.one; } }
        internal virtual Vector3 Offset { get { return Vector3.zero; } }

        /// <summary>
        /// Every collider kind is an axis-aligned box scaled by lossyScale. It ignores the rotation
        /// and the true sphere or capsule shape, so rays can hit a sphere's corners, unlike Unity.
        /// </summary>
        public Bounds bounds
        {
            get { return new Bounds(transform.TransformPoint(Offset), Vector3.Scale(transform.lossyScale, Size)); }
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
        internal override Vector3 Size { get { return size; } }
        internal override Vector3 Offset { get { return center; } }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;
        internal override Vector3 Size { get { return Vector3.one * radius * 2f; } }
        internal override Vector3 Offset { get { return center; } }
    }

    public class CapsuleCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;
        public float height = 2f;
        internal override Vector3 Size { get { return new Vector3(radius * 2f, height, radius * 2f); } }
        internal override Vector3 Offset { get { return center; } }
    }

    public class CharacterController : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;
        public float height = 2f;
        public Vector3 velocity { get; private set; }
        public bool isGrounded { get; private set; }
        internal override Vector3 Size { get { return new Vector3(radius * 2f, height, radius * 2f); } }
        internal override Vector3 Offset { get { return center; } }

        /// <summary>
        /// The controller teleports by motion with no collision test. It always returns None and
        /// never sets isGrounded, so isGrounded stays false, unlike Unity.
        /// </summary>
        public CollisionFlags Move(Vector3 motion)
        {
            transform.position += motion;
            velocity = Time.deltaTime > 0 ? motion / Time.deltaTime : Vector3.zero;
            return CollisionFlags.None;
        }
    }

    public enum CollisionFlags { None }

    /// <summary>
    /// Nothing is simulated: gravity, mass and isKinematic have no effect over time.
    /// </summary>
    public class Rigidbody : Component
    {
        public float mass = 1f;
        public bool isKinematic;
        public bool useGravity = true;
        public Vector3 velocity;

        public void AddForce(Vector3 force) { AddForce(force, ForceMode.Force); }

        /// <summary>
        /// The velocity changes at once, instead of at the next physics step as in Unity.
        /// </summary>
        public void AddForce(Vector3 force, ForceMode mode)
        {
            switch (mode)
            {
                case ForceMode.Impulse: velocity += force / mass; break;
                case ForceMode.VelocityChange: velocity += force; break;
                case ForceMode.Force: velocity += force / mass * Time.fixedDeltaTime; break;
                default: velocity += force * Time.fixedDeltaTime; break;
            }
        }
    }

    public struct ContactPoint
    {
        public Vector3 point;
        public Collider thisCollider, otherCollider;
    }

    public class Collision
    {
        public Collider collider { get; internal set; }
        public ContactPoint[] contacts { get; internal set; }
        public GameObject gameObject { get { return collider.gameObject; } }
        public Transform transform { get { return collider.transform; } }
        public ContactPoint GetContact(int index) { return contacts[index]; }
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public float distance;
        public Collider collider;
        public Transform transform { get { return collider.transform; } }
    }

    public static class Physics
    {
        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance)
        {
            return Raycast(origin, direction, out RaycastHit _, maxDistance);
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance)
        {
            hit = default;
            Vector3 dir = direction.normalized;
            float best = float.MaxValue;
            foreach (Collider c in Object.FindObjectsOfType<Collider>().Where(c => c.enabled))
            {
                Bounds b = c.bounds;
                if (b.Contains(origin)) continue;
                float d = b.Intersect(origin, dir);
                if (d < 0 || d > maxDistance || d >= best) continue;
                best = d;
                hit = new RaycastHit { point = origin + dir * d, distance = d, collider = c };
            }
            return best <= maxDistance;
        }
    }
}
