// Engine stand-in: Unity's Shader (a name only).
namespace UnityEngine
{
    public class Shader : Object
    {
        Shader() { }

        public static Shader Find(string name) { return new Shader { name = name }; }
    }
}
