using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// A started game for a test: a fresh engine, the test's own save folder, and the host's scene table
/// (host/Program.cs), with scene 0 run until GC's start (Awake, then Start: gameInit, startGame) has
/// finished. Scene 0 stays: its StartSceneController, which would load the city, is taken out, and a
/// test loads the scene it wants.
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

    /// <summary>Makes server/ the game's server (GAME_SERVER_PATH) and returns it.</summary>
    public static string useServer()
    {
        string server = Path.Combine(folder, "server");
        Directory.CreateDirectory(server);
        Environment.SetEnvironmentVariable("GAME_SERVER_PATH", server);
        return server;
    }

    private static void buildScene(int index)
    {
        Program.buildScene(index);
        if (index == 0)
            UnityEngine.Object.DestroyImmediate(StartSceneController.get().gameObject);
    }
}
