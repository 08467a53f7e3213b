using System;
using System.Diagnostics;
using System.IO;
using Xunit;

/// <summary>The start (host/): the game started as the README says, with commands on standard input.</summary>
public class StartTests
{
    /// <summary>Runs the built host on the save folder with the given input and returns what it prints.</summary>
    static string play(string folder, string input)
    {
        var start = new ProcessStartInfo("dotnet", "\"" + Path.Combine(AppContext.BaseDirectory, "Host.dll") + "\"")
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
            UseShellExecute = false,
        };
        start.Environment["PERSISTENT_DATA_PATH"] = folder;
        start.Environment["GAME_SERVER_PATH"] = "";
        start.Environment["CLOUD_SAVE_PATH"] = "";
        using Process host = Process.Start(start);
        host.StandardInput.Write(input);
        host.StandardInput.Close();
        string output = host.StandardOutput.ReadToEnd();
        host.WaitForExit();
        Assert.Equal(0, host.ExitCode);
        return output;
    }

    [Fact]
    public void startOpensTheCityWithThePlayersCoins()
    {
        string folder = Path.Combine(Path.GetTempPath(), "starttest-" + Guid.NewGuid().ToString("N"));
        try
        {
            Assert.Contains("[CityUI] Coins: 0 |", play(folder, "wait 3\nshow\n"));

            // The quit saved the config; the next start reads the coins from it.
            string config = Path.Combine(folder, "gameConfigSave.save");
            File.WriteAllText(config, File.ReadAllText(config).Replace("\"money\":0,", "\"money\":1234,"));
            Assert.Contains("[CityUI] Coins: 1,234 |", play(folder, "wait 3\nshow\n"));
        }
        finally
        {
            Directory.Delete(folder, true);
        }
    }

    [Fact]
    public void aTapReachesWhatAFingerCouldOnly()
    {
        // The city tutorial covers the screen: only its own buttons take a tap; Skip is offered
        // once its fifth step has unlocked the first digger.
        TestGame.start();
        TestGame.loadCity();
        Assert.Equal("TutorialUI covers the screen\n", Program.run("CityUI onClickSettings"));
        Assert.Equal("no tap onClickClose on TutorialUI\n", Program.run("TutorialUI onClickClose"));
        for (int step = 0; step < 5; step++)
        {
            Assert.Equal("no active object BtnSkip\n", Program.run("BtnSkip OnClick"));
            TestGame.tap("TutorialUI OnClick");
            UnityEngine.Engine.RunSeconds(3f);
        }
        TestGame.tap("BtnSkip OnClick");
        Assert.True(GC.digger(4).isUnlocked());

        // A scene controller takes no method; a panel no private one; a method that a button wires
        // only through the button, and not while it is hidden.
        TestGame.openCity();
        Assert.Equal("no tap loadOurGame on GC\n", Program.run("GC loadOurGame"));
        TestGame.tap("CityUI onClickItems");
        Assert.Equal("no tap unlock on ItemsUI\n", Program.run("ItemsUI unlock 0"));
        TestGame.tap("ItemsUI onClickClose");
        Assert.Equal("onClickContinue is the button Buttons/LoadGame: tap Buttons/LoadGame OnClick\n", Program.run("CityUI onClickContinue"));
        Assert.Equal("no active object Buttons/LoadGame\n", Program.run("Buttons/LoadGame OnClick"));
    }
}
