using UnityEngine;

/// <summary>
/// The digger marketplace in the city: browse every digger with the arrows, buy a locked one, or
/// open a digger's card (reported to the caller as Yes with the digger id).
/// </summary>
public class PlayerListGUI : TORVOROGuiPanelInterface
{
    /// <summary>
    /// The left arrow; the city tutorial points at it.
    /// </summary>
    public GameObject leftPos;
    public LevelPanelScript diggerPanel;
    public IcoValueScript icoValueCost;
    public GameObject btnBuy;
    public GameObject btnShowCard;

    private int shownPosition = 0;

    public static PlayerListGUI create()
    {
        return TORVOROGuiPanelInterface.create<PlayerListGUI>("Panels/City/DiggersListUI", "DiggersListUI");
    }

    private int getShownDiggerID()
    {
        return GC.game().diggersData[shownPosition].diggerID;
    }

    public override void onShowUpdate()
    {
        int diggerID = getShownDiggerID();
        diggerPanel.showLevel(diggerID);

        bool unlocked = GC.digger(diggerID).isUnlocked();
        btnBuy.SetActive(!unlocked);
        btnShowCard.SetActive(unlocked);
        icoValueCost.gameObject.SetActive(!unlocked);
        DiggerData data = GC.diggerData(diggerID);
        if (data.diggers_unlock_cost_diamonds > 0)
        {
            icoValueCost.initAs(GameIds.Ico_Diamonds, data.diggers_unlock_cost_diamonds);
        }
        else
        {
            icoValueCost.initAs(GameIds.Ico_Coins, data.diggers_unlock_cost_coins);
        }
        updateCounters();
    }

    /// <summary>
    /// (-10, -10) asks for a redraw after a digger was unlocked elsewhere.
    /// </summary>
    public override void onNotifyFromButton(int btnID, int actionID)
    {
        onShowUpdate();
    }

    public void onClickedLeft()
    {
        shownPosition = (shownPosition + GameData.getAllDiggersCount() - 1) % GameData.getAllDiggersCount();
        onShowUpdate();
    }

    public void onClickedRight()
    {
        shownPosition = (shownPosition + 1) % GameData.getAllDiggersCount();
        onShowUpdate();
    }

    /// <summary>
    /// A digger with a diamond price is paid in diamonds, any other in coins. When short, the
    /// purchase goes on in the shop the buy opens and ends in the callback.
    /// </summary>
    public void onClickedBuy()
    {
        int diggerID = getShownDiggerID();
        DiggerData data = GC.diggerData(diggerID);
        DelegateOnFinishBuying afterBuy = delegate (bool success)
        {
            if (success)
            {
                unlockDigger(diggerID);
            }
        };
        bool paid = data.diggers_unlock_cost_diamonds > 0
            ? GUtils.tryToBuyForDiamonds(data.diggers_unlock_cost_diamonds, afterBuy)
            : GUtils.tryToBuyForMoney(data.diggers_unlock_cost_coins, afterBuy);
        if (paid)
        {
            unlockDigger(diggerID);
        }
    }

    private void unlockDigger(int diggerID)
    {
        GC.digger(diggerID).unlock();
        GC.get().saveConfig();
        GC.get().refreshCounters();
        FactorySound.factory().playBuyButton();
        CongratsUI congrats = CongratsUI.create();
        congrats.showToast(FactorySprite.factory().getDigger(diggerID), TextsUtils.getDiggerName(diggerID), TORVOROLoc.Get("diggerui_unlocked_new_digger"), 1300, () =>
        {
            congrats.onHide();
        });
        onShowUpdate();
    }

    public void onClickedShowCard()
    {
        DelegateOnDialogClickedWithReturn del = delegateReturnDialog;
        onHide();
        if (del != null)
        {
            del(-1, TORVORODialogButtonType.Yes, getShownDiggerID());
        }
    }
}
