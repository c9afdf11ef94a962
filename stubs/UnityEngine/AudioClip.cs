// Engine stand-in: Unity's AudioClip (blank, zero length).
namespace UnityEngine
{
    public class AudioClip : Object
    {
    }
}
