// Stand-in for the Unity engine (not Unity): 2D ray casts and triggers over box colliders, and
// rigid bodies that move by their velocity (no gravity, no contacts).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public struct RaycastHit2D
    {
        public Collider2D collider;
        public float distance;
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 size = new Vector2(1, 1);
        public Vector2 offset;

        public Bounds bounds => new Bounds { center = transform.position + (Vector3)offset, size = size };
    }

    /// <summary>A box of size around the transform, plus offset.</summary>
    public class BoxCollider2D : Collider2D { }

    public class Rigidbody2D : Component
    {
        public bool isKinematic;
        public Vector2 velocity;

        /// <summary>A force over one physics step (0.02 s) on a unit mass.</summary>
        public void AddForce(Vector2 force)
        {
            velocity += force * 0.02f;
        }
    }

    public static class Physics2D
    {
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        /// <summary>Every enabled collider the ray meets within distance, one it starts inside included, nearest first.</summary>
        public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction, float distance)
        {
            var d = direction * (1 / direction.magnitude);
            var hits = new List<RaycastHit2D>();
            foreach (var c in Host.All<Collider2D>().Where(c => c.enabled))
            {
                var b = c.bounds;
                float near = 0, far = distance;
                if (Slab(origin.x, d.x, b.center.x, b.size.x / 2, ref near, ref far) && Slab(origin.y, d.y, b.center.y, b.size.y / 2, ref near, ref far))
                    hits.Add(new RaycastHit2D { collider = c, distance = near });
            }
            return hits.OrderBy(h => h.distance).ToArray();
        }

        static bool Slab(float origin, float d, float center, float half, ref float near, ref float far)
        {
            if (d == 0) return Math.Abs(origin - center) <= half;
            float t1 = (center - half - origin) / d, t2 = (center + half - origin) / d;
            near = Math.Max(near, Math.Min(t1, t2));
            far = Math.Min(far, Math.Max(t1, t2));
            return near <= far;
        }

        /// <summary>Moves the bodies, then sends OnTriggerEnter2D to both objects of each pair that begins to overlap.</summary>
        internal static void Step()
        {
            foreach (var r in Host.All<Rigidbody2D>().Where(r => !r.isKinematic)) r.transform.position += (Vector3)(r.velocity * Time.deltaTime);
            var colliders = Host.All<Collider2D>().Where(c => c.enabled).ToList();
            var now = new HashSet<(Collider2D, Collider2D)>();
            foreach (var a in colliders)
                foreach (var b in colliders.Where(b => b != a && (a.isTrigger || b.isTrigger) && Overlap(a.bounds, b.bounds)))
                {
                    now.Add((a, b));
                    if (!touching.Contains((a, b))) a.gameObject.Send("OnTriggerEnter2D", b);
                }
            touching = now;
        }

        static bool Overlap(Bounds a, Bounds b)
        {
            return Math.Abs(a.center.x - b.center.x) < (a.size.x + b.size.x) / 2 && Math.Abs(a.center.y - b.center.y) < (a.size.y + b.size.y) / 2;
        }
    }
}
