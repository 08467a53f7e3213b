// Stand-in for Unity's 2D physics (Rigidbody2D, Collider2D, BoxCollider2D, CircleCollider2D, Collision2D,
// Physics2D): plain axis-aligned boxes. Each fixed step (Physics2D.Simulate, run by the frame loop) bodies
// move by their velocity and gravity, a solid contact pushes a dynamic body out along the axis of least
// penetration and stops its motion into the other, and the trigger and collision messages
// (Enter/Stay/Exit2D) are sent by name to both objects, and to each collider's body object.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        internal static readonly List<Rigidbody2D> all = new List<Rigidbody2D>();

        public Vector2 velocity;
        public float gravityScale = 1f;
        /// <summary>A kinematic body moves by its velocity only: no gravity, forces or pushing.</summary>
        public bool isKinematic;

        public Rigidbody2D() { all.Add(this); }

        public Vector2 position
        {
            get { return transform.position; }
            set { transform.position = new Vector3(value.x, value.y, transform.position.z); }
        }

        /// <summary>An impulse (the only mode the game uses) changes the velocity at once; every body has mass 1.</summary>
        public void AddForce(Vector2 f, ForceMode2D mode)
        {
            if (!isKinematic)
                velocity += f;
        }
    }

    public abstract class Collider2D : Behaviour
    {
        internal static readonly List<Collider2D> all = new List<Collider2D>();
        public bool isTrigger;
        public Vector2 offset;

        protected Collider2D() { all.Add(this); }

        /// <summary>The body on this object or the nearest parent, as in Unity.</summary>
        public Rigidbody2D attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                    if (t.GetComponent<Rigidbody2D>() is Rigidbody2D rb)
                        return rb;
                return null;
            }
        }

        /// <summary>The size of the box in local units (a circle gives its bounding box).</summary>
        internal abstract Vector2 LocalSize { get; }

        /// <summary>The axis-aligned box in world space.</summary>
        public Bounds bounds
        {
            get
            {
                Vector3 s = transform.lossyScale, p = transform.position;
                Vector2 size = LocalSize;
                return new Bounds(new Vector3(p.x + offset.x * s.x, p.y + offset.y * s.y, p.z),
                    new Vector3(Math.Abs(size.x * s.x), Math.Abs(size.y * s.y), 0f));
            }
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;
        internal override Vector2 LocalSize => size;
    }

    /// <summary>Of radius 0.5 (nothing sets another).</summary>
    public class CircleCollider2D : Collider2D
    {
        internal override Vector2 LocalSize => Vector2.one;
    }

    /// <summary>A contact as one side sees it: collider and gameObject are the other side's.</summary>
    public class Collision2D
    {
        public Collider2D collider { get; internal set; }
        /// <summary>The other body's velocity less this one's, at the step of the contact.</summary>
        public Vector2 relativeVelocity { get; internal set; }
        public GameObject gameObject => collider.gameObject;
    }

    public static class Physics2D
    {
        public static Vector2 gravity = new Vector2(0f, -9.81f);

        /// <summary>Distance under which two boxes count as touching.</summary>
        const float ContactOffset = 0.01f;

        class Contact
        {
            public Collider2D a, b;     // a always has a body
            public Rigidbody2D ra, rb;  // the dynamic bodies, which get pushed
            public bool trigger;
            public Vector2 relVel;      // b's velocity less a's
            public float depth;
        }

        static Dictionary<(int, int), Contact> contacts = new Dictionary<(int, int), Contact>();

        /// <summary>One fixed step: move the bodies, push them out of solid contacts, send the messages.</summary>
        public static void Simulate(float step)
        {
            Rigidbody2D.all.RemoveAll(o => o == null);
            Collider2D.all.RemoveAll(o => o == null);
            var bodyOf = new Dictionary<Collider2D, Rigidbody2D>();
            foreach (Rigidbody2D rb in Rigidbody2D.all.ToArray())
            {
                if (rb.gameObject == null || !rb.gameObject.activeInHierarchy)
                    continue;
                Move(rb, step);
                foreach (Collider2D c in rb.GetComponentsInChildren<Collider2D>())
                    if (c.isActiveAndEnabled && c.attachedRigidbody == rb)
                        bodyOf[c] = rb;
            }

            // Only pairs with a body on at least one side are looked at: static tiles never meet.
            List<Collider2D> live = Collider2D.all.FindAll(c => c.isActiveAndEnabled);
            var box = new Dictionary<Collider2D, Bounds>();
            foreach (Collider2D c in live)
                box[c] = c.bounds;
            var now = new Dictionary<(int, int), Contact>();
            foreach (var moving in bodyOf)
            {
                Collider2D a = moving.Key;
                Rigidbody2D ra = moving.Value;
                foreach (Collider2D b in live)
                {
                    bodyOf.TryGetValue(b, out Rigidbody2D rb);
                    if (b == a || rb == ra || now.ContainsKey(Key(a, b)))
                        continue;
                    bool trigger = a.isTrigger || b.isTrigger;
                    bool bDynamic = rb != null && !rb.isKinematic;
                    if (!trigger && ra.isKinematic && !bDynamic)
                        continue;
                    float depth = Penetration(box[a], box[b], out _);
                    if (depth < -ContactOffset)
                        continue;
                    now[Key(a, b)] = new Contact
                    {
                        a = a, b = b, trigger = trigger, depth = depth,
                        relVel = (rb != null ? rb.velocity : Vector2.zero) - ra.velocity,
                        ra = ra.isKinematic ? null : ra, rb = bDynamic ? rb : null
                    };
                }
            }
            // The deepest contacts are settled first, so a body sliding over a row of tiles is held up
            // by the tile under it and does not catch on the seam to the next one.
            var solid = new List<Contact>();
            foreach (Contact c in now.Values)
                if (!c.trigger)
                    solid.Add(c);
            solid.Sort((x, y) => y.depth.CompareTo(x.depth));
            foreach (Contact c in solid)
                Resolve(c);

            var old = contacts;
            contacts = now;
            foreach (var kv in now)
            {
                bool stay = old.TryGetValue(kv.Key, out Contact was) && was.trigger == kv.Value.trigger;
                Send(kv.Value, stay ? "Stay2D" : "Enter2D");
            }
            foreach (var kv in old)
                if (!now.TryGetValue(kv.Key, out Contact c) || c.trigger != kv.Value.trigger)
                    Send(kv.Value, "Exit2D");
        }

        static (int, int) Key(Collider2D a, Collider2D b)
        {
            int x = a.GetInstanceID(), y = b.GetInstanceID();
            return x <= y ? (x, y) : (y, x);
        }

        static void Move(Rigidbody2D rb, float step)
        {
            if (!rb.isKinematic)
                rb.velocity += gravity * rb.gravityScale * step;
            if (rb.velocity != Vector2.zero)
                rb.position += rb.velocity * step;
        }

        /// <summary>
        /// How deep two boxes overlap along the axis of least penetration (negative: the gap), and
        /// the direction that pushes a out of b along that axis.
        /// </summary>
        static float Penetration(Bounds a, Bounds b, out Vector2 normal)
        {
            float px = Math.Min(a.max.x - b.min.x, b.max.x - a.min.x);
            float py = Math.Min(a.max.y - b.min.y, b.max.y - a.min.y);
            if (px < py)
                normal = new Vector2(a.center.x >= b.center.x ? 1f : -1f, 0f);
            else
                normal = new Vector2(0f, a.center.y >= b.center.y ? 1f : -1f);
            return Math.Min(px, py);
        }

        /// <summary>Pushes the dynamic side(s) apart and stops their motion into each other.</summary>
        static void Resolve(Contact c)
        {
            float depth = Penetration(c.a.bounds, c.b.bounds, out Vector2 n);
            if (depth <= 0f)
                return;
            float shareA = c.ra == null ? 0f : c.rb == null ? 1f : 0.5f;
            Push(c.ra, n, depth * shareA);
            Push(c.rb, -n, depth * (1f - shareA));
        }

        static void Push(Rigidbody2D body, Vector2 n, float by)
        {
            if (body == null)
                return;
            body.position += n * by;
            if (Vector2.Dot(body.velocity, n) < 0f)
                body.velocity = n.x != 0f ? new Vector2(0f, body.velocity.y) : new Vector2(body.velocity.x, 0f);
        }

        static void Send(Contact c, string phase)
        {
            if (c.trigger)
            {
                Deliver(c.a, "OnTrigger" + phase, c.b);
                Deliver(c.b, "OnTrigger" + phase, c.a);
                return;
            }
            Deliver(c.a, "OnCollision" + phase, new Collision2D { collider = c.b, relativeVelocity = c.relVel });
            Deliver(c.b, "OnCollision" + phase, new Collision2D { collider = c.a, relativeVelocity = -c.relVel });
        }

        /// <summary>To the collider's object, and to its body's object when that is another one.</summary>
        static void Deliver(Collider2D self, string message, object arg)
        {
            if (self == null)
                return;
            GameObject go = self.gameObject;
            go.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
            Rigidbody2D rb = self.attachedRigidbody;
            if (rb != null && rb.gameObject != go)
                rb.gameObject.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
        }
    }
}
