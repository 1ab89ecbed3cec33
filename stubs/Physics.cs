/*
 * A stand-in for Unity, not Unity itself: bodies and box colliders for the physics step that
 * World runs each frame.
 */
using System;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float mass = 1, gravityScale = 1, drag;
        internal Vector2 force;
        internal float angularVelocity;

        public float rotation
        {
            get => transform.angle;
            set => transform.angle = value;
        }

        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force)
        {
            if (mode == ForceMode2D.Impulse)
            {
                velocity += force / mass;
            }
            else
            {
                this.force += force;
            }
        }

        public void AddTorque(float torque, ForceMode2D mode)
        {
            angularVelocity += torque / mass * (mode == ForceMode2D.Impulse ? 1 : Time.fixedDeltaTime);
        }

        /// <summary>
        /// Gravity and the forces added since the last step change the velocity, drag slows it,
        /// and the body moves.
        /// </summary>
        internal void Step(float dt)
        {
            velocity += (Physics2D.gravity * gravityScale + force / mass) * dt;
            velocity = velocity / (1 + drag * dt);
            force = Vector2.zero;
            transform.position += (Vector3)(velocity * dt);
            rotation += angularVelocity * dt;
        }

        /// <summary>
        /// Undoes an overlap with a fixed collider along the shorter axis and stops the body on it.
        /// </summary>
        internal void KeepOut(Collider2D own, Collider2D wall)
        {
            var (a, b) = (own.bounds, wall.bounds);
            float dx = MathF.Min(a.max.x - b.min.x, b.max.x - a.min.x);
            float dy = MathF.Min(a.max.y - b.min.y, b.max.y - a.min.y);
            if (dx <= 0 || dy <= 0)
            {
                return;
            }
            Vector3 position = transform.position;
            if (dx < dy)
            {
                position.x += a.min.x + a.max.x < b.min.x + b.max.x ? -dx : dx;
                velocity.x = 0;
            }
            else
            {
                position.y += a.min.y + a.max.y < b.min.y + b.max.y ? -dy : dy;
                velocity.y = 0;
            }
            transform.position = position;
        }
    }

    public abstract class Collider2D : Component
    {
        public bool isTrigger;

        internal abstract (Vector2 min, Vector2 max) bounds { get; }

        /// <summary>
        /// The body that moves this collider: its own object's, or the nearest parent's.
        /// </summary>
        internal Rigidbody2D attachedRigidbody
        {
            get
            {
                for (Transform t = transform; !(t is null); t = t.parent)
                {
                    var body = t.GetComponent<Rigidbody2D>();
                    if (body != null)
                    {
                        return body;
                    }
                }
                return null;
            }
        }

        internal bool Overlaps(Collider2D other)
        {
            var (a, b) = (bounds, other.bounds);
            return a.min.x < b.max.x && b.min.x < a.max.x && a.min.y < b.max.y && b.min.y < a.max.y;
        }
    }

    /// <summary>
    /// Its box is size times the object's scale, centred on the object and never turned.
    /// </summary>
    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);

        internal override (Vector2 min, Vector2 max) bounds
        {
            get
            {
                Vector2 scale = transform.lossyScale, half = new Vector2(size.x * scale.x, size.y * scale.y) / 2;
                Vector2 centre = transform.position;
                return (centre - half, centre + half);
            }
        }
    }

    public static class Physics2D
    {
        public static Vector2 gravity = new Vector2(0, -9.81f);

        public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask)
        {
            foreach (var collider in World.Colliders())
            {
                var (min, max) = collider.bounds;
                Vector2 nearest = new Vector2(Math.Clamp(point.x, min.x, max.x), Math.Clamp(point.y, min.y, max.y));
                if ((layerMask & 1 << collider.gameObject.layer) != 0 && (nearest - point).magnitude <= radius)
                {
                    return collider;
                }
            }
            return null;
        }
    }
}
