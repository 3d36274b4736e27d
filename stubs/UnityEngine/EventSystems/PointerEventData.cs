// Stand-in for UnityEngine.EventSystems event data (Unity's UI package); not that library.
// A test fills the members a handler reads and calls the handler itself.
namespace UnityEngine.EventSystems
{
    public class BaseEventData
    {
        public BaseEventData(EventSystem eventSystem) { }
    }

    public class PointerEventData : BaseEventData
    {
        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }

        // Screen position of the pointer, in pixels.
        public Vector2 position { get; set; }

        // Movement of the pointer since the last event.
        public Vector2 delta { get; set; }

        public bool dragging { get; set; }
    }
}
