// The host's typed commands, one per line: click <path>, type <path> <text>, drag <pixels>,
// key <axis> <value>, stick <x> <y>, touch [<x> <y>], send <object> <method> [arg], wait <seconds>,
// show, quit. What a person would see is each active object's visible components and the GUI drawn;
// every change to it is printed.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

public class Shell
{
    public bool quit;
    public double waitUntil;
    private List<string> shown = new List<string>();
    private string scene;

    public void Run(string line, double now)
    {
        string[] words = line.Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
        string arg = words.Length > 1 ? words[1] : "";
        switch (words.Length == 0 ? "" : words[0])
        {
            case "": break;
            case "click": Click(arg); break;
            case "type": Type(arg); break;
            case "drag": Drag(float.Parse(arg, CultureInfo.InvariantCulture)); break;
            case "key": Key(arg); break;
            case "stick": Stick(arg); break;
            case "touch": Touch(arg); break;
            case "send": Send(arg); break;
            case "wait": waitUntil = now + double.Parse(arg, CultureInfo.InvariantCulture); break;
            case "show": Console.WriteLine(string.Join(Environment.NewLine, Screen())); break;
            case "quit": quit = true; break;
            default: Console.WriteLine("commands: click <path>, type <path> <text>, drag <pixels>, key <axis> <value>, stick <x> <y>, touch [<x> <y>], send <object> <method> [arg], wait <seconds>, show, quit"); break;
        }
    }

    /// <summary>An NGUI tap: OnClick to the object's components, unless it is hidden or a disabled button.</summary>
    public static void Click(string path)
    {
        GameObject target = GameObject.Find(path);
        UIImageButton button = target == null ? null : target.GetComponent<UIImageButton>();
        if (target == null) Console.WriteLine("nothing to click at " + path);
        else if (button != null && !button.isEnabled) Console.WriteLine(path + " is disabled");
        else target.SendMessage("OnClick", null, SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>What typing into an input box does: the text goes into its label.</summary>
    public static void Type(string pathAndText)
    {
        string[] words = pathAndText.Split(new[] { ' ' }, 2);
        GameObject box = GameObject.Find(words[0]);
        UILabel label = box == null ? null : box.GetComponent<UILabel>();
        if (label == null) Console.WriteLine("no input box at " + words[0]);
        else label.text = words.Length > 1 ? words[1] : "";
    }

    /// <summary>A finger dragged across the middle of the screen, by pixels to the right (negative: left).</summary>
    public static void Drag(float pixels)
    {
        Vector2 from = new Vector2(UnityEngine.Screen.width / 2f, UnityEngine.Screen.height / 2f);
        FingerGestures.Drag(from, new Vector2(from.x + pixels, from.y));
    }

    /// <summary>Holds an input axis (Horizontal, Vertical: move; Turn: turn) at a value from -1 to 1.</summary>
    public static void Key(string axisAndValue)
    {
        string[] words = axisAndValue.Split(' ');
        Engine.SetAxis(words[0], float.Parse(words[1], CultureInfo.InvariantCulture));
    }

    /// <summary>Holds the on-screen stick at x (right) and y (forward), each from -1 to 1, with a second finger (0 0: let go).</summary>
    public static void Stick(string xy)
    {
        string[] words = xy.Split(' ');
        VCAnalogJoystickBase stick = VCAnalogJoystickBase.GetInstance("stick");
        if (stick == null) Console.WriteLine("no stick here");
        else
        {
            stick.AxisX = float.Parse(words[0], CultureInfo.InvariantCulture);
            stick.AxisY = float.Parse(words[1], CultureInfo.InvariantCulture);
            Engine.SetTouch(1, stick.AxisX == 0 && stick.AxisY == 0 ? null : new Vector2(150, 150));
        }
    }

    /// <summary>A finger held on the screen at pixels x, y from the bottom left; no pixels: the finger lifts.</summary>
    public static void Touch(string xy)
    {
        string[] words = xy.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        Engine.SetTouch(0, words.Length < 2 ? null : new Vector2(float.Parse(words[0], CultureInfo.InvariantCulture), float.Parse(words[1], CultureInfo.InvariantCulture)));
    }

    /// <summary>What a native plug-in's UnitySendMessage does: a message by name to an object.</summary>
    public static void Send(string objectMethodArg)
    {
        string[] words = objectMethodArg.Split(new[] { ' ' }, 3);
        GameObject target = GameObject.Find(words[0]);
        if (target == null) Console.WriteLine("no object " + words[0]);
        else target.SendMessage(words[1], words.Length > 2 ? words[2] : null, SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>The active objects with something visible: "path: what it shows".</summary>
    public static List<string> Screen()
    {
        List<string> lines = new List<string>();
        foreach (GameObject go in Engine.Objects.Where(o => o.activeInHierarchy && !InHiddenPanel(o.transform)))
        {
            string seen = string.Join(" ", go.GetComponents<Component>().Where(c => !(c is Behaviour b) || b.enabled).Select(c => c.Describe()).Where(d => d != null));
            if (seen.Length > 0) lines.Add(Path(go.transform) + ": " + seen);
        }
        lines.AddRange(Engine.GuiDraws);
        return lines;
    }

    private static bool InHiddenPanel(Transform t)
    {
        UIPanel panel = t.GetComponent<UIPanel>();
        return (panel != null && !panel.enabled) || (t.parent != null && InHiddenPanel(t.parent));
    }

    private static string Path(Transform t) { return t.parent == null ? t.name : Path(t.parent) + "/" + t.name; }

    public void PrintChanges()
    {
        List<string> now = Screen();
        if (scene != Application.loadedLevelName)
        {
            scene = Application.loadedLevelName;
            Console.WriteLine("== " + scene + " ==");
            now.ForEach(Console.WriteLine);
        }
        else
        {
            foreach (string gone in shown.Except(now)) Console.WriteLine("- " + gone);
            foreach (string added in now.Except(shown)) Console.WriteLine("+ " + added);
        }
        shown = now;
    }
}
