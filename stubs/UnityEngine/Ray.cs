// Engine stand-in: Unity's Ray.
namespace UnityEngine
{
    /// <summary>
    /// Unlike Unity, origin and direction have no setters.
    /// </summary>
    public struct Ray
    {
        Vector3 m_origin;
        Vector3 m_direction;

        public Ray(Vector3 _origin, Vector3 _direction) { m_origin = _origin; m_direction = _direction.normalized; }

        public Vector3 origin { get { return m_origin; } }
        public Vector3 direction { get { return m_direction; } }
    }
}
