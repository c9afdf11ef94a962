// Engine stand-in: Unity's TextAsset: a text file under Resources.
using System.Text;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        string m_text;

        internal TextAsset(byte[] _bytes)
        {
            m_text = new UTF8Encoding(false).GetString(_bytes).TrimStart('\uFEFF');
        }

        public string text { get { return m_text; } }
    }
}
