/*
 * Bottom popup announcing a collected reward: it fills icon, amount and title, plays a show
 * animation and schedules the hide animation after timeToHide.
 */
using UnityEngine;

public class RewardBottomPopup : MonoBehaviour {

	public UI2DSprite icoSprite;
	public UILabel tvHowMuch;
	public UILabel lTitle;
	Animator rewardAnimator;
	public UISprite rewardColor;

	public void showRewardCollected(Sprite rewardSprite, string rewardText, string title, int timeToHide){
		// The Animator is looked up lazily and enabled once on first use.
		if(rewardAnimator==null){
			rewardAnimator = gameObject.GetComponent<Animator>();
			rewardAnimator.enabled = true;
		}
		gameObject.SetActive(true);
		tvHowMuch.text = rewardText;
		lTitle.text = title;

		icoSprite.sprite2D = rewardSprite;
		rewardColor.alpha = 1;
		rewardAnimator.Play("tooltipShowToCenterAnim");
		// Stops coroutines running on this component before scheduling the new hide.
		StopAllCoroutines();
		TORVOROThread.onPostStart(this,timeToHide, () => {
			rewardAnimator.Play("tooltipHideToBottomAnim");
		});
	}

	public void hideReward(){
		if(rewardAnimator==null){
			rewardAnimator = gameObject.GetComponent<Animator>();
			rewardAnimator.enabled = true;
		}
		gameObject.SetActive(false);
	}

}
