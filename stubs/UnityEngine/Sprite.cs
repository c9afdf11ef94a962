// Engine stand-in: Unity's Sprite.
namespace UnityEngine
{
    /// <summary>
    /// Create ignores rect and pivot, unlike Unity.
    /// </summary>
    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return new Sprite { texture = texture, name = texture != null ? texture.name : "" };
        }
    }
}
