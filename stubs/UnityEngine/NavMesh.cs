// Engine stand-in: Unity's NavMesh: there is no navigation mesh, so nothing is ever in the way.
namespace UnityEngine
{
    public static class NavMesh
    {
        public static bool Raycast(Vector3 sourcePosition, Vector3 targetPosition, out NavMeshHit hit, int areaMask)
        {
            hit = new NavMeshHit { position = targetPosition };
            return false;
        }
    }
}
