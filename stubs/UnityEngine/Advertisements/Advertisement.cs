// Ad service stand-in: the ad service's UnityEngine.Advertisements namespace, imported by a script that
// uses nothing in it. A namespace exists for other assemblies only when it holds a type, hence this empty one.
namespace UnityEngine.Advertisements
{
    internal static class Advertisement
    {
    }
}
