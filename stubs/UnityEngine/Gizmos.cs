// Engine stand-in: Unity's Gizmos (editor drawing: nothing to draw here).
namespace UnityEngine
{
    public static class Gizmos
    {
        public static Color color { get; set; }
        public static void DrawSphere(Vector3 center, float radius) { }
    }
}
