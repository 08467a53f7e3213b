using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// Jobs 1-5 (start, city hub, new game, continue, restart) and the background jobs (data and
/// translations from the server, interstitial ads; going to the background is job 20's test, in
/// JobsProgressTests), played as the player does: through the host's scene table and the panels' taps.
/// </summary>
public class JobsStartTests
{
    /// <summary>Launches the whole app again on the same folder as the host does: scene 0 with its start controller.</summary>
    private static void launch()
    {
        Engine.Reset();
        Program.start();
        Engine.RunSeconds(1f);
    }

    /// <summary>A finger put on the object at (300, 400), dragged to (x, y) and lifted.</summary>
    private static void touch(GameObject target, float x, float y)
    {
        Input.mousePosition = new Vector3(300, 400, 0);
        target.SendMessage("OnMouseDown");
        Input.mousePosition = new Vector3(x, y, 0);
        target.SendMessage("OnMouseDrag");
        target.SendMessage("OnMouseUp");
        target.SendMessage("OnMouseUpAsButton");
    }

    private static void answer(bool yes)
    {
        TORVORODialogBase dialog = GameObject.Find("DialogYesNo").GetComponent<TORVORODialogBase>();
        if (yes)
            dialog.onClickedYes();
        else
            dialog.onClickedNo();
        Engine.RunFrames(1);
    }

    private static bool hasSave()
    {
        return TORVOROFilesUtils.ExistSave("gameSave", "saves/");
    }

    [Fact]
    public void theAppOpensTheCityWithTheDailyCardsOnceADayAndAnAdOnALaterStart()
    {
        TestGame.start();
        PlayerPrefs.SetInt(TutorialTypes.CityTutorial, 2);
        PlayerPrefs.Save();

        launch();
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        Assert.Equal(ToOpenInCityIds.DEFAULT, GC.get().needToOpenInCity);
        Assert.True(CityGUI.create().isActiveAndEnabled);
        Assert.True(DailyRewardGUI.create().isActiveAndEnabled);
        Assert.Equal(1, PlayerPrefs.GetInt("userDeathToday"));
        Assert.Equal(TORVOROUtils.getTodaysDay(), PlayerPrefs.GetInt("userDeathTodayDay"));

        // The cards cover the city, which runs again once one is taken and they close.
        Assert.Equal("DailyRewardGUI covers the screen\n", Program.run("CityUI onClickSettings"));
        TestGame.tap("Card0 OnClick");
        Engine.RunSeconds(2f);
        Assert.False(DailyRewardGUI.create().isActiveAndEnabled);
        Assert.Equal(1f, Time.timeScale);
        TestGame.tap("CityUI onClickSettings");

        // The next start the same day has no cards: it asks for an interstitial, shown once two
        // sessions and the time between ads have passed since the last one.
        Engine.Quit();
        PlayerPrefs.SetString("adsLastShowTime", "0");
        PlayerPrefs.Save();
        StringWriter output = new StringWriter();
        TextWriter console = Console.Out;
        Console.SetOut(output);
        try
        {
            launch();
        }
        finally
        {
            Console.SetOut(console);
        }
        Assert.True(CityGUI.create().isActiveAndEnabled);
        Assert.False(DailyRewardGUI.create().isActiveAndEnabled);
        Assert.Contains("interstitial ad shown", output.ToString());
    }

    [Fact]
    public void aBuildingOpensItsPanelOnATapThatStaysPutWhileTheCityShows()
    {
        TestGame.openCity();
        GameObject smith = GameObject.Find("Blacksmith");

        // Dragged more than 100 px: a camera move, not a tap.
        touch(smith, 401, 400);
        Assert.False(ForgeBuildingUI.create().isActiveAndEnabled);

        touch(smith, 350, 420);
        Assert.True(ForgeBuildingUI.create().isActiveAndEnabled);
        Assert.False(CityGUI.create().isActiveAndEnabled);

        // With a panel over the city its buildings take no taps.
        GameObject.Find("Marketplace").SendMessage("OnMouseUpAsButton");
        Assert.False(PlayerListGUI.create().isActiveAndEnabled);
        Assert.True(ForgeBuildingUI.create().isActiveAndEnabled);
    }

    [Fact]
    public void playStartsTheChosenMissionInTheMineAndAsksBeforeReplacingARun()
    {
        TestGame.openCity();
        CityGUI.create().onClickNextNewGame();
        ChoosePlayerAndMapGUI gui = ChoosePlayerAndMapGUI.create();
        // Mission 2 is locked until mission 1 is passed: its tap selects nothing.
        GameObject.Find("Part1").GetComponent<BtnPartWorldScript>().onClickedButton();
        Assert.Equal(0, gui.getSelectedWorldPart());
        GameObject.Find("Part0").GetComponent<BtnPartWorldScript>().onClickedButton();
        gui.onClickedLetsPlay();
        Engine.RunSeconds(3f);

        Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
        Assert.True(InGameController.getPlayer().isReadyToPlay());
        SaveWorld run = PlayerController.world();
        Assert.Equal(0, run.world);
        Assert.Equal(0, run.worldPart);
        Assert.Equal(4, run.diggerSettingsId);
        Assert.True(hasSave());

        // A run is saved: Play asks first, and "no" keeps it.
        TestGame.loadCity();
        CityGUI.create().onClickNextNewGame();
        ChoosePlayerAndMapGUI.create().onClickedLetsPlay();
        answer(false);
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        Assert.Same(run, PlayerController.world());

        ChoosePlayerAndMapGUI.create().onClickedLetsPlay();
        answer(true);
        Engine.RunSeconds(1f);
        Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
        Assert.NotSame(run, PlayerController.world());
    }

    [Fact]
    public void inAnotherWorldItsFirstMissionIsOpenAndTheNextOnesWaitForTheirPredecessor()
    {
        TestGame.openCity();
        GC.game().userLevel = 10;
        GC.game().setLevelAsPassed(20);
        CityGUI.create().onClickNextNewGame();
        ChoosePlayerAndMapGUI gui = ChoosePlayerAndMapGUI.create();
        gui.onClickedChangeWorld();
        GameObject.Find("World1").GetComponent<BtnWorldScript>().onClickedPlay();
        Assert.Equal(1, GC.get().worldID);
        Assert.True(gui.isActiveAndEnabled);

        GameObject.Find("Part1").GetComponent<BtnPartWorldScript>().onClickedButton();
        Assert.Equal(1, gui.getSelectedWorldPart());
        GameObject.Find("Part0").GetComponent<BtnPartWorldScript>().onClickedButton();
        Assert.Equal(0, gui.getSelectedWorldPart());
        GameObject.Find("Part2").GetComponent<BtnPartWorldScript>().onClickedButton();
        Assert.Equal(0, gui.getSelectedWorldPart());

        gui.onClickedLetsPlay();
        Engine.RunSeconds(2f);
        Assert.Equal(1, PlayerController.world().world);
        Assert.Equal(20, GUtils.getWorldDataFor(PlayerController.world().worldPart).ID);
    }

    [Fact]
    public void continueAfterTheMainMenuOrAQuitPutsTheDiggerWhereItWasInTheDugMine()
    {
        TestGame.openCity();
        GC.get().startNewGame((World)0, 0, MapWorldType.single_normal, 4);
        // The digger in a cell with ground to its right, in rock.
        SaveWorld w = PlayerController.world();
        GameWorldHelper.updateWorld(MineralType.MineralEmpty, 50, -10);
        GameWorldHelper.updateWorld(MineralType.MineralGroundOnly, 51, -10);
        foreach (int[] rock in new[] { new[] { 49, -10 }, new[] { 52, -10 }, new[] { 50, -11 }, new[] { 51, -11 } })
            GameWorldHelper.updateWorld(MineralType.MineralImmortal, rock[0], rock[1]);
        w.diggerPosX = 50.5f * GC.worldBoxSize.x;
        w.diggerPosY = -10.5f * GC.worldBoxSize.y;
        Engine.RunSeconds(2f);

        // It digs the cell to its right and drives into it.
        DiggerInputManager.input().rightArrow.onPressMove();
        Engine.RunSeconds(PlayerController.get().getCountedDigTime(-10, false) + 2f);
        DiggerInputManager.input().rightArrow.onReleaseMove();
        Engine.RunSeconds(1f);
        Assert.Equal(51, InGameController.getPlayer().getPlayerFieldX());

        GameGUI.create().onClickedPause();
        PauseGUI.create().onClickedMainMenu();
        Engine.RunSeconds(1f);
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        CityGUI.create().onClickContinue();
        Engine.RunSeconds(2f);
        Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
        Assert.Equal(51, InGameController.getPlayer().getPlayerFieldX());
        Assert.Equal(-10, InGameController.getPlayer().getPlayerFieldY());
        Assert.Equal(MineralType.MineralEmpty, GameWorldHelper.getWorld(51, -10));

        // Quit in the mine, then open the app again and continue.
        Engine.Quit();
        TestGame.restart();
        TestGame.loadCity();
        CityGUI.create().onClickContinue();
        Engine.RunSeconds(2f);
        Assert.Equal(51, InGameController.getPlayer().getPlayerFieldX());
        Assert.Equal(MineralType.MineralEmpty, GameWorldHelper.getWorld(51, -10));
    }

    [Fact]
    public void restartAbandonsTheRunOnlyWhenConfirmed()
    {
        TestGame.openCity();
        PlayerController.get().newGame((World)0, 0, MapWorldType.single_normal, 4);
        PlayerController.get().save(true);
        CitySC.get().openFromCity(BuildingInMapType.BuildingMine);
        ChoosePlayerAndMapGUI gui = ChoosePlayerAndMapGUI.create();
        Assert.True(gui.btnContinue.activeSelf);
        Assert.False(gui.btnPlay.activeSelf);

        gui.onClickedRestartGame();
        answer(false);
        Assert.True(hasSave());
        Assert.NotNull(PlayerController.world());

        gui.onClickedRestartGame();
        answer(true);
        Assert.False(hasSave());
        Assert.Null(PlayerController.world());
        Assert.True(gui.btnPlay.activeSelf);
        Assert.False(gui.btnContinue.activeSelf);
        Assert.False(gui.btnRestart.activeSelf);

        // Back in the city there is nothing to continue.
        gui.onClickClose();
        Assert.True(CityGUI.create().isActiveAndEnabled);
        Assert.False(CityGUI.create().btnLoadGame.activeSelf);
    }

    [Fact]
    public void newerTranslationsOnTheServerAreDownloadedOnceAndUsedFromThenOn()
    {
        TestGame.start();
        string data = TestGame.serverData("{\"data\": 0, \"localization\": 1}");
        string sheet = Resources.Load<TextAsset>("Data/Localization - Localization").text
            .Replace("global_warning\tWarning", "global_warning\tCareful");
        // Encrypted as the server sends its files (the AES stand-in's key, the game's IV).
        using (Aes aes = Aes.Create())
        {
            aes.Key = Encoding.UTF8.GetBytes("local-stand-in-k");
            File.WriteAllBytes(Path.Combine(data, "Localization - Localization.txt"),
                aes.EncryptCbc(Encoding.UTF8.GetBytes(sheet), TORVOROGameServices.encryptVector));
        }

        TestGame.restart();
        Assert.Equal("Careful", TORVOROLoc.Get("global_warning"));
        Assert.Equal(1, GC.game().apiTranslationVersion);
        Assert.Equal(0, GC.game().apiSaveVersion);

        // Without the server, the next start reads the downloaded copy.
        Directory.Delete(data, true);
        TestGame.restart();
        Assert.Equal("Careful", TORVOROLoc.Get("global_warning"));
    }
}
