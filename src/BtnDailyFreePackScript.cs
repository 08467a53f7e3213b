/*
 * Free coin pack whose amount grows with the user level. The parent enables or disables the claim
 * button through updateStateAs. Claiming credits the coins, saves, refreshes the label, tells the
 * parent, updates the daily task and shows a toast.
 */
using UnityEngine;

public class BtnDailyFreePackScript : TORVOROButtonBaseScript 
{
	public int moneyID = -1;
	public UILabel lPrice;
	public UILabel lToAdd;
	public RapidButton btnClaim;

	public override void onAwake()
	{
	}

	private long getMoney()
	{
		// Starts from the configured base for moneyID and adds the level multiplier's share once
		// per level, truncating each step. It stops after at most 12 rounds, because the break
		// fires once i passes 10. For example, base 100, multiplier 0.1 and level 2 give 110, then
		// 121.
		float levelMultiplying = GC.Data.getFArrayValue("moneyPacksLevelMultiplying", this.moneyID, 0f);
		long money = GC.Data.getIArrayValue("moneyPacks", this.moneyID, 0);
		int level = GC.game().getUserLevel();
		for(int i=0; i < level; i++)
		{
			money += (long)(money * levelMultiplying);
			if(i > 10)
			{
				break;
			}
		}

		return money;
	}

	protected override void initButton()
	{
		this.lToAdd.text = "x " + getMoney();
		this.lPrice.text = TORVOROLoc.Get("moneyui_btn_claim");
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
		long giveToUser = getMoney();
		TORVOROAnalytics.onEvent("free money", giveToUser);
		GUtils.changeValueFor(GameIds.Ico_Coins, giveToUser);
		GC.get().saveConfig();
		initButton();
		this.notifyParentWithId(-1);
        DailyTaskUtils.updateTaskTakeGoldReward();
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
