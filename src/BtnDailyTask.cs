/*
 * Grid button for one daily task. initButton shows the title, icon and progress, plus one of three
 * state objects: in progress, ready to claim or claimed. updateReward fills up to two reward
 * slots. Claiming builds a reward dialog and applies the stored reward values only when that
 * dialog closes.
 */
using UnityEngine;
using System.Collections;

public class BtnDailyTask : TORVOROButtonBaseScript {

	public UILabel lTitle;
	public UI2DSprite icoSprite;
	public UILabel lCurrentValue;

	public IcoValueScript valueReward1;
    public IcoValueScript valueReward2;
    

	public GameObject objNormal;
	public GameObject objAvailable;
	public GameObject objClaimed;

	UISprite background;

	#region Unity
	/// <summary>
	/// Starts in the plain state with empty labels and hidden reward slots until initButton and
	/// updateReward fill it.
	/// </summary>
	public override void onAwake() {
		background = GetComponent<UISprite> ();

		objNormal.SetActive(true);
		objAvailable.SetActive(false);
		objClaimed.SetActive(false);

		lCurrentValue.text = TORVOROUtils.emptyString;
		lTitle.text = TORVOROUtils.emptyString;
		valueReward1.hide ();
		valueReward2.hide ();
	}

    DailyRewardObject rewardObj;

	#endregion

	protected override void initButton() {
	
		DailyTask task = GameData.getDailyTaskForID (btnID);
		// An unknown id only sets the background gradient and leaves everything else as it was.
		if (task == null) {
			UIUtils.setGradient(background,true,false);
			return;
		}

		icoSprite.sprite2D = FactorySprite.factory ().getDailyTask (btnID);

		lTitle.text = TORVOROLoc.Get("dailytaskui_daily_task_title_"+btnID);


		// The leading empty string makes the sum a string concatenation, producing e.g. "3 / 10".
		lCurrentValue.text = TORVOROUtils.emptyString + task.getCurrentValue () + " / " + task.getNeededValue ();

        // Claimed wins over finished. In-progress and claimed tasks share the same gradient
        // arguments, while finished tasks get the other pair.
        if (task.wasClaimed) {
			TORVOROUtils.enable (objClaimed);
			TORVOROUtils.disable (objNormal);
			TORVOROUtils.disable (objAvailable);

			UIUtils.setGradient(background,true,false);
		}
		else if (task.isFinished ()) {
			UIUtils.setGradient(background,false,true);
			TORVOROUtils.disable (objClaimed);
			TORVOROUtils.disable (objNormal);
			TORVOROUtils.enable (objAvailable);
		}
		else {
			TORVOROUtils.disable (objClaimed);
			TORVOROUtils.enable (objNormal);
			TORVOROUtils.disable (objAvailable);

			UIUtils.setGradient(background,true,false);
		}
	}

	public void updateReward(DailyRewardObject dailyRewardObject)
    {
        this.rewardObj = dailyRewardObject;

        // A slot is shown only when it has both a real id and a positive amount; otherwise it is
        // hidden.
        if (dailyRewardObject.rewardIdsFirst != GameIds.None && dailyRewardObject.rewardFirst > 0)
        {
			valueReward1.showObj ();
            valueReward1.initAs(dailyRewardObject.rewardIdsFirst, dailyRewardObject.rewardFirst);
        }
        else valueReward1.hideObj ();

        if (dailyRewardObject.rewardIdsSecond != GameIds.None && dailyRewardObject.rewardSecond > 0)
        {
			valueReward2.showObj ();
            valueReward2.initAs(dailyRewardObject.rewardIdsSecond, dailyRewardObject.rewardSecond);
        }
        else valueReward2.hideObj();
    }

    public void onClickedClaimReward()
    {
        System.Collections.ArrayList items = new System.Collections.ArrayList();
        // The first reward is always listed; the second only when its amount is positive.
        items.Add(GlobalRewardItems.create(rewardObj.rewardFirst, rewardObj.getRewardImage(true)));

        if (rewardObj.rewardSecond>0)
        items.Add(GlobalRewardItems.create(rewardObj.rewardSecond, rewardObj.getRewardImage(false)));

        // The claim re-sorts the list and rebinds this button to another task before the dialog
        // closes, so the claimed task's reward is kept here.
        DailyRewardObject claimed = rewardObj;
        GlobalRewardAchieveGUI.create().onShowWithItems(items)
            .setDelegate(delegate
            {
                GUtils.changeValueFor(claimed.rewardIdsFirst, claimed.rewardFirst);
                GUtils.changeValueFor(claimed.rewardIdsSecond, claimed.rewardSecond);
            });

        // The parent is notified right after the dialog opens, before the reward values are
        // applied.
        notifyParentWithId(-1);
    }

    public override void onShowTooltip() {
		
    		DialogUtils.showTooltip(TextsUtils.showDailyTaskText(btnID));
    	
    }
}
