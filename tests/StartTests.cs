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
}
