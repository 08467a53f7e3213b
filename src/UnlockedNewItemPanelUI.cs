/*
 * Popup that announces a newly unlocked action. createActionPanel makes a panel that is destroyed
 * on hide, and showAsUnlockNewAction fills in the name, description and sprite for the action id,
 * then shows the panel and pops it up. It returns itself so calls can be chained.
 */
using UnityEngine;

public class UnlockedNewItemPanelUI : NewLevelPanelUI
{
    public UILabel lActionDesc;
    public UILabel lActionName;
    public UI2DSprite actionSprite;

    public static UnlockedNewItemPanelUI createActionPanel()
    {
        UnlockedNewItemPanelUI gui = TORVOROGuiPanelInterface.create<UnlockedNewItemPanelUI>("Panels/UnlockedNewItemPanelUI", "UnlockedNewItemPanelUI");
        gui.destroyOnHide = true;
        return gui;
    }

    public UnlockedNewItemPanelUI showAsUnlockNewAction(int actionID)
    {
        lActionName.text = TORVOROUtils.emptyString + TextsUtils.getActionName(actionID);
        lActionDesc.text = TORVOROUtils.emptyString + TextsUtils.getActionDesc(actionID);
        actionSprite.sprite2D = GlobalSprites.factory().getActionItem(actionID);

        onShow();
        showPopup();
        return this;
    }
}
