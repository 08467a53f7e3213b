using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Does the Unity host's part: holds the scene table, loads scene 0, runs frames, and stands in for the
/// touch screen with commands read from standard input, one a line:
///   &lt;object name&gt; &lt;method&gt; [argument]   sends that message to the active object of that name (a tap)
///   wait &lt;seconds&gt;                     runs frames for that long
///   show                               prints the active panels with their labels' texts
/// End of input quits, saving as Unity does on quit.
/// </summary>
public static class Program
{
    /// <summary>The scene table: builds scene N from the view file under Resources/ that holds its roots.</summary>
    public static void buildScene(int index)
    {
        string path = index == 0 ? "Scenes/Start" : index == 1 ? "Scenes/City" : index == (int)SceneType.City ? "Scenes/Game"
            : index >= 4 && index % 2 == 0 ? "Scenes/World" : null;
        if (path == null)
            Debug.LogError("Scene " + index + " is not in the build");
        else
            ViewReader.BuildScene(path);
    }

    /// <summary>Loads scene 0, as the player does when the app opens.</summary>
    public static void start()
    {
        Engine.SceneBuilder = buildScene;
        SceneManager.LoadScene(0);
        Engine.RunFrames(1);
    }

    public static void Main(string[] args)
    {
        start();
        string line;
        while ((line = Console.ReadLine()) != null)
            Console.Out.Write(run(line));
        Engine.Quit();
    }

    /// <summary>Runs one command and returns what it prints.</summary>
    public static string run(string line)
    {
        string[] words = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0 || words[0].StartsWith("#"))
            return "";
        if (words[0] == "wait" && words.Length == 2)
        {
            Engine.RunSeconds(float.Parse(words[1], CultureInfo.InvariantCulture));
            return "";
        }
        if (words[0] == "show" && words.Length == 1)
            return show();
        if (words.Length < 2)
            return "? " + line + "\n";
        GameObject target = GameObject.Find(words[0]);
        if (target == null)
            return "no active object " + words[0] + "\n";
        Collider hit = target.GetComponent<Collider>();
        if (hit != null && !hit.enabled)
            return "not tappable " + words[0] + "\n";
        if (words.Length == 2)
            target.SendMessage(words[1]);
        else
            target.SendMessage(words[1], argument(words[2]));
        Engine.RunFrames(1);
        return "";
    }

    static object argument(string text)
    {
        if (bool.TryParse(text, out bool b))
            return b;
        if (int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out int i))
            return i;
        if (float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out float f))
            return f;
        string[] xy = text.Trim('(', ')').Split(',');
        if (text.StartsWith("(") && xy.Length == 2)
            return new Vector2(float.Parse(xy[0], CultureInfo.InvariantCulture), float.Parse(xy[1], CultureInfo.InvariantCulture));
        return text;
    }

    /// <summary>The active panels, each with the texts of its own active labels (a tab's labels go with the tab).</summary>
    static string show()
    {
        var text = new System.Text.StringBuilder();
        foreach (TORVOROGuiPanelInterface panel in UnityEngine.Object.FindObjectsOfType<TORVOROGuiPanelInterface>())
        {
            text.Append("[" + panel.gameObject.name + "]");
            foreach (UILabel label in panel.GetComponentsInChildren<UILabel>())
                if (!string.IsNullOrEmpty(label.text) && owner(label.transform) == panel)
                    text.Append(" " + label.gameObject.name + ": " + label.text.Replace("\n", " ") + " |");
            text.Append("\n");
        }
        return text.ToString();
    }

    static TORVOROGuiPanelInterface owner(Transform t)
    {
        for (; t != null; t = t.parent)
            if (t.GetComponent<TORVOROGuiPanelInterface>() != null)
                return t.GetComponent<TORVOROGuiPanelInterface>();
        return null;
    }
}
