// Stand-in for the Unity player (the host that runs the game on the TV): loads the main scene "Main" and reads
// one command a line from standard input; game time moves only through commands, so a run is repeatable and can
// be piped. After each command it prints "> COMMAND" and then the screen: the text of each enabled UILabel and
// the spriteName of each enabled UISprite on objects active in the hierarchy, one a line, in hierarchy order.
//
//   up down left right enter esc menu k   press and release the key (see Settle below)
//   hold KEY SECONDS                      press KEY, run frames for that much game time, release
//   wait SECONDS                          run frames for that much game time
//   type TEXT                             typed text (the rest of the line; \b backspace, \n newline, \\ backslash)
//   send OBJECT METHOD ARG                what the Android side sends with UnitySendMessage (ARG: the rest, may be empty)
//   # comment, blank line                 skipped
//
// Application.Quit() or the end of input ends it (exit code 0); a scene that cannot be loaded ends it with 1.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using UnityEngine;

public static class Program
{
    // Frames run after a key's release (the release frame included), after typed text and after a sent message,
    // so that what the input started has settled: the released key is read on KeyUp, and a widget it activated
    // gets Start and its first Update in the following frame.
    const int Settle = 4;
    // Frames run after loading the scene, before the first screen (Awake, then Start and Update have run).
    const int StartFrames = 3;
    const int Seed = 1;

    static readonly Dictionary<string, KeyCode> keys = new Dictionary<string, KeyCode>
    {
        { "up", KeyCode.UpArrow },
        { "down", KeyCode.DownArrow },
        { "left", KeyCode.LeftArrow },
        { "right", KeyCode.RightArrow },
        { "enter", KeyCode.Return },
        { "esc", KeyCode.Escape },
        { "menu", KeyCode.Menu },
        { "k", KeyCode.K },
    };

    static int Main(string[] args)
    {
        var utf8 = new UTF8Encoding(false);
        Console.OutputEncoding = utf8;
        Console.InputEncoding = utf8;

        UnityEngine.Random.seed = Seed;
        try
        {
            EngineLoop.LoadScene("Main");
        }
        catch (Exception e)
        {
            bool layout = e is IOException || e is InvalidDataException;
            Console.Error.WriteLine("player: cannot load the scene: " + (layout ? e.Message : e.ToString()));
            return 1;
        }

        Console.WriteLine("> start");
        Frames(StartFrames);
        PrintScreen();

        string line;
        while (!EngineLoop.QuitRequested && (line = Console.ReadLine()) != null)
        {
            line = line.TrimEnd('\r');
            string trimmed = line.Trim();
            if (trimmed.Length == 0 || trimmed.StartsWith("#", StringComparison.Ordinal))
                continue;
            Console.WriteLine("> " + trimmed);
            string error = Run(line.TrimStart());
            if (error != null)
                Console.WriteLine("error: " + error);
            else
                PrintScreen();
        }
        return 0;
    }

    // Runs one command; returns an error message (nothing ran) or null.
    public static string Run(string line)
    {
        int space = line.IndexOf(' ');
        string name = (space < 0 ? line : line.Substring(0, space)).ToLowerInvariant();
        string rest = space < 0 ? "" : line.Substring(space + 1);
        string[] words = rest.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
        KeyCode key;
        float seconds;

        if (keys.TryGetValue(name, out key))
        {
            if (words.Length != 0)
                return name + " takes nothing after it";
            EngineLoop.Press(key);
            Frames(1);
            EngineLoop.Release(key);
            Frames(Settle);
            return null;
        }
        switch (name)
        {
            case "hold":
                if (words.Length != 2 || !TryKey(words[0], out key) || !TrySeconds(words[1], out seconds))
                    return "usage: hold KEY SECONDS (KEY: " + string.Join(" ", keys.Keys) + ")";
                EngineLoop.Press(key);
                Frames(Math.Max(1, FramesFor(seconds)));
                EngineLoop.Release(key);
                Frames(Settle);
                return null;
            case "wait":
                if (words.Length != 1 || !TrySeconds(words[0], out seconds))
                    return "usage: wait SECONDS";
                Frames(FramesFor(seconds));
                return null;
            case "type":
                EngineLoop.Type(Unescape(rest));
                Frames(Settle);
                return null;
            case "send":
            {
                string trimmed = rest.TrimStart();
                int a = trimmed.IndexOf(' ');
                if (a < 0)
                    return "usage: send OBJECT METHOD ARG";
                string obj = trimmed.Substring(0, a);
                string after = trimmed.Substring(a + 1).TrimStart();
                int b = after.IndexOf(' ');
                string method = b < 0 ? after : after.Substring(0, b);
                string arg = b < 0 ? "" : after.Substring(b + 1);
                if (method.Length == 0)
                    return "usage: send OBJECT METHOD ARG";
                EngineLoop.UnitySendMessage(obj, method, arg);
                Frames(Settle);
                return null;
            }
            default:
                return "unknown command \"" + name + "\" (commands: " + string.Join(" ", keys.Keys)
                    + " hold wait type send)";
        }
    }

    static bool TryKey(string word, out KeyCode key)
    {
        if (keys.TryGetValue(word.ToLowerInvariant(), out key))
            return true;
        // a KeyCode name also does (e.g. KeypadEnter, JoystickButton0)
        return Enum.TryParse(word, true, out key) && Enum.IsDefined(typeof(KeyCode), key) && key != KeyCode.None
            && !char.IsDigit(word[0]) && word[0] != '-';
    }

    static bool TrySeconds(string word, out float seconds)
    {
        return float.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds)
            && seconds >= 0 && !float.IsInfinity(seconds);
    }

    // Game time to whole frames of Time.deltaTime.
    static int FramesFor(float seconds)
    {
        return (int)Math.Round(seconds / EngineLoop.FixedStep);
    }

    // Runs frames, stopping once the game has asked to quit.
    static void Frames(int n)
    {
        for (int i = 0; i < n && !EngineLoop.QuitRequested; i++)
            EngineLoop.Step();
    }

    static string Unescape(string s)
    {
        var sb = new StringBuilder();
        for (int i = 0; i < s.Length; i++)
        {
            if (s[i] == '\\' && i + 1 < s.Length)
            {
                char c = s[i + 1];
                if (c == 'b' || c == 'n' || c == '\\')
                {
                    sb.Append(c == 'b' ? '\b' : c == 'n' ? '\n' : '\\');
                    i++;
                    continue;
                }
            }
            sb.Append(s[i]);
        }
        return sb.ToString();
    }

    // ---- the screen ----

    static void PrintScreen()
    {
        Console.Write(Screen());
    }

    // The screen's lines, as printed after each command.
    public static string Screen()
    {
        var sb = new StringBuilder();
        foreach (GameObject root in EngineLoop.SceneRoots())
            Print(root.transform, sb);
        return sb.ToString();
    }

    static void Print(Transform t, StringBuilder sb)
    {
        GameObject go = t.gameObject;
        // an inactive object, or one scaled to nothing (NGUI hides a widget so), is not seen
        if (!go.activeInHierarchy || t.localScale.x == 0f || t.localScale.y == 0f)
            return;
        foreach (UIWidget w in go.GetComponents<UIWidget>())
        {
            if (!w.enabled)
                continue;
            UILabel label = w as UILabel;
            UISprite sprite = w as UISprite;
            if (label != null)
                sb.Append(OneLine(label.text)).Append('\n');
            else if (sprite != null)
                sb.Append(OneLine(sprite.spriteName)).Append('\n');
        }
        for (int i = 0; i < t.childCount; i++)
            Print(t.GetChild(i), sb);
    }

    // One widget, one line: a line break in the text shows as \n.
    static string OneLine(string s)
    {
        if (s == null)
            return "";
        return s.Replace("\r\n", "\\n").Replace("\n", "\\n").Replace("\r", "\\n");
    }
}
