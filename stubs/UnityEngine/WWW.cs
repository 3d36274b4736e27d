// Stand-in for UnityEngine.WWW (Unity's web module); not that library. There is no network here:
// a local file path or file:// URL is read at once; any other address finishes at once with an
// error. A coroutine that yields it goes on in the next frame.
using System;
using System.IO;

namespace UnityEngine
{
    public class WWW
    {
        public WWW(string url)
        {
            isDone = true;
            string path = url.StartsWith("file://", StringComparison.OrdinalIgnoreCase) ? new Uri(url).LocalPath : url;
            if (url.Contains("://") && path == url)
                error = "Cannot connect to destination host";
            else if (!File.Exists(path))
                error = "Couldn't open file " + path;
            else
                bytes = File.ReadAllBytes(path);
        }

        public bool isDone { get; private set; }

        public string error { get; private set; }

        public byte[] bytes { get; private set; } = new byte[0];

        // Images are not decoded here: a blank texture stands for what was read.
        public Texture2D texture { get { return new Texture2D(8, 8); } }
    }
}
