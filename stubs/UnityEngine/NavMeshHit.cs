// Engine stand-in: Unity's NavMeshHit.
namespace UnityEngine
{
    public struct NavMeshHit
    {
        public Vector3 position;
    }
}
