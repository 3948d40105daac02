// Stand-in for Unity's physics (UnityEngine: Physics, Collider, BoxCollider, Rigidbody,
// ForceMode, Collision, RaycastHit), plain: colliders are boxes around their transform; bodies
// move by their velocity each step; trigger colliders send OnTriggerEnter when another collider
// comes into them, and solid ones in contact with a body send OnCollisionStay each step.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode { VelocityChange }

    public class Collider : Component
    {
        public bool isTrigger;
        public bool enabled = true;
        public Vector3 center = Vector3.zero;
        public Vector3 size = Vector3.one;
        public Rigidbody attachedRigidbody => GetComponentInParent<Rigidbody>();
        public Bounds bounds => new Bounds(transform.position + Vector3.Scale(transform.lossyScale, center), Vector3.Scale(transform.lossyScale, size));
        internal bool Live => enabled && !destroyed && gameObject.activeInHierarchy;
    }

    public class BoxCollider : Collider { }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public Vector3 angularVelocity;
        public float mass = 1f;
        public bool isKinematic;

        /// <summary>VelocityChange, the one mode the game passes: the velocity changes by the force.</summary>
        public void AddForce(Vector3 force, ForceMode mode) => velocity += force;

        public void AddTorque(Vector3 torque) => angularVelocity += torque * (Time.fixedDeltaTime / mass);
    }

    public class Collision
    {
        public Collider collider;
        public Transform transform;
    }

    public struct RaycastHit
    {
        public Collider collider;
    }

    public static class Physics
    {
        private static HashSet<(Collider, Collider)> _touching = new HashSet<(Collider, Collider)>();

        private static List<Collider> Live() => Engine.AllComponents(typeof(Collider)).Cast<Collider>().Where(c => c.Live).ToList();

        /// <summary>Colliders whose box comes within the radius of the point, triggers too.</summary>
        public static Collider[] OverlapSphere(Vector3 position, float radius) =>
            Live().Where(c => Vector3.Distance(c.bounds.ClosestPoint(position), position) <= radius).ToArray();

        /// <summary>The nearest collider the ray enters within the distance; one holding the origin is skipped.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance = Mathf.Infinity)
        {
            hit = default;
            float best = maxDistance;
            foreach (Collider c in Live())
            {
                if (c.bounds.Contains(origin) || !c.bounds.IntersectRay(origin, direction.normalized, out float d) || d > best) continue;
                best = d;
                hit = new RaycastHit { collider = c };
            }
            return hit.collider != null;
        }

        internal static void Simulate(float dt)
        {
            foreach (Rigidbody body in Engine.AllComponents(typeof(Rigidbody)).Cast<Rigidbody>())
                if (!body.isKinematic && body.gameObject.activeInHierarchy)
                    body.transform.position += body.velocity * dt;

            List<Collider> live = Live();
            var touching = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < live.Count; i++)
            for (int j = i + 1; j < live.Count; j++)
            {
                Collider a = live[i], b = live[j];
                Rigidbody ra = a.attachedRigidbody, rb = b.attachedRigidbody;
                if (a.gameObject == b.gameObject || (ra != null && ra == rb) || !a.bounds.Intersects(b.bounds)) continue;
                if (a.isTrigger || b.isTrigger)
                {
                    touching.Add((a, b));
                    if (_touching.Contains((a, b))) continue;
                    Tell(a, "OnTriggerEnter", b);
                    Tell(b, "OnTriggerEnter", a);
                }
                else if (ra != null || rb != null)
                {
                    Tell(a, "OnCollisionStay", new Collision { collider = b, transform = rb != null ? rb.transform : b.transform });
                    Tell(b, "OnCollisionStay", new Collision { collider = a, transform = ra != null ? ra.transform : a.transform });
                }
            }
            _touching = touching;
        }

        private static void Tell(Collider c, string message, object arg)
        {
            if (c.Live) Engine.SendToObject(c.gameObject, message, arg);
        }

        internal static void Reset() => _touching.Clear();
    }
}
