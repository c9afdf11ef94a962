// Engine stand-in: Unity's Renderer: its material (an own copy once `material` is read).
namespace UnityEngine
{
    /// <summary>
    /// One material slot only; Unity's materials and sharedMaterials arrays are absent.
    /// </summary>
    public class Renderer : Component
    {
        [SerializeField] Material m_material;
        bool m_ownMaterial;

        public Material sharedMaterial { get { return m_material; } set { m_material = value; } }

        public Material material
        {
            get
            {
                if (!m_ownMaterial && m_material != null)
                {
                    m_material = new Material(m_material);
                    m_ownMaterial = true;
                }
                return m_material;
            }
            set
            {
                m_material = value;
                m_ownMaterial = true;
            }
        }
    }
}
