using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The daily reward calendar: one slot per day of the reward data and the countdown to the next
/// day's reward. The available day can be claimed once; its reward is credited here.
/// </summary>
public class RewardGUI : TORVOROGuiPanelInterface
{
    public UIGrid daysGrid;
    public BtnRewardScript oneDayObj;
    public RewardTimerScript timer;

    private List<GameObject> days = new List<GameObject>();

    public static RewardGUI create()
    {
        return TORVOROGuiPanelInterface.create<RewardGUI>("Panels/City/RewardsUI", "RewardsUI");
    }

    private int getDaysInCalendar()
    {
        int count = 0;
        while (GameData.getActiveRewardFor(count) != null)
        {
            count++;
        }
        return count;
    }

    public override void onShowUpdate()
    {
        TORVOROGridGuiPanelInterface.createGridWith(daysGrid, oneDayObj.gameObject, ref days, getDaysInCalendar());
        TORVOROGridGuiPanelInterface.updateGrid(daysGrid, ref days, delegate (GameObject day, int position)
        {
            day.SetActive(true);
            day.GetComponent<BtnRewardScript>().initAs(position, this);
        });
        timer.parentUI = this;
        // With a reward to claim now there is no countdown (a negative start clears the timer).
        long toNextReward = GC.game().getTimeToNextRewardInSec();
        timer.startTimerFrom(toNextReward > 0 ? toNextReward : -1);
        updateCounters();
    }

    /// <summary>
    /// The countdown ended: the next day may be available now.
    /// </summary>
    public void updateRewards()
    {
        onShowUpdate();
    }

    /// <summary>
    /// A day slot asks to claim its reward; any actionID claims (the tutorial sends 0, the slot 1).
    /// </summary>
    public override void onNotifyFromButton(int btnID, int actionID)
    {
        if (GC.game().getRewardsState(btnID) != RewardTypes.RewardAvailable)
        {
            return;
        }
        RewardData reward = GameData.getActiveRewardFor(btnID);
        GC.game().claimReward(getDaysInCalendar());
        GUtils.changeValueFor((GameIds)reward.rewards_type, reward.rewards_value);
        GC.get().saveConfig();
        GC.get().refreshCounters();
        onShowUpdate();
    }
}
