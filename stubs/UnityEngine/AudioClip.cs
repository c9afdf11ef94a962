// Engine stand-in: Unity's AudioClip (blank, zero length).
namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length { get { return 0f; } }
    }
}
