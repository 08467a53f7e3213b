using UnityEngine;

/// <summary>
/// Overlay that celebrates a reward: a number of stars and a toast with an icon, a value or text,
/// and a title.
/// </summary>
public class CongratsUI : TORVOROGuiPanelInterface
{
    public GameObject[] stars;
    public UI2DSprite icoSprite;
    public UILabel lValue;
    public UILabel lTitle;

    private OnEndParticleSystemDelegate onHideDelegate;

    public static CongratsUI create()
    {
        return TORVOROGuiPanelInterface.create<CongratsUI>("Panels/CongratsUI", "CongratsUI");
    }

    /// <summary>
    /// Shows the first count stars; onDone runs once they are shown.
    /// </summary>
    public void showAsStars(int count, OnEndParticleSystemDelegate onDone)
    {
        for (int i = 0; i < stars.Length; i++)
        {
            stars[i].SetActive(i < count);
        }
        onShow();
        if (onDone != null)
        {
            onDone();
        }
    }

    /// <summary>
    /// Shows the toast; onEnd runs after timeMs of real time (the callers hide the toast there).
    /// </summary>
    public void showToast(Sprite icon, string valueText, string title, int timeMs, OnEndParticleSystemDelegate onEnd)
    {
        fill(icon, valueText, title);
        onShow();
        TORVOROThread.onPostStart(this, timeMs, () =>
        {
            if (onEnd != null)
            {
                onEnd();
            }
        });
    }

    /// <summary>
    /// Shows the toast until the caller hides it; onHidden runs then.
    /// </summary>
    public void showTextIcoToastWithoutClose(Sprite icon, string title, string text, OnEndParticleSystemDelegate onHidden)
    {
        fill(icon, text, title);
        onHideDelegate = onHidden;
        onShow();
    }

    private void fill(Sprite icon, string valueText, string title)
    {
        icoSprite.sprite2D = icon;
        lValue.text = valueText;
        lTitle.text = title;
    }

    public override void onHide()
    {
        OnEndParticleSystemDelegate del = onHideDelegate;
        onHideDelegate = null;
        base.onHide();
        if (del != null)
        {
            del();
        }
    }
}
