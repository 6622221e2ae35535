// Stand-in for the Unity engine: 2D physics queries computed for real over the enabled colliders' shapes (no simulation).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum ForceMode2D
    {
        Force = 0,
        Impulse = 1
    }

    public struct Ray2D
    {
        private Vector2 _direction;

        public Ray2D(Vector2 origin, Vector2 direction)
        {
            this.origin = origin;
            _direction = direction.normalized;
        }

        public Vector2 origin;

        public Vector2 direction
        {
            get => _direction;
            set => _direction = value.normalized;
        }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public Vector2 point;
        public Vector2 normal;
        public float distance;
        public float fraction;

        public Transform transform => collider != null ? collider.transform : null;

        public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
    }

    public struct ContactFilter2D
    {
        public bool useTriggers;
        public bool useLayerMask;
        public LayerMask layerMask;

        internal bool Accepts(Collider2D collider) =>
            (useTriggers || !collider.isTrigger)
            && (!useLayerMask || (layerMask.value & (1 << collider.gameObject.layer)) != 0);
    }

    // Nothing is simulated, so no collision is ever reported.
    public class Collision2D
    {
        public Collider2D collider;

        public GameObject gameObject => collider != null ? collider.gameObject : null;
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float angularVelocity;
        /// <summary>
        /// isKinematic and gravityScale are stored, but nothing in this stub reads them, as no
        /// simulation runs.
        /// </summary>
        public bool isKinematic;
        public float gravityScale = 1f;
        public float mass = 1f;

        public float rotation
        {
            get => transform.eulerAngles.z;
            set => transform.rotation = Quaternion.Euler(0f, 0f, value);
        }

        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force)
        {
            float m = mass > 0f ? mass : 1f;
            // Velocity changes at once and nothing moves the body afterwards, as no step runs,
            // whereas in Unity forces act during the physics simulation; Force mode scales by
            // fixedDeltaTime and a mass of zero or less counts as 1, e.g. force 10 with mass 2 and
            // a 0.02 step adds 0.1.
            velocity += mode == ForceMode2D.Impulse ? force / m : force / m * Time.fixedDeltaTime;
        }

        public void AddTorque(float torque, ForceMode2D mode = ForceMode2D.Force)
        {
            float m = mass > 0f ? mass : 1f;
            // Torque is divided by mass here, whereas Unity divides it by the body's rotational
            // inertia, so angular results differ wherever the inertia is not equal to the mass.
            angularVelocity += mode == ForceMode2D.Impulse ? torque / m : torque / m * Time.fixedDeltaTime;
        }
    }

    public class Joint2D : Behaviour
    {
        public Rigidbody2D connectedBody;
    }

    public class HingeJoint2D : Joint2D
    {
    }

    public abstract class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;

        internal abstract void CollectShapes(List<Shape2D> into);

        internal List<Shape2D> Shapes()
        {
            var shapes = new List<Shape2D>();
            CollectShapes(shapes);
            return shapes;
        }

        internal Vector2 World(Vector2 local) => transform.TransformPoint(local + offset);

        internal float ScaledRadius(float r)
        {
            Vector3 s = transform.lossyScale;
            return r * Mathf.Max(Mathf.Abs(s.x), Mathf.Abs(s.y));
        }

        public Bounds bounds
        {
            get
            {
                List<Shape2D> shapes = Shapes();
                if (shapes.Count == 0)
                    return new Bounds(transform.position, Vector3.zero);
                var min = new Vector2(float.MaxValue, float.MaxValue);
                var max = new Vector2(float.MinValue, float.MinValue);
                foreach (Shape2D shape in shapes)
                    foreach (Vector2 p in shape.Points)
                    {
                        min = Vector2.Min(min, p - new Vector2(shape.Radius, shape.Radius));
                        max = Vector2.Max(max, p + new Vector2(shape.Radius, shape.Radius));
                    }
                float z = transform.position.z;
                var result = new Bounds();
                result.SetMinMax(new Vector3(min.x, min.y, z), new Vector3(max.x, max.y, z));
                return result;
            }
        }

        public bool OverlapPoint(Vector2 point) => Geometry2D.Distance(Shape2D.Point(point, 0f), Vector2.zero, this, out _, out _) <= 0f;

        public Vector2 ClosestPoint(Vector2 position)
        {
            float d = Geometry2D.Distance(Shape2D.Point(position, 0f), Vector2.zero, this, out _, out Vector2 onCollider);
            return d <= 0f ? position : onCollider;
        }

        
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;

        internal override void CollectShapes(List<Shape2D> into)
        {
            Vector2 h = size * 0.5f;
            into.Add(new Shape2D(new[]
            {
                World(new Vector2(-h.x, -h.y)), World(new Vector2(h.x, -h.y)),
                World(new Vector2(h.x, h.y)), World(new Vector2(-h.x, h.y))
            }, true, 0f));
        }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;

        internal override void CollectShapes(List<Shape2D> into) =>
            into.Add(Shape2D.Point(World(Vector2.zero), ScaledRadius(radius)));
    }

    public class PolygonCollider2D : Collider2D
    {
        public Vector2[] points = new Vector2[0];

        internal override void CollectShapes(List<Shape2D> into)
        {
            if (points == null || points.Length == 0)
                return;
            var world = new Vector2[points.Length];
            for (int i = 0; i < points.Length; i++)
                world[i] = World(points[i]);
            into.Add(new Shape2D(world, points.Length >= 3, 0f));
        }
    }

    // Stand-in helper: a world-space point/polyline/polygon, inflated by Radius.
    internal struct Shape2D
    {
        public readonly Vector2[] Points;
        public readonly bool Closed;
        public readonly float Radius;

        public Shape2D(Vector2[] points, bool closed, float radius)
        {
            Points = points;
            Closed = closed;
            Radius = radius;
        }

        public static Shape2D Point(Vector2 p, float radius) => new Shape2D(new[] { p }, false, radius);

        public static Shape2D Box(Vector2 center, Vector2 size, float angle)
        {
            Quaternion r = Quaternion.Euler(0f, 0f, angle);
            Vector2 h = size * 0.5f;
            return new Shape2D(new[]
            {
                center + (Vector2)(r * new Vector3(-h.x, -h.y)), center + (Vector2)(r * new Vector3(h.x, -h.y)),
                center + (Vector2)(r * new Vector3(h.x, h.y)), center + (Vector2)(r * new Vector3(-h.x, h.y))
            }, true, 0f);
        }

        public int SegmentCount => Points.Length == 1 ? 1 : Closed ? Points.Length : Points.Length - 1;

        public Vector2 SegA(int i) => Points[i];

        public Vector2 SegB(int i) => Points.Length == 1 ? Points[0] : Points[(i + 1) % Points.Length];
    }

    // Stand-in helper: distances between shapes, sphere-traced casts, and the collider registry walk.
    internal static class Geometry2D
    {
        private const float Contact = 1e-3f;

        // Distance between the query (shifted by shift) and the collider's nearest shape; 0 when they overlap.
        public static float Distance(Shape2D query, Vector2 shift, Collider2D collider, out Vector2 onQuery, out Vector2 onCollider) =>
            Distance(query, shift, collider.Shapes(), out onQuery, out onCollider);

        private static float Distance(Shape2D query, Vector2 shift, List<Shape2D> shapes, out Vector2 onQuery, out Vector2 onCollider)
        {
            float best = float.MaxValue;
            onQuery = onCollider = default;
            foreach (Shape2D shape in shapes)
            {
                float d = Distance(query, shift, shape, out Vector2 a, out Vector2 b);
                if (d < best)
                {
                    best = d;
                    onQuery = a;
                    onCollider = b;
                }
            }
            return best;
        }

        private static float Distance(Shape2D q, Vector2 shift, Shape2D s, out Vector2 onQ, out Vector2 onS)
        {
            float core = CoreDistance(q, shift, s, out onQ, out onS);
            float gap = core - q.Radius - s.Radius;
            if (core > 1e-6f)
            {
                Vector2 n = (onQ - onS) / core;
                onQ -= n * q.Radius;
                onS += n * s.Radius;
            }
            return Mathf.Max(0f, gap);
        }

        private static float CoreDistance(Shape2D q, Vector2 shift, Shape2D s, out Vector2 onQ, out Vector2 onS)
        {
            if (s.Closed)
                foreach (Vector2 p in q.Points)
                    if (Inside(p + shift, s.Points))
                    {
                        onQ = onS = p + shift;
                        return 0f;
                    }
            if (q.Closed)
                foreach (Vector2 p in s.Points)
                    if (Inside(p - shift, q.Points))
                    {
                        onQ = onS = p;
                        return 0f;
                    }

            float best = float.MaxValue;
            onQ = onS = default;
            for (int i = 0; i < q.SegmentCount; i++)
            {
                Vector2 a = q.SegA(i) + shift;
                Vector2 b = q.SegB(i) + shift;
                for (int j = 0; j < s.SegmentCount; j++)
                {
                    float d = SegmentDistance(a, b, s.SegA(j), s.SegB(j), out Vector2 pa, out Vector2 pb);
                    if (d < best)
                    {
                        best = d;
                        onQ = pa;
                        onS = pb;
                    }
                }
            }
            return best;
        }

        private static bool Inside(Vector2 p, Vector2[] poly)
        {
            bool inside = false;
            for (int i = 0, j = poly.Length - 1; i < poly.Length; j = i++)
                if ((poly[i].y > p.y) != (poly[j].y > p.y)
                    && p.x < (poly[j].x - poly[i].x) * (p.y - poly[i].y) / (poly[j].y - poly[i].y) + poly[i].x)
                    inside = !inside;
            return inside;
        }

        private static Vector2 ClosestOnSegment(Vector2 p, Vector2 a, Vector2 b)
        {
            Vector2 ab = b - a;
            float len = ab.sqrMagnitude;
            if (len < 1e-12f)
                return a;
            return a + ab * Mathf.Clamp01(Vector2.Dot(p - a, ab) / len);
        }

        private static float Cross(Vector2 a, Vector2 b) => a.x * b.y - a.y * b.x;

        private static float SegmentDistance(Vector2 a, Vector2 b, Vector2 c, Vector2 d, out Vector2 pa, out Vector2 pc)
        {
            Vector2 r = b - a;
            Vector2 s = d - c;
            float denom = Cross(r, s);
            if (Mathf.Abs(denom) > 1e-12f)
            {
                float t = Cross(c - a, s) / denom;
                float u = Cross(c - a, r) / denom;
                if (t >= 0f && t <= 1f && u >= 0f && u <= 1f)
                {
                    pa = pc = a + r * t;
                    return 0f;
                }
            }

            float best = float.MaxValue;
            pa = pc = a;
            Consider(a, ClosestOnSegment(a, c, d), false, ref best, ref pa, ref pc);
            Consider(b, ClosestOnSegment(b, c, d), false, ref best, ref pa, ref pc);
            Consider(c, ClosestOnSegment(c, a, b), true, ref best, ref pa, ref pc);
            Consider(d, ClosestOnSegment(d, a, b), true, ref best, ref pa, ref pc);
            return best;
        }

        private static void Consider(Vector2 p, Vector2 q, bool swapped, ref float best, ref Vector2 pa, ref Vector2 pc)
        {
            float dist = Vector2.Distance(p, q);
            if (dist >= best)
                return;
            best = dist;
            pa = swapped ? q : p;
            pc = swapped ? p : q;
        }

        public static bool InMask(Collider2D collider, int layerMask) => (layerMask & (1 << collider.gameObject.layer)) != 0;

        public static List<Collider2D> Candidates()
        {
            var result = new List<Collider2D>();
            foreach (Collider2D collider in Object.FindObjectsOfType<Collider2D>())
                if (collider.isActiveAndEnabled && (Physics2D.queriesHitTriggers || !collider.isTrigger))
                    result.Add(collider);
            return result;
        }

        public static List<Collider2D> Overlap(Shape2D query, Func<Collider2D, bool> accept)
        {
            var result = new List<Collider2D>();
            foreach (Collider2D collider in Candidates())
                if (accept(collider) && Distance(query, Vector2.zero, collider, out _, out _) <= 0f)
                    result.Add(collider);
            return result;
        }

        // Sweeps the query along direction and returns the hits ordered by distance.
        public static List<RaycastHit2D> Cast(Shape2D query, Vector2 direction, float distance, Func<Collider2D, bool> accept)
        {
            var hits = new List<RaycastHit2D>();
            Vector2 dir = direction.sqrMagnitude > 1e-12f ? direction.normalized : Vector2.zero;
            Vector2 origin = Centre(query);
            foreach (Collider2D collider in Candidates())
            {
                if (!accept(collider))
                    continue;
                List<Shape2D> shapes = collider.Shapes();
                float limit = Reach(query, origin, dir, distance, collider);
                float t = 0f;
                // Sphere tracing advances by the current gap and stops within the 1e-3 contact
                // tolerance or after 512 steps, so a reported distance can fall short of the exact
                // surface by up to that tolerance, unlike Unity's exact hits, and a trace still
                // short of contact after 512 steps gives no hit for that collider.
                for (int i = 0; i < 512 && t <= limit; i++)
                {
                    float d = Distance(query, dir * t, shapes, out Vector2 onQuery, out Vector2 onCollider);
                    if (d <= Contact)
                    {
                        Vector2 normal = onQuery - onCollider;
                        // Contact at t 0 means the query starts inside or touching the collider,
                        // and it is always reported at distance 0, whereas Unity does so only
                        // while Physics2D.queriesStartInColliders is true, its default.
                        normal = t <= 0f || normal.sqrMagnitude < 1e-12f ? -dir : normal.normalized;
                        hits.Add(new RaycastHit2D
                        {
                            collider = collider,
                            point = t <= 0f && query.Points.Length == 1 && query.Radius <= 0f ? origin : onCollider,
                            normal = normal,
                            distance = t,
                            fraction = distance > 0f && !float.IsInfinity(distance) ? t / distance : 0f
                        });
                        break;
                    }
                    if (dir == Vector2.zero)
                        break;
                    t += d;
                }
            }
            hits.Sort((a, b) => a.distance.CompareTo(b.distance));
            return hits;
        }

        private static Vector2 Centre(Shape2D shape)
        {
            Vector2 sum = Vector2.zero;
            foreach (Vector2 p in shape.Points)
                sum += p;
            return sum / shape.Points.Length;
        }

        // How far along the ray the query can still touch the collider's bounding circle.
        private static float Reach(Shape2D query, Vector2 origin, Vector2 dir, float distance, Collider2D collider)
        {
            Bounds b = collider.bounds;
            Vector2 c = b.center;
            float r = ((Vector2)b.extents).magnitude + query.Radius;
            foreach (Vector2 p in query.Points)
                r = Mathf.Max(r, ((Vector2)b.extents).magnitude + query.Radius + Vector2.Distance(p, origin));
            float along = Vector2.Dot(c - origin, dir);
            return Mathf.Min(distance, Mathf.Max(0f, along) + r);
        }

        public static int Fill<T>(List<T> found, T[] results)
        {
            int n = Mathf.Min(found.Count, results.Length);
            for (int i = 0; i < n; i++)
                results[i] = found[i];
            return n;
        }
    }

    public static class Physics2D
    {
        public const int DefaultRaycastLayers = ~(1 << 2);

        public static bool queriesHitTriggers = true;

        private static Func<Collider2D, bool> Mask(int layerMask) => c => Geometry2D.InMask(c, layerMask);

        private static Func<Collider2D, bool> Filter(ContactFilter2D filter) => filter.Accepts;

        public static Collider2D OverlapPoint(Vector2 point, int layerMask = DefaultRaycastLayers)
        {
            List<Collider2D> found = Geometry2D.Overlap(Shape2D.Point(point, 0f), Mask(layerMask));
            // With several overlaps this returns the first collider in scene search order, whereas
            // Unity returns the one with the lowest z.
            return found.Count > 0 ? found[0] : null;
        }

        public static int OverlapPointNonAlloc(Vector2 point, Collider2D[] results, int layerMask = DefaultRaycastLayers) =>
            Geometry2D.Fill(Geometry2D.Overlap(Shape2D.Point(point, 0f), Mask(layerMask)), results);

        public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask = DefaultRaycastLayers)
        {
            List<Collider2D> found = Geometry2D.Overlap(Shape2D.Point(point, radius), Mask(layerMask));
            // As with OverlapPoint, the first match is returned rather than Unity's lowest-z
            // collider.
            return found.Count > 0 ? found[0] : null;
        }

        public static int OverlapCircleNonAlloc(Vector2 point, float radius, Collider2D[] results, int layerMask = DefaultRaycastLayers) =>
            Geometry2D.Fill(Geometry2D.Overlap(Shape2D.Point(point, radius), Mask(layerMask)), results);

        public static int OverlapBoxNonAlloc(Vector2 point, Vector2 size, float angle, Collider2D[] results, int layerMask = DefaultRaycastLayers) =>
            Geometry2D.Fill(Geometry2D.Overlap(Shape2D.Box(point, size, angle), Mask(layerMask)), results);

        public static int OverlapCollider(Collider2D collider, ContactFilter2D contactFilter, Collider2D[] results)
        {
            var found = new List<Collider2D>();
            foreach (Shape2D shape in collider.Shapes())
                foreach (Collider2D other in Geometry2D.Overlap(shape, c => c != collider && contactFilter.Accepts(c)))
                    if (!found.Contains(other))
                        found.Add(other);
            return Geometry2D.Fill(found, results);
        }

        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            List<RaycastHit2D> hits = Geometry2D.Cast(Shape2D.Point(origin, 0f), direction, distance, Mask(layerMask));
            return hits.Count > 0 ? hits[0] : default;
        }

        public static int Raycast(Vector2 origin, Vector2 direction, ContactFilter2D contactFilter, RaycastHit2D[] results, float distance = float.PositiveInfinity) =>
            Geometry2D.Fill(Geometry2D.Cast(Shape2D.Point(origin, 0f), direction, distance, Filter(contactFilter)), results);

        public static int RaycastNonAlloc(Vector2 origin, Vector2 direction, RaycastHit2D[] results, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers) =>
            Geometry2D.Fill(Geometry2D.Cast(Shape2D.Point(origin, 0f), direction, distance, Mask(layerMask)), results);

        public static int CircleCastNonAlloc(Vector2 origin, float radius, Vector2 direction, RaycastHit2D[] results, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers) =>
            Geometry2D.Fill(Geometry2D.Cast(Shape2D.Point(origin, radius), direction, distance, Mask(layerMask)), results);

        public static int BoxCast(Vector2 origin, Vector2 size, float angle, Vector2 direction, ContactFilter2D contactFilter, RaycastHit2D[] results, float distance = float.PositiveInfinity) =>
            Geometry2D.Fill(Geometry2D.Cast(Shape2D.Box(origin, size, angle), direction, distance, Filter(contactFilter)), results);

        public static RaycastHit2D Linecast(Vector2 start, Vector2 end, int layerMask = DefaultRaycastLayers)
        {
            List<RaycastHit2D> hits = Geometry2D.Cast(Shape2D.Point(start, 0f), end - start, (end - start).magnitude, Mask(layerMask));
            return hits.Count > 0 ? hits[0] : default;
        }

        public static int LinecastNonAlloc(Vector2 start, Vector2 end, RaycastHit2D[] results, int layerMask = DefaultRaycastLayers) =>
            Geometry2D.Fill(Geometry2D.Cast(Shape2D.Point(start, 0f), end - start, (end - start).magnitude, Mask(layerMask)), results);
    }
}
