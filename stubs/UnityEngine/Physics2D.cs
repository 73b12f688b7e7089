// Stand-in for the Unity engine: 2D ray casts against the scene's box colliders.
using System;

namespace UnityEngine
{
    public static class Physics2D
    {
        /// <summary>With a zero direction: the enabled collider under the point, or an empty hit.</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
        {
            foreach (var box in Host.Live<BoxCollider2D>())
            {
                if (!box.enabled) continue;
                Vector3 center = box.transform.position, scale = box.transform.lossyScale;
                if (Math.Abs(origin.x - center.x) <= box.size.x * scale.x / 2 && Math.Abs(origin.y - center.y) <= box.size.y * scale.y / 2)
                    return new RaycastHit2D { collider = box };
            }
            return default;
        }
    }
}
