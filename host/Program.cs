// The program's start: plays the Unity player's part. Opens the scene named on the command line
// (default Start), reads one command a line from standard input and prints what the game does.
using System;
using System.Globalization;
using System.IO;
using UnityEngine;

public static class Program
{
    /// <summary>
    /// The log is hooked to Player.Output before any scene is built, so lines the game prints while
    /// loading go through it too. VREnabled is set before Register and LoadScene because Kitchen
    /// reads it when it picks the hand rigs. For example, "--vr Training" opens Training in VR, and
    /// no arguments open Start on the desktop.
    /// </summary>
    public static void Main(string[] args)
    {
        var log = new CollapsingLog(Console.Out);
        Player.Output = log.Write;
        Scenes.VREnabled = Array.IndexOf(args, "--vr") >= 0;
        Scenes.Register();
        // After "--vr" is removed, the first remaining argument is the scene name and any further
        // ones are ignored.
        string[] scene = Array.FindAll(args, a => a != "--vr");
        Player.LoadScene(scene.Length > 0 ? scene[0] : "Start");
        Run(Console.In, log);
        // The last Flush prints any repeat count still pending when the session ends.
        log.Flush();
    }

    /// <summary>Runs commands until quit, the end of input, or the game quits.</summary>
    public static void Run(TextReader input, CollapsingLog log)
    {
        string line;
        // QuitRequested is checked before each read, so once the game quits no further input line
        // is consumed.
        while (!Player.QuitRequested && (line = input.ReadLine()) != null)
        {
            // The line splits into at most two parts, the verb and the rest: "hand R 1 2 3" gives
            // "hand" and "R 1 2 3". A blank line gives no words and is skipped.
            string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) continue;
            string rest = words.Length > 1 ? words[1] : "";
            if (!Command(words[0], rest, log)) return;
            // Flushing after each command puts a pending repeat count ahead of the next command's
            // output.
            log.Flush();
        }
    }

    static bool Command(string verb, string rest, CollapsingLog log)
    {
        switch (verb)
        {
            case "step":
                // An empty rest means one frame. "step 10" runs ten frames, stopping early if the
                // game quits; a negative count runs none.
                if (!int.TryParse(rest == "" ? "1" : rest, out int frames)) return Bad(verb, rest, log);
                for (int i = 0; i < frames && !Player.QuitRequested; i++) Player.Step();
                return true;
            case "key":
                if (!Enum.TryParse(rest, out KeyCode key)) return Bad(verb, rest, log);
                Input.Press(key);
                return true;
            case "click":
                GUI.Click(rest);
                return true;
            case "slide":
                // The invariant culture makes "0.5" parse the same whatever the machine's locale.
                if (!float.TryParse(rest, NumberStyles.Float, CultureInfo.InvariantCulture, out float value)) return Bad(verb, rest, log);
                GUI.Slide(value);
                return true;
            case "gui":
                foreach (string drawn in GUI.Drawn) log.Print(drawn);
                return true;
            case "find":
                GameObject go = Player.FindAny(rest);
                if (go == null) log.Print(rest + ": not found");
                else log.Print(string.Format(CultureInfo.InvariantCulture, "{0}: active={1} position={2} rotation={3} scale={4}",
                    rest, go.activeInHierarchy, go.transform.position, go.transform.eulerAngles, go.transform.localScale));
                return true;
            case "hand":
            case "turn":
            case "grip":
            case "open":
                // Plain "R" leaves no side[1]. For hand and turn that throws
                // IndexOutOfRangeException, which is caught below; grip and open never read it, so
                // "grip R" works.
                string[] side = rest.Split(' ', 2);
                if (side[0] != "R" && side[0] != "L") return Bad(verb, rest, log);
                bool left = side[0] == "L", done;
                try
                {
                    done = verb == "hand" ? Hands.Move(left, side[1]) : verb == "turn" ? Hands.Turn(left, side[1]) : Hands.Grip(left, verb == "grip");
                }
                catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException) { return Bad(verb, rest, log); }
                // Hands returns false when the scene has no hand rig, as in Start.
                if (!done) log.Print("no tracked hands in this scene");
                return true;
            case "quit":
                return false;
            default:
                return Bad(verb, rest, log);
        }
    }

    /// <summary>
    /// This always returns true, so a bad command is reported and the session goes on.
    /// </summary>
    static bool Bad(string verb, string rest, CollapsingLog log)
    {
        log.Print("bad command: " + verb + " " + rest);
        return true;
    }
}

/// <summary>Prints log lines, collapsing a line repeated right after itself into a count, as Unity's console can.</summary>
public class CollapsingLog
{
    readonly TextWriter output;
    /// <summary>
    /// The last collapsible line, and how many identical copies have come since without being
    /// printed.
    /// </summary>
    string last;
    int repeats;

    public CollapsingLog(TextWriter output) { this.output = output; }

    public void Write(string line)
    {
        // Only consecutive equal lines collapse. "a","a","a" prints "a" and then, at the next
        // flush, "  (repeated 2 more times)".
        if (line == last) { repeats++; return; }
        Flush();
        last = line;
        output.WriteLine(line);
    }

    /// <summary>A line of the host's own, never collapsed.</summary>
    public void Print(string line)
    {
        Flush();
        output.WriteLine(line);
        // Clearing last stops collapsing across a host line: Write("a"), Print("x"), Write("a")
        // prints all three.
        last = null;
    }

    public void Flush()
    {
        if (repeats > 0) output.WriteLine("  (repeated " + repeats + " more times)");
        // last is kept, so a line that repeats after a flush still collapses, and its count
        // appears at the following flush.
        repeats = 0;
        output.Flush();
    }
}
