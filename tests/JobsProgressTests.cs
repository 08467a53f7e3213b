/*
 * Plays the progress screens the way a player does, one xUnit fact per job: each fact starts the
 * city, a game or a run through TestGame, then calls the UI handlers directly or taps them by
 * name, and checks the player config from GC.game(), the panel on top and the save written to
 * disk. Engine.RunFrames and Engine.RunSeconds advance the game between steps, so that scene
 * loads, panel animations and delayed rewards have happened before the asserts read their results.
 * Facts that check that a value is kept either call TestGame.restart() or read the save file back.
 * The order of calls inside each fact matters, because most handlers act on the panel that the
 * step before opened.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// Jobs 18-30 as a player does them, through the host's scene table: the player panel in the mine,
/// finishing a mission, pause, levels, achievements and reward cards, daily tasks, the animal
/// puzzle, and the city's digger card and actions workshop.
/// </summary>
public class JobsProgressTests
{
    /// <summary>
    /// Reads the run save from disk as raw JSON text, so a fact checks what was actually written
    /// and not the SaveWorld in memory; File.ReadAllText throws if the file does not exist.
    /// </summary>
    private static string savedRun()
    {
        return File.ReadAllText(Path.Combine(Application.persistentDataPath, "saves", "gameSave.save"));
    }

    [Fact]
    public void PlayerPanelShowsTheGoalsAndSwapsTheDiggerInTheMine()
    {
        // A run of mission 0 with digger 4 active, which is confirmed below by diggerSettingsId.
        SaveWorld w = TestGame.play(0);
        // Unlocks digger 1, so that the digger list has a second choice to move to.
        GC.digger(1).unlock();
        PhoneSC.get().getGameUI().onClickedUserPanel();
        // One frame lets the user panel open before its first tab is read.
        Engine.RunFrames(1);
        PlayerStatsGUI stats = (PlayerStatsGUI)GameUserUI.create().getTab(0);
        Assert.True(stats.isActiveAndEnabled);
        // While the panel is open the game is stopped, and time resumes only after a digger is
        // chosen.
        Assert.Equal(0f, Time.timeScale);
        // Neither of mission 0's two goals is done yet, so the host refuses the finish button and
        // answers with "not tappable" and the button's name.
        Assert.Equal("0 / 2", stats.lFinishedGoalsAllGoals.text);
        Assert.Equal("not tappable BtnFinishWorld\n", Program.run("BtnFinishWorld OnClick"));

        // Cancelling the choice goes back to the goals.
        stats.onClickedChangeDigger();
        OurDiggerListUI list = OurDiggerListUI.create();
        // The list opens on the current digger, 4.
        Assert.Equal(TextsUtils.getDiggerName(4), list.diggerPanel.lDiggerName.text);
        list.onClickClose();
        Assert.True(stats.isActiveAndEnabled);
        // Closing without choosing keeps digger 4.
        Assert.Equal(4, w.diggerSettingsId);

        stats.onClickedChangeDigger();
        list = OurDiggerListUI.create();
        // Left moves the list to digger 1, as the diggerSettingsId check shows, and Choose applies
        // it.
        list.onClickedLeft();
        list.onClickedChoose();
        // One second of game time lets the swap finish and the run be written to disk.
        Engine.RunSeconds(1f);

        Assert.Equal(1, w.diggerSettingsId);
        // The trailing comma ties the match to the value 1, so a value such as 10 or 12 would not
        // pass.
        Assert.Contains("\"diggerSettingsId\":1,", savedRun());
        Assert.True(PhoneSC.get().isGameUIOpened());
        Assert.Equal(1f, Time.timeScale);
        // The backpack's maximum is now taken from digger 1's data at capacity level 0.
        Assert.Equal(GC.diggerData(1).level_capacity_minerals[0], PlayerController.get().getMaxMineralCapacity());
    }

    [Fact]
    public void FinishingTheMissionPassesItOnceAndTheCityOffersTheNextOne()
    {
        SaveWorld w = TestGame.play(0);
        // Records depth -100 for the dig-deep goal and a value of 10 for goal 8. Together these
        // complete both of mission 0's goals, as the "2 / 2" label confirms.
        GoalUtils.updateDiggingDeepGoal(w, 0, -100);
        GoalUtils.updateGoalWorldValueFor(w, 8, 10);
        PhoneSC.get().getGameUI().onClickedUserPanel();
        PlayerStatsGUI stats = (PlayerStatsGUI)GameUserUI.create().getTab(0);
        Assert.Equal("2 / 2", stats.lFinishedGoalsAllGoals.text);

        TestGame.tap("BtnFinishWorld OnClick");
        FinishWorldGUI finish = FinishWorldGUI.create();
        // Tapping Finish marks the mission as passed.
        TestGame.tap("Finish OnClick");
        // Passed missions are stored by the world data's ID, so the check uses the ID of world
        // part 0 and not 0 itself.
        int mission = GUtils.getWorldDataFor(0).ID;
        Assert.True(GC.game().isLevelPassed(mission));
        // The goals' experience raised the level: its popup is up.
        Assert.IsType<NewLevelPanelUI>(TORVORO.getActivePanel());
        // One popup is shown per level gained, so popups are closed until none is left on top.
        while (TORVORO.getActivePanel() is NewLevelPanelUI popup)
        {
            popup.onClickedHidePopup();
        }

        // Shown again, the mission is passed already: only the way to the city is left.
        finish.onShow();
        Assert.False(finish.btnFinish.activeSelf);
        Assert.True(finish.btnGoToCity.activeSelf);

        // Going to the city loads scene 1.
        finish.onClickedGoToCity();
        Engine.RunSeconds(1f);
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        // Next new game opens the mission chooser on world part 1, the one after the passed
        // mission, with digger 4 still selected.
        CityGUI.create().onClickNextNewGame();
        ChoosePlayerAndMapGUI choose = ChoosePlayerAndMapGUI.create();
        Assert.True(choose.isActiveAndEnabled);
        Assert.Equal(1, choose.getSelectedWorldPart());
        Assert.Equal(TextsUtils.getDiggerName(4), choose.selectedDiggerPanel.lDiggerName.text);
    }

    [Fact]
    public void GoingToTheBackgroundInTheMinePausesAndSavesAndTheMenuGoesToTheCity()
    {
        SaveWorld run = TestGame.play(0);
        // The save file is deleted first, so the checks below prove that the pause itself wrote
        // it.
        File.Delete(Path.Combine(Application.persistentDataPath, "saves", "gameSave.save"));
        // Counts a dig for the day's tasks, so the value can be compared after the game comes
        // back.
        DailyTaskUtils.updateTaskDigFields();
        int dug = GameData.getDailyTaskForID(1).taskCurrentValue;
        // An unusual fuel value that the reloaded save must carry.
        run.activeFuel = 12.5f;

        // Unity calls OnApplicationPause(true) when the app goes to the background, and sending
        // the message by hand plays that event.
        GC.get().gameObject.SendMessage("OnApplicationPause", true);
        PauseGUI pause = PauseGUI.create();
        Assert.True(pause.isActiveAndEnabled);
        Assert.Equal(0f, Time.timeScale);
        Assert.Contains("\"worldPart\":0,", savedRun());
        // Loading the file back through the loader checks the saved values, and not only that the
        // file exists.
        Assert.Equal(12.5f, TORVOROFilesUtils.Load<SaveWorld>("gameSave", "saves/").activeFuel);

        // Back from the background the game stays paused until Continue, with the day's tasks as they were.
        GC.get().gameObject.SendMessage("OnApplicationPause", false);
        Engine.RunSeconds(1f);
        Assert.Equal(0f, Time.timeScale);
        // Coming back counts no dig again and does not reset the day's tasks.
        Assert.Equal(dug, GameData.getDailyTaskForID(1).taskCurrentValue);
        pause.onClickedContinue();
        Assert.Equal(1f, Time.timeScale);
        Assert.True(PhoneSC.get().isGameUIOpened());

        // With another panel over the game, going to the background opens no pause panel.
        PhoneSC.get().getGameUI().onClickedBackpack();
        // The backpack panel is now open over the game.
        GC.get().gameObject.SendMessage("OnApplicationPause", true);
        Assert.False(pause.isActiveAndEnabled);
        // Closing the backpack returns to the game UI, so its pause button can be used again.
        GameBackpackUI.create().onClickClose();

        PhoneSC.get().getGameUI().onClickedPause();
        // Main menu on the pause panel leaves the mine for the city, scene 1.
        pause.onClickedMainMenu();
        Engine.RunSeconds(1f);
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void ExperienceRaisesOneLevelPerPopupAndEachCloseAddsItsDiamonds()
    {
        // The asserts below expect a new game to start at level 1 with no diamonds.
        TestGame.start();
        // Experience needed to go from level 1 to 2 and from level 2 to 3.
        int need0 = GC.Data.getIArrayValue("userNeedExpPerLevel", 0, -1);
        int need1 = GC.Data.getIArrayValue("userNeedExpPerLevel", 1, -1);
        int diamonds = GC.Data.getInt("diamondsPerLevel", 0);

        // One point more than the two needs together. For example, needs of 100 and 150 give 251
        // experience, which is enough for two levels with 1 left over, and the userExp check of 1
        // confirms that remainder.
        GUtils.changeValueFor(GameIds.Ico_Exp, need0 + need1 + 1);
        // The level does not rise when the experience is added; the rise waits for its popup, and
        // the popup stops time.
        Assert.Equal(1, GC.game().userLevel);
        Assert.Equal(0f, Time.timeScale);
        NewLevelPanelUI popup = (NewLevelPanelUI)TORVORO.getActivePanel();
        Assert.EndsWith(" 2", popup.lNewLevel.text);

        // Each close applies one level, pays diamondsPerLevel, and then shows the popup for the
        // next level if one is due.
        popup.onClickedHidePopup();
        Assert.Equal(diamonds, GC.game().diamonds);
        Assert.Equal(2, GC.game().userLevel);
        popup = (NewLevelPanelUI)TORVORO.getActivePanel();
        Assert.EndsWith(" 3", popup.lNewLevel.text);

        popup.onClickedHidePopup();
        Assert.Equal(2 * diamonds, GC.game().diamonds);
        Assert.Equal(1ul, GC.game().userExp);
        // After the last popup, time runs again.
        Assert.Equal(1f, Time.timeScale);
        Assert.False(TORVORO.getActivePanel() is NewLevelPanelUI);

        // A restart shows that the level and the diamonds were saved.
        TestGame.restart();
        Assert.Equal(2, GC.game().userLevel);
        Assert.Equal(2 * diamonds, GC.game().diamonds);
    }

    [Fact]
    public void ClaimingAFoundMineralPaysDiamondsThenOneOfThreeCardsThenItsExperience()
    {
        TestGame.play(0);
        MineralType iron = (MineralType)3;
        // Unlocks the achievement for iron in group 0, so it becomes claimable.
        AchievementsUtils.unlockAchievement(0, iron);
        PhoneSC.get().getGameUI().onClickedUserPanel();
        GameUserUI user = GameUserUI.create();
        user.openTab(1);
        // One frame lets the tab build its buttons before the active ones are collected.
        Engine.RunFrames(1);
        List<BtnAchievementsScript> shown = TestGame.activeIn<BtnAchievementsScript>(user.getTab(1));
        // The unlocked achievement is the last active button, with id 3.
        BtnAchievementsScript found = shown[shown.Count - 1];
        Assert.Equal(3, found.getBtnId());
        Assert.True(found.objClaim.activeSelf);

        // Every card is coins here, so the flipped card's amount is what the coins gain.
        GameData.randomGameData.Clear();
        GameData.randomGameData.Add(new RandomRewardsData(GameIds.Ico_Coins, 1000));
        // Diamonds for achievement 3 of group 0. The assert expects the game to hold exactly this
        // amount, so the run starts with none.
        long diamonds = GameData.getAchievementRewardFor(0, 3);
        found.onClickedClaim();
        Assert.True(AchievementsUtils.isAchievementClaimed(0, iron));
        Assert.Equal(diamonds, GC.game().diamonds);
        // Closing the diamonds dialog brings up the reward cards.
        GlobalRewardAchieveGUI.create().onClickClose();

        DailyRewardGUI cards = DailyRewardGUI.create();
        Assert.True(cards.isActiveAndEnabled);
        // Flips the middle card.
        cards.btnRewards[1].onClickedButton();
        // Two frames let the card show its amount.
        Engine.RunFrames(2);
        Assert.True(GC.game().money > 0);
        Assert.Equal("+" + GUtils.formatMoney(GC.game().money), cards.btnRewards[1].lText.text);
        // One pick: the other cards take no more taps.
        Assert.False(cards.btnRewards[0].GetComponent<BoxCollider>().enabled);
        // Experience is not given yet.
        Assert.Equal(0ul, GC.game().userExp);

        // After 1.5 seconds the cards panel has closed itself and the achievement's experience has
        // been added.
        Engine.RunSeconds(1.5f);
        Assert.False(cards.isActiveAndEnabled);
        Assert.Equal((ulong)GameData.getAchievementExpFor(0, 3), GC.game().userExp);
    }

    [Fact]
    public void ClaimingADailyTaskCreditsThatTasksRewardAndAllClaimedGiveTheDaysReward()
    {
        TestGame.openCity();
        DailyTask first = GameData.getDailyTaskFor(0);
        // Counts a base opening as many times as task 0 needs, which makes it the task that is
        // ready to claim.
        for (int i = 0; i < first.taskNeedValue; i++)
        {
            DailyTaskUtils.updateTaskOpenBase();
        }
        CityGUI.create().onClickDailyTask();
        DailyTaskUI tasks = DailyTaskUI.create();
        Engine.RunFrames(1);
        // The list holds type and amount pairs: [0] is the coins type and [1] its amount, [2] is
        // the diamonds type and [3] its amount.
        int[] rewards = GC.Data.getIArray("dailyTaskRewardsList");
        Assert.Equal((int)GameIds.Ico_Coins, rewards[0]);
        Assert.Equal((int)GameIds.Ico_Diamonds, rewards[2]);

        // The first active button is the ready task.
        BtnDailyTask ready = TestGame.activeIn<BtnDailyTask>(tasks.grid)[0];
        Assert.Equal(first.taskID, ready.getBtnId());
        Assert.True(ready.valueReward1.gameObject.activeInHierarchy);
        Assert.Equal(GUtils.formatMoney(rewards[1]), ready.valueReward1.lValue.text);

        // The claim moves the task to the end of the list before the reward dialog closes.
        ready.onClickedClaimReward();
        GlobalRewardAchieveGUI.create().onClickClose();
        // Both pairs were paid. The exact checks expect the city to start with no coins and no
        // diamonds.
        Assert.Equal(rewards[1], GC.game().money);
        Assert.Equal(rewards[3], GC.game().diamonds);
        Assert.True(first.wasClaimed);
        // While other tasks are still unclaimed, the day's reward stays hidden.
        Assert.False(tasks.takeYourReward.activeSelf);

        // Marks every task as done and claimed, so the day's reward becomes available.
        for (int i = 0; i < GameData.getDailyTaskCount(); i++)
        {
            DailyTask task = GameData.getDailyTaskFor(i);
            task.taskCurrentValue = task.taskNeedValue;
            task.wasClaimed = true;
        }
        // Rereads the tasks, which makes the day's reward show.
        tasks.onShowUpdate();
        Assert.True(tasks.takeYourReward.activeSelf);
        int[] all = GC.Data.getIArray("dailyTaskFinishedAllReward");
        // The day's reward is read as a pair too: its amount at [1] is shown and is the amount
        // added to diamonds.
        Assert.Equal(GUtils.formatMoney(all[1]), tasks.globalRewardValues[0].lValue.text);
        long diamonds = GC.game().diamonds;
        tasks.onClickedTakeDailyGlobalReward();
        Assert.Equal(diamonds + all[1], GC.game().diamonds);
        Assert.False(tasks.takeYourReward.activeSelf);
        Assert.True(DailyTaskUtils.wasClaimedGlobalReward());

        // The day's list is kept in the config.
        GC.get().saveConfig();
        TestGame.restart();
        Assert.True(GameData.getDailyTaskFor(0).wasClaimed);
        Assert.True(DailyTaskUtils.wasClaimedGlobalReward());

        // The first task update of a new day starts fresh tasks and a day's reward still to take.
        GC.game().dailyTask = "0" + GC.game().dailyTask.Substring(GC.game().dailyTask.IndexOf(','));
        DailyTaskUtils.updateTaskOpenBase();
        Assert.False(DailyTaskUtils.wasClaimedGlobalReward());
        // The new list starts with today's day of year, then 0 and a bar.
        Assert.StartsWith(System.DateTime.Today.DayOfYear + ",0|", GC.game().dailyTask);
    }

    /// <summary>The new run's digger, put in cell (50, -10), digs the cell below, which holds that type.</summary>
    private static void digBelow(MineralType below)
    {
        TestGame.placeDigger(50, -10, below);
        TestGame.digBelow();
        Assert.Equal(MineralType.MineralEmpty, GameWorldHelper.getWorld(50, -11));
    }

    [Fact]
    public void ADiamondDugIsCreditedAndCountsForTheMissionsDiamondsGoal()
    {
        // Mission 3 asks for 3 diamonds found (with a depth and a base).
        SaveWorld w = TestGame.newRun(3);
        // Goals are indexed from Goal_Dig_Deep, so the difference of the two ids is the diamonds
        // goal's slot. Setting it to 2 leaves the goal one diamond short of 3.
        GoalUtils.updateGoalWorldValueFor(w, GameIds.Goal_Diamonds - GameIds.Goal_Dig_Deep, 2);
        long diamonds = GC.game().diamonds;
        Assert.Equal(0, PlayerController.get().alreadyFinishedGoalsNumber());

        // Digging Treasure_1 adds one diamond, and the goal reaches 3.
        digBelow(MineralType.Mineral_Special_Treasure_1);
        Assert.Equal(diamonds + 1, GC.game().diamonds);
        Assert.Equal(1, PlayerController.get().alreadyFinishedGoalsNumber());
    }

    [Fact]
    public void DiggingAPuzzlePieceUnlocksAMammothBoneThatTheBonesTabCounts()
    {
        TestGame.newRun(0);
        // An animal's last part alone does not make its reward claimable.
        GC.game().unlockPuzzleAnimalPart(19, (PuzzleAnimalType)2);
        Assert.False(GC.game().isAvailableRewardForPuzzleAnimal((PuzzleAnimalType)2));
        // The other two animals are complete, so the piece is the mammoth's.
        for (int animal = 1; animal < 3; animal++)
        {
            // Unlocks every part of animals 1 and 2, using each animal's part count.
            for (int part = 0; part < GameData.NumberOfAnimalParts[animal]; part++)
            {
                GC.game().unlockPuzzleAnimalPart(part, (PuzzleAnimalType)(byte)animal);
            }
        }
        // An animal whose reward was taken stays complete.
        GC.game().getRewardForPuzzleAnimal((PuzzleAnimalType)1);
        // Only animal 0 is left to draw a piece for, so the dug piece has to be one of its parts.
        Assert.Equal(new[] { 0 }, GC.game().getAnimalsIdsForRandomizing());
        digBelow(MineralType.Mineral_Special_Treasure_6);

        PhoneSC.get().getGameUI().onClickedUserPanel();
        GameUserUI user = GameUserUI.create();
        // Tab 3 is the bones tab.
        user.openTab(3);
        PuzzleAnimalGUI bones = (PuzzleAnimalGUI)user.getTab(3);
        // Exactly one part shows, and the counter reads 1 of 16.
        Assert.Single(bones.animalPartsFromObj.FindAll(part => part.activeSelf));
        Assert.Equal("1 / 16", bones.icoNumberOfBones.lValue.text);
    }

    [Fact]
    public void UpgradesAreBoughtForCoinsUpToTheLevelsLimitThenTheDiggerLevelsUpForDiamonds()
    {
        TestGame.openCity();
        PlayerDiggerSettings digger = GC.digger(4);
        // Opens digger 4's card.
        CityGUI.create().onClickPlayerCard(4);
        PlayerCardGUI card = PlayerCardGUI.create();
        List<BtnUserItemStatsScript> upgrades = TestGame.activeIn<BtnUserItemStatsScript>(card);
        GameIds first = (GameIds)upgrades[0].getBtnId();
        // Cost of the first upgrade's next level, read before anything is bought.
        long cost = digger.getUpgradeCostFor(first);

        // Short of coins nothing is bought.
        GC.game().money = cost - 1;
        upgrades[0].onClickedButton();
        Assert.Equal(0, digger.getLevelFor(first));
        Assert.Equal(cost - 1, GC.game().money);

        GC.game().money = 100000;
        // Two taps buy only one level: level 1 and a single cost paid show that the second tap is
        // refused at this digger level.
        upgrades[0].onClickedButton();
        upgrades[0].onClickedButton();
        Assert.Equal(1, digger.getLevelFor(first));
        Assert.Equal(100000 - cost, GC.game().money);
        Assert.Equal("30 KM/H", TextsUtils.showUpdateDependsOn(GameIds.Ico_Engine_Fly_Speed, 0, 4));
        // Level up is offered only once every upgrade has reached its limit.
        Assert.False(card.btnLevelUp.activeSelf);

        // Taps each active upgrade once. The first upgrade is already at its limit and does not
        // change, and the check below shows that one tap fills each of the others.
        foreach (BtnUserItemStatsScript upgrade in TestGame.activeIn<BtnUserItemStatsScript>(card))
        {
            upgrade.onClickedButton();
        }
        Assert.Equal(digger.getCurrentMaxUpgrades(), digger.getCurrentUpgrades());
        Assert.True(card.btnLevelUp.activeSelf);

        // Exactly the level-up cost, so the diamonds end at 0.
        GC.game().diamonds = digger.getLevelUpCost();
        card.onClickedLevelUp();
        Assert.Equal(1, digger.getCurrentLevel());
        Assert.Equal(0, GC.game().diamonds);
        // Levelling up opens a dialog with the new values.
        Assert.True(DialogShowUpdatesDataGUI.create().isActiveAndEnabled);

        TestGame.restart();
        Assert.Equal(1, GC.digger(4).getCurrentLevel());
        Assert.Equal(1, GC.digger(4).getLevelFor(first));
    }

    [Fact]
    public void ActionsUnlockAtTheirPlayerLevelForCoinsAndUpgradeUpToTheirMaximum()
    {
        TestGame.openCity();
        CityGUI.create().onClickItems();
        ItemsUI items = ItemsUI.create();
        Assert.True(items.isActiveAndEnabled);
        // The first action that needs a higher player level.
        int action = 0;
        // Skips ids that have no action data, as well as actions that unlock at level 0.
        while (GameData.getActionFor(action) == null || GameData.getActionFor(action).actions_required_user_level_to_unlock == 0)
        {
            action++;
        }
        // Pages right until the panel shows that action's name.
        while (items.lName.text != TextsUtils.getActionName(action))
        {
            items.onClickedRight();
        }
        ActionData data = GameData.getActionFor(action);
        GameIds id = (GameIds)action;
        GC.game().money = 1000000;

        // Below the required player level, unlocking does nothing and takes no coins.
        items.onClickedUnlock();
        Assert.False(GC.game().isUnlockedAction(id));
        Assert.Equal(1000000, GC.game().money);

        // Raising the player to exactly the required level is enough to unlock the action.
        GC.game().userLevel = (byte)data.actions_required_user_level_to_unlock;
        items.onClickedUnlock();
        Assert.True(GC.game().isUnlockedAction(id));
        long money = 1000000 - data.actions_unlock_cost;
        Assert.Equal(money, GC.game().money);
        Assert.True(items.btnUpgrade.activeSelf);

        // The price is read before each upgrade because it can change with the level; subtracting
        // each one gives the expected money.
        for (int level = 0; level < data.actions_max_level; level++)
        {
            money -= GC.game().getActionUpdatePriceForId(id);
            items.onClickedUpgrade();
        }
        // One more tap at the maximum charges nothing.
        items.onClickedUpgrade();
        Assert.Equal(data.actions_max_level, GC.game().getActionLevelForId(id));
        Assert.Equal(money, GC.game().money);
        Assert.True(items.objMax.activeSelf);
        Assert.False(items.btnUpgrade.activeSelf);
    }
}
