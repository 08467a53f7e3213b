/*
 * Exercises the GUI panels through their public show, click and tab methods. It checks which
 * objects are active, which panel TORVORO reports as active, and what each panel passes to its
 * delegate. Panels come from static create methods, and the tests rely on these returning the
 * existing instance until it is destroyed. Countdowns run with Engine.RunSeconds while
 * Time.timeScale is 0 to show they follow real time. Destroyed panels are checked with == null
 * after a frame, because Unity runs Destroy at the end of the frame and its overloaded equality
 * then reports the object as null.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// The GUI framework through the game's own panels: showing and closing with a delegate, the
/// countdowns that run while time is stopped, grids of buttons, tabs, dialogs and tooltips.
/// </summary>
public class FrameworkGuiTests
{
    [Fact]
    public void PauseContinueAfterAVisitToSettingsClosesThePanelAndResumesTheGame()
    {
        PhoneSC phone = TestGame.startGameScene();
        List<TORVORODialogButtonType> results = new List<TORVORODialogButtonType>();

        // As GC does when the app goes to the background in the mine.
        phone.pauseGame();
        phone.openPause().setDelegate((dialogId, dialog) =>
        {
            results.Add(dialog);
            phone.resumeGame();
        });
        // One frame lets the open settle before the panel and timeScale are checked.
        Engine.RunFrames(1);
        PauseGUI pause = PauseGUI.create();
        Assert.True(pause.gameObject.activeSelf);
        Assert.Same(pause, TORVORO.getActivePanel());
        Assert.Equal(0f, Time.timeScale);

        // Settings replaces the pause panel, and closing it brings the pause panel back.
        pause.onClickedSettings();
        SettingsGUI settings = SettingsGUI.create();
        Assert.True(settings.gameObject.activeSelf);
        Assert.False(pause.gameObject.activeSelf);
        settings.onClickClose();
        Assert.True(pause.gameObject.activeSelf);
        Assert.Empty(results);

        // Continue reports Cancel. After a frame the delegate's resumeGame has put the game UI
        // back as the active panel.
        pause.onClickedContinue();
        Engine.RunFrames(1);

        Assert.Equal(new[] { TORVORODialogButtonType.Cancel }, results);
        Assert.False(pause.gameObject.activeSelf);
        Assert.True(phone.isGameUIOpened());
        Assert.Same(phone.getGameUI(), TORVORO.getActivePanel());
    }

    [Fact]
    public void RespawnCountdownClosesThePanelAsRefusedWhileTimeIsStopped()
    {
        TestGame.startGameScene();
        List<TORVORODialogButtonType> results = new List<TORVORODialogButtonType>();
        // Time is stopped before the panel is created, so only real time can drive the countdown.
        Time.timeScale = 0f;
        RespawnGUI respawn = RespawnGUI.create();
        respawn.onShow();
        respawn.setDelegate((dialogId, dialog) => results.Add(dialog));

        // After 5 seconds the label reads "6". After 10.5 seconds in all, the panel has closed
        // itself.
        Engine.RunSeconds(5f);
        Assert.True(respawn.gameObject.activeSelf);
        Assert.Equal("6", respawn.lTimer.text);
        Assert.Empty(results);

        Engine.RunSeconds(5.5f);
        Assert.False(respawn.gameObject.activeSelf);
        Assert.Equal(new[] { TORVORODialogButtonType.Cancel }, results);
        // A timeout counts as a refusal: the result is Cancel and never Ok.
        Assert.NotEqual(TORVORODialogButtonType.DialogButton_Ok, results[0]);
    }

    [Fact]
    public void DailyTasksGridHasOneButtonPerTaskAndRebindsThemOnTheNextShow()
    {
        TestGame.start();
        int count = GameData.getDailyTaskCount();
        Assert.True(count > 1);

        DailyTaskUI tasks = DailyTaskUI.create();
        // onShow returns the panel itself, so calls on it can be chained.
        Assert.Same(tasks, tasks.onShow());
        Engine.RunFrames(1);
        List<BtnDailyTask> buttons = TestGame.activeIn<BtnDailyTask>(tasks.grid);
        Assert.Equal(count, buttons.Count);
        // No task is finished at the start, so no button shows its available marker.
        Assert.All(buttons, b => Assert.False(b.objAvailable.activeSelf));

        // The last task is done meanwhile: the next show puts it first, ready to claim.
        DailyTask done = GameData.getDailyTaskFor(count - 1);
        // Raising the current value to the needed value completes the task. Hiding and showing
        // again rebuilds the order so that this task comes first.
        done.taskCurrentValue = done.taskNeedValue;
        tasks.onHide();
        tasks.onShow();
        Engine.RunFrames(1);

        buttons = TestGame.activeIn<BtnDailyTask>(tasks.grid);
        Assert.Equal(count, buttons.Count);
        Assert.Equal(done.taskID, buttons[0].getBtnId());
        Assert.True(buttons[0].objAvailable.activeSelf);
        // Only the completed task is marked available, not the one that now follows it.
        Assert.False(buttons[1].objAvailable.activeSelf);
    }

    [Fact]
    public void MissionsTabKeepsOneButtonPerMissionOverRepeatedShows()
    {
        PhoneSC phone = TestGame.startGameScene();
        phone.openUserPanel();
        GameUserUI user = GameUserUI.create();
        MissionsGUI missions = (MissionsGUI)user.getTab(2);

        // Switching away and back runs the missions tab's show twice. The grid still holds 7
        // children, so each show reuses its rows instead of adding more.
        user.openTab(2);
        user.openTab(0);
        user.openTab(2);
        Engine.RunFrames(1);

        Assert.Equal(7, missions.grid.transform.childCount);
        Assert.Equal(7, TestGame.activeIn<BtnMissionsScript>(missions.grid).Count);
    }

    [Fact]
    public void BombTimeoutClosesTheMiniGameEveryTimeItIsPlayed()
    {
        TestGame.start();
        List<TORVORODialogButtonType> results = new List<TORVORODialogButtonType>();
        MineGUI mine = MineGUI.create((dialogId, dialog) => results.Add(dialog));
        // The drag area's art: a plain white image, on which the bomb neither wins nor fails.
        Texture2D art = new Texture2D(1, 1);
        art.SetPixel(0, 0, Color.white);
        mine.touchableScript.mainSprite = art;
        // The time limit comes from the game data, with 5 as the default.
        float limit = GC.Data.getInt("mineUI_time_for_fix", 5);
        Time.timeScale = 0f;

        for (int round = 1; round <= 2; round++)
        {
            mine.onShow();
            // The delegate is set again each round, because hiding a panel drops its delegate, as
            // the panel lifetime test shows.
            mine.setDelegate((dialogId, dialog) => results.Add(dialog));
            Engine.RunFrames(1);
            mine.touchableScript.onStartMiniGame();
            // One second before the limit the panel is still open. Half a second past it, the
            // panel has closed and added one Cancel to results for this round.
            Engine.RunSeconds(limit - 1f);
            Assert.True(mine.gameObject.activeSelf);

            Engine.RunSeconds(1.5f);
            Assert.False(mine.gameObject.activeSelf);
            Assert.Equal(round, results.Count);
            Assert.Equal(TORVORODialogButtonType.Cancel, results[round - 1]);
        }
    }

    [Fact]
    public void TabsOfSettingsShowOneAtATimeAndTheContainerReportsItsClose()
    {
        TestGame.start();
        int closed = 0;
        TORVOROGuiPanelInterface settings = SettingsGUI.create();

        // openTab returns the container, not the tab, so the delegate here is set on settings.
        TORVOROGuiPanelInterface opened = settings.onShow().openTab(1);
        opened.setDelegate((dialogId, dialog) => closed++);

        Assert.Same(settings, opened);
        Assert.IsType<FeedbackGUI>(settings.getTab(1));
        // Only the opened tab is active in the hierarchy; opening tab 0 swaps which one is active.
        Assert.True(settings.getTab(1).gameObject.activeInHierarchy);
        Assert.False(settings.getTab(0).gameObject.activeInHierarchy);

        settings.openTab(0);
        Assert.True(settings.getTab(0).gameObject.activeInHierarchy);
        Assert.False(settings.getTab(1).gameObject.activeInHierarchy);

        // Settings keeps its delegate over a hide (SettingsGUI.onShowUpdate), so a later close still reports.
        TORVOROGuiPanelInterface.hideIfExist("SettingsGUI");
        Assert.False(settings.gameObject.activeSelf);
        settings.onShow();
        settings.onClickClose();
        Assert.Equal(1, closed);
    }

    [Fact]
    public void PanelsLiveOnceAndForgetTheirDelegateWhenHiddenUnlessDestroyedOnHide()
    {
        TestGame.start();
        int reports = 0;
        PauseGUI pause = PauseGUI.create();
        Assert.False(pause.gameObject.activeSelf);
        // A second create hands back the same inactive instance.
        Assert.Same(pause, PauseGUI.create());

        pause.onShow().setDelegate((dialogId, dialog) => reports++);
        // As every open of another panel does.
        TORVOROGuiPanelInterface.hideAllIfExist();
        Assert.False(pause.gameObject.activeSelf);
        Assert.Null(TORVORO.getActivePanel());
        pause.onShow();
        pause.onClickClose();
        Assert.Equal(0, reports);

        // The profile is destroyed on hide, so the next create builds another one.
        UserPlayerGUI profile = UserPlayerGUI.create();
        profile.onShow();
        profile.onHide();
        Engine.RunFrames(1);
        // After onHide and one frame the profile compares equal to null, so the next create must
        // build a new panel.
        Assert.True(profile == null);
        Assert.NotSame(profile, UserPlayerGUI.create());
    }

    [Fact]
    public void TextTooltipShowsItsTextAndGoesAwayWhenClosed()
    {
        TestGame.start();
        IcoValueScript ico = new GameObject("Ico").AddComponent<IcoValueScript>();
        ico.allowShowTooltip = true;
        ico.tooltipTextID = "global_lvl";

        ico.onShowTooltip();
        // onShowTooltip makes the tooltip the active panel, so the cast reaches it through
        // TORVORO.
        TORVOROToolTipInterface tooltip = (TORVOROToolTipInterface)TORVORO.getActivePanel();
        Assert.True(tooltip.gameObject.activeSelf);
        Assert.Equal(TORVOROLoc.Get("global_lvl"), tooltip.lTitle.text);
        // The tooltip text for ActionDynamite is the localized game_action_item_desc_0 entry.
        Assert.Equal(TORVOROLoc.Get("game_action_item_desc_0"), TextsUtils.showActionTooltipText(GameIds.ActionDynamite));

        tooltip.onClickClose();
        Engine.RunFrames(1);
        // Closing destroys the tooltip; the check runs after a frame because the destroy happens
        // at the end of the frame.
        Assert.True(tooltip == null);
    }

    [Fact]
    public void ChoosingALanguageSetsItAndClosesTheDialog()
    {
        TestGame.start();
        LanguageDialog dialog = LanguageDialog.showLanguageDialog();
        // The last language is chosen so that it differs from the first one, which is current at
        // start.
        string language = TORVOROLocalization.languages[TORVOROLocalization.languages.Length - 1];

        dialog.onChoosedLanguage(language);
        Engine.RunFrames(1);

        Assert.Equal(language, TORVOROLocalization.currentLanguage);
        // The choice is also stored in the "language" pref, and the dialog is destroyed.
        Assert.Equal(language, PlayerPrefs.GetString("language", ""));
        Assert.True(dialog == null);
    }

    [Fact]
    public void ExportedSavesComeBackOnImportAndTheSettingsReopen()
    {
        // The settings show as the city shows them, with their open tab: the button waits for the gift.
        TestGame.start();
        SettingsGUI.create().onShow();
        // Until the pref is set, the export button's object is not active, so Program.run reports
        // that instead of clicking it.
        Assert.Equal("no active object Main/ExportImport\n", Program.run("Main/ExportImport OnClick"));
        SettingsGUI.create().onHide();
        // The pref that a server gift turns on. The settings are shown again afterwards so the
        // button appears.
        PlayerPrefs.SetInt("showExportImportSaves", 1);
        GC.game().diamonds = 321;
        GC.get().saveConfig();
        SettingsGUI.create().onShow();

        TestGame.tap("Main/ExportImport OnClick");
        RGSExportImportScript exportImport = RGSExportImportScript.create();
        Assert.True(exportImport.gameObject.activeSelf);
        Assert.False(SettingsGUI.create().gameObject.activeSelf);
        exportImport.onClickedExport();
        // Export writes gameConfigSave.save into the export folder; 321 diamonds were saved before
        // it.
        Assert.True(File.Exists(RGSExportImportScript.getExportPath() + "gameConfigSave.save"));

        GC.game().diamonds = 5;
        GC.get().saveConfig();
        // Import brings back the exported 321 over the saved 5. It then closes its own panel and
        // reopens settings on tab 0.
        exportImport.onClickedImport();

        Assert.Equal(321, GC.game().diamonds);
        Assert.False(exportImport.gameObject.activeSelf);
        Assert.True(SettingsGUI.create().gameObject.activeSelf);
        Assert.True(SettingsGUI.create().getTab(0).gameObject.activeInHierarchy);
    }

    [Fact]
    public void RefreshScriptsTickAtTheirRateWhileTimeIsStopped()
    {
        TestGame.start();
        GameObject timer = new GameObject("Timer");
        timer.AddComponent<UILabel>();
        RewardTimerScript reward = timer.AddComponent<RewardTimerScript>();
        Time.timeScale = 0f;

        // 3725 seconds is 1 h 2 min 5 s, which shows as "01:02:05". After 10 real seconds with
        // time stopped, 3715 is left, which shows as "01:01:55".
        reward.startTimerFrom(3725);
        Assert.Equal("01:02:05", timer.GetComponent<UILabel>().text);
        Engine.RunSeconds(10f);
        Assert.Equal("01:01:55", timer.GetComponent<UILabel>().text);
    }
}
