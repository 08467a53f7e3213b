// Stand-in for NGUI's widgets and panel (UIRect, UIWidget, UIBasicSprite, UISprite, UI2DSprite, UILabel,
// UIPanel): nothing is drawn or clipped; each keeps what the game reads back (text, sprite, colour, size,
// fill, alpha, scroll offset) as NGUI gives it.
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

    /// <summary>How far the content has been scrolled (UIScrollView moves it).</summary>
    public Vector2 clipOffset;

    public override float alpha
    {
        get { return mAlpha; }
        set { mAlpha = Mathf.Clamp01(value); }
    }

    /// <summary>Nothing clips here: the panel is the size of the screen.</summary>
    public float width
    {
        get { return Screen.width; }
    }

    public float height
    {
        get { return Screen.height; }
    }

    /// <summary>No clip rectangle (size 0), moved by the scroll offset.</summary>
    public Vector4 finalClipRegion
    {
        get { return new Vector4(clipOffset.x, clipOffset.y, 0f, 0f); }
    }

    /// <summary>Sets the clip rectangle; nothing is clipped or drawn here, so none is kept.</summary>
    public void SetRect(float x, float y, float width, float height)
    {
    }
}
