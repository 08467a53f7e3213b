/*
 * Draws one day of a daily-reward track. The day label, amount and icon come from GameData, and
 * the claim state from GC.game(). That state picks one of three looks: claimed, available or
 * locked. Only the available look enables the collider and the pulsing scale tween, so only that
 * day can be clicked. A claim notifies the parent, then redraws from whatever state results.
 */
using UnityEngine;

public class BtnRewardScript : TORVOROButtonBaseScript {

	private UIButton btnSprite;
	private BoxCollider buttonColider;
	private UISprite backgroundSprite;
	public GameObject locked, available, claimed;
	public UILabel lDay;
	public UI2DSprite rewardSprite;
	public UILabel lCount;
	public TweenScale availableScaleAnimation;

	public override void onAwake(){
		backgroundSprite = GetComponent<UISprite>();
		buttonColider = GetComponent<BoxCollider>();
		btnSprite = GetComponent<UIButton>();
	}

	protected override void initButton(){
		// btnID is zero-based, so button 0 is labelled as day 1.
		lDay.text = TORVOROLoc.Get("rewardsui_day")+" "+(btnID+1);
		refresh();
	}

	public override void refresh(){
		RewardData reward = GameData.getActiveRewardFor(btnID);
		// With no reward data the button keeps its previous labels and look.
		if(reward==null){
			return;
		}
		lDay.text = TORVOROLoc.Get("rewardsui_day")+" "+(btnID+1);
		lCount.text = "x "+GUtils.formatMoney(reward.rewards_value);
		rewardSprite.sprite2D = GlobalSprites.factory().rewardTypesToGlobalSprites(reward.rewards_type);
		
		RewardTypes rState = GC.game().getRewardsState(btnID);

		// fix when offset is old.
		if(btnID==0 && rState==RewardTypes.RewardLocked){
			rState = RewardTypes.RewardAvailable;
		}
		
		if(rState == RewardTypes.RewardClaimed){
			btnSprite.SetState(UIButtonColor.State.Normal, true);
			UIUtils.setGradient(backgroundSprite, true, false);
			availableScaleAnimation.enabled = false;
			buttonColider.enabled = false;
			locked.SetActive(false);
			available.SetActive(false);
			claimed.SetActive(true);
		}else if(rState == RewardTypes.RewardAvailable){
			btnSprite.SetState(UIButtonColor.State.Normal, true);
			UIUtils.setGradient(backgroundSprite, false, true);
			availableScaleAnimation.enabled = true;
			// Only this state plays the scale tween and enables the collider; the other branches
			// turn both off.
			availableScaleAnimation.PlayForward();
			buttonColider.enabled = true;
			locked.SetActive(false);
			available.SetActive(true);
			claimed.SetActive(false);
		}else{
			btnSprite.SetState(UIButtonColor.State.Normal, true);
			UIUtils.setGradient(backgroundSprite);
			availableScaleAnimation.enabled = false;
			buttonColider.enabled = false;
			locked.SetActive(true);
			available.SetActive(false);
			claimed.SetActive(false);
		}
	}

	public void onClickedClaim(){
		// Notifying first means the refresh below reads the rewards state left after the parent
		// handles id 1.
		notifyParentWithId(1);
		btnSprite.SetState(UIButtonColor.State.Normal, true);
		// The collider is disabled at once so a second tap cannot claim again before the redraw.
		buttonColider.enabled = false;
		refresh();
		FactorySound.factory().playAddCoins();
	}

}
