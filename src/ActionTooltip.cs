using UnityEngine;

/// <summary>
/// Tooltip for one action item: icon, name and description. Takes the 0-based action index or
/// the 200-based action id.
/// </summary>
public class ActionTooltip : TORVOROToolTipInterface
{
    public UI2DSprite actionSprite;
    public UILabel lDesc;

    /// <summary>
    /// Built and filled but not shown; the caller shows it.
    /// </summary>
    public static ActionTooltip create(GameIds actionId)
    {
        ActionTooltip tooltip = TORVORODialog.CreateViewAsTooltip<ActionTooltip>("Prefab/tooltipForAction");
        // The sprite and text helpers take off the 200 offset themselves.
        tooltip.actionSprite.sprite2D = GlobalSprites.factory().getActionItem((int)actionId);
        tooltip.lTitle.text = TextsUtils.getActionName((int)actionId);
        tooltip.lDesc.text = TextsUtils.getActionDesc((int)actionId);
        return tooltip;
    }
}
