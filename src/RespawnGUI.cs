/*
 * Death dialog that offers a respawn for diamonds or, when an ad is ready and allowed, for
 * watching an ad; a countdown closes it as a failure. Each show stops any running timer, recounts
 * the cost, restarts a 10-second countdown, and lists what will be lost: 10% of coins, carried
 * minerals and items. The diamond cost grows with today's death count kept in PlayerPrefs, which
 * only a paid respawn increases. A success reports DialogOK with id -1 through onReturnOK, and the
 * delegate survives hiding because removeDelegatesOnHide is cleared.
 */
using System;
using UnityEngine;

public class RespawnGUI : RapidPanel
{
    public UIGrid loostItemGrid;
    public IcoValueScript[] itemsWithLostCount;
    public GameObject btnFreeRespawn;
    public UI2DSprite timerSprite;
    public UILabel lTimer;
    public IcoValueScript lifeCost;
    float timeInSec = 10;
    int costOfLife = 30;

    public static RespawnGUI create()
    {
        return TORVOROGuiPanelInterface.create<RespawnGUI>("Panels/Game/RespawnUI", "RespawnUI");
    }

    public override void onShowLateUpdate()
    {
        stopTimer();

        removeDelegatesOnHide = false;
        recountAgain();
        recalculateWhatWillBeLost();
    }

    private void recountAgain()
    {
        int deaths = PlayerPrefs.GetInt("userDeathToday", 1);
        // The cost is the base cost times today's deaths. For example, the default 10 with 3
        // deaths costs 30 diamonds; with no stored count, deaths is 1.
        costOfLife = GC.Data.getInt("diamondRespawnCost", 10) * deaths;

        bool isAdAvailable = GameAds.get().isNormalAdsAvailable();
        if (isAdAvailable && AdvertiseUtils.canShowSaveLifeAds())
        {
            btnFreeRespawn.SetActive(true);
        } 
        else
        {
            btnFreeRespawn.SetActive(false);
        }

        lifeCost.initAs(GameIds.Ico_Diamonds, costOfLife);

        // For 10 seconds the label starts at 11, matching the (int)(toEnd + 1) display in
        // onTimerUpdate. The timer is given milliseconds, here 10000.
        lTimer.text = TORVOROUtils.emptyString + (timeInSec + 1);
        timerSprite.fillAmount = 100;
        startTimer(timeInSec * 1000);
        FactorySound.factory().playGameOver();
    }

    private void recalculateWhatWillBeLost()
    {
        int valueOfMinerals = PlayerController.get().getCurrentMineralCapacity();
        int valueOfItems = PlayerController.get().getCurrentActionCapacity();
        // For example, 1234 coins put 123 at risk.
        long valueOfMoney = (long)(GC.game().money * 0.1f); //10 % of active player money

        // Slots 0, 1 and 2 are fixed to coins, minerals and items, so itemsWithLostCount needs at
        // least three entries.
        if (valueOfMoney > 0L)
        {
            itemsWithLostCount[0].showObj();
            itemsWithLostCount[0].initAs(GameIds.Ico_Coins, -valueOfMoney);
        }
        else
        {
            itemsWithLostCount[0].hideObj();
        }

        if (valueOfMinerals > 0)
        {
            itemsWithLostCount[1].showObj();
            itemsWithLostCount[1].initAs(GameIds.Ico_Capacity_Minerals, -valueOfMinerals);
        }
        else
        {
            itemsWithLostCount[1].hideObj();
        }

        if (valueOfItems > 0)
        {
            itemsWithLostCount[2].showObj();
            itemsWithLostCount[2].initAs(GameIds.Ico_Capacity_Items, -valueOfItems);
        }
        else
        {
            itemsWithLostCount[2].hideObj();
        }

        // The grid is re-enabled and asked to reposition after the entries' visibility has
        // changed.
        loostItemGrid.enabled = true;
        loostItemGrid.repositionNow = true;
    }

    private void Update()
    {
        updateTimer();
    }

    protected override void onTimerEnd()
    {
        lTimer.text = TORVOROUtils.emptyString;
        timerSprite.fillAmount = 0;
        onClickClose();
    }

    protected override void onTimerUpdate(float toEnd)
    {
        // For example, toEnd 4.3 gives a fill of 0.43 and the label 5.
        timerSprite.fillAmount = toEnd / timeInSec;
        lTimer.text = TORVOROUtils.emptyString + (int)(toEnd + 1);

    }

    public void onClickedRespawn()
    {
        stopTimer();

        // The callback is empty, so the result depends only on the return value. On failure,
        // recountAgain runs after 2000, which restarts the timer and the game-over sound.
        if(GUtils.tryToBuyForDiamonds(costOfLife, (success) => {
        }))
        {
            TORVOROAnalytics.onEvent("respawn via diamonds");
            onReturnOK();
            FactorySound.factory().playBuyButton();
            // The death count and today's day are stored only for a diamond respawn; an ad respawn
            // leaves them unchanged.
            int deaths = PlayerPrefs.GetInt("userDeathToday", 1);
            deaths++;
            PlayerPrefs.SetInt("userDeathToday", deaths);
            PlayerPrefs.SetInt("userDeathTodayDay", TORVOROUtils.getTodaysDay());
        } else
        {
            TORVOROThread.onPostStart(this, 2000, () =>
            {
                recountAgain();
            });
        }
    }

    public void onClickedFreeRespawn()
    {
        TORVOROAnalytics.onEvent("rewspawn via ads");
        btnFreeRespawn.SetActive(false);
        stopTimer();
        this.onHide();
        // Time.timeScale 0 freezes the game while the ad plays. The respawn is confirmed only when
        // the ad's end delegate calls onReturnOK.
        Time.timeScale = 0;

        GameAds.get().delegateEndAds = (() =>
        {
            onReturnOK();
        });
        GameAds.get().forceOpenNormalAds();

        AdvertiseUtils.incrementSaveLifeAds();
    }

    private void onReturnOK()
    {
        if (delegateDialog != null)
        {
            delegateDialog(-1, TORVORODialogButtonType.DialogOK);
        }
        onHide();
    }

    public override void onClickClose()
    {
        // The countdown end also reaches this method through onTimerEnd, so a timeout is logged as
        // a failed respawn too.
        TORVOROAnalytics.onEvent("respawn failed");
        base.onClickClose();
    }
}
