/*
 * Shows three reward buttons and lets the player claim one of them, drawing a fresh random reward
 * for each button on every show. show3RandomRewards pauses the game, shows the panel and, on
 * close, runs the caller's delegate or else calls the game UI's resumeGame. onShowUpdate resets
 * the buttons and particles and draws the rewards. A click reaches onNotifyFromButton, which locks
 * the buttons, reveals the picked reward, plays a particle over it and closes the panel a second
 * later.
 */
using UnityEngine;
using System.Collections.Generic;

public class DailyRewardGUI : TORVOROGuiPanelInterface
{
    protected RandomRewardsData[] rewardsTypes;
    public DailyRewardButton[] btnRewards;

    public RapidStartStopParticleScript confetiParticles;
    public RapidStartStopParticleScript takeParticle;

    /// <summary>
    /// Set by show3RandomRewards before onShow, so onShowUpdate knows whether to play or stop the
    /// confetti.
    /// </summary>
    protected bool playConfetti = true;

    public DailyRewardGUI() : base()
    {

    }

    public static DailyRewardGUI create()
    {
        return TORVOROGuiPanelInterface.create<DailyRewardGUI>("Panels/DailyRewardGUI", "DailyRewardGUI");
    }

    public static void show3RandomRewards(bool playConfettiVar, OnEndParticleSystemDelegate endDelegate = null)
    {
        // Pauses the game while the panel is open; the close handler below hands control back
        // through the end delegate or resumeGame.
        Time.timeScale = 0;
        DailyRewardGUI dailyGUI = create();
        dailyGUI.playConfetti = playConfettiVar;
        dailyGUI.onShow();
        dailyGUI.setDelegate((dialogId, dialog) => { 

            if(endDelegate != null)
            {

                endDelegate();

            }else if(UIController.getUI() != null)
            {

                UIController.getUI().resumeGame();

            }

            dailyGUI.onHide(); 
        });
    }

    public static bool checkIfWeCanOpen()
    {
        return TORVORO.conf().canShowDailyRewardDialog();
    }

    public override void onHide()
    {
        // Makes every button clickable again so the next show does not keep the locked state left
        // by a claim.
        for (int i = 0; i < btnRewards.Length; ++i)
        {
            btnRewards[i].initAs(i, this);
            btnRewards[i].setClickableState(true);
        }

        confetiParticles.stopParticles();
        takeParticle.stopParticles();
        takeParticle.gameObject.SetActive(false);
        base.onHide();
    }

    public override void onShowUpdate()
    {
        takeParticle.stopParticles();
        takeParticle.gameObject.SetActive(false);

        if (playConfetti)
        {
            confetiParticles.playParticles(null);
        }
        else
        {
            confetiParticles.stopParticles();
        }

        for (int i = 0; i < btnRewards.Length; ++i)
        {
            btnRewards[i].initAs(i, this);
            btnRewards[i].setClickableState(true);
        }

        randomRewards();
    }
    
    public override void onNotifyFromButton(int btnID, int actionID)
    {
        // Locks the buttons at once so only one reward can be taken per show.
        for (int i = 0; i < 3; ++i)
        {
            btnRewards[i].setClickableState(false);
        }

        //update counters
        btnRewards[btnID].refreshAs((int)rewardsTypes[btnID].gameID);
        FactorySound.factory().playClaimRewards();
        GC.get().refreshCounters();

        // Moves the particle to the picked button's x while keeping its own height; the Vector2
        // converts to a Vector3 with z set to zero.
        Vector3 newPos = new Vector2(btnRewards[btnID].transform.position.x, takeParticle.transform.position.y);
        takeParticle.transform.position = newPos;
        takeParticle.gameObject.SetActive(true);
        takeParticle.playParticles(delegate
        {
            takeParticle.stopParticles();
        });

        //finish open
        TORVOROThread.onPostStart(GC.get(), 1000, delegate{ onClickClose(); });
    }

    /// <summary>
    /// Returns the first list entry whose range holds the drawn value, so entry order decides
    /// overlaps. A null list or no match gives 1 coin. A matching action reward whose action, at
    /// offset gameID minus ActionMine, is still locked is swapped for 1 diamond.
    /// </summary>
    protected RandomRewardsData getRandommedRewards(List<RandomRewardsData> list, int rewardRandomValue)
    {
        if (list == null)
        {
            return new RandomRewardsData(GameIds.Ico_Coins, 1);
        }

        for(int i = 0; i < list.Count; i++)
        {
            RandomRewardsData data = list[i];
            if (data != null && data.isInRange(rewardRandomValue))
            {
                if(data.gameID >= GameIds.ActionMine && !GC.game().isUnlockedAction((GameIds)(data.gameID - GameIds.ActionMine)))
                {
                    TORVORO.i("Randomizing data - action is not unlocked! - "+data.gameID);
                    return new RandomRewardsData(GameIds.Ico_Diamonds, 1);
                }

                return data;
            }
        }

        return new RandomRewardsData(GameIds.Ico_Coins, 1);
    }

    protected virtual void randomRewards()
    {
        rewardsTypes = new RandomRewardsData[3];
        // Random.Range with integer bounds yields 0 to 999, and each slot draws its own value, so
        // two slots may get the same reward.
        int rewardRandomValue = Random.Range(0, 1000);
        rewardsTypes[0] = getRandommedRewards(GameData.randomGameData, rewardRandomValue);
        rewardRandomValue = Random.Range(0, 1000);
        rewardsTypes[1] = getRandommedRewards(GameData.randomGameData, rewardRandomValue);
        rewardRandomValue = Random.Range(0, 1000);
        rewardsTypes[2] = getRandommedRewards(GameData.randomGameData, rewardRandomValue);
    }
}
