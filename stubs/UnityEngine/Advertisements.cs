// Ad service stand-in: the UnityEngine.Advertisements namespace of the ad service (imported by a
// script; nothing in it is used). A namespace only exists for other assemblies when it holds a type.
namespace UnityEngine.Advertisements
{
    internal static class NamespaceMarker
    {
    }
}
