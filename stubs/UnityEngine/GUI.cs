// Stand-in for Unity's immediate-mode GUI (GUI, GUILayout, Event, EventType; Unity's IMGUI module);
// not that library. Nothing is drawn and nothing calls OnGUI by itself: a test that sends OnGUI
// first sets Event.current to the event it wants handled.
namespace UnityEngine
{
    public static class GUI
    {
        public static Color color = Color.white;
        public static int depth;

        // A mouse click (MouseUp) inside the toggle's rect flips it; any other event keeps its value.
        public static bool Toggle(Rect position, bool value, string text)
        {
            Event e = Event.current;
            if (e == null || e.type != EventType.MouseUp) return value;
            Vector2 p = e.mousePosition - position.position;
            return p.x >= 0 && p.y >= 0 && p.x <= position.width && p.y <= position.height ? !value : value;
        }

        public static void DrawTexture(Rect position, Texture image) { }

        static GUI() { Host.Resetting += () => { color = Color.white; depth = 0; }; }
    }

    public static class GUILayout
    {
        public static void Label(string text) { }
    }

    public enum EventType { MouseDown = 0, MouseUp = 1, MouseMove = 2, MouseDrag = 3, KeyDown = 4, KeyUp = 5, ScrollWheel = 6, Repaint = 7, Layout = 8 }

    public sealed class Event
    {
        public EventType type { get; set; }
        public Vector2 delta { get; set; }
        // In GUI space: pixels from the screen's top left.
        public Vector2 mousePosition { get; set; }

        // The event being handled; null outside OnGUI.
        public static Event current { get; set; }

        static Event() { Host.Resetting += () => current = null; }
    }
}
