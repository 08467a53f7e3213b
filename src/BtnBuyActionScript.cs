/*
 * Shows a shop button for buying one action item chosen by btnID, with its name, icon, lock state
 * and a coin price lowered by the player's level for that action. initButton hides the button when
 * no action data exists; otherwise it fills in the cost, icon and name, and refresh then switches
 * between a locked view and a buy view. A click first checks free action capacity, then tries to
 * pay. setActions adds one item, updates the stats, refreshes and notifies the parent. It runs
 * from the purchase callback when that reports success, or directly when the purchase call returns
 * true.
 */
using UnityEngine;
using I2.Loc;

public class BtnBuyActionScript : TORVOROButtonBaseScript {
    public UILabel lName;
    public UI2DSprite icoMineral;
    public ValueScript icoValueCost;
    public GameObject btnBuy;
    public GameObject icoLock;

    protected override void initButton() {        
        ActionData data = GameData.getActionFor(btnID);
        if (data == null) {
            gameObject.SetActive(false);
            return;
        }
        
        long cost = recountTotalCost();
       
        icoValueCost.initAs(GameIds.Ico_Coins, cost);
        icoMineral.sprite2D = GlobalSprites.factory().getActionItem(btnID);
        lName.text = TextsUtils.getActionName(btnID);
        refresh();
    }

    public override void refresh() {        
        if (!GC.game().isUnlockedAction((GameIds)btnID)) {
            icoValueCost.gameObject.SetActive(false);
            btnBuy.SetActive(false);
            icoLock.SetActive(true);
            return;
        }
        
        icoLock.SetActive(false);
        btnBuy.SetActive(true);

        icoValueCost.gameObject.SetActive(true);

        long cost = recountTotalCost();
        icoValueCost.refreshAs(cost);       
    }

    long recountTotalCost() {
        long totalCost = GameData.getActionFor(btnID).actions_cost_in_game;
        // btnID is stored as an offset from ActionMine, so this test picks out the ActionGrind
        // button, which is priced from the teleport cost instead of the in-game cost.
        if (btnID + (int)GameIds.ActionMine == (int)GameIds.ActionGrind) {
            totalCost = GameData.getActionFor(btnID).getTeleportCost();
        }
        totalCost = GUtils.getRecountedUpdatePrice(totalCost);
        int lvl = PlayerController.get().getActionLevelFor((GameIds)btnID);
        // Each action level takes off 10% of the recounted cost, cut to whole coins; for example,
        // a cost of 1000 at level 2 becomes 1000 - 2*100 = 800.
        totalCost -= lvl * (long)(0.1f * totalCost);

        return totalCost;
    }

    public override void onClickedButton() {
        // When capacity is full, only an information dialog is shown and no payment is tried.
        if (PlayerController.get().getCurrentActionCapacity() >= PlayerController.get().getMaxActionsCapacity()) {
            DialogUtils.showDialogYes((delegate (int dialogId, TORVORODialogButtonType dialog) {
                return;
            }), TORVOROLoc.Get("dialog_no_more_place_for_item"));
            return;
        }
        if (!GUtils.tryToBuyForMoney(recountTotalCost(), 
            delegate (bool success) {
            if (success) {
                setActions();
            }
        })) {
            return;
        }

        setActions();
    }

    void setActions() {
        FactorySound.factory().playBuyButton();
        PlayerController.get().addActionNumberForId((GameIds)btnID, 1);
        // Stats are keyed by the full GameIds value, so btnID is shifted by ActionMine here, while
        // addActionNumberForId above casts btnID directly.
        GC.updateBoughtActionsStatsFor(GameIds.ActionMine + btnID);
        refresh();
        notifyParentWithId(-1);
    }

    public override void onShowTooltip() {
        ActionTooltip.create((GameIds)btnID).onShow();
    }

    public bool isActiveInBottomBar() {
        // Scans the four bottom-bar slots, skips empty ones, and matches each slot against btnID
        // shifted by ActionMine.
        for (int i = 0; i < 4; ++i) {
            GameIds slotAction = PlayerController.get().getActiveUserActionForPos(i);
            if (slotAction == GameIds.ActionNone) {
                continue;
            }

            if ((int)slotAction == btnID + (int)GameIds.ActionMine) {
                return true;
            }
        }
        
        return false;
    }
}
