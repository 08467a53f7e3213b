// Stand-in for NGUI's UIScrollView: the content (this object's child widgets) moves sideways by the
// finger's drag (OnDrag, sent by the host) while shouldMove allows it; the panel's clip offset moves the
// other way.
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
    /// <summary>True: no drag while the content fits inside the panel (RapidScrollView's check).</summary>
    public bool disableDragIfFits;

    protected UIPanel mPanel;
    Vector3 mStartPosition;

    void Awake()
    {
        mPanel = GetComponent<UIPanel>();
        mStartPosition = transform.localPosition;
    }

    /// <summary>The content moves horizontally only: NGUI's default movement (nothing sets another).</summary>
    public bool canMoveHorizontally
    {
        get { return true; }
    }

    public bool canMoveVertically
    {
        get { return false; }
    }

    /// <summary>The rectangle the active child widgets cover, in this object's space.</summary>
    public Bounds bounds
    {
        get
        {
            UIWidget[] widgets = GetComponentsInChildren<UIWidget>();
            if (widgets.Length == 0)
            {
                return new Bounds(Vector3.zero, Vector3.zero);
            }
            Bounds b = new Bounds(offsetOf(widgets[0].transform), Vector3.zero);
            foreach (UIWidget w in widgets)
            {
                Vector3 c = offsetOf(w.transform);
                Vector3 half = new Vector3(w.width * 0.5f, w.height * 0.5f, 0f);
                b.Encapsulate(c - half);
                b.Encapsulate(c + half);
            }
            return b;
        }
    }

    /// <summary>A descendant's position relative to this object, through the local positions between them.</summary>
    Vector3 offsetOf(Transform t)
    {
        Vector3 p = Vector3.zero;
        for (; t != null && t != transform; t = t.parent)
        {
            p += t.localPosition;
        }
        return p;
    }

    /// <summary>Whether a drag moves the content: here always; the game's RapidScrollView holds still
    /// content that fits the panel (disableDragIfFits).</summary>
    protected virtual bool shouldMove
    {
        get { return true; }
    }

    void OnDrag(Vector2 delta)
    {
        if (shouldMove)
        {
            moveBy(new Vector3(delta.x, 0f, 0f));
        }
    }

    void moveBy(Vector3 d)
    {
        transform.localPosition += d;
        if (mPanel != null)
        {
            mPanel.clipOffset -= new Vector2(d.x, d.y);
        }
    }

    /// <summary>Scrolls back to the start; does nothing while the object is inactive.</summary>
    public void ResetPosition()
    {
        if (gameObject.activeInHierarchy)
        {
            moveBy(mStartPosition - transform.localPosition);
        }
    }

    /// <summary>After the content changed: content that now fits goes back to the start.</summary>
    public void UpdatePosition()
    {
        if (!shouldMove)
        {
            ResetPosition();
        }
    }
}
