/*
 * Coin pack paid for with diamonds. The coin amount uses the same level-compounded formula as the
 * free daily pack, and the diamond price comes from moneyPacksCosts for moneyID. A completed
 * purchase updates the daily task, credits coins, saves, refreshes the labels, notifies the parent
 * and shows a toast.
 */
using UnityEngine;

public class BtnPacksScript : TORVOROButtonBaseScript 
{
    public GameObject icoValue;
    public int moneyID = -1;
    public UILabel lPrice;
    public UILabel lToAdd;
    public RapidButton btnClaim;
    public UILabel btnTextLabel;

    public override void onAwake()
    {
    }

    private long getMoney()
    {
        // Compounds the base amount once per user level by the multiplier, for at most 12 rounds.
        // For example, base 200, multiplier 0.5 and level 1 give 300.
        float levelMultiplying = GC.Data.getFArrayValue("moneyPacksLevelMultiplying", this.moneyID, 0f);
        long money = GC.Data.getIArrayValue("moneyPacks", this.moneyID, 0);
        int level = GC.game().getUserLevel();
        for (int i = 0; i < level; i++)
        {
            money += (long)(money * levelMultiplying);
            if (i > 10)
            {
                break;
            }
        }
        return money;
    }

    protected override void initButton()
    {
        this.lToAdd.text = "x " + getMoney();
        lPrice.text = TORVOROUtils.emptyString + GC.Data.getIArrayValue("moneyPacksCosts", this.moneyID, 0);
        this.btnTextLabel.text = TORVOROLoc.Get("moneyui_btn_claim");
        icoValue.SetActive(true);
    }

    public void updateStateAs(bool isEnabledBtn)
    {
        if (isEnabledBtn)
        {
            btnClaim.enableBtn();
        }
        else
        {
            btnClaim.disableBtn();
        }
    }

    public override void onClickedButton()
    {
        // Returns at once when the diamond payment does not go through, so nothing is credited.
        // The callback passed here does nothing.
        if (!GUtils.tryToBuyForDiamonds(GC.Data.getIArrayValue("moneyPacksCosts", this.moneyID, 0), (subscription) => { }))
        {
            return;
        }
        // Here the daily task is updated before the coins are credited. The free pack updates it
        // only after notifying the parent.
        DailyTaskUtils.updateTaskTakeGoldReward();
        long giveToUser = getMoney();
        TORVOROAnalytics.onEvent("diamonds for money", giveToUser);
        GUtils.changeValueFor(GameIds.Ico_Coins, giveToUser);
        GC.get().saveConfig();
        // Re-run so the labels show the amount for the current level.
        this.initButton();
        this.notifyParentWithId(-1);
        CongratsUI cUI = CongratsUI.create();
        cUI.showAsStars(0, () =>
        {
        });
        cUI.showToast(GlobalSprites.factory().getMoney(), TORVOROUtils.emptyString + giveToUser, TORVOROLoc.Get("moneyui_claimed_reward"), 1300, () =>
        {
            cUI.onHide();
        });
    }
}
