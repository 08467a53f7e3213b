/*
 * Shows one action from GameData at a time, indexed by shownAction, and sets its labels, cost and
 * buttons from GC.game(). The arrows call showNext, which wraps around and skips ids that have no
 * data. The unlock and upgrade clicks check their rule, pay through GUtils, then change the game
 * state, save the config, refresh the counters and redraw with onShowUpdate.
 */
using UnityEngine;

/// <summary>
/// The actions workshop in the city, browsed one action at a time: an action is unlocked for its
/// unlock cost once the player's level allows it, then upgraded level by level for coins.
/// </summary>
public class ItemsUI : TORVOROGuiPanelInterface
{
    public UI2DSprite actionSprite;
    public UILabel lName;
    public UILabel lDesc;
    public UILabel lLevel;
    public UILabel lMinLvl;
    public IcoValueScript icoValueCost;
    public GameObject btnUnlock;
    public GameObject btnUpgrade;
    public GameObject objMax;

    /// <summary>
    /// Index into GameData's actions, cast to GameIds for the GC.game() calls; the panel opens on
    /// action 0.
    /// </summary>
    private int shownAction = 0;

    public static ItemsUI create()
    {
        return TORVOROGuiPanelInterface.create<ItemsUI>("Panels/City/ItemsUI", "ItemsUI");
    }

    public override void onShowUpdate()
    {
        ActionData data = GameData.getActionFor(shownAction);
        GameIds id = (GameIds)shownAction;
        actionSprite.sprite2D = GlobalSprites.factory().getActionItem(shownAction);
        lName.text = TextsUtils.getActionName(shownAction);
        lDesc.text = TextsUtils.getActionDesc(shownAction);

        bool unlocked = GC.game().isUnlockedAction(id);
        bool max = unlocked && GC.game().isMaxActionForId(id);
        // The stored action level counts from 0, so a stored 0 is shown as 1; a locked action
        // shows no level.
        lLevel.text = unlocked ? TORVOROLoc.Get("global_lvl") + " " + (GC.game().getActionLevelForId(id) + 1) : TORVOROUtils.emptyString;
        // The required level is stored from 0 and shown from 1.
        lMinLvl.text = unlocked ? TORVOROUtils.emptyString : TORVOROLoc.Get("global_lvl") + " " + (data.actions_required_user_level_to_unlock + 1);

        btnUnlock.SetActive(!unlocked);
        btnUpgrade.SetActive(unlocked && !max);
        objMax.SetActive(max);
        icoValueCost.gameObject.SetActive(!max);
        // The cost shown is 0 at the max level, where the icon is hidden anyway, the next upgrade
        // price when unlocked, and the unlock cost otherwise.
        icoValueCost.initAs(GameIds.Ico_Coins, unlocked ? (max ? 0 : GC.game().getActionUpdatePriceForId(id)) : data.actions_unlock_cost);
        updateCounters();
    }

    /// <summary>
    /// Steps to the next action that has data.
    /// </summary>
    private void showNext(int step)
    {
        int count = GameData.NumberOfActions;
        do
        {
            // Adding count keeps the sum non-negative for step -1: from 0 with 10 actions, (0 - 1
            // + 10) % 10 = 9.
            shownAction = (shownAction + step + count) % count;
        } while (GameData.getActionFor(shownAction) == null);
        onShowUpdate();
    }

    public void onClickedLeft()
    {
        showNext(-1);
    }

    public void onClickedRight()
    {
        showNext(1);
    }

    public void onClickedUnlock()
    {
        // The index is copied, so a purchase that finishes later still unlocks the action that was
        // shown at the tap.
        int action = shownAction;
        ActionData data = GameData.getActionFor(action);
        // Both levels count from 0: with a required 4, shown as 5, a user level of 3 returns
        // without buying.
        if (GC.game().getUserLevel() < data.actions_required_user_level_to_unlock)
        {
            return;
        }
        // A true result unlocks at once; otherwise the callback unlocks only if it is told the
        // purchase succeeded.
        if (GUtils.tryToBuyForMoney(data.actions_unlock_cost, delegate (bool success) { if (success) unlock(action); }))
        {
            unlock(action);
        }
    }

    private void unlock(int action)
    {
        GC.game().unlockActions((GameIds)action);
        // The config is saved before the counters and the panel are redrawn, and the unlock popup
        // opens last, on top.
        GC.get().saveConfig();
        GC.get().refreshCounters();
        onShowUpdate();
        UnlockedNewItemPanelUI.createActionPanel().showAsUnlockNewAction(action);
    }

    public void onClickedUpgrade()
    {
        int action = shownAction;
        if (GC.game().isMaxActionForId((GameIds)action))
        {
            return;
        }
        if (GUtils.tryToBuyForMoney(GC.game().getActionUpdatePriceForId((GameIds)action), delegate (bool success) { if (success) upgrade(action); }))
        {
            upgrade(action);
        }
    }

    private void upgrade(int action)
    {
        GC.game().updateActionWithId((GameIds)action);
        FactorySound.factory().playBuyButton();
        GC.get().saveConfig();
        GC.get().refreshCounters();
        onShowUpdate();
    }
}
