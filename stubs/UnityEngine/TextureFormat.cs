// Engine stand-in: Unity's TextureFormat.
namespace UnityEngine
{
    public enum TextureFormat
    {
        RGB24 = 3
    }
}
