/*
 * Flip card for a daily reward. It starts as an unknown icon with empty text, and refreshAs stores
 * the reward type to reveal. A click plays "FlipAnim" and notifies the parent with -1. onFlipImage
 * then shows the real icon, draws a random amount from configured arrays and credits it through
 * GUtils.changeValueFor.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class DailyRewardButton : TORVOROButtonBaseScript{
	public UI2DSprite icoSprite;
	public UILabel lText;

    private Animator flipAnimator;
	private RapidButton btnIndide;

	/// <summary>
	/// Coins until refreshAs supplies another type.
	/// </summary>
	private GameIds rewardsType = GameIds.Ico_Coins;

	public override void onAwake(){
		flipAnimator = GetComponent<Animator>();
		flipAnimator.StopPlayback();
		btnIndide = GetComponent<RapidButton>();
	}

	protected override void initButton(){
		setClickableState(true);
		reset();
	}

	private void reset(){
		flipAnimator.StopPlayback();
		icoSprite.sprite2D = GlobalSprites.factory().getUnknown();
		lText.text = TORVOROUtils.emptyString;
	}

	public override void refreshAs(int newBtnId){
		rewardsType = (GameIds)newBtnId;
		reset();
	}

	public void setClickableState(bool state){
		if(state){
			btnIndide.enableBtn();
		}else{
			btnIndide.disableBtn();
		}
	}

	public void onFlipImage(){
		icoSprite.sprite2D = GlobalSprites.factory().rewardTypesToGlobalSprites((int)rewardsType);
		int lenghtArray = GC.Data.getIArray("dailyRewardsCountForActionsAndGems").Length;
		// Random.Range with ints excludes the upper bound, so every array index can be picked. For
		// coins the value is redrawn from the money array.
		int rewardTotalValue = GC.Data.getIArrayValue("dailyRewardsCountForActionsAndGems",UnityEngine.Random.Range(0, lenghtArray) , 0);
		if(rewardsType == GameIds.Ico_Coins){
			lenghtArray = GC.Data.getIArray("dailyRewardsCountForMoney").Length;
			rewardTotalValue = GC.Data.getIArrayValue("dailyRewardsCountForMoney",UnityEngine.Random.Range(0, lenghtArray) , 0);
		}else if(rewardsType == GameIds.Ico_Exp){
			// Experience rewards are ten times the drawn value, e.g. a drawn 5 grants 50.
			rewardTotalValue *= 10;
		}
		lText.text = "+"+GUtils.formatMoney(rewardTotalValue);
		GUtils.changeValueFor(rewardsType, rewardTotalValue);
	}

	public override void onClickedButton(){
		flipAnimator.Play("FlipAnim", -1, 0);
		notifyParentWithId(-1);
	}


}
