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
        int id = (int)actionId;
        if (id >= 200)
        {
            id -= 200;
        }
        tooltip.actionSprite.sprite2D = GlobalSprites.factory().getActionItem(id);
        tooltip.lTitle.text = TextsUtils.getActionName(id);
        tooltip.lDesc.text = TextsUtils.showActionTooltipText((GameIds)id);
        return tooltip;
    }
}
