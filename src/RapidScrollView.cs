/*
 * Lets a scroll view drag only when its content bounds overflow the panel's clip region on an axis
 * it may move along.
 */
using UnityEngine;
using UnityEngine.UI;

[ExecuteInEditMode]
[RequireComponent(typeof(UIPanel))]
public class RapidScrollView : UIScrollView
{
    protected override bool shouldMove
    {
        get
        {
            if (!disableDragIfFits)
                return true;

            if (mPanel == null)
                mPanel = GetComponent<UIPanel>();
            Vector4 clip = mPanel.finalClipRegion;
            Bounds b = bounds;

            // A zero clip size falls back to the full screen size as the half-extent; otherwise
            // clip.z = 400 gives hx = 200.
            float hx = ((int)clip.z == 0) ? Screen.width : clip.z * 0.5f;
            float hy = ((int)clip.w == 0) ? Screen.height : clip.w * 0.5f;

            if (canMoveHorizontally)
            {
                // The 0.001 margin keeps content that fits exactly from counting as overflow.
                if (b.min.x + 0.001f < clip.x - hx) return true;
                if (b.max.x - 0.001f > clip.x + hx) return true;
            }

            if (canMoveVertically)
            {
                if (b.min.y + 0.001f < clip.y - hy) return true;
                if (b.max.y - 0.001f > clip.y + hy) return true;
            }

            return false;
        }
    }
}
