// Engine stand-in: Unity's YieldInstruction, base of what a coroutine may wait on.
namespace UnityEngine
{
    public class YieldInstruction
    {
    }
}
