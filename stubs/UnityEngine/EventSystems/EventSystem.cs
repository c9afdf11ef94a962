// Engine stand-in: Unity's EventSystem: `current` is the last one awakened (one is made when none is).
namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour
    {
        static EventSystem s_current;

        [SerializeField] int m_DragThreshold = 5;

        public static EventSystem current
        {
            get
            {
                if (s_current == null)
                    s_current = new GameObject("EventSystem").AddComponent<EventSystem>();
                return s_current;
            }
            set { s_current = value; }
        }

        public int pixelDragThreshold { get { return m_DragThreshold; } set { m_DragThreshold = value; } }

        // The player clicks UI objects directly, so the pointer is never over a UI object for the game.
        public bool IsPointerOverGameObject() { return false; }

        void Awake() { s_current = this; }
    }
}
