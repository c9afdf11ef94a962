// Engine stand-in: Unity's Physics.Raycast against the bounds of every active collider.
namespace UnityEngine
{
    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = new RaycastHit();
            bool hit = false;
            foreach (GameObject go in Engine.s_objects)
            {
                if (go.m_destroyed || !go.activeInHierarchy || (layerMask & (1 << go.layer)) == 0)
                    continue;
                foreach (Component c in go.m_components)
                {
                    Collider col = c as Collider;
                    float d;
                    // Only bounding boxes are tested; Unity tests each collider's real shape.
                    if (col == null || !col.enabled || !col.bounds.IntersectRay(ray, out d) || d > maxDistance)
                        continue;
                    if (!hit || d < hitInfo.distance)
                        hitInfo = new RaycastHit { collider = col, distance = d };
                    hit = true;
                }
            }
            return hit;
        }
    }
}
