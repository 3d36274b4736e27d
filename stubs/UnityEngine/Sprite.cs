// Stand-in for UnityEngine.Sprite and Font (Unity's engine module); not that library. Art is not
// loaded here: a sprite is a placeholder that keeps its rectangle (in pixels) and nothing else.
namespace UnityEngine
{
    public sealed class Sprite : Object
    {
        // Set by whatever makes the sprite (a placeholder is 0 x 0).
        public Rect rect { get; internal set; }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return new Sprite { rect = rect }; }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit) { return Create(texture, rect, pivot); }
    }

    public sealed class Font : Object { }
}
