// Stand-in for the game engine: plain 2D physics (no gravity, no contact response), particles and the animator.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Tilemaps;

namespace UnityEngine
{
    public enum ForceMode2D { Force, Impulse }

    public class Rigidbody2D : Component
    {
        [NonSerialized] Vector2 velocityField;
        public float mass = 1;
        public Vector2 velocity { get => velocityField; set => velocityField = value; }

        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force)
        {
            velocityField = velocityField + (mode == ForceMode2D.Impulse ? force / mass : force / mass * Time.fixedDeltaTime);
        }
    }

    internal struct Shape
    {
        public bool circle;
        public Vector2 c, min, max;
        public float r;

        public static Shape Circle(Vector2 c, float r) => new Shape { circle = true, c = c, r = r, min = new Vector2(c.x - r, c.y - r), max = new Vector2(c.x + r, c.y + r) };
        public static Shape Box(Vector2 min, Vector2 max) => new Shape { min = min, max = max };

        public bool Contains(Vector2 p) => circle ? (p - c).magnitude <= r : p.x >= min.x && p.x <= max.x && p.y >= min.y && p.y <= max.y;

        public static bool Overlap(Shape a, Shape b)
        {
            if (a.circle && b.circle) return (a.c - b.c).magnitude < a.r + b.r;
            if (!a.circle && !b.circle) return a.min.x < b.max.x && b.min.x < a.max.x && a.min.y < b.max.y && b.min.y < a.max.y;
            Shape circle = a.circle ? a : b, box = a.circle ? b : a;
            var nearest = new Vector2(Math.Clamp(circle.c.x, box.min.x, box.max.x), Math.Clamp(circle.c.y, box.min.y, box.max.y));
            return (nearest - circle.c).magnitude < circle.r;
        }

        /// <summary>Distance along a unit direction to the shape, 0 from inside, null when missed.</summary>
        public float? Ray(Vector2 o, Vector2 d)
        {
            if (Contains(o)) return 0;
            if (circle)
            {
                Vector2 m = o - c;
                float b = m.x * d.x + m.y * d.y, q = m.x * m.x + m.y * m.y - r * r, disc = b * b - q;
                if (disc < 0) return null;
                float t = -b - (float)Math.Sqrt(disc);
                return t >= 0 ? t : null;
            }
            float tmin = 0, tmax = float.PositiveInfinity;
            if (!Slab(o.x, d.x, min.x, max.x, ref tmin, ref tmax) || !Slab(o.y, d.y, min.y, max.y, ref tmin, ref tmax)) return null;
            return tmin;
        }

        static bool Slab(float o, float d, float lo, float hi, ref float tmin, ref float tmax)
        {
            if (Math.Abs(d) < 1e-9f) return o >= lo && o <= hi;
            float t1 = (lo - o) / d, t2 = (hi - o) / d;
            if (t1 > t2) (t1, t2) = (t2, t1);
            tmin = Math.Max(tmin, t1);
            tmax = Math.Min(tmax, t2);
            return tmin <= tmax;
        }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;

        /// <summary>
        /// Unlike Unity, the offset is added in world space, so the transform's rotation and scale
        /// never move or resize any collider in this stub: box size and circle radius are used as
        /// given.
        /// </summary>
        internal Vector2 center => (Vector2)transform.position + offset;
        internal virtual IEnumerable<Shape> Shapes(Shape? near) { yield break; }
        internal bool live => !destroyed && enabled && gameObject.activeInHierarchy;

        internal Rigidbody2D body
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    var rb = t.gameObject.GetComponent<Rigidbody2D>();
                    if (rb != null) return rb;
                }
                return null;
            }
        }

        internal bool Overlaps(Collider2D other)
        {
            foreach (Shape a in Shapes(null))
            {
                foreach (Shape b in other.Shapes(a))
                {
                    if (Shape.Overlap(a, b)) return true;
                }
            }
            return false;
        }

        internal bool Contains(Vector2 p) => Shapes(Shape.Box(p, p)).Any(s => s.Contains(p));
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
        internal override IEnumerable<Shape> Shapes(Shape? near) { yield return Shape.Circle(center, radius); }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        internal override IEnumerable<Shape> Shapes(Shape? near) { yield return Shape.Box(center - size / 2, center + size / 2); }
    }

    /// <summary>Each tile of the tilemap on its object is a square collider of size 1.</summary>
    public class TilemapCollider2D : Collider2D
    {
        internal override IEnumerable<Shape> Shapes(Shape? near)
        {
            Tilemap map = GetComponent<Tilemap>();
            if (map == null) yield break;
            Vector2 p = transform.position;
            if (near.HasValue)
            {
                Shape n = near.Value;
                for (int x = (int)Math.Floor(n.min.x - p.x); x <= (int)Math.Floor(n.max.x - p.x); x++)
                {
                    for (int y = (int)Math.Floor(n.min.y - p.y); y <= (int)Math.Floor(n.max.y - p.y); y++)
                    {
                        if (map.tiles.ContainsKey(new Vector3Int(x, y, 0))) yield return Cell(p, x, y);
                    }
                }
            }
            else
            {
                foreach (Vector3Int cell in map.tiles.Keys.ToList()) yield return Cell(p, cell.x, cell.y);
            }
        }
        static Shape Cell(Vector2 p, int x, int y) => Shape.Box(new Vector2(p.x + x, p.y + y), new Vector2(p.x + x + 1, p.y + y + 1));
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public Vector2 point;
        public float distance;
        public Transform transform => collider != null ? collider.transform : null;
    }

    public static class Physics2D
    {
        static Dictionary<(int, int), (Collider2D a, Collider2D b)> touching = new Dictionary<(int, int), (Collider2D, Collider2D)>();

        internal static void Reset() => touching = new Dictionary<(int, int), (Collider2D, Collider2D)>();

        static IEnumerable<Collider2D> Live(int layerMask) =>
            Engine.components.OfType<Collider2D>().Where(c => c.live && (layerMask & (1 << c.gameObject.layer)) != 0).ToList();

        /// <summary>
        /// These overloads search every layer (mask ~0), whereas Unity's default mask skips the
        /// Ignore Raycast layer.
        /// </summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction) => Raycast(origin, direction, float.PositiveInfinity, ~0);
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance) => Raycast(origin, direction, distance, ~0);

        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            var best = new RaycastHit2D { distance = float.PositiveInfinity };
            if (direction.magnitude < 1e-6f)
            {
                Collider2D holder = Live(layerMask).FirstOrDefault(c => c.Contains(origin));
                return holder == null ? new RaycastHit2D() : new RaycastHit2D { collider = holder, point = origin };
            }
            Vector2 d = direction / direction.magnitude;
            foreach (Collider2D c in Live(layerMask))
            {
                foreach (Shape s in c.Shapes(null))
                {
                    float? t = s.Ray(origin, d);
                    if (t.HasValue && t.Value <= distance && t.Value < best.distance)
                    {
                        best = new RaycastHit2D { collider = c, distance = t.Value, point = origin + d * t.Value };
                    }
                }
            }
            return best.collider == null ? new RaycastHit2D() : best;
        }

        public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask)
        {
            Shape probe = Shape.Circle(point, radius);
            return Live(layerMask).FirstOrDefault(c => c.Shapes(probe).Any(s => Shape.Overlap(probe, s)));
        }

        /// <summary>One fixed step: bodies move by their velocity, particles fly, trigger messages go out.</summary>
        internal static void Simulate(float dt)
        {
            foreach (Rigidbody2D rb in Engine.components.OfType<Rigidbody2D>().ToList())
            {
                if (!rb.destroyed && rb.gameObject.activeInHierarchy) rb.transform.position = rb.transform.position + (Vector3)(rb.velocity * dt);
            }
            foreach (ParticleSystem ps in Engine.components.OfType<ParticleSystem>().ToList()) ps.Simulate(dt);

            List<Collider2D> all = Live(~0).ToList();
            var now = new Dictionary<(int, int), (Collider2D, Collider2D)>();
            foreach (Collider2D a in all)
            {
                Rigidbody2D ra = a.body;
                if (ra == null) continue;
                foreach (Collider2D b in all)
                {
                    // Only pairs with at least one trigger are tracked. Unity also sends
                    // OnCollisionEnter2D, OnCollisionStay2D and OnCollisionExit2D for solid pairs,
                    // but this stub never sends them.
                    if (a == b || !(a.isTrigger || b.isTrigger)) continue;
                    Rigidbody2D rb = b.body;
                    if (rb == ra) continue;
                    var key = a.id < b.id ? (a.id, b.id) : (b.id, a.id);
                    if (now.ContainsKey(key) || !a.Overlaps(b)) continue;
                    now[key] = a.id < b.id ? (a, b) : (b, a);
                }
            }
            var before = touching;
            touching = now;
            foreach (var kv in now)
            {
                string message = before.ContainsKey(kv.Key) ? "OnTriggerStay2D" : "OnTriggerEnter2D";
                Send(kv.Value.Item1, kv.Value.Item2, message);
                Send(kv.Value.Item2, kv.Value.Item1, message);
            }
            foreach (var kv in before)
            {
                if (now.ContainsKey(kv.Key)) continue;
                Send(kv.Value.a, kv.Value.b, "OnTriggerExit2D");
                Send(kv.Value.b, kv.Value.a, "OnTriggerExit2D");
            }
        }

        static void Send(Collider2D to, Collider2D other, string message)
        {
            if (to.destroyed || to.gameObject.destroyed) return;
            foreach (MonoBehaviour mb in to.gameObject.components.OfType<MonoBehaviour>().ToArray())
            {
                if (mb.awoken && !mb.destroyed) Engine.Call(mb, message, other);
            }
        }

        internal static Collider2D SolidAt(Vector2 p, ICollection<Collider2D> except) =>
            Live(~0).FirstOrDefault(c => !c.isTrigger && !except.Contains(c) && c.Contains(p));
    }

    public struct ParticleCollisionEvent { }

    /// <summary>
    /// A plain burst of particles along its object's right axis (count, speed, spread and lifetime set by
    /// the host). A particle that enters a solid collider it did not start in reports
    /// OnParticleCollision to the emitter's scripts and ends.
    /// </summary>
    public class ParticleSystem : Component
    {
        class Particle { public Vector2 position, direction; public float age; public HashSet<Collider2D> startedIn; }
        public int burstCount = 1;
        public float particleSpeed = 10;
        public float particleLifetime = 1;
        public float spreadAngle = 15;
        [NonSerialized] bool playing;
        [NonSerialized] List<Particle> particles = new List<Particle>();

        public bool isPlaying => playing;
        internal int aliveParticles => particles.Count;

        public void Play()
        {
            playing = true;
            Vector2 origin = transform.position;
            var inside = new HashSet<Collider2D>(Engine.components.OfType<Collider2D>().Where(c => c.live && c.Contains(origin)));
            for (int i = 0; i < burstCount; i++)
            {
                float angle = spreadAngle * (i - (burstCount - 1) / 2f);
                Vector3 dir = Quaternion.AngleAxis(angle, Vector3.forward) * transform.right;
                particles.Add(new Particle { position = origin, direction = ((Vector2)dir) / ((Vector2)dir).magnitude, startedIn = inside });
            }
        }

        public void Stop() => playing = false;

        internal void Simulate(float dt)
        {
            if (destroyed || !gameObject.activeInHierarchy) return;
            foreach (Particle p in particles.ToList())
            {
                p.position = p.position + p.direction * particleSpeed * dt;
                p.age += dt;
                if (p.age >= particleLifetime) { particles.Remove(p); continue; }
                Collider2D hit = Physics2D.SolidAt(p.position, p.startedIn);
                if (hit == null) continue;
                particles.Remove(p);
                foreach (MonoBehaviour mb in gameObject.components.OfType<MonoBehaviour>().ToArray())
                {
                    // Only the emitter's scripts get OnParticleCollision here. Unity also sends it
                    // to scripts on the hit collider's object, passing the particle system's
                    // object.
                    if (mb.awoken && !mb.destroyed) Engine.Call(mb, "OnParticleCollision", hit.gameObject);
                }
            }
            if (particles.Count == 0) playing = false;
        }
    }

    public struct AnimatorStateInfo
    {
        internal string state;
        public float normalizedTime;
        public bool IsName(string name) => state == name;
    }

    /// <summary>Holds one state whose name and length the host sets; triggers are recorded.</summary>
    public class Animator : Behaviour
    {
        public string stateName = "Idle";
        public float stateLength = 1;
        [NonSerialized] internal double stateStart = Engine.time;
        [NonSerialized] public List<string> triggers = new List<string>();

        /// <summary>
        /// Triggers are only recorded: unlike Unity's Animator, no transition runs and stateName
        /// never changes.
        /// </summary>
        public void SetTrigger(string name) => triggers.Add(name);

        /// <summary>
        /// The layerIndex argument is ignored, since this stub has a single state.
        /// </summary>
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) =>
            new AnimatorStateInfo { state = stateName, normalizedTime = (float)((Engine.time - stateStart) / stateLength) };
    }
}
