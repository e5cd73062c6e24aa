// Stands in for the Unity engine (the host, not rebuilt here): plain 2D physics of boxes, with no
// rotation or scale. Bodies fall and move; a solid collider without a body stops a body's solid
// collider; touching colliders get the trigger and collision messages.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct Bounds
    {
        public Vector3 center, size;

        public Bounds(Vector3 center, Vector3 size) { this.center = center; this.size = size; }

        public Vector3 extents { get { return size * 0.5f; } }
        public Vector3 min { get { return center - extents; } }
        public Vector3 max { get { return center + extents; } }
    }

    public class Collider2D : Behaviour
    {
        [SerializeField] bool m_IsTrigger;
        [SerializeField] Vector2 m_Offset;

        public bool isTrigger { get { return m_IsTrigger; } set { m_IsTrigger = value; } }
        public Vector2 offset { get { return m_Offset; } set { m_Offset = value; } }

        internal virtual Vector2 Size { get { return new Vector2(0f, 0f); } }

        public Bounds bounds { get { return new Bounds(transform.position + (Vector3)offset, Size); } }

        /// <summary>The body on this object or the nearest parent, or null.</summary>
        public Rigidbody2D attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    Rigidbody2D body = t.gameObject.GetComponent<Rigidbody2D>();
                    if (body != null) return body;
                }
                return null;
            }
        }
    }

    public class BoxCollider2D : Collider2D
    {
        [SerializeField] Vector2 m_Size = new Vector2(1f, 1f);

        public Vector2 size { get { return m_Size; } set { m_Size = value; } }

        internal override Vector2 Size { get { return m_Size; } }
    }

    public class Rigidbody2D : Component
    {
        [SerializeField] Vector2 m_Velocity;
        [SerializeField] float m_GravityScale = 1f;

        public Vector2 velocity { get { return m_Velocity; } set { m_Velocity = value; } }
        public float gravityScale { get { return m_GravityScale; } set { m_GravityScale = value; } }
    }

    /// <summary>Keeps the values that a script sets; it pulls nothing.</summary>
    public class SpringJoint2D : Behaviour
    {
        public bool enableCollision { get; set; }
        public Rigidbody2D connectedBody { get; set; }
        public float distance { get; set; }
    }

    public class Collision2D
    {
        public Collider2D collider { get; internal set; }
        public GameObject gameObject { get { return collider.gameObject; } }
        public Transform transform { get { return collider.transform; } }
    }

    public static class Physics2D
    {
        /// <summary>
        /// Gravity is fixed here at -9.81 on y, scaled by each body's gravityScale. Unity instead
        /// reads it from Physics2D.gravity, which a script can change.
        /// </summary>
        const float gravity = -9.81f;
        const float contactGap = 0.01f, slop = 1e-4f;

        // Pairs in contact after the last step, and whether the pair was a trigger contact.
        static Dictionary<(Collider2D, Collider2D), bool> contacts = new Dictionary<(Collider2D, Collider2D), bool>();

        internal static void Clear() { contacts.Clear(); }

        static List<Collider2D> Colliders()
        {
            List<Collider2D> all = new List<Collider2D>();
            foreach (GameObject go in EngineHost.Live())
                foreach (Component c in go.components)
                    if (c is Collider2D col && col.enabled && !c.destroyPending) all.Add(col);
            return all;
        }

        /// <summary>Every active collider whose box meets the circle.</summary>
        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius)
        {
            return Colliders().FindAll(c =>
            {
                Bounds b = c.bounds;
                float dx = point.x - Math.Max(b.min.x, Math.Min(point.x, b.max.x));
                float dy = point.y - Math.Max(b.min.y, Math.Min(point.y, b.max.y));
                return dx * dx + dy * dy <= radius * radius;
            }).ToArray();
        }

        /// <summary>How far two boxes overlap along an axis (0 for x, 1 for y); negative when apart.</summary>
        static float Overlap(Bounds a, Bounds b, int axis)
        {
            return axis == 0
                ? Math.Min(a.max.x, b.max.x) - Math.Max(a.min.x, b.min.x)
                : Math.Min(a.max.y, b.max.y) - Math.Max(a.min.y, b.min.y);
        }

        internal static void Step(float dt)
        {
            List<Collider2D> colliders = Colliders();
            // Only colliders without a body stop a body here. In Unity, the solid colliders of two
            // dynamic bodies also push each other apart.
            List<Collider2D> walls = colliders.FindAll(c => !c.isTrigger && c.attachedRigidbody == null);
            foreach (GameObject go in EngineHost.Live())
            {
                Rigidbody2D body = go.GetComponent<Rigidbody2D>();
                if (body == null) continue;
                // Every body gets gravity and moves with no mass, drag or body type. In Unity, a
                // kinematic or static body ignores gravity.
                Vector2 v = body.velocity;
                v.y += gravity * body.gravityScale * dt;
                go.transform.position += (Vector3)(v * dt);
                // A wall pushes the body out along the shallower axis and stops it along that axis.
                foreach (Collider2D own in colliders.FindAll(c => !c.isTrigger && c.attachedRigidbody == body))
                    foreach (Collider2D wall in walls)
                    {
                        Bounds a = own.bounds, b = wall.bounds;
                        float ox = Overlap(a, b, 0), oy = Overlap(a, b, 1);
                        if (ox <= slop || oy <= slop) continue;
                        if (ox < oy)
                        {
                            go.transform.position += new Vector3(a.center.x >= b.center.x ? ox : -ox, 0f, 0f);
                            v.x = 0f;
                        }
                        else
                        {
                            go.transform.position += new Vector3(0f, a.center.y >= b.center.y ? oy : -oy, 0f);
                            v.y = 0f;
                        }
                    }
                body.velocity = v;
            }
            Report(colliders);
        }

        // Enter on the first step two colliders touch, Stay while they do, Exit on the first step they don't.
        static void Report(List<Collider2D> colliders)
        {
            Dictionary<(Collider2D, Collider2D), bool> now = new Dictionary<(Collider2D, Collider2D), bool>();
            Bounds[] boxes = colliders.ConvertAll(c => c.bounds).ToArray();
            Rigidbody2D[] bodies = colliders.ConvertAll(c => c.attachedRigidbody).ToArray();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    if ((bodies[i] == null && bodies[j] == null) || bodies[i] == bodies[j]) continue;
                    if (Overlap(boxes[i], boxes[j], 0) >= -contactGap && Overlap(boxes[i], boxes[j], 1) >= -contactGap)
                        now[(colliders[i], colliders[j])] = colliders[i].isTrigger || colliders[j].isTrigger;
                }
            foreach (KeyValuePair<(Collider2D, Collider2D), bool> pair in now)
                Dispatch(pair.Key.Item1, pair.Key.Item2, pair.Value, contacts.ContainsKey(pair.Key) ? "Stay" : "Enter");
            foreach (KeyValuePair<(Collider2D, Collider2D), bool> pair in contacts)
                if (!now.ContainsKey(pair.Key)) Dispatch(pair.Key.Item1, pair.Key.Item2, pair.Value, "Exit");
            contacts = now;
        }

        static void Dispatch(Collider2D a, Collider2D b, bool trigger, string phase)
        {
            if (trigger)
            {
                EngineHost.Notify(a.gameObject, "OnTrigger" + phase + "2D", b);
                EngineHost.Notify(b.gameObject, "OnTrigger" + phase + "2D", a);
            }
            else
            {
                EngineHost.Notify(a.gameObject, "OnCollision" + phase + "2D", new Collision2D { collider = b });
                EngineHost.Notify(b.gameObject, "OnCollision" + phase + "2D", new Collision2D { collider = a });
            }
        }
    }
}
