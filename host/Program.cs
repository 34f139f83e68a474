// The start program: it does the part of Unity's player. It registers the scenes, loads the first one, runs the frame
// loop and feeds the commands typed on stdin, one a line.
using System;
using System.Globalization;
using System.IO;
using System.Threading;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Program
{
    /// <summary>Runs frames as fast as they go instead of at the clock's pace (--fast).</summary>
    public static bool fast;

    public static int Main(string[] args)
    {
        int scene = 0;
        foreach (var a in args)
        {
            if (a == "--fast") fast = true;
            else if (!int.TryParse(a, out scene)) { Console.Error.WriteLine("usage: Host [--fast] [SCENE]"); return 2; }
        }
        Start(scene);
        string line;
        while (!Engine.quitRequested && (line = Console.In.ReadLine()) != null)
        {
            Engine.Print("> " + line.Trim());
            Command(line);
        }
        if (!Engine.quitRequested) Application.Quit();
        return 0;
    }

    public static void Start(int scene)
    {
        Scenes.Register();
        Engine.LoadSceneNow(scene);
    }

    /// <summary>Applies one command at the next frame; wait runs that many seconds of frames.</summary>
    public static void Command(string line)
    {
        var words = line.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        string arg = words.Length > 1 ? words[1] : "";
        switch (words[0])
        {
            case "key": if (Key(arg, out var k)) { Input.SetKey(k, true); Input.SetKey(k, false); } break;
            case "hold": if (Key(arg, out k)) Input.SetKey(k, true); break;
            case "release": if (Key(arg, out k)) Input.SetKey(k, false); break;
            case "click": Click(arg); break;
            case "down": Press(arg, true); break;
            case "up": Press(arg, false); break;
            case "tap":
                if (words.Length < 3) { Engine.Print("[host] tap X Y"); return; }
                Input.mousePosition = new Vector3(Number(words[1]), Number(words[2]), 0);
                Input.SetKey(KeyCode.Mouse0, true);
                Input.SetKey(KeyCode.Mouse0, false);
                break;
            case "wait":
                Run(Number(arg));
                return;
            default:
                Engine.Print("[host] unknown command: " + words[0]);
                return;
        }
        Frame();
    }

    public static void Run(float seconds)
    {
        for (int i = 0; i < Math.Round(seconds * 60f) && !Engine.quitRequested; i++) Frame();
    }

    static void Frame()
    {
        Engine.Step();
        if (!fast) Thread.Sleep(16);
    }

    static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

    static bool Key(string name, out KeyCode key)
    {
        if (Enum.TryParse(name, true, out key) || Enum.TryParse(name + "Arrow", true, out key)) return true;
        Engine.Print("[host] unknown key: " + name);
        return false;
    }

    /// <summary>Clicks the active button NAME, as a tap on it would; a toggle flips first.</summary>
    public static void Click(string name)
    {
        var go = GameObject.Find(name);
        var button = go?.GetComponent<Button>();
        var toggle = go?.GetComponent<Toggle>();
        if (button == null && toggle == null) { Engine.Print("[host] no active button " + name); return; }
        if ((button ?? (Selectable)toggle).interactable == false) { Engine.Print("[host] " + name + " is not interactable"); return; }
        if (toggle != null) toggle.isOn = !toggle.isOn;
        button?.onClick.Invoke();
    }

    /// <summary>Pointer down or up on the active hold button NAME.</summary>
    public static void Press(string name, bool down)
    {
        var trigger = GameObject.Find(name)?.GetComponent<EventTrigger>();
        if (trigger == null) { Engine.Print("[host] no active hold button " + name); return; }
        if (down) trigger.OnPointerDown(new BaseEventData());
        else trigger.OnPointerUp(new BaseEventData());
    }
}
