// Stand-in for Unity's 2D physics (UnityEngine: Collider2D, BoxCollider2D, CircleCollider2D, Rigidbody2D,
// Physics2D queries, Collision2D) and the 3D BoxCollider that receives mouse clicks. No physics response:
// bodies fall and move by their velocity, overlaps send enter messages (see Engine.StepPhysics).
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;
        public Rigidbody2D attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    Rigidbody2D rb = t.gameObject.GetComponent<Rigidbody2D>();
                    if (rb != null) return rb;
                }
                return null;
            }
        }
        internal Vector2 Center => transform.TransformPoint(offset);
        public virtual Bounds bounds => new Bounds(Center, Vector3.zero);
        internal bool Live => enabled && !destroyed && gameObject.activeInHierarchy;

        internal virtual bool Overlaps(Collider2D other)
        {
            if (this is CircleCollider2D a && other is CircleCollider2D b)
            {
                float r = a.WorldRadius + b.WorldRadius;
                return (a.Center - b.Center).sqrMagnitude <= r * r;
            }
            if (this is CircleCollider2D c) return c.OverlapsBox(other.bounds);
            if (other is CircleCollider2D d) return d.OverlapsBox(bounds);
            Bounds x = bounds, y = other.bounds;
            return Mathf.Abs(x.center.x - y.center.x) <= x.extents.x + y.extents.x && Mathf.Abs(x.center.y - y.center.y) <= x.extents.y + y.extents.y;
        }
        internal virtual bool Contains(Vector2 p) => bounds.Contains2D(p);
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;
        public override Bounds bounds
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return new Bounds(Center, new Vector3(Mathf.Abs(size.x * s.x), Mathf.Abs(size.y * s.y), 0f));
            }
        }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
        internal float WorldRadius { get { Vector3 s = transform.lossyScale; return radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Abs(s.y)); } }
        public override Bounds bounds => new Bounds(Center, new Vector3(WorldRadius * 2, WorldRadius * 2, 0f));
        internal bool OverlapsBox(Bounds b)
        {
            Vector2 c = Center;
            float dx = c.x - Mathf.Clamp(c.x, b.min.x, b.max.x), dy = c.y - Mathf.Clamp(c.y, b.min.y, b.max.y);
            return dx * dx + dy * dy <= WorldRadius * WorldRadius;
        }
        internal override bool Contains(Vector2 p) => (p - Center).sqrMagnitude <= WorldRadius * WorldRadius;
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1f;
        public float mass = 1f;
        [SerializeField] bool kinematic;
        public bool isKinematic
        {
            get { return kinematic; }
            set
            {
                kinematic = value;
                if (value) velocity = Vector2.zero;
            }
        }
        public void AddForce(Vector2 force) { velocity += force / mass * Time.fixedDeltaTime; }
    }

    public class Collision2D
    {
        public Collider2D collider { get; internal set; }
        public GameObject gameObject => collider.gameObject;
        public Transform transform => collider.transform;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
        public Vector2 point { get; internal set; }
        public Transform transform => collider == null ? null : collider.transform;
    }

    public static class Physics2D
    {
        public const int AllLayers = ~0;

        internal static IEnumerable<Collider2D> Live(int layerMask) =>
            Engine.Colliders().Where(c => (layerMask & (1 << c.go.layer)) != 0 && c.Live);

        /// <summary>A ray along z hits what contains the point; the nearest (lowest z) wins.</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance = float.PositiveInfinity, int layerMask = AllLayers)
        {
            // The direction and distance arguments are ignored. Only colliders that contain the
            // origin point count, and the one with the lowest z wins, with the higher id breaking
            // a tie. Unity instead casts a ray from the origin along the direction, for up to the
            // given distance.
            Collider2D hit = null;
            float z = 0f;
            foreach (Collider2D c in Live(layerMask))
            {
                if (!c.Contains(origin)) continue;
                float cz = c.transform.position.z;
                if (hit == null || cz < z || (cz == z && c.id > hit.id))
                {
                    hit = c;
                    z = cz;
                }
            }
            return new RaycastHit2D { collider = hit, point = origin };
        }

        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask = AllLayers)
        {
            GameObject probe = Engine.Probe();
            CircleCollider2D circle = probe.GetComponent<CircleCollider2D>();
            probe.transform.position = point;
            circle.radius = radius;
            // The overlap test here only compares shapes: a box is its axis-aligned bounds built
            // from lossyScale, and a circle's radius is scaled by the larger scale axis. Rotation
            // plays no part, while Unity's colliders turn with their transforms.
            return Live(layerMask).Where(c => circle.Overlaps(c)).ToArray();
        }

        public static Collider2D OverlapArea(Vector2 pointA, Vector2 pointB, int layerMask = AllLayers)
        {
            Vector2 min = new Vector2(Mathf.Min(pointA.x, pointB.x), Mathf.Min(pointA.y, pointB.y));
            Vector2 max = new Vector2(Mathf.Max(pointA.x, pointB.x), Mathf.Max(pointA.y, pointB.y));
            GameObject probe = Engine.Probe();
            BoxCollider2D box = probe.GetComponent<BoxCollider2D>();
            probe.transform.position = (min + max) / 2f;
            box.size = max - min;
            return Live(layerMask).FirstOrDefault(c => box.Overlaps(c));
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    /// <summary>A 3D box, used here only to receive OnMouseUpAsButton.</summary>
    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
        internal bool Contains(Vector2 p)
        {
            Vector3 s = transform.lossyScale;
            return new Bounds(transform.TransformPoint(center), new Vector3(Mathf.Abs(size.x * s.x), Mathf.Abs(size.y * s.y), 0f)).Contains2D(p);
        }
    }
}
