// Stand-in for Unity's engine (UnityEngine): plain 2D physics. Boxes, rays, triggers, a falling body that lands on the ground.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum RigidbodyType2D { Dynamic = 0, Kinematic = 1, Static = 2 }

    public class Collider2D : Behaviour
    {
        [SerializeField] public bool isTrigger;
        public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
    }

    public class BoxCollider2D : Collider2D
    {
        [SerializeField] public Vector2 offset;
        [SerializeField] public Vector2 size = new Vector2(1, 1);

        /// <summary>From the position, the facing and the scale of the object.</summary>
        public override Bounds bounds
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return new Bounds(transform.TransformPoint(offset), new Vector3(Math.Abs(size.x * s.x), Math.Abs(size.y * s.y), 0));
            }
        }
    }

    public class Rigidbody2D : Component
    {
        [SerializeField] RigidbodyType2D type;
        [SerializeField] public bool freezeRotation;
        public Vector2 velocity;

        /// <summary>Turning a body Static stops it dead and ends its contacts; they start again when it lands.</summary>
        public RigidbodyType2D bodyType
        {
            get { return type; }
            set
            {
                if (value == RigidbodyType2D.Static && type != value) Physics2D.EndContacts(this);
                type = value;
                if (value == RigidbodyType2D.Static) velocity = Vector2.zero;
            }
        }

        public bool isKinematic
        {
            get { return type == RigidbodyType2D.Kinematic; }
            set { bodyType = value ? RigidbodyType2D.Kinematic : RigidbodyType2D.Dynamic; }
        }

        /// <summary>A force acts for one physics step of 1/50 s on a mass of 1.</summary>
        public void AddForce(Vector2 force)
        {
            // Mass is not modelled and the step is fixed at 0.02 s; Unity divides the force by the
            // body's mass and uses the current fixed time step.
            if (type == RigidbodyType2D.Dynamic) velocity += force * 0.02f;
        }
    }

    public class Collision2D
    {
        public Collider2D collider { get; internal set; }
        public GameObject gameObject { get { return collider.gameObject; } }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
        public Vector2 point { get; internal set; }
        public float distance { get; internal set; }
    }

    public static class LayerMask
    {
        /// <summary>
        /// Layer names come from this fixed table, not from project settings; an unknown name gives
        /// -1, as in Unity.
        /// </summary>
        static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "Player", "PlayerUsingSkill", "Enemy", "Ground", "Effect" };
        public static int NameToLayer(string layerName) { return Array.IndexOf(names, layerName); }
    }

    public static class Physics2D
    {
        public const float gravity = 9.81f;
        const float friction = 0.4f;
        static readonly HashSet<(Collider2D, Collider2D)> triggerPairs = new HashSet<(Collider2D, Collider2D)>();
        static readonly HashSet<(Rigidbody2D, Collider2D)> contacts = new HashSet<(Rigidbody2D, Collider2D)>();

        internal static void Clear() { triggerPairs.Clear(); contacts.Clear(); }

        internal static void EndContacts(Rigidbody2D body)
        {
            foreach (var k in contacts.Where(k => k.Item1 == (object)body).ToList())
                Leave(body, body.GetComponents<Collider2D>().FirstOrDefault(c => !c.isTrigger), k.Item2);
        }

        static bool Overlap(Bounds a, Bounds b)
        {
            return a.min.x < b.max.x && a.max.x > b.min.x && a.min.y < b.max.y && a.max.y > b.min.y;
        }

        /// <summary>Every active collider the segment meets, nearest first; one that holds the origin counts at distance 0.</summary>
        public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction, float distance = float.PositiveInfinity)
        {
            var hits = new List<RaycastHit2D>();
            Vector2 dir = direction.normalized;
            foreach (var c in Engine.LiveComponents<Collider2D>())
            {
                // Every collider is tested by its bounds box rather than its true shape, and there
                // is no layer mask to pass; only layer 2 is skipped.
                if (c.gameObject.layer == 2) continue;
                Bounds b = c.bounds;
                float tMin = 0f, tMax = distance;
                if (!Slab(origin.x, dir.x, b.min.x, b.max.x, ref tMin, ref tMax) || !Slab(origin.y, dir.y, b.min.y, b.max.y, ref tMin, ref tMax)) continue;
                hits.Add(new RaycastHit2D { collider = c, distance = tMin, point = origin + dir * tMin });
            }
            return hits.OrderBy(h => h.distance).ToArray();
        }

        static bool Slab(float o, float d, float min, float max, ref float tMin, ref float tMax)
        {
            if (Math.Abs(d) < 1e-8f) return o >= min && o <= max;
            float t1 = (min - o) / d, t2 = (max - o) / d;
            if (t1 > t2) { float t = t1; t1 = t2; t2 = t; }
            tMin = Math.Max(tMin, t1);
            tMax = Math.Min(tMax, t2);
            return tMin <= tMax;
        }

        internal static void Simulate()
        {
            // One step uses the frame's Time.deltaTime, not Unity's separate fixed time step.
            float dt = Time.deltaTime;
            var colliders = Engine.LiveComponents<Collider2D>().ToList();
            // Solid contacts exist only between a Dynamic body's first non-trigger collider and
            // colliders with no Rigidbody2D; Unity also lets bodies collide with each other.
            var grounds = colliders.Where(c => !c.isTrigger && c.GetComponent<Rigidbody2D>() == null).ToList();
            foreach (var body in Engine.LiveComponents<Rigidbody2D>())
                Move(body, grounds, dt);

            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    var a = colliders[i];
                    var b = colliders[j];
                    // Trigger messages go to any overlapping pair with a trigger, even when
                    // neither object has a Rigidbody2D, which Unity requires for trigger events.
                    if ((a.isTrigger || b.isTrigger) && a.gameObject != b.gameObject && Overlap(a.bounds, b.bounds)) now.Add((a, b));
                }
            foreach (var p in now)
                Send(p, triggerPairs.Contains(p) ? "OnTriggerStay2D" : "OnTriggerEnter2D");
            foreach (var p in triggerPairs.ToArray())
                if (!now.Contains(p) && p.Item1 && p.Item2) Send(p, "OnTriggerExit2D");
            triggerPairs.Clear();
            triggerPairs.UnionWith(now);
        }

        static void Send((Collider2D a, Collider2D b) p, string message)
        {
            Message(p.a.gameObject, message, p.b);
            Message(p.b.gameObject, message, p.a);
        }

        static void Message(GameObject target, string message, object argument)
        {
            if (target.destroyed) return;
            foreach (var c in target.components.ToArray())
                if (c is MonoBehaviour mb && !mb.destroyed && mb.awoken) Engine.Invoke(mb, message, argument, true, true, out _);
        }

        static void Land(Rigidbody2D body, Collider2D box, Collider2D g)
        {
            body.velocity = new Vector2(contacts.Contains((body, g)) ? body.velocity.x : 0f, 0f);
            if (contacts.Add((body, g)))
            {
                Message(body.gameObject, "OnCollisionEnter2D", new Collision2D { collider = g });
                Message(g.gameObject, "OnCollisionEnter2D", new Collision2D { collider = box });
            }
        }

        static void Leave(Rigidbody2D body, Collider2D box, Collider2D g)
        {
            contacts.Remove((body, g));
            Message(body.gameObject, "OnCollisionExit2D", new Collision2D { collider = g });
            if (g && box != null) Message(g.gameObject, "OnCollisionExit2D", new Collision2D { collider = box });
        }

        /// <summary>A Dynamic body left inside a collider is pushed out the shortest way; pushed up, it stands on it.</summary>
        static void PushOut(Rigidbody2D body, Collider2D box, List<Collider2D> grounds)
        {
            foreach (var g in grounds)
            {
                Bounds b = box.bounds, gb = g.bounds;
                float up = gb.max.y - b.min.y, down = b.max.y - gb.min.y, right = gb.max.x - b.min.x, left = b.max.x - gb.min.x;
                float least = Math.Min(Math.Min(up, down), Math.Min(right, left));
                if (least <= 1e-3f) continue;
                if (least == up)
                {
                    body.transform.position = body.transform.position + new Vector3(0, up, 0);
                    if (body.velocity.y <= 0f) Land(body, box, g);
                }
                else if (least == down)
                {
                    body.transform.position = body.transform.position - new Vector3(0, down, 0);
                    body.velocity.y = Math.Min(body.velocity.y, 0f);
                }
                else
                {
                    body.transform.position = body.transform.position + new Vector3(least == right ? right : -left, 0, 0);
                    body.velocity.x = 0f;
                }
            }
        }

        /// <summary>A Dynamic body falls and lands on the top of a ground collider; both sides hear of the contact.</summary>
        static void Move(Rigidbody2D body, List<Collider2D> grounds, float dt)
        {
            var box = body.GetComponents<Collider2D>().FirstOrDefault(c => !c.isTrigger && !c.destroyed);
            var touching = contacts.Where(k => k.Item1 == (object)body).ToList();
            if (body.bodyType == RigidbodyType2D.Dynamic)
            {
                bool grounded = touching.Count > 0 && body.velocity.y <= 0f;
                if (grounded)
                {
                    body.velocity.y = 0f;
                    float slow = friction * gravity * dt;
                    body.velocity.x = Math.Abs(body.velocity.x) <= slow ? 0f : body.velocity.x - Math.Sign(body.velocity.x) * slow;
                }
                else body.velocity.y -= gravity * dt;
                float oldBottom = box != null ? box.bounds.min.y : body.transform.position.y;
                body.transform.position = body.transform.position + (Vector3)(body.velocity * dt);
                if (box != null && body.velocity.y <= 0f)
                {
                    Bounds b = box.bounds;
                    foreach (var g in grounds)
                    {
                        Bounds gb = g.bounds;
                        bool above = b.min.x < gb.max.x && b.max.x > gb.min.x && oldBottom >= gb.max.y - 1e-3f && b.min.y <= gb.max.y + 1e-3f;
                        if (!above) continue;
                        body.transform.position = body.transform.position + new Vector3(0, gb.max.y - b.min.y, 0);
                        Land(body, box, g);
                        break;
                    }
                }
                if (box != null) PushOut(body, box, grounds);
            }
            if (box == null) return;
            foreach (var k in touching)
            {
                Bounds b = box.bounds, gb = k.Item2.bounds;
                bool still = k.Item2 && b.min.x < gb.max.x && b.max.x > gb.min.x && Math.Abs(b.min.y - gb.max.y) < 2e-3f;
                if (!still) Leave(body, box, k.Item2);
            }
        }
    }
}
