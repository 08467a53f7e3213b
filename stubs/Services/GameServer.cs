// Stand-in for the game's own server (gift answers, data versions, data downloads, feedback).
// No address is ever called: the path of each address is mapped onto the local folder that the
// GAME_SERVER_PATH setting names ("https://host/GAME_DATA/x.txt" -> <folder>/GAME_DATA/x.txt).
// Unset or empty: the server has nothing (no gift, no newer data) and accepts nothing.
using System;
using System.IO;

public static class GameServer
{
    /// <summary>The file behind the address, or null when the server has none.</summary>
    public static byte[] download(string url)
    {
        string path = pathFor(url);
        if (path == null || !File.Exists(path))
            return null;
        return File.ReadAllBytes(path);
    }

    /// <summary>A one-time answer (a gift): handed out once, then gone from the server.</summary>
    public static byte[] take(string url)
    {
        byte[] answer = download(url);
        if (answer != null)
            File.Delete(pathFor(url));
        return answer;
    }

    /// <summary>Stores the body at the address; false when there is no server.</summary>
    public static bool upload(string url, byte[] body)
    {
        string path = pathFor(url);
        if (path == null)
            return false;
        Directory.CreateDirectory(Path.GetDirectoryName(path));
        File.WriteAllBytes(path, body);
        return true;
    }

    private static string pathFor(string url)
    {
        string folder = Environment.GetEnvironmentVariable("GAME_SERVER_PATH");
        if (string.IsNullOrEmpty(folder))
            return null;
        string local = Uri.UnescapeDataString(new Uri(url).AbsolutePath).TrimStart('/');
        return Path.Combine(folder, local);
    }
}
