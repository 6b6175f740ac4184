// Part of a plain stand-in for the Unity engine, written for this project; it is not the engine.
// Box colliders and point raycasts: a ray hits every active box that holds its origin.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider2D : Behaviour { }

    public sealed class BoxCollider2D : Collider2D
    {
        [field: SerializeField] public Vector2 size { get; set; } = new Vector2(1f, 1f);
        [field: SerializeField] public Vector2 offset { get; set; }
    }

    public class Collider : Behaviour { }

    public sealed class BoxCollider : Collider
    {
        [field: SerializeField] public Vector3 size { get; set; } = Vector3.one;
    }

    public struct Ray
    {
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }

        public Vector3 origin { get; }
        public Vector3 direction { get; }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
        public Transform transform => collider.transform;
        public Vector2 point { get; internal set; }
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public Transform transform => collider.transform;
        public Vector3 point { get; internal set; }
    }

    public static class Physics2D
    {
        // The direction is ignored: the game only casts zero-length rays.
        public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction)
            => Hits<BoxCollider2D>(b => Holds(b.transform, (Vector3)b.offset, b.size, origin))
                .Select(b => new RaycastHit2D { collider = b, point = origin }).ToArray();

        internal static IEnumerable<T> Hits<T>(Func<T, bool> holds) where T : Behaviour
            => EngineHost.components.OfType<T>().Where(c => !c.destroyed && c.isActiveAndEnabled && holds(c))
                .OrderBy(c => c.transform.position.z).ToList();

        /// <summary>
        /// Rotation is ignored: the box is axis-aligned at the transform's position, scaled by
        /// lossyScale, and only x and y are compared, unlike Unity's rotated colliders.
        /// </summary>
        internal static bool Holds(Transform t, Vector3 offset, Vector2 size, Vector2 p)
        {
            Vector3 c = t.position + offset, s = t.lossyScale;
            return Math.Abs(p.x - c.x) <= Math.Abs(size.x * s.x) / 2f && Math.Abs(p.y - c.y) <= Math.Abs(size.y * s.y) / 2f;
        }
    }

    public static class Physics
    {
        /// <summary>
        /// The ray's direction is ignored here as well, and depth never decides a hit.
        /// </summary>
        public static RaycastHit[] RaycastAll(Ray ray)
            => Physics2D.Hits<BoxCollider>(b => Physics2D.Holds(b.transform, Vector3.zero, b.size, ray.origin))
                .Select(b => new RaycastHit { collider = b, point = new Vector3(ray.origin.x, ray.origin.y, b.transform.position.z) })
                .ToArray();
    }
}
