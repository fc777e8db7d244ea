// Stand-in for Unity's Texture, Texture2D and RenderTexture (not Unity): sizes and settings; with no renderer, pixels stay blank.
namespace UnityEngine
{
    public enum TextureFormat { RGB24, ARGB32, RGBA32 }

    public enum FilterMode { Point, Bilinear, Trilinear }

    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
        public FilterMode filterMode = FilterMode.Bilinear;
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true)
        {
        }

        public Texture2D(int width, int height, TextureFormat format, bool mipmap)
            : this(width, height, format, mipmap, false)
        {
        }

        public Texture2D(int width, int height, TextureFormat format, bool mipmap, bool linear)
        {
            this.width = width;
            this.height = height;
        }

        // Copies the active render target's pixels; there are none, so the texture stays blank.
        public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps = true)
        {
        }

        public void Apply()
        {
        }

        public void Compress(bool highQuality)
        {
        }
    }

    public class RenderTexture : Texture
    {
        public static RenderTexture active;
        public int depth;

        public RenderTexture(int width, int height, int depth)
        {
            this.width = width;
            this.height = height;
            this.depth = depth;
        }
    }
}
