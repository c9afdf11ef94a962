// Engine stand-in: Unity's RectTransform: every object's transform here, anchored at its parent's centre.
namespace UnityEngine
{
    /// <summary>
    /// Sizes go straight into sizeDelta; Unity's anchor spread and pivot are never applied.
    /// </summary>
    public sealed class RectTransform : Transform
    {
        public enum Axis { Horizontal, Vertical }

        [SerializeField] Vector2 m_sizeDelta = new Vector2(100f, 100f);

        public Vector2 anchoredPosition
        {
            get { return new Vector2(m_localPosition.x, m_localPosition.y); }
            set { m_localPosition = new Vector3(value.x, value.y, m_localPosition.z); }
        }

        public Vector2 sizeDelta { get { return m_sizeDelta; } set { m_sizeDelta = value; } }

        public void SetSizeWithCurrentAnchors(Axis axis, float size)
        {
            if (axis == Axis.Horizontal)
                m_sizeDelta.x = size;
            else
                m_sizeDelta.y = size;
        }
    }
}
