// Stand-in for UnityEngine.WWW (Unity's web module); not that library. There is no network here:
// nothing is fetched, and a coroutine that yields it goes on in the next frame.
namespace UnityEngine
{
    public class WWW
    {
        public WWW(string url) { }

        // Images are not decoded here: a blank texture stands for what was asked for.
        public Texture2D texture { get { return new Texture2D(8, 8); } }

        // With nothing fetched, no request fails here.
        public string error { get { return null; } }
    }
}
