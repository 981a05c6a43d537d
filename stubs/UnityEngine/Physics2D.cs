// Stand-in for the Unity engine's 2D physics: box and circle colliders as world boxes (no rotation),
// bodies that fall and rest on solid colliders, Linecast, and the trigger and collision messages.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public abstract class Collider2D : Behaviour
    {
        static int ids;
        internal readonly int id = ++ids;
        static Collider2D() { Physics2D.Hook(); }
        public bool isTrigger;
        public Vector2 offset;
        internal abstract float Half(float sx, float sy, out float hy);

        internal Aabb Box()
        {
            Transform t = transform;
            Vector3 s = t.lossyScale, p = t.position;
            float hy, hx = Half(Math.Abs(s.x), Math.Abs(s.y), out hy), cx = p.x + offset.x * s.x, cy = p.y + offset.y * s.y;
            return new Aabb { x0 = cx - hx, y0 = cy - hy, x1 = cx + hx, y1 = cy + hy };
        }

        internal Rigidbody2D Body()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                Rigidbody2D rb = t.GetComponent<Rigidbody2D>();
                if (rb != null) return rb;
            }
            return null;
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;
        internal override float Half(float sx, float sy, out float hy) { hy = size.y * sy / 2; return size.x * sx / 2; }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
        internal override float Half(float sx, float sy, out float hy) { return hy = radius * Math.Max(sx, sy); }
    }

    public class Rigidbody2D : Component
    {
        static Rigidbody2D() { Physics2D.Hook(); }
        bool kinematic;
        internal float spin;
        public float gravityScale = 1, mass = 1;
        public Vector2 velocity;
        public bool freezeRotation;

        // Kinematic bodies are moved by scripts only; becoming kinematic drops the speed it had.
        public bool isKinematic
        {
            get { return kinematic; }
            set { kinematic = value; if (value) { velocity = Vector2.zero; spin = 0; } }
        }

        public void AddForce(Vector2 force) { velocity += force * Time.fixedDeltaTime / mass; }
        /// <summary>
        /// Torque is added straight to spin here, unlike Unity, where it changes angular velocity
        /// by torque times the step over the body's inertia.
        /// </summary>
        public void AddTorque(float torque) { spin += torque; }
    }

    internal struct Aabb
    {
        public float x0, y0, x1, y1;
    }

    public class Collision2D
    {
        public readonly Collider2D collider;
        public readonly GameObject gameObject;
        public readonly Transform transform;
        internal Collision2D(Collider2D other) { collider = other; gameObject = other.gameObject; transform = other.transform; }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public Transform transform { get { return collider == null ? null : collider.transform; } }
    }

    public static class Physics2D
    {
        /// <summary>
        /// Gravity is a fixed constant here; Unity lets it be set through Physics2D.gravity.
        /// </summary>
        const float Gravity = -9.81f, Eps = 1e-4f;

        class Box
        {
            public Collider2D c;
            public GameObject go;
            public Rigidbody2D rb;
            public Aabb r;
            public bool trig;
        }

        class Pair
        {
            public Collider2D a, b;
            public bool trig;
        }

        static Dictionary<long, Pair> live = new Dictionary<long, Pair>();
        static Collider2D[] seen;
        static int seenFrame = -1;

        static Physics2D() { Engine.PhysicsStep += Step; }
        internal static void Hook() { }

        public static RaycastHit2D Linecast(Vector2 start, Vector2 end, int layerMask)
        {
            var hit = new RaycastHit2D();
            float best = 2;
            foreach (Collider2D c in Colliders(false))
            {
                if ((layerMask & 1 << c.gameObject.layer) == 0 || !c.enabled || !c.gameObject.activeInHierarchy) continue;
                Aabb b = c.Box();
                float t0 = 0, t1 = 1;
                if (Slab(start.x, end.x - start.x, b.x0, b.x1, ref t0, ref t1)
                    && Slab(start.y, end.y - start.y, b.y0, b.y1, ref t0, ref t1) && t0 < best)
                {
                    best = t0;
                    hit.collider = c;
                }
            }
            return hit;
        }

        // The step's list serves the rest of its frame; queries check it is still live.
        static Collider2D[] Colliders(bool fresh)
        {
            if (fresh || seenFrame != Time.frameCount) seen = Object.FindObjectsOfType<Collider2D>();
            seenFrame = Time.frameCount;
            return seen;
        }

        static bool Slab(float s, float d, float lo, float hi, ref float t0, ref float t1)
        {
            if (Math.Abs(d) < 1e-7f) return s >= lo && s <= hi;
            float a = (lo - s) / d, b = (hi - s) / d;
            t0 = Math.Max(t0, Math.Min(a, b));
            t1 = Math.Min(t1, Math.Max(a, b));
            return t0 <= t1;
        }

        static void Step()
        {
            float dt = Time.deltaTime;
            var bodied = new List<Box>();
            var plain = new List<Box>();
            foreach (Collider2D c in Colliders(true))
            {
                if (!c.enabled) continue;
                var x = new Box { c = c, go = c.gameObject, rb = c.Body(), trig = c.isTrigger, r = c.Box() };
                (x.rb is null ? plain : bodied).Add(x);
            }

            var blockers = new List<Box>();
            // Only kinematic and body-less solid colliders block a moving body, so two dynamic
            // bodies pass through each other here, unlike Unity, where they collide.
            foreach (Box x in bodied) if (!x.trig && x.rb.isKinematic) blockers.Add(x);
            foreach (Box x in plain) if (!x.trig) blockers.Add(x);
            foreach (Rigidbody2D rb in Object.FindObjectsOfType<Rigidbody2D>())
                if (!rb.isKinematic) Move(rb, blockers, dt);

            foreach (Box x in bodied) x.r = x.c.Box();
            int k = bodied.Count;
            bodied.AddRange(plain);
            var now = new Dictionary<long, Pair>();
            var enter = new List<Pair>();
            for (int i = 0; i < k; i++)
            {
                Box p = bodied[i];
                Aabb a = p.r;
                for (int j = i + 1; j < bodied.Count; j++)
                {
                    Box q = bodied[j];
                    Aabb b = q.r;
                    bool trig = p.trig || q.trig;
                    float gap = trig ? 0.01f : 0.02f;
                    if (a.x0 > b.x1 + gap || b.x0 > a.x1 + gap || a.y0 > b.y1 + gap || b.y0 > a.y1 + gap
                        || ReferenceEquals(p.go, q.go) || ReferenceEquals(p.rb, q.rb)) continue;
                    long key = p.c.id < q.c.id ? (long)p.c.id << 32 | (uint)q.c.id : (long)q.c.id << 32 | (uint)p.c.id;
                    Pair pr;
                    if (live.TryGetValue(key, out pr)) live.Remove(key);
                    else enter.Add(pr = new Pair { a = p.c, b = q.c, trig = trig });
                    now[key] = pr;
                }
            }
            var exit = new List<Pair>(live.Values);
            live = now;
            foreach (Pair pr in exit) if (pr.a != null && pr.b != null) Send(pr, "Exit2D");
            // What an earlier message switched off meets nothing more in this step.
            foreach (Pair pr in enter)
                if (pr.a.isActiveAndEnabled && pr.b.isActiveAndEnabled) Send(pr, "Enter2D");
                else foreach (var e in live) if (e.Value == pr) { live.Remove(e.Key); break; }
        }

        /// <summary>
        /// Only Enter2D and Exit2D are sent; Unity also sends OnCollisionStay2D and OnTriggerStay2D
        /// on each step while contact lasts.
        /// </summary>
        static void Send(Pair p, string when)
        {
            Msg(p.a, p.b, p.trig, when);
            Msg(p.b, p.a, p.trig, when);
        }

        static void Msg(Collider2D c, Collider2D other, bool trig, string when)
        {
            if (c == null) return;
            if (trig) c.gameObject.SendMessage("OnTrigger" + when, other, SendMessageOptions.DontRequireReceiver);
            else c.gameObject.SendMessage("OnCollision" + when, new Collision2D(other), SendMessageOptions.DontRequireReceiver);
        }

        // Gravity, then out of what scripts moved the body into, then along y, then along x.
        static void Move(Rigidbody2D rb, List<Box> blockers, float dt)
        {
            Transform t = rb.transform;
            Vector2 v = rb.velocity;
            v.y += Gravity * rb.gravityScale * dt;
            if (!rb.freezeRotation && rb.spin != 0) t.rotation = Quaternion.Euler(0, 0, t.rotation.eulerAngles.z + rb.spin * dt);
            Collider2D own = rb.GetComponent<Collider2D>();
            if (own == null || !own.enabled || own.isTrigger)
            {
                t.position += (Vector3)(v * dt);
                rb.velocity = v;
                return;
            }
            Aabb b = own.Box();
            float x = b.x0, y = b.y0, m = 1 + (Math.Abs(v.x) + Math.Abs(v.y)) * dt;
            var near = blockers.FindAll(n => n.r.x0 < b.x1 + m && n.r.x1 > b.x0 - m && n.r.y0 < b.y1 + m && n.r.y1 > b.y0 - m);
            Push(ref b, near, ref v, 0, 0);
            Push(ref b, near, ref v, 0, v.y * dt);
            Push(ref b, near, ref v, v.x * dt, 0);
            t.position += new Vector3(b.x0 - x, b.y0 - y, 0);
            rb.velocity = v;
        }

        static void Push(ref Aabb b, List<Box> blockers, ref Vector2 v, float dx, float dy)
        {
            Shift(ref b, dx, dy);
            foreach (Box x in blockers)
            {
                Aabb s = x.r;
                float px = Math.Min(b.x1 - s.x0, s.x1 - b.x0), py = Math.Min(b.y1 - s.y0, s.y1 - b.y0);
                if (px <= Eps || py <= Eps) continue;
                if (dy != 0 || dx == 0 && py < px)
                {
                    float up = dy != 0 ? -dy : b.y0 + b.y1 - s.y0 - s.y1;
                    Shift(ref b, 0, up > 0 ? s.y1 - b.y0 : s.y0 - b.y1);
                    if (v.y * up < 0) v.y = 0;
                }
                else
                {
                    float right = dx != 0 ? -dx : b.x0 + b.x1 - s.x0 - s.x1;
                    Shift(ref b, right > 0 ? s.x1 - b.x0 : s.x0 - b.x1, 0);
                    if (v.x * right < 0) v.x = 0;
                }
            }
        }

        static void Shift(ref Aabb b, float dx, float dy)
        {
            b.x0 += dx;
            b.x1 += dx;
            b.y0 += dy;
            b.y1 += dy;
        }
    }
}
