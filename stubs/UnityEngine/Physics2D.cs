// Stands in for Unity's 2D physics: Rigidbody2D moves by its velocity and turns by its angular velocity;
// overlapping active box colliders (one on a Rigidbody2D's object) raise OnTriggerEnter2D/Exit2D when either
// is a trigger, else OnCollisionEnter2D, and a solid contact pushes the body back out of the other collider.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity { get; set; }
        public float angularVelocity { get; set; }
        public Vector2 position { get => transform.position; set => transform.position = new Vector3(value.x, value.y, transform.position.z); }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger { get; set; }
        public Rigidbody2D attachedRigidbody => GetComponentInParent<Rigidbody2D>();
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = Vector2.one;
        public Vector2 offset { get; set; }

        internal Rect Bounds
        {
            get
            {
                // Gives the axis-aligned box around the rotated box, so rotated colliders touch
                // sooner than in Unity, which tests the rotated box itself.
                Vector3 centre = transform.TransformPoint(offset);
                Vector3 scale = transform.lossyScale;
                float angle = transform.eulerAngles.z * Mathf.Deg2Rad;
                float cos = Math.Abs(Mathf.Cos(angle)), sin = Math.Abs(Mathf.Sin(angle));
                float hx = Math.Abs(size.x * scale.x) / 2f, hy = Math.Abs(size.y * scale.y) / 2f;
                return new Rect(centre.x, centre.y, cos * hx + sin * hy, sin * hx + cos * hy);
            }
        }
    }

    public class Collision2D
    {
        public Collider2D collider { get; }
        public GameObject gameObject => collider.gameObject;
        public Transform transform => collider.transform;

        internal Collision2D(Collider2D other) { collider = other; }
    }

    internal readonly struct Rect
    {
        public readonly float X, Y, HalfX, HalfY;

        public Rect(float x, float y, float halfX, float halfY) { X = x; Y = y; HalfX = halfX; HalfY = halfY; }

        public float OverlapX(Rect o) => HalfX + o.HalfX - Math.Abs(X - o.X);
        public float OverlapY(Rect o) => HalfY + o.HalfY - Math.Abs(Y - o.Y);
    }

    public static class Physics2D
    {
        private const float ContactSkin = 0.001f;
        private static readonly HashSet<(Collider2D, Collider2D)> Contacts = new HashSet<(Collider2D, Collider2D)>();

        internal static void Reset() => Contacts.Clear();

        internal static void Simulate(float deltaTime)
        {
            GameObject[] live = PlayerLoop.Objects.Where(o => o.InScene && o.activeInHierarchy).ToArray();
            foreach (Rigidbody2D body in live.Select(o => o.GetComponent<Rigidbody2D>()).Where(b => b != null))
            {
                // Bodies move only by their velocity, with no gravity, drag or mass, unlike Unity,
                // where a dynamic Rigidbody2D also falls under gravity.
                body.position += body.velocity * deltaTime;
                body.transform.rotation = Quaternion.AngleAxis(body.angularVelocity * deltaTime, Vector3.forward) * body.transform.rotation;
            }
            BoxCollider2D[] colliders = live.SelectMany(o => o._components.OfType<BoxCollider2D>()).Where(c => c.enabled).ToArray();
            HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Length; i++)
            {
                for (int j = i + 1; j < colliders.Length; j++)
                {
                    Touch(colliders[i], colliders[j], now);
                }
            }
            // Only trigger contacts send an exit message here; Unity also sends OnCollisionExit2D
            // and the Stay messages, which this stub never sends.
            foreach ((Collider2D a, Collider2D b) in Contacts.Where(c => !now.Contains(c)).ToArray())
            {
                if (a.isTrigger || b.isTrigger)
                {
                    PlayerLoop.Send(a.gameObject, "OnTriggerExit2D", b);
                    PlayerLoop.Send(b.gameObject, "OnTriggerExit2D", a);
                }
            }
            Contacts.Clear();
            Contacts.UnionWith(now);
        }

        private static void Touch(BoxCollider2D a, BoxCollider2D b, HashSet<(Collider2D, Collider2D)> now)
        {
            Rigidbody2D bodyA = a.attachedRigidbody, bodyB = b.attachedRigidbody;
            if ((bodyA == null && bodyB == null) || bodyA == bodyB)
            {
                return;
            }
            bool trigger = a.isTrigger || b.isTrigger;
            Rect ra = a.Bounds, rb = b.Bounds;
            float overlapX = ra.OverlapX(rb), overlapY = ra.OverlapY(rb);
            float skin = trigger ? 0f : -ContactSkin;
            if (overlapX <= skin || overlapY <= skin)
            {
                return;
            }
            bool isNew = !Contacts.Contains((a, b));
            now.Add((a, b));
            if (trigger)
            {
                if (isNew)
                {
                    PlayerLoop.Send(a.gameObject, "OnTriggerEnter2D", b);
                    PlayerLoop.Send(b.gameObject, "OnTriggerEnter2D", a);
                }
                return;
            }
            if (overlapX > 0f && overlapY > 0f)
            {
                // Only one body is pushed out, by the whole overlap, and its velocity stays
                // unchanged; Unity's solver also changes the velocities of dynamic bodies.
                Rigidbody2D body = bodyA ?? bodyB;
                float sign = body == bodyA ? 1f : -1f;
                Vector2 push = overlapX < overlapY
                    ? new Vector2(Math.Sign(ra.X - rb.X + 1e-6f) * overlapX * sign, 0f)
                    : new Vector2(0f, Math.Sign(ra.Y - rb.Y + 1e-6f) * overlapY * sign);
                body.position += push;
            }
            if (isNew)
            {
                PlayerLoop.Send(a.gameObject, "OnCollisionEnter2D", new Collision2D(b));
                PlayerLoop.Send(b.gameObject, "OnCollisionEnter2D", new Collision2D(a));
            }
        }
    }
}
