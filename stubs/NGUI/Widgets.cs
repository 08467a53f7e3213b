// Stand-in for NGUI's widgets and panel (UIRect, UIWidget, UIBasicSprite, UISprite, UI2DSprite, UILabel,
// UIPanel): nothing is drawn; each keeps what the game sets (text, sprite, colour, size, fill, clip
// rectangle) so it reads back as NGUI gives it.
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
    public abstract float alpha { get; set; }

    /// <summary>Anchors are not modelled (nothing is laid out on a screen), so there is nothing to recompute.</summary>
    public void UpdateAnchors()
    {
    }

    public virtual void Update()
    {
    }
}

public class UIWidget : UIRect
{
    [SerializeField] protected Color mColor = Color.white;
    [SerializeField] protected int mWidth = 100;
    [SerializeField] protected int mHeight = 100;

    public Color color
    {
        get { return mColor; }
        set { mColor = value; }
    }

    /// <summary>The colour's alpha.</summary>
    public override float alpha
    {
        get { return mColor.a; }
        set { mColor.a = Mathf.Clamp01(value); }
    }

    /// <summary>Size in pixels, at least 2.</summary>
    public int width
    {
        get { return mWidth; }
        set { mWidth = Mathf.Max(2, value); }
    }

    public int height
    {
        get { return mHeight; }
        set { mHeight = Mathf.Max(2, value); }
    }

    /// <summary>Asks for a redraw; nothing is drawn here, and what was set already reads back.</summary>
    public virtual void MarkAsChanged()
    {
    }
}

public abstract class UIBasicSprite : UIWidget
{
    [SerializeField] protected float mFillAmount = 1f;

    /// <summary>A vertical gradient from gradientBottom to gradientTop over the tint.</summary>
    public bool applyGradient;
    public Color gradientTop = Color.white;
    public Color gradientBottom = Color.white;

    /// <summary>The part of the sprite shown, clamped to 0..1.</summary>
    public float fillAmount
    {
        get { return mFillAmount; }
        set { mFillAmount = Mathf.Clamp01(value); }
    }
}

public class UISprite : UIBasicSprite
{
    [SerializeField] string mSpriteName = "";

    /// <summary>The sprite's name in its atlas.</summary>
    public string spriteName
    {
        get { return mSpriteName; }
        set { mSpriteName = value; }
    }
}

public class UI2DSprite : UIBasicSprite
{
    [SerializeField] Sprite mSprite;

    /// <summary>Shown from the next Update on.</summary>
    [System.NonSerialized]
    public Sprite nextSprite;

    public Sprite sprite2D
    {
        get { return mSprite; }
        set { mSprite = value; nextSprite = null; }
    }

    public override void Update()
    {
        if (nextSprite != null)
        {
            sprite2D = nextSprite;
        }
    }
}

public class UILabel : UIWidget
{
    [SerializeField] string mText = "";

    /// <summary>What the label shows; null reads back as "".</summary>
    public string text
    {
        get { return mText; }
        set { mText = value ?? ""; }
    }
}

public class UIPanel : UIRect
{
    [SerializeField] float mAlpha = 1f;

    /// <summary>True: the panel shows only baseClipRegion (centre x, y; size z, w).</summary>
    public bool clipping;
    public Vector4 baseClipRegion;

    /// <summary>How far the content has been scrolled inside the clip rectangle.</summary>
    public Vector2 clipOffset;

    public override float alpha
    {
        get { return mAlpha; }
        set { mAlpha = Mathf.Clamp01(value); }
    }

    /// <summary>The clip width when clipping, else the screen's.</summary>
    public float width
    {
        get { return clipping ? baseClipRegion.z : Screen.width; }
    }

    public float height
    {
        get { return clipping ? baseClipRegion.w : Screen.height; }
    }

    /// <summary>The clip rectangle moved by the scroll offset; size 0 when the panel does not clip.</summary>
    public Vector4 finalClipRegion
    {
        get
        {
            Vector4 r = clipping ? baseClipRegion : new Vector4(0f, 0f, 0f, 0f);
            return new Vector4(r.x + clipOffset.x, r.y + clipOffset.y, r.z, r.w);
        }
    }

    /// <summary>Sets the clip rectangle from its lower left corner and size.</summary>
    public void SetRect(float x, float y, float width, float height)
    {
        baseClipRegion = new Vector4(x + width * 0.5f, y + height * 0.5f, width, height);
    }
}
