using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// A started game for a test: a fresh engine, the test's own save folder, and the host's scene table
/// (host/Program.cs), with scene 0 run until GC's start (Awake, then Start: gameInit, startGame) has
/// finished. Scene 0 stays: its StartSceneController, which would load the city, is taken out, and a
/// test loads the scene it wants. Below it, the set-ups that several test files share.
/// </summary>
public static class TestGame
{
    /// <summary>The test's folder: persistent/ is PERSISTENT_DATA_PATH, server/ the game's server.</summary>
    public static string folder;

    public static GC start()
    {
        if (folder != null && Directory.Exists(folder))
            Directory.Delete(folder, true);
        folder = Path.Combine(Path.GetTempPath(), "gametest-" + Guid.NewGuid().ToString("N"));
        Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", Path.Combine(folder, "persistent"));
        Environment.SetEnvironmentVariable("GAME_SERVER_PATH", null);
        Environment.SetEnvironmentVariable("CLOUD_SAVE_PATH", null);
        return restart();
    }

    /// <summary>Launches the game again on the same folder, as opening the app again would.</summary>
    public static GC restart()
    {
        Engine.Reset();
        Engine.SceneBuilder = buildScene;
        SceneManager.LoadScene(0);
        Engine.RunFrames(3);
        return GC.get();
    }

    private static void buildScene(int index)
    {
        Program.buildScene(index);
        if (index == 0)
            UnityEngine.Object.DestroyImmediate(StartSceneController.get().gameObject);
    }

    /// <summary>The city, game and base tutorials marked as seen.</summary>
    public static void skipTutorials()
    {
        PlayerPrefs.SetInt(TutorialTypes.CityTutorial, 2);
        PlayerPrefs.SetInt(TutorialTypes.GameTutorial, 2);
        PlayerPrefs.SetInt(TutorialTypes.BaseTutorial, 2);
    }

    /// <summary>Loads the city (scene 1), as the game does from the start or the mine.</summary>
    public static void loadCity()
    {
        GC.get().onLoadScene(1, true);
        Engine.RunSeconds(1f);
    }

    /// <summary>The city (scene 1) of a started game whose tutorials are done and digger 4 unlocked,
    /// as the city tutorial's marketplace step leaves it.</summary>
    public static void openCity()
    {
        start();
        skipTutorials();
        GC.digger(4).unlock();
        loadCity();
    }

    /// <summary>Before the mine's scene loads, puts the run's digger in cell (x, y) with ground beside
    /// it, that type below and rock under that; runs until the digger can be driven.</summary>
    public static SaveWorld placeDigger(int x, int y, MineralType below)
    {
        SaveWorld w = PlayerController.world();
        GameWorldHelper.updateWorld(MineralType.MineralEmpty, x, y);
        GameWorldHelper.updateWorld(MineralType.MineralGroundOnly, x - 1, y);
        GameWorldHelper.updateWorld(MineralType.MineralGroundOnly, x + 1, y);
        GameWorldHelper.updateWorld(below, x, y - 1);
        GameWorldHelper.updateWorld(MineralType.MineralImmortal, x, y - 2);
        w.diggerPosX = (x + 0.5f) * GC.worldBoxSize.x;
        w.diggerPosY = (y - 0.5f) * GC.worldBoxSize.x;
        Engine.RunSeconds(2f);
        return w;
    }

    /// <summary>Holds the bottom arrow until the cell under the digger is dug.</summary>
    public static void digBelow()
    {
        int y = InGameController.getPlayer().getPlayerFieldY() - 1;
        DiggerInputManager.input().bottomArrow.onPressMove();
        Engine.RunSeconds(PlayerController.get().getCountedDigTime(y, false) + 1f);
        DiggerInputManager.input().bottomArrow.onReleaseMove();
    }

    /// <summary>
    /// A started game whose tutorials were seen, with digger 4 (the first digger) owned, and a new run
    /// of world 0's mission part with digger 4, begun as the mission panel's Play does: the game
    /// scene loads on the next frames.
    /// </summary>
    public static SaveWorld newRun(int worldPart)
    {
        start();
        skipTutorials();
        GC.digger(4).unlock();
        GC.get().startNewGame((World)0, worldPart, MapWorldType.single_normal, 4);
        return PlayerController.world();
    }

    /// <summary>A new run (newRun) played until the digger, in base 0, can be driven.</summary>
    public static SaveWorld play(int worldPart)
    {
        SaveWorld w = newRun(worldPart);
        Engine.RunSeconds(2f);
        return w;
    }

    /// <summary>
    /// A started game with a new run and the game scene's UI (PhoneSC) alone, started as the mine does;
    /// the first shop visit would start the base tutorial, so the tutorials count as shown.
    /// </summary>
    public static PhoneSC startGameScene()
    {
        start();
        PlayerController.get().newGame((World)0, 0, MapWorldType.single_normal, 4);
        GC.game().wasTutorialShowed = true;
        new GameObject("Sprites").AddComponent<FactoryWorldEarthSprite>();
        InGameController inGame = new GameObject("InGameController").AddComponent<InGameController>();
        inGame.player = new GameObject("Player").AddComponent<Player>();
        PhoneSC phone = new GameObject("PhoneSC").AddComponent<PhoneSC>();
        phone.startGame();
        Engine.RunFrames(1);
        return phone;
    }

    /// <summary>A tap as the host sends it (Program.run), which must print nothing.</summary>
    public static void tap(string command)
    {
        Assert.Equal("", Program.run(command));
    }

    /// <summary>The components of type T under panel whose objects are active.</summary>
    public static List<T> activeIn<T>(Component panel) where T : Component
    {
        List<T> found = new List<T>();
        foreach (T c in panel.GetComponentsInChildren<T>(true))
        {
            if (c.gameObject.activeInHierarchy)
            {
                found.Add(c);
            }
        }
        return found;
    }

    /// <summary>Makes server/ the game's server (GAME_SERVER_PATH) and returns it.</summary>
    public static string useServer()
    {
        string server = Path.Combine(folder, "server");
        Directory.CreateDirectory(server);
        Environment.SetEnvironmentVariable("GAME_SERVER_PATH", server);
        return server;
    }

    /// <summary>The server's data folder with the given version.json; returns the folder.</summary>
    public static string serverData(string versions)
    {
        string data = Path.Combine(useServer(), "GAME_DATA", "data", "game");
        Directory.CreateDirectory(data);
        File.WriteAllText(Path.Combine(data, "version.json"), versions);
        return data;
    }

    /// <summary>A gift answer waiting on the server for this player.</summary>
    public static void putGift(string json)
    {
        string gifts = Path.Combine(useServer(), "GAME_DATA", "gifts", GC.get().gameName);
        Directory.CreateDirectory(gifts);
        File.WriteAllText(Path.Combine(gifts, GC.game().userID + ".json"), json);
    }
}
