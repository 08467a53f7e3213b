// Stand-in for the platform's game services (sign-in, saved games in the cloud, leaderboards).
// The player is signed in as the local user; the cloud is the folder that CLOUD_SAVE_PATH names
// (default: <persistentDataPath>/cloud), holding the saved game and the best leaderboard scores.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public static class PlayServices
{
    public static bool isSignedIn()
    {
        return true;
    }

    public static string playerName()
    {
        return Environment.UserName;
    }

    /// <summary>Writes the saved game to the cloud; true when stored.</summary>
    public static bool saveGame(byte[] data)
    {
        Directory.CreateDirectory(folder());
        File.WriteAllBytes(Path.Combine(folder(), "savedGame.bin"), data);
        return true;
    }

    /// <summary>The saved game from the cloud, or null when there is none.</summary>
    public static byte[] loadGame()
    {
        string path = Path.Combine(folder(), "savedGame.bin");
        return File.Exists(path) ? File.ReadAllBytes(path) : null;
    }

    /// <summary>Keeps the player's best score on the leaderboard.</summary>
    public static void submitScore(string leaderboardId, long score)
    {
        Dictionary<string, long> scores = leaderboards();
        long best;
        if (scores.TryGetValue(leaderboardId, out best) && best >= score)
            return;
        scores[leaderboardId] = score;
        List<string> lines = new List<string>();
        foreach (KeyValuePair<string, long> entry in scores)
            lines.Add(entry.Key + "\t" + entry.Value);
        Directory.CreateDirectory(folder());
        File.WriteAllLines(Path.Combine(folder(), "leaderboards.txt"), lines);
    }

    /// <summary>The player's best score per leaderboard.</summary>
    public static Dictionary<string, long> leaderboards()
    {
        Dictionary<string, long> scores = new Dictionary<string, long>();
        string path = Path.Combine(folder(), "leaderboards.txt");
        if (!File.Exists(path))
            return scores;
        foreach (string line in File.ReadAllLines(path)) {
            string[] cells = line.Split('\t');
            if (cells.Length == 2)
                scores[cells[0]] = long.Parse(cells[1]);
        }
        return scores;
    }

    private static string folder()
    {
        string path = Environment.GetEnvironmentVariable("CLOUD_SAVE_PATH");
        if (string.IsNullOrEmpty(path))
            path = Path.Combine(Application.persistentDataPath, "cloud");
        return path;
    }
}
