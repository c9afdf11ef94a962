// Engine stand-in: Unity's RuntimePlatform (Unity's values).
namespace UnityEngine
{
    public enum RuntimePlatform
    {
        Android = 11
    }
}
