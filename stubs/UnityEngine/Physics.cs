// Stand-in for the Unity engine: plain physics. Rigidbodies move by their velocity each frame;
// sphere colliders that begin to overlap, one of them with a rigidbody, send OnCollisionEnter to
// both objects.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

    public class Rigidbody : Component
    {
        public Vector3 velocity, angularVelocity;
        public bool useGravity = true;
        public float mass = 1f;
        public float maxAngularVelocity = 7f;
        bool kinematic;

        /// <summary>Switching it on clears the motion.</summary>
        public bool isKinematic
        {
            get { return kinematic; }
            set { kinematic = value; if (value) { velocity = Vector3.zero; angularVelocity = Vector3.zero; } }
        }

        public void AddForce(Vector3 force, ForceMode mode) { velocity += Change(force, mode); }

        public void AddRelativeTorque(Vector3 torque, ForceMode mode)
        {
            angularVelocity += Change(transform.rotation * torque, mode);
            if (angularVelocity.magnitude > maxAngularVelocity) angularVelocity = angularVelocity.normalized * maxAngularVelocity;
        }

        Vector3 Change(Vector3 amount, ForceMode mode)
        {
            switch (mode)
            {
                case ForceMode.Force: return amount / mass * Time.deltaTime;
                case ForceMode.Acceleration: return amount * Time.deltaTime;
                case ForceMode.Impulse: return amount / mass;
                default: return amount;
            }
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;

        internal Rigidbody attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent) if (t.GetComponent<Rigidbody>() != null) return t.GetComponent<Rigidbody>();
                return null;
            }
        }
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
    }

    public class Collision
    {
        public GameObject gameObject { get; internal set; }
    }

    public static class Physics
    {
        static HashSet<(int, int)> touching = new HashSet<(int, int)>();

        internal static void Clear() { touching.Clear(); }

        static List<SphereCollider> Colliders()
        {
            List<SphereCollider> found = new List<SphereCollider>();
            foreach (GameObject g in Engine.SceneObjects())
            {
                if (!g.activeInHierarchy) continue;
                foreach (Component c in g.components) if (c is SphereCollider s && s.enabled) found.Add(s);
            }
            return found;
        }

        /// <summary>The active colliders that reach into the sphere.</summary>
        public static Collider[] OverlapSphere(Vector3 position, float radius)
        {
            List<Collider> hits = new List<Collider>();
            foreach (SphereCollider c in Colliders()) if ((c.transform.position - position).magnitude <= radius + c.radius) hits.Add(c);
            return hits.ToArray();
        }

        internal static void Simulate(float deltaTime)
        {
            foreach (GameObject g in Engine.SceneObjects())
            {
                Rigidbody rb = g.GetComponent<Rigidbody>();
                // Only velocity moves a body in this stub; useGravity, mass and angularVelocity
                // have no effect on the motion, unlike Unity, which applies gravity and spin.
                if (rb != null && !rb.isKinematic && g.activeInHierarchy) g.transform.position += rb.velocity * deltaTime;
            }
            List<SphereCollider> colliders = Colliders();
            HashSet<(int, int)> now = new HashSet<(int, int)>();
            List<(SphereCollider, SphereCollider)> entered = new List<(SphereCollider, SphereCollider)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    SphereCollider a = colliders[i], b = colliders[j];
                    Rigidbody ra = a.attachedRigidbody, rb = b.attachedRigidbody;
                    // A pair counts here when either side has any rigidbody, kinematic ones
                    // included; Unity sends collision messages only when at least one body is
                    // non-kinematic.
                    if ((ra == null && rb == null) || ra == rb) continue;
                    float reach = a.radius + b.radius;
                    if ((a.transform.position - b.transform.position).sqrMagnitude > reach * reach) continue;
                    (int, int) key = (a.id, b.id);
                    now.Add(key);
                    if (!touching.Contains(key)) entered.Add((a, b));
                }
            }
            touching = now;
            foreach ((SphereCollider a, SphereCollider b) in entered)
            {
                Engine.Message(a.gameObject, "OnCollisionEnter", new Collision { gameObject = b.gameObject });
                Engine.Message(b.gameObject, "OnCollisionEnter", new Collision { gameObject = a.gameObject });
            }
        }
    }
}
