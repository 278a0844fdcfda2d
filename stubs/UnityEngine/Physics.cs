// Plain stand-in for the Unity engine: colliders, CharacterController, Rigidbody, raycasts and triggers (axis-aligned boxes, no simulation).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum ForceMode { Impulse = 1 }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public Vector3 point { get; set; }
        public float distance { get; set; }
        public Transform transform => collider == null ? null : collider.transform;
    }

    public class Collider : Component
    {
        public Collider() => Physics.Colliders.Add(this);
        internal override void OnRemoved() => Physics.Colliders.Remove(this);

        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }
        public virtual Bounds bounds => new Bounds(transform.position, Vector3.zero);
        internal bool Live => enabled && !_destroyed && gameObject != null && gameObject.activeInHierarchy;

        /// <summary>
        /// Rays are tested against the world axis-aligned bounds, so a rotated box is hit anywhere
        /// in its larger enclosing box. Unity tests the rotated shape itself.
        /// </summary>
        internal virtual bool RayCheck(Ray ray, out float distance) => bounds.RayEntry(ray, out distance);

        /// <summary>World axis-aligned box around the local box (center, size) moved by the transform.</summary>
        internal Bounds LocalBoxToWorld(Vector3 center, Vector3 size)
        {
            var t = transform;
            var b = new Bounds(t.TransformPoint(center - size * 0.5f), Vector3.zero);
            for (int i = 1; i < 8; i++)
                b.Encapsulate(t.TransformPoint(center + Vector3.Scale(size * 0.5f, new Vector3((i & 1) == 0 ? -1 : 1, (i & 2) == 0 ? -1 : 1, (i & 4) == 0 ? -1 : 1))));
            return b;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; } = Vector3.zero;
        public Vector3 size { get; set; } = Vector3.one;
        public override Bounds bounds => LocalBoxToWorld(center, size);
    }

    /// <summary>A flat terrain: an endless plane at the height of its transform, hit from above.</summary>
    public class TerrainCollider : Collider
    {
        public override Bounds bounds => new Bounds(transform.position, new Vector3(100000f, 0, 100000f));

        internal override bool RayCheck(Ray ray, out float distance)
        {
            distance = 0;
            float h = transform.position.y;
            if (ray.direction.y >= 0 || ray.origin.y < h) return false;
            distance = (ray.origin.y - h) / -ray.direction.y;
            return true;
        }
    }

    /// <summary>A kinematic mover: slides freely, stops at solid colliders in the way, stands on tops and the terrain.</summary>
    public class CharacterController : Collider
    {
        /// <summary>
        /// Fixed here, while Unity's stepOffset is a settable property that has this default.
        /// </summary>
        const float StepOffset = 0.3f;
        public float height { get; set; } = 2f;
        public float radius { get; set; } = 0.5f;
        public Vector3 center { get; set; } = Vector3.zero;
        public bool isGrounded { get; private set; }

        public override Bounds bounds
        {
            get
            {
                var s = transform.lossyScale;
                // A box around the capsule; Unity collides with the rounded capsule shape.
                float r = radius * Math.Max(Math.Abs(s.x), Math.Abs(s.z)), h = Math.Max(height * 0.5f, radius) * Math.Abs(s.y);
                return new Bounds(transform.TransformPoint(center), new Vector3(r * 2, h * 2, r * 2));
            }
        }

        public void Move(Vector3 motion)
        {
            if (!Live) { Debug.LogError("CharacterController.Move called on inactive controller"); return; }
            var b = bounds;
            var horizontal = new Vector3(motion.x, 0, motion.z);
            if (horizontal.sqrMagnitude > 0)
            {
                var moved = new Bounds(b.center + horizontal, b.size);
                // A blocked horizontal move is dropped whole, so the controller stops dead.
                // Unity's Move slides along the obstacle instead.
                if (!Physics.Blocked(this, b, moved, b.min.y + StepOffset)) { transform.position += horizontal; b = moved; }
            }
            float feet = b.min.y, support = Physics.SupportHeight(this, b, feet + StepOffset);
            float dy = motion.y;
            isGrounded = feet + dy <= support;
            if (isGrounded) dy = support - feet;
            transform.position += new Vector3(0, dy, 0);
        }
    }

    /// <summary>A body of unit mass.</summary>
    public class Rigidbody : Component
    {
        /// <summary>
        /// AddForce adds its vector here whatever the mode. With unit mass this matches Unity's
        /// Impulse, but not Force or Acceleration, which Unity scales by the time step.
        /// </summary>
        Vector3 _velocity;

        public Rigidbody() => Physics.Bodies.Add(this);
        internal override void OnRemoved() => Physics.Bodies.Remove(this);

        /// <summary>An impulse: the velocity changes by the force.</summary>
        public void AddForce(Vector3 force, ForceMode mode) => _velocity += force;

        /// <summary>Plain integration: gravity, then a move that stops on tops of solid colliders below.</summary>
        internal void Step(float dt)
        {
            if (!gameObject.activeInHierarchy) return;
            _velocity += Physics.Gravity * dt;
            var col = GetComponent<Collider>();
            var b = col != null ? col.bounds : new Bounds(transform.position, Vector3.zero);
            var delta = _velocity * dt;
            float support = Physics.SupportHeight(col, b, b.min.y + 0.01f);
            if (delta.y <= 0 && b.min.y + delta.y <= support)
            {
                delta.y = support - b.min.y;
                _velocity = new Vector3(_velocity.x, 0, _velocity.z);
            }
            transform.position += delta;
        }
    }

    public static class Physics
    {
        const int IgnoreRaycastLayer = 2;
        internal static readonly Vector3 Gravity = new Vector3(0, -9.81f, 0);

        internal static readonly List<Collider> Colliders = new List<Collider>();
        internal static readonly List<Rigidbody> Bodies = new List<Rigidbody>();
        static HashSet<(Collider, Collider)> _touching = new HashSet<(Collider, Collider)>();

        public static bool Raycast(Ray ray, out RaycastHit hitInfo) => Raycast(ray, out hitInfo, float.PositiveInfinity);

        /// <summary>Nearest hit among enabled colliders (triggers too) of active objects not on the Ignore Raycast layer.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default;
            bool found = false;
            foreach (var c in Colliders)
            {
                if (!c.Live || c.gameObject.layer == IgnoreRaycastLayer || !c.RayCheck(ray, out var d) || d > maxDistance || found && d >= hitInfo.distance) continue;
                hitInfo = new RaycastHit { collider = c, point = ray.GetPoint(d), distance = d };
                found = true;
            }
            return found;
        }

        static bool Solid(Collider c, Collider self) => c.Live && !c.isTrigger && c != self && (self == null || !c.transform.IsChildOf(self.transform));

        static bool Overlap(Bounds a, Bounds b, float eps = 1e-4f) =>
            a.min.x < b.max.x - eps && a.max.x > b.min.x + eps && a.min.y < b.max.y - eps && a.max.y > b.min.y + eps && a.min.z < b.max.z - eps && a.max.z > b.min.z + eps;

        /// <summary>True when a solid collider whose top is above stepTop is in the way at 'to' (and was not at 'from').</summary>
        internal static bool Blocked(Collider self, Bounds from, Bounds to, float stepTop)
        {
            foreach (var c in Colliders)
            {
                if (!Solid(c, self) || c is TerrainCollider) continue;
                var b = c.bounds;
                if (b.max.y > stepTop && Overlap(to, b) && !Overlap(from, b)) return true;
            }
            return false;
        }

        /// <summary>The highest top, not above maxTop, of the terrain and of solid colliders under the box's footprint.</summary>
        internal static float SupportHeight(Collider self, Bounds box, float maxTop)
        {
            float best = float.NegativeInfinity;
            foreach (var c in Colliders)
            {
                if (!Solid(c, self)) continue;
                var b = c.bounds;
                bool under = c is TerrainCollider || box.min.x < b.max.x && box.max.x > b.min.x && box.min.z < b.max.z && box.max.z > b.min.z;
                if (under && b.max.y <= maxTop && b.max.y > best) best = b.max.y;
            }
            return best;
        }

        /// <summary>Rigidbodies move, then OnTriggerEnter goes to both sides of each trigger overlap that just began.</summary>
        internal static void Step(float dt)
        {
            foreach (var body in Bodies.ToArray()) if (!body._destroyed) body.Step(dt);
            var live = Colliders.FindAll(c => c.Live);
            var bounds = live.ConvertAll(c => c.bounds);
            var now = new HashSet<(Collider, Collider)>();
            var entered = new List<(Collider, Collider)>();
            for (int i = 0; i < live.Count; i++)
                for (int j = i + 1; j < live.Count; j++)
                {
                    Collider a = live[i], b = live[j];
                    // Any overlap with a trigger counts here, even with no Rigidbody on either
                    // side. Unity sends trigger messages only when one side has a Rigidbody, and
                    // also sends OnTriggerStay and OnTriggerExit.
                    if (!a.isTrigger && !b.isTrigger || a.gameObject == b.gameObject || !bounds[i].Intersects(bounds[j])) continue;
                    now.Add((a, b));
                    if (!_touching.Contains((a, b))) entered.Add((a, b));
                }
            _touching = now;
            foreach (var (a, b) in entered)
            {
                if (a.Live && b.Live) a.gameObject.SendMessage("OnTriggerEnter", b, SendMessageOptions.DontRequireReceiver);
                if (a.Live && b.Live) b.gameObject.SendMessage("OnTriggerEnter", a, SendMessageOptions.DontRequireReceiver);
            }
        }

        internal static void Reset()
        {
            Colliders.Clear();
            Bodies.Clear();
            _touching.Clear();
        }
    }
}
