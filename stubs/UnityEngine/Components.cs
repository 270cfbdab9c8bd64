// Stand-in for the Unity engine (not Unity): animator, audio, sprites, camera and plain 2D physics
// (boxes, triggers, raycasts, bodies moved by their velocity; no blocking collisions).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// The host gives its entry state and, per state, how long it lasts and the state that follows,
    /// as a controller asset would.
    /// </summary>
    public class Animator : Behaviour
    {
        private string entry = "idle";
        private Dictionary<string, (float duration, string next)> states = new Dictionary<string, (float, string)>();
        [NonSerialized] private string current;
        [NonSerialized] private float stateTime;
        [NonSerialized] private Dictionary<string, bool> bools = new Dictionary<string, bool>();

        private string Current => current ??= entry;

        /// <summary>Playing the state already playing goes on with it.</summary>
        public void Play(string state)
        {
            if (Current == state) return;
            current = state;
            stateTime = 0;
        }

        /// <summary>
        /// Bools are only stored and read back here; they never move the animator to another state,
        /// whereas in Unity they drive the transitions a controller defines.
        /// </summary>
        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out bool v) && v;
        /// <summary>
        /// The layer argument is ignored, and the info carries only the state's name, unlike Unity,
        /// which reports on the given layer.
        /// </summary>
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) => new AnimatorStateInfo(Current);

        /// <summary>The host's side: the entry state and the timed states.</summary>
        public void Configure(string entryState, params (string state, float duration, string next)[] timed)
        {
            entry = entryState;
            foreach (var s in timed) states[s.state] = (s.duration, s.next);
        }

        internal void Advance(float dt)
        {
            stateTime += dt;
            if (states.TryGetValue(Current, out var s) && stateTime >= s.duration)
            {
                current = s.next;
                stateTime = 0;
            }
        }
    }

    public struct AnimatorStateInfo
    {
        private readonly string state;
        internal AnimatorStateInfo(string state) { this.state = state; }
        public bool IsName(string name) => state == name;
    }

    /// <summary>isPlaying is true after Play while a clip is set, for the clip's length.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        [NonSerialized] private float endTime = -1;

        public void Play() => endTime = clip is null ? -1 : Host.realTime + clip.length;
        public bool isPlaying => !(clip is null) && Host.realTime < endTime;
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color = Color.white;
        public bool flipX;
    }

    public class CanvasGroup : Component
    {
        public bool blocksRaycasts = true;
    }

    /// <summary>An orthographic camera over an 800 x 600 screen, ten units high.</summary>
    public class Camera : Behaviour
    {
        public static Camera main
        {
            get
            {
                foreach (var go in Host.objects)
                    if (go.tag == "MainCamera" && go.activeInHierarchy && go.GetComponent<Camera>() is Camera c && c.enabled) return c;
                return null;
            }
        }

        public Vector3 ScreenToWorldPoint(Vector3 screen) =>
            transform.position + new Vector3((screen.x - 400) / 60f, (screen.y - 300) / 60f, 0);
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;

        public Rigidbody2D attachedRigidbody
        {
            get
            {
                for (Transform t = transform; !(t is null); t = t.parent)
                    if (t.gameObject.GetComponent<Rigidbody2D>() is Rigidbody2D body) return body;
                return null;
            }
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
    }

    /// <summary>Takes no part in the physics; only enabled or not.</summary>
    public class PolygonCollider2D : Collider2D { }

    public class Collision2D { }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float mass = 1;

        /// <summary>A force acting over one fixed step.</summary>
        public void AddForce(Vector2 force) => velocity += force / mass * Physics2D.FixedStep;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public Vector2 point;
        public float distance;
        public Transform transform => collider?.transform;
        public static implicit operator bool(RaycastHit2D hit) => !(hit.collider is null);
    }

    public static class Physics2D
    {
        public const float FixedStep = 0.02f;
        private static readonly HashSet<(int, int)> ignored = new HashSet<(int, int)>();
        private static HashSet<(BoxCollider2D, BoxCollider2D)> touching = new HashSet<(BoxCollider2D, BoxCollider2D)>();

        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true)
        {
            var key = (Math.Min(layer1, layer2), Math.Max(layer1, layer2));
            if (ignore) ignored.Add(key); else ignored.Remove(key);
        }

        private static bool Ignored(int a, int b) => ignored.Contains((Math.Min(a, b), Math.Max(a, b)));

        /// <summary>The nearest box on the mask that the ray meets within the distance; a ray starting inside a box hits it.</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            // Only BoxCollider2D boxes are tested, so a ray passes through any other collider,
            // where Unity's raycast meets every kind of collider on the mask.
            var hit = new RaycastHit2D();
            float best = float.MaxValue;
            Vector2 dir = direction / direction.magnitude;
            foreach (var box in Host.Boxes)
            {
                if ((layerMask & (1 << box.gameObject.layer)) == 0 || !Live(box)) continue;
                float t = Enter(origin, dir, box);
                if (t <= distance && t < best)
                {
                    best = t;
                    hit = new RaycastHit2D { collider = box, distance = t, point = origin + dir * t };
                }
            }
            return hit;
        }

        private static float Enter(Vector2 o, Vector2 d, BoxCollider2D box)
        {
            Vector2 c = Centre(box);
            float tMin = 0, tMax = float.MaxValue;
            float[] origin = { o.x, o.y }, dir = { d.x, d.y }, lo = { c.x - box.size.x / 2, c.y - box.size.y / 2 }, hi = { c.x + box.size.x / 2, c.y + box.size.y / 2 };
            for (int i = 0; i < 2; i++)
            {
                if (Math.Abs(dir[i]) < 1e-9)
                {
                    if (origin[i] < lo[i] || origin[i] > hi[i]) return float.MaxValue;
                    continue;
                }
                float t1 = (lo[i] - origin[i]) / dir[i], t2 = (hi[i] - origin[i]) / dir[i];
                tMin = Math.Max(tMin, Math.Min(t1, t2));
                tMax = Math.Min(tMax, Math.Max(t1, t2));
            }
            return tMin <= tMax ? tMin : float.MaxValue;
        }

        private static Vector2 Centre(BoxCollider2D box) => (Vector2)box.transform.position + box.offset;

        private static bool Overlap(BoxCollider2D a, BoxCollider2D b)
        {
            Vector2 ca = Centre(a), cb = Centre(b);
            return Math.Abs(ca.x - cb.x) < (a.size.x + b.size.x) / 2 && Math.Abs(ca.y - cb.y) < (a.size.y + b.size.y) / 2;
        }

        private static bool Live(BoxCollider2D box) => box.enabled && !box.destroyed && box.gameObject.activeInHierarchy;

        /// <summary>
        /// One fixed step: bodies move by their velocity, then each overlapping pair where one box is
        /// a trigger and one has a body gets OnTriggerEnter2D once, and OnTriggerExit2D when they part.
        /// </summary>
        internal static void Step()
        {
            // Bodies move only by their velocity, with no gravity or drag, unlike Unity, where a
            // dynamic Rigidbody2D falls under gravity by default.
            foreach (var body in Host.Bodies)
                if (!body.destroyed && body.gameObject.activeInHierarchy && body.velocity.magnitude > 0)
                    body.transform.position += (Vector3)(body.velocity * FixedStep);

            var boxes = Host.Boxes.FindAll(Live);
            var triggers = boxes.FindAll(b => b.isTrigger);
            var now = new HashSet<(BoxCollider2D, BoxCollider2D)>();
            foreach (var a in boxes)
            {
                Rigidbody2D bodyA = a.attachedRigidbody;
                if (bodyA is null) continue;
                foreach (var b in a.isTrigger ? boxes : triggers)
                {
                    if (b == a) continue;
                    Rigidbody2D bodyB = b.attachedRigidbody;
                    if (bodyB == bodyA || Ignored(a.gameObject.layer, b.gameObject.layer) || !Overlap(a, b)) continue;
                    var pair = Order(a, b);
                    // Only the enter and exit messages are sent; Unity also sends OnTriggerStay2D
                    // on each step while a pair overlaps, which never arrives here.
                    if (now.Add(pair) && !touching.Contains(pair)) Send("OnTriggerEnter2D", pair.Item1, pair.Item2);
                }
            }
            foreach (var pair in touching)
                if (!now.Contains(pair)) Send("OnTriggerExit2D", pair.Item1, pair.Item2);
            touching = now;
        }

        private static (BoxCollider2D, BoxCollider2D) Order(BoxCollider2D a, BoxCollider2D b) =>
            a.GetHashCode() < b.GetHashCode() ? (a, b) : (b, a);

        private static void Send(string message, Collider2D a, Collider2D b)
        {
            Deliver(message, a, b);
            Deliver(message, b, a);
        }

        /// <summary>To the scripts of the box's object, and of its body's object when that is another one.</summary>
        private static void Deliver(string message, Collider2D to, Collider2D other)
        {
            if (to.destroyed || !to.gameObject.activeInHierarchy) return;
            Host.Message(to.gameObject, message, other);
            Rigidbody2D body = to.attachedRigidbody;
            if (!(body is null) && body.gameObject != to.gameObject) Host.Message(body.gameObject, message, other);
        }

        internal static void Reset()
        {
            ignored.Clear();
            touching.Clear();
        }
    }
}
