// Stand-in for the Unity engine's 2D physics (UnityEngine): boxes, gravity, resting on solid
// colliders, friction, trigger messages and raycasts. A plain replacement; see README.md.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider2D : Component
    {
        public bool isTrigger;
        public Vector2 offset;
        public Vector2 size = new Vector2(1f, 1f);

        public Bounds bounds
        {
            get
            {
                Vector3 center = transform.position + (Vector3)offset;
                Vector3 half = new Vector3(size.x / 2f, size.y / 2f, 0f);
                return new Bounds { min = center - half, max = center + half };
            }
        }
    }

    public class BoxCollider2D : Collider2D
    {
    }

    /// <summary>
    /// Handled as a box of its size, without Unity's rounded ends.
    /// </summary>
    public class CapsuleCollider2D : Collider2D
    {
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1f;
        /// <summary>
        /// Mass plays no part in Simulate, unlike in Unity, where it weighs in on forces and
        /// collisions.
        /// </summary>
        public float mass = 1f;

        public float velocityX { get => velocity.x; set => velocity.x = value; }

        public float velocityY { get => velocity.y; set => velocity.y = value; }

        public Vector2 position
        {
            get => transform.position;
            set => transform.position = new Vector3(value.x, value.y, transform.position.z);
        }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public Vector2 point;
    }

    public static class Physics2D
    {
        public const float Gravity = -9.81f;
        /// <summary>How much of gravity's pull slows a body that rests on a solid collider.</summary>
        public const float Friction = 1f;
        internal static readonly HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();

        /// <summary>
        /// The nearest active collider on the mask's layers along the segment, triggers included;
        /// one that the ray starts inside is hit at its origin.
        /// </summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            RaycastHit2D nearest = new RaycastHit2D();
            float nearestDistance = float.MaxValue;
            foreach (Collider2D collider in Engine.Components<Collider2D>().Where(c => (layerMask & (1 << c.gameObject.layer)) != 0))
            {
                Bounds b = collider.bounds;
                float enter = 0f, exit = distance;
                for (int axis = 0; axis < 2; axis++)
                {
                    float from = axis == 0 ? origin.x : origin.y, way = axis == 0 ? direction.x : direction.y;
                    float min = axis == 0 ? b.min.x : b.min.y, max = axis == 0 ? b.max.x : b.max.y;
                    if (way == 0f)
                    {
                        exit = from < min || from > max ? -1f : exit;
                        continue;
                    }
                    float near = (min - from) / way, far = (max - from) / way;
                    enter = Math.Max(enter, Math.Min(near, far));
                    exit = Math.Min(exit, Math.Max(near, far));
                }
                if (enter <= exit && enter < nearestDistance)
                {
                    nearestDistance = enter;
                    nearest = new RaycastHit2D { collider = collider, point = origin + direction * enter };
                }
            }
            return nearest;
        }

        /// <summary>
        /// Moves every body by its velocity under gravity, lets it come to rest on top of a solid
        /// collider it falls onto, slows it there, then sends the trigger messages.
        /// </summary>
        internal static void Simulate(float deltaTime)
        {
            List<Collider2D> colliders = Engine.Components<Collider2D>();
            foreach (Rigidbody2D body in Engine.Components<Rigidbody2D>())
            {
                body.velocity.y += Gravity * body.gravityScale * deltaTime;
                Vector2 move = body.velocity * deltaTime;
                Collider2D shape = body.gameObject.components.OfType<Collider2D>().FirstOrDefault(c => !c.isTrigger);
                bool resting = false;
                // Only a landing on top of a solid collider is resolved: bodies pass through sides
                // and ceilings, whereas Unity resolves contact from every direction.
                foreach (Collider2D ground in colliders.Where(c => shape != null && !c.isTrigger && c.gameObject != body.gameObject))
                {
                    Bounds b = shape.bounds, g = ground.bounds;
                    bool above = b.max.x > g.min.x && b.min.x < g.max.x && b.min.y >= g.max.y - 0.01f;
                    if (above && move.y <= 0f && b.min.y + move.y < g.max.y)
                    {
                        move.y = g.max.y - b.min.y;
                        body.velocity.y = 0f;
                        resting = true;
                    }
                }
                if (resting)
                {
                    float slowing = -Gravity * body.gravityScale * Friction * deltaTime;
                    body.velocity.x = Math.Abs(body.velocity.x) <= slowing ? 0f : body.velocity.x - Math.Sign(body.velocity.x) * slowing;
                }
                body.transform.position = body.transform.position + (Vector3)move;
            }

            // A pair touches when one is a trigger and one side has a body; a trigger that turns
            // solid ends its contact.
            HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
            colliders = Engine.Components<Collider2D>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i], c = colliders[j];
                    Bounds p = a.bounds, q = c.bounds;
                    bool overlap = p.min.x < q.max.x && q.min.x < p.max.x && p.min.y < q.max.y && q.min.y < p.max.y;
                    bool body = a.GetComponent<Rigidbody2D>() != null || c.GetComponent<Rigidbody2D>() != null;
                    // Solid pairs send no OnCollisionEnter2D or its kin, which Unity sends for
                    // touching solid colliders.
                    if ((a.isTrigger || c.isTrigger) && body && overlap && a.gameObject != c.gameObject)
                    {
                        touching.Add((a, c));
                    }
                }
            }
            foreach ((Collider2D a, Collider2D c) in contacts.Except(touching).ToList())
            {
                Engine.SendMessage(a.gameObject, "OnTriggerExit2D", c);
                Engine.SendMessage(c.gameObject, "OnTriggerExit2D", a);
            }
            foreach ((Collider2D a, Collider2D c) in touching)
            {
                string message = contacts.Contains((a, c)) ? "OnTriggerStay2D" : "OnTriggerEnter2D";
                Engine.SendMessage(a.gameObject, message, c);
                Engine.SendMessage(c.gameObject, message, a);
            }
            contacts.Clear();
            contacts.UnionWith(touching);
        }
    }
}
