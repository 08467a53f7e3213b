using System;
using System.Globalization;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Does the Unity host's part: holds the scene table, loads scene 0, runs frames, and stands in for the
/// touch screen with commands read from standard input, one a line:
///   &lt;object name&gt; &lt;method&gt; [argument]   sends that message to the active object of that name, as a finger
///                                      could: an input or app message, or on a shown panel's object a
///                                      public method, a method that a button wires only through that
///                                      button, and while a panel whose root has a collider is up (the one
///                                      shown last) only OnClick on that panel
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
        TORVOROGuiPanelInterface panel = owner(target.transform);
        TORVOROGuiPanelInterface cover = TORVOROGuiPanelInterface.getShownPanels().FindLast(p => p.gameObject.activeInHierarchy && p.GetComponent<Collider>() is Collider c && c.enabled);
        if (cover != null && words[1] != "OnApplicationPause")
        {
            if (panel != cover)
                return cover.name + " covers the screen\n";
            if (words[1] != "OnClick")
                return "no tap " + words[1] + " on " + words[0] + "\n";
        }
        Collider hit = target.GetComponent<Collider>();
        if (hit != null && !hit.enabled)
            return "not tappable " + words[0] + "\n";
        MethodInfo method = tappable(target, panel != null, words[1], words.Length == 3);
        if (method == null)
            return "no tap " + words[1] + " on " + words[0] + "\n";
        foreach (UIButton button in UnityEngine.Object.FindObjectsOfType<UIButton>(true))
            foreach (EventDelegate call in button.onClick)
                if (call.target != null && call.target.gameObject == target && call.methodName == words[1])
                {
                    Transform parent = button.transform.parent;
                    string name = (parent != null ? parent.name + "/" : "") + button.name;
                    return words[1] + " is the button " + name + ": tap " + name + " OnClick\n";
                }
        if (words.Length == 2)
            target.SendMessage(words[1]);
        else if (argument(words[2], method.GetParameters()[0].ParameterType) is object value)
            target.SendMessage(words[1], value);
        else
            return "? " + line + "\n";
        Engine.RunFrames(1);
        return "";
    }

    /// <summary>The method of that name that a finger or the OS can reach on the object: a message that the
    /// engine sends for input and for the app, or on a shown panel's object a public one.</summary>
    static MethodInfo tappable(GameObject target, bool onPanel, string name, bool withArgument)
    {
        bool message = name.StartsWith("OnMouse") || Array.IndexOf(engineMessages, name) >= 0;
        foreach (Component c in target.GetComponents<Component>())
            for (Type t = c.GetType(); t != null; t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && (m.IsPublic && onPanel || message) && m.GetParameters().Length == (withArgument ? 1 : 0))
                        return m;
        return null;
    }

    static readonly string[] engineMessages = { "OnPress", "OnClick", "OnDrag", "OnInput", "OnApplicationPause" };

    /// <summary>The typed text as the method's parameter type (a drag is "(x, y)"); null when it doesn't read as one.</summary>
    static object argument(string text, Type type)
    {
        try
        {
            if (type == typeof(Vector2))
            {
                string[] xy = text.Trim('(', ')').Split(',');
                return new Vector2(float.Parse(xy[0], CultureInfo.InvariantCulture), float.Parse(xy[1], CultureInfo.InvariantCulture));
            }
            return type.IsEnum ? Enum.Parse(type, text) : Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
        }
        catch (Exception e) when (e is FormatException || e is InvalidCastException || e is ArgumentException || e is OverflowException || e is IndexOutOfRangeException)
        {
            return null;
        }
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
