// Stand-in for UnityEngine.Renderer, SpriteRenderer, MeshRenderer and Material: nothing is drawn; they
// keep what the code sets (visibility, sprite, colour, draw order) so it can be read back.
namespace UnityEngine
{
    public class Renderer : Component
    {
        Material mat;

        public bool enabled { get; set; } = true;
        public int sortingOrder { get; set; }

        /// <summary>Reading it makes an instance for this renderer only, as Unity does.</summary>
        public Material material
        {
            get { return mat ??= new Material(); }
            set { mat = value; }
        }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
    }

    public class MeshRenderer : Renderer
    {
    }

    public class Material : Object
    {
        public Color color { get; set; } = Color.white;

        /// <summary>Scrolls a texture; there is none to draw here, and nothing reads the offset back.</summary>
        public void SetTextureOffset(string propertyName, Vector2 offset) { }
    }
}
