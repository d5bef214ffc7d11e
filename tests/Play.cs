/*
 * Base for the scene tests: the constructor points PlayerPrefs at a new temporary file via
 * PLAYERPREFS_FILE, captures Engine's printout and clears Engine.quit, and Dispose deletes that
 * file. Tests drive Program.Run through Type and read printed lines by prefix; Engine's state is
 * static, so parallel runs are off.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test types commands into the example's scenes, with a PlayerPrefs file of its own.</summary>
public abstract class Play : IDisposable
{
    readonly string prefs = Path.GetTempFileName();
    readonly StringWriter printed = new StringWriter();

    protected Play()
    {
        Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", prefs);
        Engine.Out = printed;
        Engine.quit = false;
        Scenes.Register();
    }

    public void Dispose() { File.Delete(prefs); }

    protected static void Type(params string[] commands) { foreach (string c in commands) Program.Run(c); }

    /// <summary>The printed lines that begin so.</summary>
    protected string[] Lines(string start) { return printed.ToString().Split('\n').Where(l => l.StartsWith(start)).ToArray(); }

    protected int Count(string start) { return Lines(start).Length; }

    protected static GameObject Obj(string name) { return GameObject.Find(name); }

    /// <summary>
    /// Heading in degrees from forward's x and z: forward (1,0,0) gives 90, (0,0,-1) gives 180.
    /// </summary>
    protected static double Yaw(Transform t) { return Math.Atan2(t.forward.x, t.forward.z) * 180 / Math.PI; }
}
