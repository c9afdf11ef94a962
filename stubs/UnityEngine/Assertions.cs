// Engine stand-in: Unity's UnityEngine.Assertions namespace (imported by scripts; nothing in it is used).
// A namespace only exists for other assemblies when it holds a type, hence the empty one.
namespace UnityEngine.Assertions
{
    internal static class NamespaceMarker
    {
    }
}
