// Stand-in for the Unity engine (UnityEngine): physics queries (Physics, colliders, RaycastHit, Ray,
// Bounds, LayerMask). Written from the game's callers. Queries test the enabled colliders of active
// objects by their world shapes (sphere, box as a world AABB); there is no simulation.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct LayerMask
    {
        int m_Mask;
        public static implicit operator int(LayerMask m) => m.m_Mask;
        public static implicit operator LayerMask(int v) => new LayerMask { m_Mask = v };

        // The fixed layer table: Unity's built-in layers and the game's own.
        static readonly string[] names = new string[32];
        static LayerMask()
        {
            names[0] = "Default"; names[1] = "TransparentFX"; names[2] = "Ignore Raycast";
            names[4] = "Water"; names[5] = "UI";
            names[8] = "Fish"; names[9] = "Scene"; names[10] = "NGUI"; names[11] = "None";
        }
        public static int NameToLayer(string name) => Array.IndexOf(names, name);
    }

    public struct RaycastHit
    {
        internal Collider m_Collider;
        public Vector3 point { get; set; }
        public Vector3 normal { get; set; }
        public float distance { get; set; }
        public Collider collider => m_Collider;
    }

    public struct Ray
    {
        Vector3 m_Origin, m_Direction;
        public Ray(Vector3 origin, Vector3 direction) { m_Origin = origin; m_Direction = direction.normalized; }
        public Vector3 origin { get => m_Origin; set => m_Origin = value; }
        public Vector3 direction { get => m_Direction; set => m_Direction = value.normalized; }
        public override string ToString() => $"Origin: {m_Origin}, Dir: {m_Direction}";
    }

    public struct Bounds
    {
        Vector3 m_Center, m_Extents;
        public Bounds(Vector3 center, Vector3 size) { m_Center = center; m_Extents = size * 0.5f; }
        public Vector3 min { get => m_Center - m_Extents; set => SetMinMax(value, max); }
        public Vector3 max { get => m_Center + m_Extents; set => SetMinMax(min, value); }
        public void SetMinMax(Vector3 min, Vector3 max) { m_Extents = (max - min) * 0.5f; m_Center = min + m_Extents; }
        public void Encapsulate(Vector3 p) => SetMinMax(Vector3.Min(min, p), Vector3.Max(max, p));
        public override string ToString() => $"Center: {m_Center}, Extents: {m_Extents}";
    }

    public class Collider : Component
    {
        bool m_Enabled = true;
        public bool enabled { get => m_Enabled; set => m_Enabled = value; }
        public virtual Bounds bounds => new Bounds(transform.position, Vector3.zero);

        internal static float MaxScale(Transform t)
        {
            Vector3 s = t.lossyScale;
            return Mathf.Max(Mathf.Abs(s.x), Mathf.Max(Mathf.Abs(s.y), Mathf.Abs(s.z)));
        }

        // Sweeps a sphere of radius r from o along the unit direction d; on a hit gives the distance
        // travelled (0 when already overlapping) and the contact point on this collider.
        internal virtual bool Sweep(Vector3 o, Vector3 d, float r, out float t, out Vector3 point, out Vector3 normal)
        {
            Bounds b = bounds;
            return Physics.SweepBox(o, d, r, b.min, b.max, out t, out point, out normal);
        }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;
        public override Bounds bounds
        {
            get { float r = radius * MaxScale(transform); return new Bounds(transform.TransformPoint(center), new Vector3(r, r, r) * 2f); }
        }
        internal override bool Sweep(Vector3 o, Vector3 d, float r, out float t, out Vector3 point, out Vector3 normal)
        {
            Vector3 c = transform.TransformPoint(center);
            return Physics.SweepSegment(o, d, r, c, c, radius * MaxScale(transform), out t, out point, out normal);
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
        public Vector3 extents { get => size * 0.5f; set => size = value * 2f; }
        /// <summary>
        /// A rotated box is treated as this world-aligned box enclosing its eight corners, both
        /// here and in every sweep through the base Sweep, so it can be hit where Unity's oriented
        /// box would be missed.
        /// </summary>
        public override Bounds bounds
        {
            get
            {
                Vector3 e = size * 0.5f;
                Vector3 p = transform.TransformPoint(center);
                Bounds b = new Bounds(p, Vector3.zero);
                for (int i = 0; i < 8; i++)
                    b.Encapsulate(transform.TransformPoint(center + new Vector3((i & 1) != 0 ? e.x : -e.x, (i & 2) != 0 ? e.y : -e.y, (i & 4) != 0 ? e.z : -e.z)));
                return b;
            }
        }
    }

    public static class Physics
    {
        public const int DefaultRaycastLayers = ~(1 << 2);
        const float Inf = float.PositiveInfinity;

        static readonly List<RaycastHit> found = new List<RaycastHit>();

        // Collects the hits of a sphere sweep (radius 0 = a ray, which skips colliders around its origin).
        static List<RaycastHit> Sweep(Vector3 o, Vector3 dir, float r, float max, int mask)
        {
            found.Clear();
            if (dir.sqrMagnitude < 1e-12f) return found;
            Vector3 d = dir.normalized;
            foreach (Collider c in Object.FindObjectsOfType<Collider>())
            {
                if (c == null || !c.enabled || !c.gameObject.activeInHierarchy) continue;
                int layer = c.gameObject.layer;
                if ((mask & (1 << layer)) == 0) continue;
                if (!c.Sweep(o, d, r, out float t, out Vector3 p, out Vector3 n)) continue;
                if (t > max || (r <= 0f && t <= 0f)) continue;
                found.Add(new RaycastHit { m_Collider = c, point = p, normal = n, distance = t });
            }
            return found;
        }

        internal static bool SweepSegment(Vector3 o, Vector3 d, float r, Vector3 a, Vector3 b, float R, out float t, out Vector3 point, out Vector3 normal)
        {
            // The axis point nearest the sweep line stands for the collider along this sweep.
            Vector3 e = b - a, w = a - o;
            float A = Vector3.Dot(e, e), B = Vector3.Dot(e, d), D = Vector3.Dot(e, w), E = Vector3.Dot(d, w);
            float u = 0f, den = A - B * B;
            if (A > 1e-12f) u = Mathf.Clamp01(den > 1e-9f ? (B * E - D) / den : -D / A);
            Vector3 q = a + e * u;
            float rr = R + r;
            Vector3 m = o - q;
            float bq = Vector3.Dot(m, d), c = Vector3.Dot(m, m) - rr * rr;
            if (c <= 0f)
            {
                t = 0f;
                float dist = m.magnitude;
                point = dist <= R ? o : q + m / dist * R;
                normal = dist > 1e-6f ? m / dist : -d;
                return true;
            }
            t = 0f; point = Vector3.zero; normal = Vector3.zero;
            float disc = bq * bq - c;
            if (bq > 0f || disc < 0f) return false;
            t = -bq - Mathf.Sqrt(disc);
            Vector3 at = o + d * t - q;
            normal = at.sqrMagnitude > 1e-12f ? at.normalized : -d;
            point = q + normal * R;
            return true;
        }

        internal static bool SweepBox(Vector3 o, Vector3 d, float r, Vector3 bmin, Vector3 bmax, out float t, out Vector3 point, out Vector3 normal)
        {
            float enter = float.NegativeInfinity, exit = Inf;
            int axis = 0; float sign = 0f;
            t = 0f; point = Vector3.zero; normal = Vector3.zero;
            for (int i = 0; i < 3; i++)
            {
                float lo = bmin[i] - r, hi = bmax[i] + r;
                if (Mathf.Abs(d[i]) < 1e-9f)
                {
                    if (o[i] < lo || o[i] > hi) return false;
                    continue;
                }
                float t1 = (lo - o[i]) / d[i], t2 = (hi - o[i]) / d[i];
                if (t1 > t2) { float s = t1; t1 = t2; t2 = s; }
                if (t1 > enter) { enter = t1; axis = i; sign = d[i] > 0f ? -1f : 1f; }
                if (t2 < exit) exit = t2;
                if (enter > exit || exit < 0f) return false;
            }
            t = Mathf.Max(0f, enter);
            Vector3 p = o + d * t;
            point = Vector3.Max(bmin, Vector3.Min(bmax, p));
            if (enter > 0f) normal[axis] = sign; else normal = -d;
            return true;
        }

        static bool Nearest(List<RaycastHit> hits, out RaycastHit hit)
        {
            hit = default;
            if (hits.Count == 0) return false;
            hit = hits[0];
            foreach (RaycastHit h in hits) if (h.distance < hit.distance) hit = h;
            return true;
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
            => Nearest(Sweep(origin, direction, 0f, maxDistance, layerMask), out hitInfo);
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask) => Raycast(ray.origin, ray.direction, out hitInfo, maxDistance, layerMask);

        /// <summary>
        /// A collider already overlapping the sphere at the origin comes back with distance 0 and a
        /// contact point (the origin or a surface point for a sphere, the clamped point for a box),
        /// and for a sphere its normal points from the centre to the origin; Unity gives the zero
        /// vector as point and the reverse of the direction as normal. A zero radius is raised to
        /// 1e-6 so the sweep is not treated as a ray.
        /// </summary>
        public static RaycastHit[] SphereCastAll(Vector3 origin, float radius, Vector3 direction, float maxDistance = Inf, int layerMask = DefaultRaycastLayers)
            => Sweep(origin, direction, Mathf.Max(radius, 1e-6f), maxDistance, layerMask).ToArray();

        // A capsule sweep is a row of sphere sweeps along its axis, at most half a radius apart.
        public static RaycastHit[] CapsuleCastAll(Vector3 point1, Vector3 point2, float radius, Vector3 direction, float maxDistance = Inf, int layerMask = DefaultRaycastLayers)
        {
            radius = Mathf.Max(radius, 1e-6f);
            // Unlike Unity's true capsule, the space between the sample spheres is not swept, and
            // the steps are capped at 64 (65 spheres), so for a segment longer than 32 radii the
            // gap exceeds half a radius; each collider keeps only its nearest hit.
            int n = Mathf.Clamp(Mathf.CeilToInt(Vector3.Distance(point1, point2) / (radius * 0.5f)), 1, 64);
            var best = new Dictionary<Collider, RaycastHit>();
            for (int i = 0; i <= n; i++)
                foreach (RaycastHit h in Sweep(Vector3.Lerp(point1, point2, (float)i / n), direction, radius, maxDistance, layerMask))
                    if (!best.TryGetValue(h.m_Collider, out RaycastHit b) || h.distance < b.distance) best[h.m_Collider] = h;
            return new List<RaycastHit>(best.Values).ToArray();
        }
    }
}
