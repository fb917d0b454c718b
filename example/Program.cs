// The start: builds the Main scene (or the one named on the command line) and runs it from commands
// typed on standard input, one a line, printing one status line after each.
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;
using static System.Console;

public static class Program
{
    /// <summary>
    /// Holdable accepts only these names, so a run command holds nothing else.
    /// </summary>
    static readonly string[] Buttons = { "Fire1", "Fire2", "Fire3", "Cancel" };
    static readonly string[] Axes = { "Horizontal", "Vertical" };

    public static int Main(string[] args)
    {
        // With no argument Main is built; an unknown name prints an error and exits with 1 before
        // any input is read.
        string first = args.Length > 0 ? args[0] : "Main";
        if (!Scenes.Load(first))
        {
            WriteLine("unknown level: " + first);
            return 1;
        }
        string line;
        while ((line = ReadLine()) != null)
        {
            string[] words = line.Split(' ', System.StringSplitOptions.RemoveEmptyEntries);
            // Blank lines and lines starting with "#" print nothing.
            if (words.Length == 0 || words[0].StartsWith("#"))
            {
                continue;
            }
            // A click takes exactly one name; any other click line fails the number test below and
            // is reported as not a command.
            if (words[0] == "click" && words.Length == 2)
            {
                Scenes.Click(words[1]);
            }
            else if (float.TryParse(words[0], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds) && seconds >= 0 && words.Skip(1).All(Holdable))
            {
                // "0.5 Fire1 Horizontal=-1" runs 30 frames holding Fire1 with Horizontal at -1,
                // and a bare "2" runs 120 frames holding nothing; a negative time or a single
                // unknown word rejects the whole line.
                Scenes.Run(seconds, words.Skip(1).ToArray());
            }
            else
            {
                // The error line takes the place of the status line, and the quit check is skipped
                // since nothing ran.
                WriteLine("error: not a command: " + line);
                continue;
            }
            // An Exit button sets this flag, so it is checked after each click or run, ending the
            // program with "quit" and code 0 instead of a status line.
            if (EngineHost.QuitRequested)
            {
                WriteLine("quit");
                return 0;
            }
            WriteLine(Status());
        }
        return 0;
    }

    // A button, or an axis with its value: Horizontal=-1.
    static bool Holdable(string word)
    {
        // "Fire1" splits into one part and must be a button, "Horizontal=-1" into two and needs a
        // known axis and a number, and "a=b=c" gives three and fails; Scenes.Run parses the number
        // again with the same invariant culture.
        string[] axis = word.Split('=');
        return axis.Length == 1 ? Buttons.Contains(word) : axis.Length == 2 && Axes.Contains(axis[0]) && float.TryParse(axis[1], NumberStyles.Float, CultureInfo.InvariantCulture, out _);
    }

    static string F(float value)
    {
        // Two decimals and a dot in any system culture: 0.5 prints as "0.50".
        return value.ToString("F2", CultureInfo.InvariantCulture);
    }

    static string Status()
    {
        string status = "t=" + F(Time.time) + " scene=" + Scenes.Current;
        // End has no nodes or CameraMain, so only its message, button, cursor and camera are read
        // there.
        if (Scenes.Current == "End")
        {
            return status + " message=\"" + Scenes.Message.GetComponent<Text>().text + "\" continue=" + Scenes.Continue.GetComponent<Button>().interactable
                + " cursor=" + Cursor.visible + " camera=" + Scenes.Camera.transform.position;
        }
        CameraMain main = Scenes.Camera.GetComponent<CameraMain>();
        EntryScript node = main.currentlySelected.GetComponent<EntryScript>();
        VignetteAndChromaticAberration effect = main.uiCamera.GetComponent<VignetteAndChromaticAberration>();
        // An empty nearbyNodes list prints "-", as does a null newSelection; a null snapshot
        // leaves "snapshot=" with nothing after it.
        return status + " name=\"" + Scenes.NodeName.GetComponent<Text>().text + "\" remaining=\"" + Scenes.Remaining.GetComponent<Text>().text + "\""
            + " progress=" + F(Scenes.Progress.GetComponent<Slider>().value) + " node=" + main.currentlySelected.name + " revived=" + node.activated
            + " links=" + (node.nearbyNodes.Count > 0 ? string.Join(",", node.nearbyNodes.Select(n => n.name)) : "-")
            + " corruption=" + Scenes.Overlay.GetComponent<Image>().enabled + " snapshot=" + EngineHost.Snapshot?.name
            + " degauss=" + Scenes.DegaussText.GetComponent<Text>().enabled + "/" + F(Scenes.DegaussSlider.GetComponent<Slider>().value)
            + " vignette=" + F(effect.intensity) + "/" + F(effect.chromaticAberration)
            + " menu=" + main.MenuObj.activeSelf + "/" + F(Scenes.Panel.GetComponent<CanvasRenderer>().GetAlpha()) + "/" + F(Scenes.Title.transform.localPosition.y)
            + " quit=" + main.QuitObj.activeSelf + "/" + F(main.QuitObj.GetComponent<Image>().color.a) + " cursor=" + Cursor.visible
            + " aim=" + (main.newSelection ? main.newSelection.gameObject.name : "-") + " line=" + Scenes.Camera.GetComponent<LineRenderer>().enabled
            + " camera=" + Scenes.Camera.transform.position;
    }
}
