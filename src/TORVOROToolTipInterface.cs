using UnityEngine;

/// <summary>
/// A tooltip: a small panel with a title label, closed with onClickClose.
/// </summary>
public class TORVOROToolTipInterface : TORVORODialog
{
    public UILabel lTitle;

    /// <summary>
    /// Shows the tooltip with only this text.
    /// </summary>
    public void onShowAsTooltipStatic(string text)
    {
        lTitle.text = text;
        onShow();
    }
}
