/*
 * Drives the stub engine from typed text. It registers the scenes, loads the level named by the
 * first argument (or load), then passes each console line to Run until input ends or Engine.quit
 * is set. Run turns one command into input state for the coming frames, a message send, a level
 * load or a printout of the live objects, the fog settings and the GUI buttons.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// Plays the engine's part: loads the first scene (load by default) and runs frames on typed
/// commands, one a line, until the input ends or the game quits.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        // Must come first: Flush looks the level up in the registered list, and an unregistered
        // name only prints that it couldn't be loaded.
        Scenes.Register();
        // Goes through Run, so Flush builds the first scene at once, before any frame runs.
        Run("level " + (args.Length > 0 ? args[0] : "load"));
        string line;
        while (!Engine.quit && (line = Console.ReadLine()) != null) Run(line);
    }

    static float Number(string text) { return float.Parse(text, CultureInfo.InvariantCulture); }

    public static void Run(string line)
    {
        // Splits at the first space only, so tilt and gui keep the spaces in their argument: "tilt
        // 0.5 -1" gives "tilt" and "0.5 -1".
        string[] words = line.Trim().Split(new[] { ' ' }, 2);
        string arg = words.Length > 1 ? words[1].Trim() : "";
        switch (words[0])
        {
            case "frames":
                // Stops early once a frame sets Engine.quit; a missing or non-numeric N throws
                // from int.Parse.
                for (int i = 0; i < int.Parse(arg) && !Engine.quit; i++) Engine.Frame();
                break;
            case "down":
                Input.mouseDown = true;
                break;
            case "up":
                Input.mouseUp = true;
                break;
            case "tap":
                // Down and up go into separate frames because every Frame clears both flags at its
                // end, so a tap takes two frames.
                Run("down");
                Run("frames 1");
                Run("up");
                Run("frames 1");
                break;
            case "key":
                Input.keys.Add((KeyCode)Enum.Parse(typeof(KeyCode), arg));
                break;
            case "press":
                if (Engine.Send(arg) == 0) Console.WriteLine("nothing live has " + arg);
                break;
            case "gui":
                Engine.clicked = arg;
                break;
            case "tilt":
                string[] xy = arg.Split(' ');
                Input.acceleration = new Vector3(Number(xy[0]), Number(xy[1]), 0);
                break;
            case "level":
                Application.LoadLevel(arg);
                // Runs the deferred load now instead of waiting for a frame's end.
                Engine.Flush();
                break;
            case "look":
                Look();
                break;
            case "":
                break;
            default:
                Console.WriteLine("commands: frames N, down, up, tap, key NAME, press METHOD, gui TEXT, tilt X Y, level NAME, look");
                break;
        }
    }

    static void Look()
    {
        foreach (GameObject g in Engine.Live)
        {
            Transform t = g.transform;
            Vector3 f = t.forward;
            string line = string.Format("{0} [{1}] at {2} facing {3:F0} scale {4}", g.name, g.tag, t.position,
                Math.Atan2(f.x, f.z) * 180 / Math.PI, t.lossyScale);
            UILabel label = g.GetComponent<UILabel>();
            if (label != null) line += " text \"" + label.text + "\"";
            if (g.animation != null && g.animation.last != null) line += " animation " + g.animation.last;
            if (g.camera != null) line += " projection " + g.camera.projectionMatrix;
            Console.WriteLine(line);
        }
        Console.WriteLine("fog {0} {1} {2} from {3} to {4}", RenderSettings.fog ? "on" : "off", RenderSettings.fogMode,
            RenderSettings.fogColor, RenderSettings.fogStartDistance, RenderSettings.fogEndDistance);
        Console.WriteLine("buttons: " + string.Join(", ", Engine.buttons));
    }
}
