// Stand-in for Unity: rays against the scene's colliders (a box for primitives, triangles for meshes).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
    }

    public struct RaycastHit
    {
        public Vector3 point, normal;
        internal float distance;
        internal Collider collider;
        public Transform transform => collider?.transform;
    }

    public abstract class Collider : Component
    {
        public bool isTrigger;
        public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default;
            if (!Hit(ray, out float t, out Vector3 n) || t > maxDistance) return false;
            hitInfo = new RaycastHit { point = ray.origin + ray.direction * t, normal = n, distance = t, collider = this };
            return true;
        }
        internal abstract bool Hit(Ray ray, out float t, out Vector3 normal);
        // The collider as a box in the world: centre, rotation and half sizes.
        internal abstract void Box(out Vector3 centre, out Quaternion rotation, out Vector3 half);
        internal override void CopyTo(Component clone) => ((Collider)clone).isTrigger = isTrigger;
    }

    internal class BoxCollider : Collider
    {
        internal Vector3 size = new Vector3(1, 1, 1); // the primitive's own extent: a cylinder stands 2 units tall

        internal override void Box(out Vector3 centre, out Quaternion rotation, out Vector3 half)
        {
            centre = transform.position; rotation = transform.rotation;
            Vector3 s = Vector3.Scale(transform.localScale, size);
            half = new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)) / 2;
        }

        internal override bool Hit(Ray ray, out float t, out Vector3 normal)
        {
            t = 0; normal = Vector3.zero;
            Box(out Vector3 c, out Quaternion q, out Vector3 h);
            if (h.x == 0 || h.y == 0 || h.z == 0) return false;
            Quaternion inv = q.Inverse();
            Vector3 o = inv * (ray.origin - c), d = inv * ray.direction;
            float tMin = float.NegativeInfinity, tMax = float.PositiveInfinity;
            int axis = 0; float sign = 0;
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(d[i]) < 1e-9f)
                {
                    if (Math.Abs(o[i]) > h[i]) return false;
                    continue;
                }
                float t1 = (-h[i] - o[i]) / d[i], t2 = (h[i] - o[i]) / d[i];
                float s = -Math.Sign(d[i]);
                if (t1 > t2) (t1, t2) = (t2, t1);
                if (t1 > tMin) { tMin = t1; axis = i; sign = s; }
                if (t2 < tMax) tMax = t2;
                if (tMin > tMax) return false;
            }
            if (tMax < 0) return false;
            // A ray that starts inside the box hits it at distance 0 here, whereas Unity does not
            // report a collider that contains the ray's origin.
            t = Math.Max(tMin, 0);
            Vector3 n = Vector3.zero;
            n[axis] = sign == 0 ? 1 : sign;
            normal = q * n;
            return true;
        }

        internal override void CopyTo(Component clone)
        {
            base.CopyTo(clone);
            ((BoxCollider)clone).size = size;
        }
    }

    public class MeshCollider : Collider
    {
        public Mesh sharedMesh;
        Vector3 World(Vector3 v) => transform.position + transform.rotation * Vector3.Scale(v, transform.localScale);

        internal override bool Hit(Ray ray, out float t, out Vector3 normal)
        {
            t = float.PositiveInfinity; normal = Vector3.zero;
            if (sharedMesh == null) return false;
            Vector3[] v = sharedMesh.vertices; int[] tr = sharedMesh.triangles;
            for (int i = 0; i + 2 < tr.Length; i += 3)
            {
                if (Math.Max(tr[i], Math.Max(tr[i + 1], tr[i + 2])) >= v.Length) continue; // Unity keeps no triangle past the vertices
                Vector3 a = World(v[tr[i]]), e1 = World(v[tr[i + 1]]) - a, e2 = World(v[tr[i + 2]]) - a;
                Vector3 p = Vector3.Cross(ray.direction, e2);
                float det = Vector3.Dot(e1, p);
                // Both faces of a triangle can be hit here, whereas Unity by default ignores the
                // back faces of mesh colliders.
                if (Math.Abs(det) < 1e-9f) continue;
                Vector3 s = ray.origin - a;
                float u = Vector3.Dot(s, p) / det;
                if (u < 0 || u > 1) continue;
                Vector3 qv = Vector3.Cross(s, e1);
                float w = Vector3.Dot(ray.direction, qv) / det;
                if (w < 0 || u + w > 1) continue;
                float d = Vector3.Dot(e2, qv) / det;
                if (d >= 0 && d < t) { t = d; normal = Vector3.Cross(e1, e2).normalized; }
            }
            if (Vector3.Dot(normal, ray.direction) > 0) normal = -normal;
            return t < float.PositiveInfinity;
        }

        internal override void Box(out Vector3 centre, out Quaternion rotation, out Vector3 half)
        {
            rotation = Quaternion.identity; centre = Vector3.zero; half = Vector3.zero;
            if (sharedMesh == null || sharedMesh.vertices.Length == 0) return;
            Vector3 min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue), max = -min;
            foreach (Vector3 v in sharedMesh.vertices)
            {
                Vector3 w = World(v);
                for (int i = 0; i < 3; i++) { min[i] = Math.Min(min[i], w[i]); max[i] = Math.Max(max[i], w[i]); }
            }
            centre = (min + max) / 2; half = (max - min) / 2;
        }

        internal override void CopyTo(Component clone)
        {
            base.CopyTo(clone);
            ((MeshCollider)clone).sharedMesh = sharedMesh;
        }
    }

    public static class Physics
    {
        const int DefaultRaycastLayers = ~(1 << 2);

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask = DefaultRaycastLayers)
        {
            hitInfo = default;
            bool found = false;
            foreach (Collider c in Player.Colliders())
            {
                if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
                if (c.Raycast(ray, out RaycastHit h, maxDistance) && (!found || h.distance < hitInfo.distance))
                {
                    hitInfo = h; found = true;
                }
            }
            return found;
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask = DefaultRaycastLayers) =>
            Raycast(new Ray(origin, direction), out hitInfo, maxDistance, layerMask);

        // Two boxes overlap unless an axis separates them.
        internal static bool Overlap(Collider a, Collider b)
        {
            a.Box(out Vector3 ca, out Quaternion qa, out Vector3 ha);
            b.Box(out Vector3 cb, out Quaternion qb, out Vector3 hb);
            if (Vector3.Distance(ca, cb) > ha.magnitude + hb.magnitude) return false;
            Vector3[] ua = { qa * new Vector3(1, 0, 0), qa * new Vector3(0, 1, 0), qa * new Vector3(0, 0, 1) };
            Vector3[] ub = { qb * new Vector3(1, 0, 0), qb * new Vector3(0, 1, 0), qb * new Vector3(0, 0, 1) };
            var axes = new List<Vector3>(ua); axes.AddRange(ub);
            foreach (Vector3 x in ua) foreach (Vector3 y in ub) axes.Add(Vector3.Cross(x, y));
            Vector3 d = cb - ca;
            foreach (Vector3 axis in axes)
            {
                if (axis.magnitude < 1e-6f) continue;
                float ra = 0, rb = 0;
                for (int i = 0; i < 3; i++) { ra += ha[i] * Math.Abs(Vector3.Dot(ua[i], axis)); rb += hb[i] * Math.Abs(Vector3.Dot(ub[i], axis)); }
                if (Math.Abs(Vector3.Dot(d, axis)) > ra + rb) return false;
            }
            return true;
        }
    }
}
