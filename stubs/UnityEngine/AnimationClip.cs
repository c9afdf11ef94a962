// Engine stand-in: Unity's AnimationClip (blank, zero length).
namespace UnityEngine
{
    public class AnimationClip : Object
    {
    }
}
