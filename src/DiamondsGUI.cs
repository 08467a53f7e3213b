/*
 * Runs the coins shop with three pack buttons whose taken state is kept in PlayerPrefs under
 * reward_new_0 to reward_new_2. Each show refreshes the counters, resets the scroll, recomputes
 * the countdown and then sets up the buttons with the resulting states. Claiming a pack marks its
 * key, may start the shared timer of free reward 0 and saves the config. While that timer runs and
 * any pack is taken, a countdown replaces the text; when the countdown ends, all keys are cleared.
 */
using UnityEngine;

public class DiamondsGUI : TORVOROGuiPanelInterface
{

    public TORVOROButtonBaseScript[] buttonsBuying;
    /// <summary>
    /// One flag per pack, where true means the pack can still be taken; updateTotalTimer rewrites
    /// these flags from PlayerPrefs.
    /// </summary>
    private bool[] buttonsState = new bool[] { true, true, true };

    public UIScrollView scrollView;
    public GameObject timeLeftObj;
    public GameObject textObj;
    public RapidTimerScript timerScript;

    public DiamondsGUI() : base()
    {

    }

    /// <summary>
    /// The coins shop, which the game and the city also call MoneyGUI and MoneyUI.
    /// </summary>
    public static DiamondsGUI create()
    {
        return TORVOROGuiPanelInterface.create<DiamondsGUI>("Panels/MoneyUI", "MoneyUI");
    }

    private void scrollToMoney()
    {
        if (scrollView == null)
        {
            return;
        }

        scrollView.ResetPosition();
        scrollView.UpdatePosition();
    }

    public override void onShowUpdate()
    {
        base.onShowUpdate();
        //update values of money
        updateCounters();
        scrollToMoney();
        updateTotalTimer();
        refreshPackButtons();
    }

    private void refreshPackButtons()
    {
        // Without a timer the buttons are only initialised, with no state applied.
        if(timerScript == null)
        {
            for (int i = 0; i < buttonsBuying.Length; ++i)
            {
                if (buttonsBuying[i] != null)
                {
                    buttonsBuying[i].initAs(i, this);
                }
            }

            return;
        }

        ((BtnDailyFreePackScript)buttonsBuying[0]).initAs(0, this);
        ((BtnDailyFreePackScript)buttonsBuying[0]).updateStateAs(buttonsState[0]);

        for (int i = 1; i < buttonsBuying.Length; ++i)
        {
            if (buttonsBuying[i] != null)
            {
                ((BtnPacksScript)buttonsBuying[i]).initAs(i, this);
                ((BtnPacksScript)buttonsBuying[i]).updateStateAs(buttonsState[i]);
            }
        }
    }
    public override void onNotifyFromButton(int btnID, int actionID)
    {
        updateCounters();
        takeRewardFor(btnID);
        updateTotalTimer();

        GC.get().saveConfig();
    }

    public void onClaimFreeMoney()
    {
        buttonsBuying[0].onClickedButton();
        onNotifyFromButton(0, 0);
    }

    private void updateTotalTimer()
    {
        if(timeLeftObj == null)
        {
            return;
        }

        bool anyTaken = false;

        for (int i = 0; i < 3; ++i)
        {
            // anyTaken turns true as soon as any slot has already been taken.
            buttonsState[i] = !isRewardTakenFor(i);

            if (!anyTaken)
            {
                if (!buttonsState[i])
                {
                    anyTaken = true;
                }
            }
        }

        long timeToOpen = GC.game().getFreeRewardTimeToRewardsInSecFor(0);

        // The countdown shows only when some pack is taken and the free reward time is positive
        // and not 999999999. Otherwise every key is cleared and all packs are open again.
        if (anyTaken && timeToOpen != 999999999L && timeToOpen > 0)
        {
            textObj.SetActive(false);
            timeLeftObj.SetActive(true);
            // When the countdown ends the keys are cleared and this method runs again; with no
            // pack marked taken, it then takes the else branch.
            timerScript.startTimerFrom(timeToOpen, delegate { clearAllRewards(); updateTotalTimer(); });
        }
        else
        {
            clearAllRewards();
            buttonsState = new bool[] { true, true, true };
            timerScript.finishTimer();
            timeLeftObj.SetActive(false);
            textObj.SetActive(true);
        }

        ((BtnDailyFreePackScript)buttonsBuying[0]).updateStateAs(buttonsState[0]);
        ((BtnPacksScript)buttonsBuying[1]).updateStateAs(buttonsState[1]);
        ((BtnPacksScript)buttonsBuying[2]).updateStateAs(buttonsState[2]);
    }

    private bool isRewardTakenFor(int i)
    {
        int val = PlayerPrefs.GetInt("reward_new_" + i, 0);

        if(val == 0)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Every pack uses the timer of free reward 0. That reward is claimed, starting a new wait,
    /// only when no wait is running, so a second pack taken during the wait does not restart it.
    /// </summary>
    private void takeRewardFor(int i)
    {
        PlayerPrefs.SetInt("reward_new_" + i, 1);

        long timeToOpen = GC.game().getFreeRewardTimeToRewardsInSecFor(0);
        if (timeToOpen == 999999999L || timeToOpen <= 0)
        {
            GC.game().claimFreeRewardAndSetFor(0);
        }
    }

    private void clearAllRewards()
    {
        PlayerPrefs.SetInt("reward_new_0", 0);
        PlayerPrefs.SetInt("reward_new_1", 0);
        PlayerPrefs.SetInt("reward_new_2", 0);
    }
}
