// Engine stand-in: Unity's Texture2D (no pixels are kept).
namespace UnityEngine
{
    public class Texture2D : Texture
    {
        public Texture2D(int _width, int _height)
        {
            width = _width;
        }

        public Texture2D(int _width, int _height, TextureFormat format, bool mipmap) : this(_width, _height) { }

        /// <summary>
        /// Reads nothing here, unlike Unity, which copies screen pixels into the texture.
        /// </summary>
        public void ReadPixels(Rect source, int destX, int destY) { }
        public void Apply() { }
    }
}
