// Engine stand-in: Unity's AnimationState.
namespace UnityEngine
{
    public class AnimationState
    {
        public AnimationClip clip { get; internal set; }
    }
}
