// Engine stand-in: Unity's AnimationState.
namespace UnityEngine
{
    public class AnimationState
    {
        public string name { get; internal set; }
        public AnimationClip clip { get; internal set; }
        public float time { get; set; }
        public float speed { get; set; } = 1f;
        public float length { get { return 0f; } }
    }
}
