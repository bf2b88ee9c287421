// Test helper: starts the host's scenes in process on a fresh player, feeds host commands, keeps the log.
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class Game
{
    public readonly List<string> Log = new List<string>();

    public Game(string scene = "Start", string resources = null)
    {
        Player.Reset();
        StartMenu.SFLAG = 0;
        typeof(EventDispatcher).GetField("eventListContainer", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, new System.Collections.ArrayList());
        Application.dataPath = Directory.CreateTempSubdirectory("vk-data").FullName;
        Resources.Folder = resources ?? Path.Combine(System.AppContext.BaseDirectory, "Resources");
        Player.Output = Log.Add;
        Scenes.Register();
        Player.LoadScene(scene);
    }

    /// <summary>Runs host commands, one a line, as typed at the host.</summary>
    public Game Run(params string[] commands)
    {
        var log = new CollapsingLog(new LogWriter(Log));
        Program.Run(new StringReader(string.Join("\n", commands)), log);
        log.Flush();
        return this;
    }

    /// <summary>A file of tests/data.</summary>
    public static string Data(string name, [CallerFilePath] string here = "") { return Path.Combine(Path.GetDirectoryName(here), "data", name); }

    public static GameObject Find(string name) { return Player.FindAny(name); }

    public static Vector3 Position(string name) { return Player.FindAny(name).transform.position; }

    public static Database Db { get { return Database._DatabaseInstance; } }

    /// <summary>The Training scene started directly, run into step 'now' (earlier steps done) with the prompt level at 0 and a 10 s timer.</summary>
    public static Game Training(int now, params string[] first)
    {
        var game = new Game("Training").Run("step 2").Run(first);
        game.Log.Clear();
        for (int i = 0; i <= 10; i++) Db._tMana[i].Task = false;
        for (int i = 1; i < now; i++) Db._tMana[i].Comp = true;
        Db.Now = now;
        Db._tMana[now].Task = true;
        Db.errorlessTime = 10;
        return game.Run("step 2");
    }

    /// <summary>From the start screen into the kitchen, then the menu's Reset Task: step 1 is active.</summary>
    public static Game Kitchen()
    {
        return new Game().Run("step", "click Avatar OFF", "step", "key M", "step", "click Reset Task", "step 2");
    }

    class LogWriter : TextWriter
    {
        readonly List<string> log;
        public LogWriter(List<string> log) { this.log = log; }
        public override System.Text.Encoding Encoding { get { return System.Text.Encoding.UTF8; } }
        public override void WriteLine(string value) { log.Add(value); }
    }
}
