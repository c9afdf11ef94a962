// Engine stand-in: Unity's AnimationState.
namespace UnityEngine
{
    public class AnimationState
    {
        public string name { get; internal set; }
        public AnimationClip clip { get; internal set; }
    }
}
