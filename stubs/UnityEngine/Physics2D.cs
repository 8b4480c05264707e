// Stand-in of Unity's 2D physics: axis-aligned boxes, no rotation. Each step moves the dynamic bodies, pushes
// one out of a solid collider it entered along the axis of least overlap, reflects that velocity component by
// the bounciness and sends OnCollisionEnter2D / OnTriggerEnter2D on a new contact.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public struct LayerMask
    {
        public int value;
        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int intVal) => new LayerMask { value = intVal };
    }

    public sealed class PhysicsMaterial2D : Object
    {
        public float bounciness;
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public PhysicsMaterial2D sharedMaterial;
        public virtual Bounds bounds => new Bounds(transform.position, Vector3.zero);
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        public override Bounds bounds
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return new Bounds(transform.position, new Vector3(size.x * Math.Abs(s.x), size.y * Math.Abs(s.y), 0));
            }
        }
    }

    public class Rigidbody2D : Component
    {
        /// <summary>
        /// Physics2D.Step skips kinematic bodies, so setting velocity never moves them here, while
        /// Unity still moves a kinematic Rigidbody2D by its velocity.
        /// </summary>
        public bool isKinematic;
        public float gravityScale = 1f;
        public float mass = 1f;
        [NonSerialized] public Vector2 velocity;
        [NonSerialized] Vector2 force;
        public void AddForce(Vector2 f) { force += f; }

        internal void Integrate(float dt)
        {
            velocity += (Physics2D.gravity * gravityScale + force / mass) * dt;
            force = Vector2.zero;
            transform.position += (Vector3)(velocity * dt);
        }
    }

    public sealed class Collision2D
    {
        public Collider2D collider { get; internal set; }
        public GameObject gameObject => collider.gameObject;
        public Transform transform => collider.transform;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
        public static implicit operator bool(RaycastHit2D hit) => hit.collider;
    }

    public static class Physics2D
    {
        public static Vector2 gravity = new Vector2(0, -9.81f);
        static HashSet<(int, int)> contacts = new HashSet<(int, int)>();

        static IEnumerable<Collider2D> Colliders() => EngineHost.Live<Collider2D>()
            .Where(c => c.enabled && c.bounds.size.x > 0 && c.bounds.size.y > 0);

        public static RaycastHit2D Linecast(Vector2 start, Vector2 end, int layerMask) => Cast(start, end, layerMask);

        /// <summary>A zero direction tests the point.</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask) =>
            Cast(origin, origin + direction.normalized * Math.Min(distance, 1e6f), layerMask);

        /// <summary>The nearest collider on the mask that the segment touches, triggers included; among equals, the
        /// last created (drawn on top).</summary>
        static RaycastHit2D Cast(Vector2 a, Vector2 b, int layerMask)
        {
            RaycastHit2D best = new RaycastHit2D();
            float bestT = float.MaxValue;
            foreach (Collider2D c in Colliders())
            {
                if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
                float? t = SegmentHit(a, b, c.bounds);
                if (t.HasValue && t.Value <= bestT)
                {
                    bestT = t.Value;
                    best = new RaycastHit2D { collider = c };
                }
            }
            return best;
        }

        static float? SegmentHit(Vector2 a, Vector2 b, Bounds box)
        {
            float t0 = 0, t1 = 1;
            float[] from = { a.x, a.y }, delta = { b.x - a.x, b.y - a.y };
            float[] min = { box.min.x, box.min.y }, max = { box.max.x, box.max.y };
            for (int i = 0; i < 2; i++)
            {
                if (Math.Abs(delta[i]) < 1e-9f)
                {
                    if (from[i] < min[i] || from[i] > max[i]) return null;
                    continue;
                }
                float p = (min[i] - from[i]) / delta[i], q = (max[i] - from[i]) / delta[i];
                t0 = Math.Max(t0, Math.Min(p, q));
                t1 = Math.Min(t1, Math.Max(p, q));
                if (t0 > t1) return null;
            }
            return t0;
        }

        internal static void Step(float dt)
        {
            var now = new HashSet<(int, int)>();
            foreach (Rigidbody2D body in EngineHost.Live<Rigidbody2D>().Where(b => !b.isKinematic).ToList())
            {
                if (!body) continue;
                body.Integrate(dt);
                foreach (Collider2D own in body.gameObject.components.OfType<Collider2D>().Where(c => c.enabled).ToList())
                    foreach (Collider2D other in Colliders().Where(c => c.gameObject != body.gameObject).ToList())
                        Touch(body, own, other, now);
            }
            contacts = now;
        }

        static void Touch(Rigidbody2D body, Collider2D own, Collider2D other, HashSet<(int, int)> now)
        {
            if (!own || !own.enabled || !other || !other.enabled) return;
            Bounds a = own.bounds, b = other.bounds;
            float overlapX = Math.Min(a.max.x, b.max.x) - Math.Max(a.min.x, b.min.x);
            float overlapY = Math.Min(a.max.y, b.max.y) - Math.Max(a.min.y, b.min.y);
            bool trigger = own.isTrigger || other.isTrigger;
            var key = own.id < other.id ? (own.id, other.id) : (other.id, own.id);
            if (overlapX <= 0 || overlapY <= 0)
            {
                if (!trigger && overlapX > -0.005f && overlapY > -0.005f && contacts.Contains(key)) now.Add(key);
                return;
            }
            if (now.Contains(key)) return;
            now.Add(key);
            // Only the body being stepped is pushed out and has its velocity changed; the other
            // collider's object is left where it is, whereas Unity resolves both bodies when both
            // are dynamic.
            if (!trigger)
            {
                float bounce = Math.Max(own.sharedMaterial ? own.sharedMaterial.bounciness : 0, other.sharedMaterial ? other.sharedMaterial.bounciness : 0);
                Vector2 v = body.velocity;
                if (overlapX < overlapY)
                {
                    float dir = a.center.x != b.center.x ? Math.Sign(a.center.x - b.center.x) : -Math.Sign(v.x);
                    body.transform.position += new Vector3(dir * overlapX, 0);
                    if (v.x * dir < 0) v.x = -v.x * bounce;
                }
                else
                {
                    float dir = a.center.y != b.center.y ? Math.Sign(a.center.y - b.center.y) : -Math.Sign(v.y);
                    body.transform.position += new Vector3(0, dir * overlapY);
                    if (v.y * dir < 0) v.y = -v.y * bounce;
                }
                body.velocity = v;
            }
            if (contacts.Contains(key)) return;
            if (trigger)
            {
                EngineHost.Send(own.gameObject, "OnTriggerEnter2D", other);
                EngineHost.Send(other.gameObject, "OnTriggerEnter2D", own);
            }
            else
            {
                EngineHost.Send(own.gameObject, "OnCollisionEnter2D", new Collision2D { collider = other });
                EngineHost.Send(other.gameObject, "OnCollisionEnter2D", new Collision2D { collider = own });
            }
        }

        internal static void Reset() => contacts.Clear();
    }
}
