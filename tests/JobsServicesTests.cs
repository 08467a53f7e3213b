/*
 * Plays the city's services the way a player does: each fact starts a game, usually in the city
 * through openCity, then taps or calls handlers on the panels and checks GC.game(), the message of
 * the dialog on top, and what Store, PlayServices, TestGame's server folder or the save hold.
 * Purchases count only after Store.setPaidForTest marks their id as paid. Cooldowns and one-time
 * rewards are checked by acting twice, or by moving stored times back. Facts that claim
 * persistence call TestGame.restart() and read the value again.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// Jobs 31-42 as the player reaches them from the city: the store and remove ads, coins, the
/// rewarded ad, rating, feedback, the cloud load, gifts and the profile, leaderboards, Facebook,
/// tooltips and the tutorials.
/// </summary>
public class JobsServicesTests
{
    /// <summary>A started game in the city (scene 1), its tutorials done unless asked for.</summary>
    private static CityGUI openCity(bool withTutorial = false)
    {
        TestGame.start();
        if (!withTutorial)
        {
            // Tutorials are skipped before the city loads, so the city opens without its tutorial
            // unless withTutorial is true.
            TestGame.skipTutorials();
        }
        TestGame.loadCity();
        return CityGUI.create();
    }

    /// <summary>The dialog shown last.</summary>
    private static TORVORODialogBase lastDialog()
    {
        // The cast throws if the panel on top is not a dialog.
        return (TORVORODialogBase)TORVORO.getActivePanel();
    }

    /// <summary>
    /// Returns the text of the first counter of that type under the panel, inactive ones included
    /// because of the true argument, or null if no counter matches.
    /// </summary>
    private static string counterText(Component panel, GameIds type)
    {
        foreach (TORVOROCounterScript counter in panel.GetComponentsInChildren<TORVOROCounterScript>(true))
        {
            if (counter.counterType == type)
            {
                return counter.lValue.text;
            }
        }
        return null;
    }

    [Fact]
    public void MultiPackAndRemoveAdsAreCreditedOnlyWhenTheStoreSaysPaid()
    {
        CityGUI city = openCity();
        // Opens the gems shop on tab 1 and hides the city.
        city.onClickPills();
        GemsGUI gems = GemsGUI.create();
        Assert.False(city.gameObject.activeSelf);
        Assert.True(gems.getTab(1).gameObject.activeInHierarchy);

        GameConfig config = GC.game();
        // Money, diamonds, pills and wood before the buy, in the same order as the pack's array.
        long[] before = { config.money, config.diamonds, config.pills, config.wood };
        int[] pack = GC.Data.getIArray("specialMultiPacks_0");
        // Marks the pack's store id as paid, so the buy below is credited.
        Store.setPaidForTest(GameData.skiMultiSpecialPacks[0]);
        gems.multiPacks[0].onClickedBuy();
        Assert.Equal(new long[] { before[0] + pack[0], before[1] + pack[1], before[2] + pack[2], before[3] + pack[3] },
            new long[] { config.money, config.diamonds, config.pills, config.wood });
        Assert.True(GlobalRewardAchieveGUI.create().gameObject.activeSelf);
        gems.onClickClose();
        Assert.True(city.gameObject.activeSelf);

        // Remove ads from the pause panel: unpaid it changes nothing; paid, interstitials stay off.
        PauseGUI pause = PauseGUI.create();
        pause.onShow();
        pause.onClickedRemoveAds();
        // Before the store reports payment, ads stay on.
        Assert.True(GC.game().areAdsAvailable);
        Store.setPaidForTest(GameData.skiRemoveAds);
        pause.onClickedRemoveAds();
        Assert.False(GC.game().areAdsAvailable);
        Assert.True(pause.gameObject.activeSelf);
        // After a restart ads are still off, which shows the state was saved.
        TestGame.restart();
        Assert.False(GC.game().areAdsAvailable);
    }

    [Fact]
    public void FreeCoinsWaitForTheCooldownAndCoinPacksCostDiamonds()
    {
        CityGUI city = openCity();
        // 12 diamonds pay for pack 1 but not for pack 2, and the steps below rely on that.
        GC.game().diamonds = 12;
        GC.game().userLevel = 2;
        city.onClickMoney();
        DiamondsGUI shop = DiamondsGUI.create();
        Collider free = shop.buttonsBuying[0].GetComponent<Collider>();
        Collider pack1 = shop.buttonsBuying[1].GetComponent<Collider>();
        Assert.True(free.enabled);

        // At level 2 the free pack has grown by its multiplier twice.
        long coins = GC.Data.getIArrayValue("moneyPacks", 0, 0);
        float raise = GC.Data.getFArrayValue("moneyPacksLevelMultiplying", 0, 0f);
        // Each raise is cut to whole coins before the next one. For example, 100 coins with 0.5
        // give 150, then 225.
        coins += (long)(coins * raise);
        coins += (long)(coins * raise);
        long money = GC.game().money;
        shop.buttonsBuying[0].onClickedButton();
        Assert.Equal(money + coins, GC.game().money);
        // Once taken, the free pack is disabled and its timer is shown.
        Assert.False(free.enabled);
        Assert.True(shop.timeLeftObj.activeSelf);

        // A coin pack for diamonds; then one the diamonds left can't pay opens the diamond shop.
        money = GC.game().money;
        shop.buttonsBuying[1].onClickedButton();
        Assert.Equal(12 - GC.Data.getIArrayValue("moneyPacksCosts", 1, 0), GC.game().diamonds);
        Assert.True(GC.game().money > money);
        // A bought coin pack is disabled as well.
        Assert.False(pack1.enabled);
        money = GC.game().money;
        // Pack 2 costs more diamonds than are left, so no coins move and the gems shop opens
        // instead.
        shop.buttonsBuying[2].onClickedButton();
        Assert.Equal(money, GC.game().money);
        Assert.True(GemsGUI.create().gameObject.activeSelf);
        GemsGUI.create().onClickClose();

        // Once the cooldown is over, the shop offers every pack again.
        GC.game().freeRewardClaimTimes[0] -= (TORVOROConst.freeRewardTimeInSec + 1) * 1000L;
        // The claim time was moved back by the cooldown plus one second, in milliseconds.
        // Reopening the shop reads the packs' states again.
        shop.onClickClose();
        city.onClickMoney();
        Assert.True(free.enabled);
        Assert.True(pack1.enabled);
        Assert.Equal(0, PlayerPrefs.GetInt("reward_new_1", -1));
    }

    [Fact]
    public void RewardedAdsGiveDiamondsUpToFiveADay()
    {
        CityGUI city = openCity();
        long diamonds = GC.game().diamonds;
        // Each of the five ads hides the city behind a reward dialog until the dialog is closed.
        for (int i = 0; i < 5; i++)
        {
            Assert.True(city.btnGameAds.activeSelf);
            city.onClickRewardsAds();
            Assert.False(city.gameObject.activeSelf);
            GlobalRewardAchieveGUI.create().onClickClose();
            Assert.True(city.gameObject.activeSelf);
        }
        Assert.Equal(diamonds + 5 * GC.Data.getInt("diamondsPerRewardAds", 0), GC.game().diamonds);
        // After the fifth ad, the ads button is gone.
        Assert.False(city.btnGameAds.activeSelf);
    }

    [Fact]
    public void RateDialogRemembersWhenItWasLastShown()
    {
        openCity();
        // The settings panel opened from the city, tab 0.
        SettingsMainGUI main = (SettingsMainGUI)CitySC.get().openSettings().getTab(0);
        main.onClickedRateGame();
        Assert.Equal(TORVOROLoc.Get("dialog_rate_game"), lastDialog().lMessage.text);

        lastDialog().onClickedNo();
        // Answering No still stores when the dialog was shown.
        long shown = GC.game().lastShowRateDialogTime;
        Assert.True(shown > 0);
        TestGame.restart();
        Assert.Equal(shown, GC.game().lastShowRateDialogTime);
    }

    [Fact]
    public void FeedbackNeedsAValidEmailAndAServerToArrive()
    {
        openCity();
        TestGame.tap("CityUI onClickSettings");
        TestGame.tap("SettingsGUI openTab 1");
        FeedbackGUI feedback = (FeedbackGUI)SettingsGUI.create().getTab(1);
        // An OnInput tap types the text that follows into the named input.
        TestGame.tap("inputEmail OnInput not an e-mail");
        TestGame.tap("inputFeedback OnInput 12345");
        // Closing the settings keeps the draft for the next time.
        TestGame.tap("SettingsGUI onClickClose");
        TestGame.tap("CityUI onClickSettings");
        TestGame.tap("SettingsGUI openTab 1");
        Assert.Equal("12345", feedback.tvFeedback.text);
        // A malformed e-mail is refused before anything is sent.
        feedback.onClickedFeedback();
        Assert.Equal(TORVOROLoc.Get("settingsui_wrong_email_format"), lastDialog().lMessage.text);

        feedback.inputEmail.value = "";
        // The field is cleared, then a well-formed address is typed.
        feedback.inputEmail.gameObject.SendMessage("OnInput", "me@example.com");
        feedback.onClickedFeedback();
        // With no server available, sending fails, and the e-mail stays in its field.
        Assert.Equal(TORVOROLoc.Get("dialog_send_feedback_failed"), lastDialog().lMessage.text);
        Assert.Equal("me@example.com", feedback.tvEmail.text);

        // useServer makes a server available and returns its folder; feedback that arrives is
        // stored under GAME_DATA/feedback/ and the game's name.
        string sent = Path.Combine(TestGame.useServer(), "GAME_DATA", "feedback", GC.get().gameName);
        feedback.onClickedFeedback();
        Assert.Equal(TORVOROLoc.Get("dialog_send_feedback_success"), lastDialog().lMessage.text);
        // The stored file holds the feedback text.
        Assert.Contains("12345", File.ReadAllText(Directory.GetFiles(sent)[0]));
        // After a successful send, the e-mail label is reset.
        Assert.Equal(TORVOROLoc.Get("settingsui_your_email"), feedback.tvEmail.text);
    }

    [Fact]
    public void LoadFromTheCloudInTheSettingsAsksFirstThenTakesTheCloudSave()
    {
        CityGUI city = openCity();
        // 77 is the value the cloud copy should hold.
        GC.game().diamonds = 77;
        // Going to the background uploads the config; there is no run yet.
        GC.get().SendMessage("OnApplicationPause", true);
        GC.get().SendMessage("OnApplicationPause", false);
        // Local data now differs from the cloud: 5 diamonds, and a new run is saved.
        GC.game().diamonds = 5;
        PlayerController.get().newGame((World)0, 0, MapWorldType.single_normal, 4);
        GC.get().forceSaveGame();

        SettingsMainGUI main = (SettingsMainGUI)CitySC.get().openSettings().getTab(0);
        // Loading asks first; Yes replaces the local data with the cloud copy.
        main.onClickedOnlineSavesLoad();
        lastDialog().onClickedYes();

        Assert.Equal(77, GC.game().diamonds);
        Assert.Equal(TORVOROLoc.Get("settingsui_save_loading_success"), lastDialog().lMessage.text);
        // The cloud held no run: none is left, and the city offers no "Continue".
        Assert.Null(PlayerController.world());
        // Showing the city again rereads whether a run exists.
        city.onShow();
        Assert.False(city.btnLoadGame.activeSelf);
    }

    [Fact]
    public void ProfileShowsTheLevelAndTheGiftWaitingOnTheServer()
    {
        CityGUI city = openCity();
        // With userLevel at 2, the label reads 3.
        GC.game().userLevel = 2;
        GC.game().userExp = 40;
        long diamonds = GC.game().diamonds;
        // Places a reply of 9 diamonds on the server, which the profile takes when it opens.
        TestGame.putGift("{\"response\": {\"diamonds\": 9}}");

        city.onClickUserPlayerPanel();

        UserPlayerGUI profile = UserPlayerGUI.create();
        Assert.Equal(TORVOROLoc.Get("global_lvl") + ": 3", profile.lPlayerLevel.text);
        Assert.Equal("40 / " + GC.game().getNeededExpForNextLevel(), profile.lPlayerValueActualAndNeeded.text);
        Assert.Equal(diamonds + 9, GC.game().diamonds);
        Assert.True(GlobalRewardAchieveGUI.create().gameObject.activeSelf);
    }

    [Fact]
    public void ScoresGoToTheLeaderboardsOnASceneChange()
    {
        TestGame.start();
        // Level 4 is sent as 5, as the first score shows.
        GC.game().userLevel = 4;
        GC.game().foundMinerals = 12;
        TestGame.skipTutorials();
        // Loading scene 1 through onLoadScene sends the scores.
        GC.get().onLoadScene(1, true);

        // The ids of GameCenter.skiLeaderboardsTable: level, minerals, treasures.
        Dictionary<string, long> scores = PlayServices.leaderboards();
        Assert.Equal(5, scores["LEADERBOARD_ID_1"]);
        Assert.Equal(12, scores["LEADERBOARD_ID_2"]);
        Assert.Equal(0, scores["LEADERBOARD_ID_3"]);
    }

    [Fact]
    public void FacebookLikeGivesDiamondsOnceThenTheCityShowsOurGames()
    {
        CityGUI city = openCity();
        Assert.True(city.btnFacebook.activeSelf);
        Assert.False(city.btnOurGames.activeSelf);
        long diamonds = GC.game().diamonds;

        // Tapping twice pays the 20 diamonds only once.
        TestGame.tap("Buttons/Facebook OnClick");
        TestGame.tap("Buttons/Facebook OnClick");
        Assert.Equal(diamonds + 20, GC.game().diamonds);
        // One frame lets the diamonds counter update.
        Engine.RunFrames(1);
        Assert.Equal(GUtils.formatMoney(diamonds + 20), counterText(city, GameIds.Ico_Diamonds));
        // Shown again, the city swaps the like button for the games button.
        city.onShow();
        Assert.False(city.btnFacebook.activeSelf);
        Assert.True(city.btnOurGames.activeSelf);
        // A restart shows that the reward was kept.
        TestGame.restart();
        Assert.Equal(diamonds + 20, GC.game().diamonds);
    }

    [Fact]
    public void MineralTooltipNamesAMineralOnlyOnceItsAchievementIsUnlocked()
    {
        TestGame.start();
        MineralType iron = (MineralType)3;
        // Before the achievement is unlocked, the tooltip hides the name and the price.
        MineralsTooltip tooltip = MineralsTooltip.showMineralTooltip(iron);
        Assert.Equal(TORVOROLoc.Get("global_unknown").ToUpper(), tooltip.lName.text);
        Assert.Equal(" - ", tooltip.lPrice.text);
        tooltip.onClickClose();

        // Returns true because the achievement was not unlocked before.
        Assert.True(AchievementsUtils.unlockAchievement(0, iron));
        tooltip = MineralsTooltip.showMineralTooltip(iron);
        Assert.Equal(TextsUtils.getMineralName(3, 0), tooltip.lName.text);
        // The price is the mineral's value at level 0, written as plain text.
        Assert.Equal("" + GUtils.getMineralValueFor(3, 0), tooltip.lPrice.text);
    }

    [Fact]
    public void CityTutorialLeadsToTheMineWhereTheGameTutorialIsSkippedAndTheBaseTutorialEndsThemAll()
    {
        openCity(true);
        TutorialUI tutorial = TutorialUI.create();
        Assert.Equal(TORVOROLoc.Get("cityTutorial_step_1"), tutorial.tvTutorialDesc.text);
        // The city tutorial offers no Skip.
        Assert.False(tutorial.btnSkip.activeSelf);

        // Next on every step, waiting out the steps that wait, until its last step plays a mission.
        for (int i = 0; i < 30 && CitySC.get() != null; i++)
        {
            // The loop runs at most 30 times and stops once CitySC.get() returns null, when the
            // city has been left for the mine.
            tutorial.onClickedNext();
            Engine.RunSeconds(3f);
        }
        // The city tutorial's key now holds 2, digger 4 is unlocked, and reward 0 is claimed with
        // no free reward left.
        Assert.Equal(2, PlayerPrefs.GetInt(TutorialTypes.CityTutorial, -1));
        Assert.True(GC.digger(4).isUnlocked());
        Assert.Equal(RewardTypes.RewardClaimed, GC.game().getRewardsState(0));
        Assert.False(GC.game().isFreeRewardAvailableFor(0));

        tutorial = TutorialUI.create();
        Assert.Equal(TORVOROLoc.Get("gameTutorial_step_1"), tutorial.tvTutorialDesc.text);
        // The game tutorial offers Skip.
        Assert.True(tutorial.btnSkip.activeSelf);
        tutorial.onClickedSkip();
        Engine.RunFrames(2);
        Assert.Equal(2, PlayerPrefs.GetInt(TutorialTypes.GameTutorial, -1));
        // Skipping stores 2 for the game tutorial and 1 for TutorialKey, and the game UI runs at
        // normal speed.
        Assert.Equal(1, PlayerPrefs.GetInt(TutorialTypes.TutorialKey, -1));
        Assert.True(UIController.getUI().isGameUIOpened());
        Assert.Equal(1f, Time.timeScale);

        // The first visit to a base: 300 coins at step 1, and after it no tutorial starts again.
        long money = GC.game().money;
        GameGUI.create().onClickedEnterBase();
        Engine.RunFrames(1);
        tutorial = TutorialUI.create();
        Assert.Equal(TORVOROLoc.Get("baseTutorial_step_1"), tutorial.tvTutorialDesc.text);
        // Six Nexts, with a second after each, go through the base tutorial.
        for (int i = 0; i < 6; i++)
        {
            tutorial.onClickedNext();
            Engine.RunSeconds(1f);
        }
        Assert.Equal(money + 300, GC.game().money);
        Assert.True(GC.game().wasTutorialShowed);
        // Even with the city tutorial's key reset to 0, no tutorial starts again, and the camera
        // can move.
        PlayerPrefs.SetInt(TutorialTypes.CityTutorial, 0);
        Assert.False(TutorialController.get().showTutorialFor(TutorialTypes.CityTutorial));
        Assert.True(TutorialController.get().allowMoveCamera);
    }
}
