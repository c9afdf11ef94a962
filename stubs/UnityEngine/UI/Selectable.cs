// Engine stand-in: Unity's UI Selectable.
namespace UnityEngine.UI
{
    public class Selectable : MonoBehaviour
    {
        [SerializeField] bool m_Interactable = true;

        /// <summary>
        /// Only stores the flag, unlike Unity, which also refreshes the visual state.
        /// </summary>
        public bool interactable { get { return m_Interactable; } set { m_Interactable = value; } }
    }
}
