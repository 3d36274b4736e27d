// Stand-in for UnityEngine.Texture, Texture2D, Cubemap, RenderTexture and TextureFormat (Unity's
// engine module); not that library. A Texture2D keeps its pixels (8 bits a channel); there is no
// GPU, so Apply has nothing to upload, and no screen, so ReadPixels reads black.
namespace UnityEngine
{
    public enum TextureFormat { RGB24 = 3, RGBA32 = 4 }

    public class Texture : Object
    {
        internal int m_Width, m_Height;

        public int width { get { return m_Width; } }
        public int height { get { return m_Height; } }
    }

    public class Texture2D : Texture
    {
        TextureFormat m_Format;
        Color32[] pixels;

        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }

        public Texture2D(int width, int height, TextureFormat format, bool mipmap)
        {
            m_Width = width;
            m_Height = height;
            m_Format = format;
            pixels = new Color32[width * height];
            for (int i = 0; i < pixels.Length; i++) pixels[i] = Stored(new Color(0f, 0f, 0f, 0f));
        }

        Texture2D() { }

        static Texture2D black;

        // A 4x4 opaque black texture, made once.
        public static Texture2D blackTexture
        {
            get
            {
                if (black == null)
                {
                    black = new Texture2D(4, 4);
                    for (int i = 0; i < black.pixels.Length; i++) black.pixels[i] = Color.black;
                }
                return black;
            }
        }

        // Coordinates outside the texture wrap around (the default wrap mode, Repeat).
        int Index(int x, int y)
        {
            x = ((x % m_Width) + m_Width) % m_Width;
            y = ((y % m_Height) + m_Height) % m_Height;
            return y * m_Width + x;
        }

        // RGB24 has no alpha channel: it reads back as 1.
        Color32 Stored(Color c)
        {
            Color32 p = c;
            if (m_Format == TextureFormat.RGB24) p.a = 255;
            return p;
        }

        public void SetPixel(int x, int y, Color color) { pixels[Index(x, y)] = Stored(color); }

        public Color GetPixel(int x, int y) { return pixels[Index(x, y)]; }

        public void Apply() { }

        // Copies the source rectangle of the screen to (destX, destY); the screen here is black.
        public void ReadPixels(Rect source, int destX, int destY)
        {
            for (int y = destY; y < destY + (int)source.height && y < m_Height; y++)
                for (int x = destX; x < destX + (int)source.width && x < m_Width; x++)
                    if (x >= 0 && y >= 0) pixels[y * m_Width + x] = Stored(Color.black);
        }
    }

    public class Cubemap : Texture
    {
        TextureFormat m_Format;

        public Cubemap(int size, TextureFormat format, bool mipmap)
        {
            m_Width = size;
            m_Height = size;
            m_Format = format;
        }

        Cubemap() { }

        public TextureFormat format { get { return m_Format; } }
    }

    public class RenderTexture : Texture
    {
    }
}
