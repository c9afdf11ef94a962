// Engine stand-in: Unity's LayerMask (the built-in layers only).
namespace UnityEngine
{
    public struct LayerMask
    {


        public static int NameToLayer(string layerName)
        {
            switch (layerName)
            {
                case "Default": return 0;
                case "UI": return 5;
                default: return -1;
            }
        }
    }
}
