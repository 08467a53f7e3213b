// Stand-in for UnityEngine.Texture, Texture2D and Sprite: blank images that keep their size, and for a
// Texture2D the pixels set on it (an unset pixel is clear).
namespace UnityEngine
{
    public class Texture : Object
    {
        public virtual int width { get; protected set; }
        public virtual int height { get; protected set; }
    }

    public class Texture2D : Texture
    {
        Color[] pixels;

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
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        /// <summary>In pixels from the rect's corner.</summary>
        public Vector2 pivot { get; private set; }

        /// <summary>pivot is given in 0..1 of the rect, as in Unity.</summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite
        {
            texture = texture, rect = rect, pivot = new Vector2(pivot.x * rect.width, pivot.y * rect.height),
            name = texture != null ? texture.name : ""
        };
    }
}
