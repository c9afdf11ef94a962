// Engine stand-in: Unity's AudioSource. Clips are blank and of zero length: a sound plays for its frame only.
namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        int m_playFrame = -1;

        [field: SerializeField] public AudioClip clip { get; set; }
        [field: SerializeField] public float volume { get; set; } = 1f;
        [field: SerializeField] public bool loop { get; set; }
        [field: SerializeField] public float spatialBlend { get; set; }

        public bool isPlaying { get { return m_playFrame == Time.frameCount; } }

        public void Play() { m_playFrame = Time.frameCount; }
        public void Stop() { m_playFrame = -1; }
    }
}
