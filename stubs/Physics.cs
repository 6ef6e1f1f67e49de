// Stand-in for the Unity engine's physics (not the engine itself): rigid bodies that gravity, drag
// and forces move, and box colliders that report each new contact. Contacts are not resolved.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode
    {
        Force,
        Impulse
    }

    public class Rigidbody : Component
    {
        public float mass = 1f;
        public float drag;
        public bool useGravity = true;
        public Vector3 velocity;

        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            velocity += force / mass * (mode == ForceMode.Force ? Time.deltaTime : 1f);
        }

        public void MovePosition(Vector3 position)
        {
            transform.position = position;
        }

        internal void Move(float dt)
        {
            if (useGravity)
            {
                velocity += Physics.gravity * dt;
            }
            velocity *= System.Math.Max(0f, 1f - drag * dt);
            transform.position += velocity * dt;
        }
    }

    /// <summary>
    /// An axis-aligned box of the given size around its object's position.
    /// </summary>
    public class BoxCollider : Component
    {
        public Vector3 size = new Vector3(1f, 1f, 1f);

        internal bool Touches(BoxCollider other)
        {
            Vector3 gap = transform.position - other.transform.position;
            Vector3 reach = (size + other.size) / 2f;
            return System.Math.Abs(gap.x) < reach.x && System.Math.Abs(gap.y) < reach.y && System.Math.Abs(gap.z) < reach.z;
        }
    }

    public class Collision
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);
        internal static HashSet<(BoxCollider, BoxCollider)> contacts = new HashSet<(BoxCollider, BoxCollider)>();

        /// <summary>
        /// Moves the bodies, then calls OnCollisionEnter on both objects of each pair that has
        /// started to overlap, where one of the two has a Rigidbody.
        /// </summary>
        internal static void Simulate(float dt)
        {
            foreach (Rigidbody body in Engine.Live<Rigidbody>())
            {
                body.Move(dt);
            }
            BoxCollider[] colliders = Engine.Live<BoxCollider>();
            HashSet<(BoxCollider, BoxCollider)> touching = new HashSet<(BoxCollider, BoxCollider)>();
            for (int i = 0; i < colliders.Length; i++)
            {
                for (int j = i + 1; j < colliders.Length; j++)
                {
                    BoxCollider a = colliders[i];
                    BoxCollider b = colliders[j];
                    if ((a.GetComponent<Rigidbody>() != null || b.GetComponent<Rigidbody>() != null) && a.Touches(b))
                    {
                        touching.Add((a, b));
                        if (!contacts.Contains((a, b)))
                        {
                            Enter(a.gameObject, b.gameObject);
                            Enter(b.gameObject, a.gameObject);
                        }
                    }
                }
            }
            contacts = touching;
        }

        static void Enter(GameObject obj, GameObject other)
        {
            foreach (MonoBehaviour behaviour in obj.components.OfType<MonoBehaviour>().ToArray())
            {
                Engine.Call(behaviour, "OnCollisionEnter", new Collision { gameObject = other });
            }
        }
    }
}
