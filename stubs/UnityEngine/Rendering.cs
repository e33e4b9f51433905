// Stand-ins for UnityEngine.Sprite, SpriteRenderer, Texture, Animator and the 2D colliders. Blank
// sprites and textures stand for the art; an Animator remembers its last trigger.
namespace UnityEngine
{
    public class Texture : Object
    {
        public Texture(string name)
        {
            this.name = name;
        }
    }

    /// <summary>A sprite of a size in world units, placed by its pivot (0..1 of its size).</summary>
    public sealed class Sprite : Object
    {
        public Vector2 size, pivot;

        public static Sprite Create(string name, Vector2 size, Vector2 pivot)
        {
            return new Sprite { name = name, size = size, pivot = pivot };
        }
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;

        public Bounds bounds
        {
            get
            {
                Vector2 size = sprite == null ? Vector2.zero : sprite.size, pivot = sprite == null ? Vector2.zero : sprite.pivot;
                Vector3 scale = transform.lossyScale;
                var world = new Vector3(size.x * System.Math.Abs(scale.x), size.y * System.Math.Abs(scale.y), 0);
                Vector3 p = transform.position;
                // Rotation is ignored here, unlike Unity, whose renderer bounds follow the
                // transform's rotation.
                return new Bounds(new Vector3(p.x + world.x * (0.5f - pivot.x), p.y + world.y * (0.5f - pivot.y), p.z), world);
            }
        }
    }

    public class Animator : Behaviour
    {
        public string lastTrigger { get; private set; }

        public void SetTrigger(string name)
        {
            // This only records the name, while Unity's Animator sets the trigger parameter on its
            // controller and drives its states from it.
            lastTrigger = name;
        }

        public void Rebind()
        {
            lastTrigger = null;
        }
    }

    public abstract class Collider2D : Behaviour
    {
        public bool isTrigger;

        public abstract Bounds bounds { get; }

        internal bool Overlaps(Collider2D other)
        {
            Bounds a = bounds, b = other.bounds;
            return a.min.x < b.max.x && b.min.x < a.max.x && a.min.y < b.max.y && b.min.y < a.max.y;
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        public Vector2 offset;

        public override Bounds bounds
        {
            get
            {
                Vector3 scale = transform.lossyScale, p = transform.position;
                return new Bounds(new Vector3(p.x + offset.x * scale.x, p.y + offset.y * scale.y, p.z),
                    new Vector3(size.x * System.Math.Abs(scale.x), size.y * System.Math.Abs(scale.y), 0));
            }
        }
    }
}
