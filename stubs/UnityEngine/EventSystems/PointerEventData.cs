// Engine stand-in: Unity's PointerEventData.
namespace UnityEngine.EventSystems
{
    /// <summary>
    /// Ignores the event system, which Unity's keeps.
    /// </summary>
    public class PointerEventData
    {
        public PointerEventData(EventSystem eventSystem) { }

        public Vector2 delta { get; set; }
    }
}
