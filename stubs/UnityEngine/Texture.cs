// Stand-in for UnityEngine.Texture2D and Sprite: blank images. A Texture2D keeps its size and the pixels
// set on it (an unset pixel is clear); a Sprite made from one keeps its name.
namespace UnityEngine
{
    public class Texture2D : Object
    {
        Color[] pixels;

        public int width { get; }
        public int height { get; }

        /// <summary>A blank placeholder (0 x 0) for a view.</summary>
        public Texture2D() { }

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }

        /// <summary>The pixel at (x, y), origin bottom-left; coordinates are clamped to the edges.</summary>
        public Color GetPixel(int x, int y)
        {
            if (pixels == null)
                return Color.clear;
            return pixels[Mathf.Clamp(y, 0, height - 1) * width + Mathf.Clamp(x, 0, width - 1)];
        }

        public void SetPixel(int x, int y, Color color)
        {
            if (x < 0 || y < 0 || x >= width || y >= height)
                return;
            pixels ??= new Color[width * height];
            pixels[y * width + x] = color;
        }
    }

    public class Sprite : Object
    {
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite
        {
            name = texture != null ? texture.name : ""
        };
    }
}
