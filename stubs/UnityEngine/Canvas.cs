// Engine stand-in: Unity's Canvas (marks the root of a UI; nothing is drawn).
namespace UnityEngine
{
    public class Canvas : Behaviour
    {
    }
}
