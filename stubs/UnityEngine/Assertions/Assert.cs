// Engine stand-in: Unity's UnityEngine.Assertions namespace, imported by scripts that use nothing in it.
// A namespace exists for other assemblies only when it holds a type, hence this empty one.
namespace UnityEngine.Assertions
{
    internal static class Assert
    {
    }
}
