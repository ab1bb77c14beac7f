// Stand-in for the Unity engine (UnityEngine): a plain 2D physics with no collision response.
// Bodies move by velocity and gravity; box and circle overlaps send the enter and exit messages.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Physics2D
    {
        public static Vector2 gravity = new Vector2(0f, -9.81f);

        static readonly Dictionary<(int, int), (Collider2D, Collider2D)> touching = new Dictionary<(int, int), (Collider2D, Collider2D)>();

        internal static void Step(float dt)
        {
            foreach (var body in Engine.Collect<Rigidbody2D>())
            {
                body.velocity += body.force / body.mass * dt + gravity * body.gravityScale * dt;
                body.force = Vector2.zero;
                body.transform.position += (Vector3)(body.velocity * dt);
            }

            var colliders = Engine.Collect<Collider2D>().FindAll(c => c.Live);
            var bodies = colliders.ConvertAll(c => c.GetComponentInParent<Rigidbody2D>());
            // A pair whose collider is no longer Live is dropped with no exit message. Unity, with
            // Physics2D.callbacksOnDisable at its default of true, sends OnTriggerExit2D or
            // OnCollisionExit2D when a collider in contact is disabled.
            foreach (var pair in new List<(int, int)>(touching.Keys))
            {
                if (!touching[pair].Item1.Live || !touching[pair].Item2.Live)
                {
                    touching.Remove(pair);
                }
            }
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    if (bodies[i] != bodies[j])
                    {
                        Test(colliders[i], colliders[j]);
                    }
                }
            }
        }

        static void Test(Collider2D a, Collider2D b)
        {
            if (!a.Live || !b.Live)
            {
                return;
            }
            var key = (a.id, b.id);
            bool overlap = a.Overlaps(b);
            if (overlap == touching.ContainsKey(key))
            {
                return;
            }
            if (overlap)
            {
                touching[key] = (a, b);
            }
            else
            {
                touching.Remove(key);
            }
            string message = (a.isTrigger || b.isTrigger ? "OnTrigger" : "OnCollision") + (overlap ? "Enter2D" : "Exit2D");
            Notify(a, b, message);
            Notify(b, a, message);
        }

        static void Notify(Collider2D self, Collider2D other, string message)
        {
            object argument = message.StartsWith("OnTrigger") ? other : new Collision2D(other);
            foreach (var component in self.gameObject.components.ToArray())
            {
                if (component is MonoBehaviour)
                {
                    Engine.Send(component, message, argument);
                }
            }
        }

        internal static void Forget(Collider2D collider)
        {
            foreach (var pair in new List<(int, int)>(touching.Keys))
            {
                if (pair.Item1 == collider.id || pair.Item2 == collider.id)
                {
                    touching.Remove(pair);
                }
            }
        }
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1f;
        public float mass = 1f;
        internal Vector2 force;

        public void AddForce(Vector2 force)
        {
            this.force += force;
        }
    }

    public class Collision2D
    {
        public Collision2D(Collider2D other)
        {
            collider = other;
        }

        public Collider2D collider { get; }

        public GameObject gameObject
        {
            get { return collider.gameObject; }
        }
    }

    public abstract class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;

        internal bool Live
        {
            get { return !destroyed && enabled && gameObject.activeInHierarchy; }
        }

        internal Vector2 Center
        {
            get { return transform.position + transform.rotation * Vector3.Scale(transform.lossyScale, offset); }
        }

        internal override void OnEnabledChanged()
        {
            if (!enabled)
            {
                // The pairs are forgotten without Exit messages, so re-enabling the collider while
                // it still overlaps sends Enter again.
                Physics2D.Forget(this);
            }
        }

        internal abstract bool Overlaps(Collider2D other);

        /// <summary>
        /// The half size of the box that holds this shape, along the world axes.
        /// </summary>
        internal abstract Vector2 Extents { get; }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;

        internal Vector2 Half
        {
            get
            {
                var scale = transform.lossyScale;
                return new Vector2(Mathf.Abs(size.x * scale.x), Mathf.Abs(size.y * scale.y)) / 2f;
            }
        }

        internal override Vector2 Extents
        {
            get
            {
                Vector2 right = transform.rotation * Vector3.right;
                Vector2 up = transform.rotation * Vector3.up;
                var half = Half;
                return new Vector2(Mathf.Abs(right.x) * half.x + Mathf.Abs(up.x) * half.y, Mathf.Abs(right.y) * half.x + Mathf.Abs(up.y) * half.y);
            }
        }

        internal override bool Overlaps(Collider2D other)
        {
            if (other is CircleCollider2D circle)
            {
                return circle.Overlaps(this);
            }
            // Box against box compares the world-axis boxes from Extents. Two rotated boxes can
            // therefore report an overlap while their shapes are apart, for example two boxes
            // turned 45 degrees whose corners only come near each other. Unity tests the rotated
            // shapes themselves.
            var d = Center - other.Center;
            var e = Extents + other.Extents;
            return Mathf.Abs(d.x) < e.x && Mathf.Abs(d.y) < e.y;
        }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;

        float Radius
        {
            get
            {
                var scale = transform.lossyScale;
                return radius * Mathf.Max(Mathf.Abs(scale.x), Mathf.Abs(scale.y));
            }
        }

        internal override Vector2 Extents
        {
            get { return new Vector2(Radius, Radius); }
        }

        internal override bool Overlaps(Collider2D other)
        {
            var d = Center - other.Center;
            if (other is CircleCollider2D circle)
            {
                return d.sqrMagnitude < (Radius + circle.Radius) * (Radius + circle.Radius);
            }
            // Into the box's own axes, then the box point nearest to the centre.
            var box = (BoxCollider2D)other;
            Vector2 right = box.transform.rotation * Vector3.right;
            Vector2 up = box.transform.rotation * Vector3.up;
            var half = box.Half;
            var local = new Vector2(Vector3.Dot(d, right), Vector3.Dot(d, up));
            var nearest = new Vector2(Mathf.Clamp(local.x, -half.x, half.x), Mathf.Clamp(local.y, -half.y, half.y));
            return (local - nearest).sqrMagnitude < Radius * Radius;
        }
    }
}
