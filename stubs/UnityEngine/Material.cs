// Engine stand-in: Unity's Material: a shader and named colours.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Material : Object
    {
        Dictionary<string, Color> m_colors = new Dictionary<string, Color>();

        public Shader shader { get; set; }

        public Material(Shader _shader)
        {
            shader = _shader;
            name = "";
        }

        public Material(Material source)
        {
            name = source.name;
            shader = source.shader;
            m_colors = new Dictionary<string, Color>(source.m_colors);
        }

        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }

        public void SetColor(string propertyName, Color value) { m_colors[propertyName] = value; }

        /// <summary>
        /// A name that was never set reads as white here, whatever the shader; in Unity it takes
        /// the shader's default value.
        /// </summary>
        public Color GetColor(string propertyName)
        {
            Color c;
            return m_colors.TryGetValue(propertyName, out c) ? c : Color.white;
        }
    }
}
