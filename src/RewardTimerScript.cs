/*
 * Countdown label in hours, minutes and seconds, ticked once per refresh by the base class. When
 * it passes zero it stops and asks the parent RewardGUI, if set, to update its rewards.
 */
using UnityEngine;

public class RewardTimerScript : TORVOROCustomTimeRefreshScript {

	private UILabel lTimer;
	private bool isTimerWorking = false;
	private long startTimeInSeconds;
	[HideInInspector]
	public RewardGUI parentUI;
	
	void Awake () {
		if(lTimer==null){
			lTimer = GetComponent<UILabel>();
		}
		updateNumberPerSecond = 1;
	}

	public void startTimerFrom(long timeInSeconds){
		updateNumberPerSecond = 1;
		if(lTimer==null){
			lTimer = GetComponent<UILabel>();
		}
		// A negative start clears the label and leaves the timer stopped.
		if(timeInSeconds<0){
			isTimerWorking = false;
			lTimer.text = TORVOROUtils.emptyString;
			return;
		}
		isTimerWorking = true;
		startTimeInSeconds = timeInSeconds;
		customUpdate();
	}

	public override void customUpdate ()
	{
		if(!isTimerWorking){
			lTimer.text = TORVOROUtils.emptyString;
			return;
		}
		// E.g. 3725 seconds shows 01:02:05; hours are not wrapped, so 90000 shows 25:00:00.
		lTimer.text = string.Format("{0:00}:{1:00}:{2:00}",startTimeInSeconds/3600, (startTimeInSeconds/60)%60, startTimeInSeconds%60);
		startTimeInSeconds--;
		// After 00:00:00 has been shown the value goes to -1, ending the timer on that tick.
		if(startTimeInSeconds<0){
			startTimeInSeconds = -1;
			isTimerWorking = false;
			finishTimer();
		}
	}

	private void finishTimer(){
		if(parentUI==null){
			return;
		}
		parentUI.updateRewards();
	}


}
