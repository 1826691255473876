// A stand-in for the Unity engine (see the README): 2D bodies, box colliders and queries. No velocity or gravity
// is integrated: a Rigidbody2D keeps what the scripts set.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1;
    }

    // A box of the given size, at offset from its object's position.
    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset, size = new Vector2(1, 1);

        public Rigidbody2D attachedRigidbody
        {
            get
            {
                for (var t = transform; t; t = t.parent)
                {
                    if (t.gameObject.GetComponent<Rigidbody2D>() is Rigidbody2D body)
                    {
                        return body;
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// The box ignores the object's turn and scale, unlike Unity's BoxCollider2D, which turns
        /// with its object.
        /// </summary>
        internal Vector2 min => (Vector2)transform.position + offset - size * 0.5f;
        internal Vector2 max => (Vector2)transform.position + offset + size * 0.5f;

        internal bool Touches(Collider2D other) => min.x <= other.max.x && other.min.x <= max.x && min.y <= other.max.y && other.min.y <= max.y;
    }

    public class Collision2D
    {
        public GameObject gameObject;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
    }

    public static class Physics2D
    {
        // The nearest enabled collider on the mask that the ray meets within distance, triggers included.
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask = -1)
        {
            // Here a layerMask of -1 covers every layer. Unity's default mask leaves out the
            // Ignore Raycast layer.
            var hit = new RaycastHit2D();
            foreach (var collider in Colliders(layerMask))
            {
                float near = 0, far = float.MaxValue;
                if (Slab(origin.x, direction.x, collider.min.x, collider.max.x, ref near, ref far) && Slab(origin.y, direction.y, collider.min.y, collider.max.y, ref near, ref far) && near <= distance)
                {
                    distance = near;
                    hit.collider = collider;
                }
            }
            return hit;
        }

        public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask)
        {
            return Colliders(layerMask).FirstOrDefault(c =>
            {
                float dx = point.x - Math.Clamp(point.x, c.min.x, c.max.x), dy = point.y - Math.Clamp(point.y, c.min.y, c.max.y);
                return dx * dx + dy * dy <= radius * radius;
            });
        }

        static IEnumerable<Collider2D> Colliders(int layerMask)
        {
            return Engine.objects.Where(o => ((1 << o.layer) & layerMask) != 0).SelectMany(o => o.components).OfType<Collider2D>().Where(c => c.enabled);
        }

        static bool Slab(float origin, float direction, float low, float high, ref float near, ref float far)
        {
            if (direction == 0)
            {
                return origin >= low && origin <= high;
            }
            float t1 = (low - origin) / direction, t2 = (high - origin) / direction;
            near = Math.Max(near, Math.Min(t1, t2));
            far = Math.Min(far, Math.Max(t1, t2));
            return near <= far;
        }
    }
}
