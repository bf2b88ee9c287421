/*
 * Checks the start menu: its labels and buttons, the scene each mode loads and the flags it sets,
 * the Exit path, and the refusal to start when two input tables differ in length. Menu content and
 * scene loads are read back from game.Log, where the gui command writes each label and button as a
 * line.
 */
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class StartScreenTests
{
    [Fact]
    public void StartScreenOffersTheModesAndLoadsTheChosenScene()
    {
        var game = new Game().Run("step", "gui");
        Assert.Contains("label: Virtual Kitchen", game.Log);
        Assert.Contains("button: Avatar OFF", game.Log);
        Assert.Contains("button: Training", game.Log);
        Assert.Contains("button: Exit", game.Log);

        game.Run("click Training", "step");
        // Training sets SFLAG to 2 and clears on_inst, whereas Avatar OFF below sets SFLAG to 1,
        // sets on_inst and loads PreTraining.
        Assert.Equal(2, StartMenu.SFLAG);
        Assert.False(Database._DatabaseInstance.on_inst);
        Assert.Contains(game.Log, l => l.ToLower().Contains("scene") && l.Contains("Training"));

        game = new Game().Run("step", "click Avatar OFF", "step");
        Assert.Equal(1, StartMenu.SFLAG);
        Assert.True(Database._DatabaseInstance.on_inst);
        Assert.Contains(game.Log, l => l.ToLower().Contains("scene") && l.Contains("PreTraining"));
    }

    [Fact]
    public void ExitReleasesTheSingletonsAndEndsThePlayer()
    {
        // Two steps follow the click; afterwards a quit has been requested and the three
        // configuration singletons are null.
        new Game().Run("step", "click Exit", "step", "step");
        Assert.True(Player.QuitRequested);
        Assert.Null(Database._DatabaseInstance);
        Assert.Null(TaskConfiguration._tConfigInstance);
        Assert.Null(AvatarConfiguration._aConfigInstance);
    }

    [Fact]
    public void TablesOfDifferentLengthAreRefused()
    {
        // The JSON resources are copied to a fresh temp folder so that one table can be edited
        // without touching the files the other tests load.
        string copy = Path.Combine(Path.GetTempPath(), "vk-resources-" + Path.GetRandomFileName());
        string source = Path.Combine(System.AppContext.BaseDirectory, "Resources");
        foreach (string file in Directory.GetFiles(source, "*.json", SearchOption.AllDirectories))
        {
            string target = Path.Combine(copy, Path.GetRelativePath(source, file));
            Directory.CreateDirectory(Path.GetDirectoryName(target));
            File.Copy(file, target);
        }
        string table = Path.Combine(copy, "Data", "InputAvatarConfig_eng.json");
        // The pattern removes the object whose TaskNum is 10 together with its leading comma,
        // leaving the avatar table one row short of the task table, 10 against 11 as the expected
        // message states.
        File.WriteAllText(table, Regex.Replace(File.ReadAllText(table), @",\s*\{[^{}]*""TaskNum"":\s*10[^{}]*\}", ""));

        // With mismatched tables the menu shows a warning label instead of the Training button.
        var game = new Game(resources: copy).Run("step", "gui");
        Assert.Contains("label: Check input data!", game.Log);
        Assert.DoesNotContain("button: Training", game.Log);
        Assert.Contains("You must uniform the number of line on data(InputTaskConfig = 11 and InputAvatarConfig = 10)", game.Log);
    }
}
