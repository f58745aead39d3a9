// The host's part: loads the game's scenes (Scenes.cs) and takes a player's input as typed commands, one a line,
// through the Unity engine stand-in's host calls.
using System;
using System.Globalization;
using Stubs;
using UnityEngine;

public static class Program
{
    public static void Main()
    {
        Scenes.Register();
        Host.Load("Menu");
        string line;
        while (!Host.Quit && (line = Console.ReadLine()) != null)
            if (!Do(line)) Console.WriteLine("unknown command or name: " + line.Trim());
    }

    /// <summary>
    /// Runs one command; false when the command, a name or a number is unknown. Frames run only
    /// through wait, and for one frame after each other command.
    /// </summary>
    public static bool Do(string line)
    {
        string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0) return true;
        GameObject a = w.Length > 1 ? GameObject.Find(w[1]) : null;
        GameObject b = w.Length > 2 ? GameObject.Find(w[2]) : null;
        bool number = float.TryParse(w[^1], NumberStyles.Float, CultureInfo.InvariantCulture, out float value);
        switch (w[0])
        {
            case "wait" when w.Length == 2 && number:
                Host.Run(value);
                return true;
            case "show":
                Console.Write(Host.Show());
                return true;
            case "mouse":
                Host.Press();
                break;
            case "click" when a:
                Host.Click(a);
                break;
            case "hover" when a:
            case "leave" when a:
                Host.Hover(a, w[0] == "hover");
                break;
            case "drag" when a && b && a.GetComponentInChildren<DragAndDrop>():
                Host.Drag(a.GetComponentInChildren<DragAndDrop>().gameObject, b);
                break;
            case "slide" when a && w.Length == 3 && number && a.GetComponent<UnityEngine.UI.Slider>():
                Host.Slide(a, value);
                break;
            default:
                return false;
        }
        Host.Run(0);
        return true;
    }
}
