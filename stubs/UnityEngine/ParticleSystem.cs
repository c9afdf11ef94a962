// Engine stand-in: Unity's ParticleSystem (nothing is drawn).
namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        [SerializeField] float m_startSize = 1f;

        public float startSize { get { return m_startSize; } set { m_startSize = value; } }
    }
}
