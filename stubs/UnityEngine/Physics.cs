// Stand-in for the 3D physics the code touches (UnityEngine.Physics, Collider, BoxCollider, Ray,
// RaycastHit): a collider is an axis-aligned box from the transform's position and lossy scale, and
// Raycast finds the nearest active, enabled one on the ray.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct Ray
    {
        public Vector3 origin { get; }
        public Vector3 direction { get; }

        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
    }

    public class Collider : Component
    {
        internal static readonly List<Collider> all = new List<Collider>();

        public bool enabled { get; set; } = true;

        public Collider() { all.Add(this); }

        internal virtual Bounds bounds => new Bounds(transform.position, Vector3.zero);
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;

        internal override Bounds bounds
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return new Bounds(transform.position,
                    new Vector3(Math.Abs(size.x * s.x), Math.Abs(size.y * s.y), Math.Abs(size.z * s.z)));
            }
        }
    }

    public static class Physics
    {
        /// <summary>The nearest active, enabled collider the ray enters.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            hitInfo = new RaycastHit();
            float best = float.PositiveInfinity;
            Collider.all.RemoveAll(c => c == null);
            foreach (Collider c in Collider.all)
                if (c.enabled && c.gameObject.activeInHierarchy && Enters(ray, c.bounds, out float d) && d < best)
                {
                    best = d;
                    hitInfo = new RaycastHit { collider = c };
                }
            return hitInfo.collider != null;
        }

        /// <summary>Where the ray enters the box (the slab test).</summary>
        static bool Enters(Ray ray, Bounds b, out float distance)
        {
            float tMin = 0f, tMax = float.PositiveInfinity;
            Vector3 lo = b.min, hi = b.max, o = ray.origin, d = ray.direction;
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(d[i]) < 1e-8f)
                {
                    if (o[i] < lo[i] || o[i] > hi[i])
                        tMax = -1f;
                    continue;
                }
                float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
                tMin = Math.Max(tMin, Math.Min(t1, t2));
                tMax = Math.Min(tMax, Math.Max(t1, t2));
            }
            distance = tMin;
            return tMin <= tMax;
        }
    }
}
