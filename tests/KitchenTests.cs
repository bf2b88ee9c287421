/*
 * Tests the kitchen reached through Game.Kitchen: step hand-over timing, the reactions key R plays
 * for earlier steps, Reset Task, the therapist menu, the step text, Exit and the per-frame CSV
 * log. The tests jump between steps by writing Database fields such as Now and the _tMana flags.
 * They then run frames, keys and menu clicks as host commands and check positions, flags, logged
 * lines and the written file.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class KitchenTests
{
    static bool Near(Vector3 a, Vector3 b) { return (a - b).magnitude < 1e-3f; }

    [Fact]
    public void StepsPlayTheirClipOnceAndHandOverAfterFiveSeconds()
    {
        var game = Game.Kitchen();
        Assert.Equal(1, Game.Db.Now);
        Assert.True(Game.Db._tMana[1].Task);
        // In 300 frames step 1's clip must be logged exactly once, not replayed each frame.
        game.Run("step 300");
        Assert.Single(game.Log, "Playing clip task1");

        Game.Db._tMana[1].Comp = true;
        // With Comp set, 299 frames still keep step 1 and two more move Now to 2. The hand-over
        // therefore falls after frame 300, which is 5 s at the 1/60 s frame time the frame log
        // test shows.
        game.Run("step 299");
        Assert.Equal(1, Game.Db.Now);
        game.Run("step 2");
        Assert.Equal(2, Game.Db.Now);
        Assert.True(Game.Db._tMana[2].Task);
        game.Run("step");
        Assert.Contains("Playing clip task2", game.Log);

        // A completed step 10 waits the same time and then ends the task: Now returns to 0 and
        // step 0 becomes active.
        Game.Db.Now = 10;
        Game.Db._tMana[10].Task = Game.Db._tMana[10].Comp = true;
        game.Run("step 301");
        Assert.Equal(0, Game.Db.Now);
        Assert.True(Game.Db._tMana[0].Task);
    }

    [Fact]
    public void KeyRCompletesTheEarlierStepsAndTheirReactionsShow()
    {
        var game = Game.Kitchen();
        Vector3 door = Game.Position("FilterDoor"), cap = Game.Position("capot_cafetiere");
        Game.Db.Now = 3;
        // Key R at Now 3 completes steps 1 and 2 but not 3. After 90 frames the filter door has
        // moved 2.4 in x and the filter sits 0.8 above it.
        game.Run("key R", "step 90");
        Assert.True(Game.Db._tMana[1].Comp && Game.Db._tMana[2].Comp && !Game.Db._tMana[3].Comp);
        Assert.True(Near(Game.Position("FilterDoor"), door + new Vector3(2.4f, 0, 0)));
        Assert.True(Near(Game.Position("Filter"), Game.Position("FilterDoor") + new Vector3(0, 0.8f, 0)));

        Game.Db.Now = 5;
        // At Now 5 the door is back at its start and the cap is 2 lower in x. At Now 7 the pot
        // sits 0.5 above its target and the cap is back.
        game.Run("key R", "step 90");
        Assert.True(Near(Game.Position("FilterDoor"), door));
        Assert.True(Near(Game.Position("capot_cafetiere"), cap - new Vector3(2, 0, 0)));

        Game.Db.Now = 7;
        game.Run("key R", "step 90");
        Assert.True(Near(Game.Position("CoffeePot"), Game.Position("CoffeePotTarget") + new Vector3(0, 0.5f, 0)));
        Assert.True(Near(Game.Position("capot_cafetiere"), cap));

        Game.Db.Now = 10;
        // At Now 10 one frame is enough for both sounds and the steam to start. The sugar sits 0.5
        // below its target, and the cup content is at y 5.8 with scale (1.2, 0.1, 1.2).
        game.Run("key R", "step");
        Assert.True(Game.Find("CoffeeMaker").GetComponent<AudioSource>().isPlaying);
        Assert.True(Game.Find("Cup").GetComponent<AudioSource>().isPlaying);
        Assert.True(Game.Find("Steam").GetComponent<ParticleSystem>().isPlaying);
        Assert.True(Near(Game.Position("CubeSugar"), Game.Position("SugarTarget") - new Vector3(0, 0.5f, 0)));
        Assert.Equal(5.8f, Game.Position("CupContent").y, 3);
        Assert.Equal(new Vector3(1.2f, 0.1f, 1.2f), Game.Find("CupContent").transform.localScale);
    }

    [Fact]
    public void ResetPutsTheStepsAndTheItemsBack()
    {
        var game = Game.Kitchen();
        string[] items = { "FilterDoor", "Filter", "GroundCoffee", "WaterPot", "CoffeePot", "CubeSugar", "Milk", "CupContent" };
        // Start positions are taken before any reaction runs. Key R at Now 10 then moves the
        // items, and three are also shifted by hand, so Reset Task must bring back every one.
        Vector3[] start = items.Select(Game.Position).ToArray();
        Game.Db.Now = 10;
        game.Run("key R", "step 90");
        Game.Find("GroundCoffee").transform.position += Vector3.one;
        Game.Find("WaterPot").transform.position += Vector3.one;
        Game.Find("Milk").transform.position += Vector3.one;

        game.Run("key M", "step", "click Reset Task", "step 90");
        for (int i = 0; i < items.Length; i++) Assert.True(Near(Game.Position(items[i]), start[i]), items[i]);
        Assert.Equal(1, Game.Db.Now);
        var config = TaskConfiguration._tConfigInstance;
        for (int i = 2; i <= 10; i++)
        {
            Assert.False(Game.Db._tMana[i].Comp || Game.Db._tMana[i].Task);
            // Reset also restores each step's InstTime from its TaskConfiguration row.
            Assert.Equal(config._tConfig[i].InstructTime, Game.Db._tMana[i].InstTime);
        }
    }

    [Fact]
    public void TherapistMenuChangesTheSettings()
    {
        // One + and four - clicks, each followed by a frame, must leave errorlessTime at 1.
        var game = Game.Kitchen().Run("key M", "step", "click +", "step", "click -", "step", "click -", "step", "click -", "step", "click -", "step");
        Assert.Equal(1, Game.Db.errorlessTime);

        // L sets handedness 1 both in Database and in the milk view and turns CoffeePot to y 180.
        // R later turns WaterPot back to y 0.
        game.Run("click L", "step");
        Assert.Equal(1, Game.Db.handedness);
        Assert.Equal(1, Game.Db._MilkView.handedness);
        Assert.Equal(180f, Game.Find("CoffeePot").transform.eulerAngles.y, 3);
        game.Run("key M", "step", "click R", "step");
        Assert.Equal(0f, Game.Find("WaterPot").transform.eulerAngles.y, 3);

        // Each toggle is clicked once: TrackIR starts, voice goes off, and Dialect EN switches to
        // French with the French prompts loaded. Clicking FR and then JP brings the language back
        // to en.
        game.Run("key M", "step", "click TrackIR on/off", "step", "click Text on/off", "step", "click Voice on/off", "step", "click Dialect : EN", "step");
        Assert.True(TrackIRCamera._TrackIRInstance.running);
        Assert.False(Game.Db._TaskManager.On_sound);
        Assert.Equal("fr", Game.Db.language);
        Assert.Equal("Appuie sur le bouton bleu pour ouvrir la porte.", AvatarConfiguration._aConfigInstance._aConfig[1].VerbalPrompt2);
        game.Run("click Dialect : FR", "step", "click Dialect : JP", "step");
        Assert.Equal("en", Game.Db.language);

        // While the ghost acts, Reset Task must leave Now at 4.
        Game.Db.GhostPerformAction = true;
        Game.Db.Now = 4;
        game.Run("click Reset Task", "step 2");
        Assert.Equal(4, Game.Db.Now);

        game.Run("click Main menu", "step");
        Assert.Equal("Start", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void TheStepTextShowsTheInstructionThenThePraiseUntilTextIsTurnedOff()
    {
        // The "gui" command logs the GUI pass as "box:" and "label:" lines, and the asserts read
        // those lines.
        var game = Game.Kitchen().Run("gui");
        var row = TaskConfiguration._tConfigInstance._tConfig[1];
        Assert.Contains("box: 1", game.Log);
        Assert.Contains("label: " + row.Instruction, game.Log);
        Game.Db._tMana[1].Comp = true;
        game.Run("step", "gui");
        Assert.Contains("label: " + row.praise, game.Log);

        game.Log.Clear();
        // With text turned off, no label line is logged at all.
        game.Run("key M", "step", "click Text on/off", "step 2", "gui");
        Assert.DoesNotContain(game.Log, l => l.StartsWith("label: "));
    }

    [Fact]
    public void MenuExitEndsThePlayer()
    {
        // Exit must request a quit and clear the Database instance.
        Game.Kitchen().Run("key M", "step", "click Exit", "step");
        Assert.True(Player.QuitRequested);
        Assert.Null(Database._DatabaseInstance);
    }

    [Fact]
    public void FrameLogHasTheHeaderThenARowAFrame()
    {
        // on a machine whose culture writes a comma as the decimal separator
        var culture = System.Globalization.CultureInfo.CurrentCulture;
        // A de-DE culture writes decimal commas, so every row must still split on commas into as
        // many fields as the header. The finally block restores the culture for later tests.
        System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
        try
        {
            var game = Game.Kitchen();
            string file = Directory.GetFiles(Application.dataPath, "Data_*.csv").Single();
            // Lines written during Game.Kitchen are counted first. "step 3" plus two single steps
            // add five rows, so "key B" adds no row of its own.
            int before = File.ReadAllLines(file).Length;
            game.Run("step 3", "key B", "step", "step");
            string[] lines = File.ReadAllLines(file);
            string[] header = lines[0].Split(',').Select(h => h.Trim()).ToArray();
            Assert.Equal("Time", header[0]);
            Assert.Equal(before + 5, lines.Length);
            string[][] rows = lines.Skip(1).Select(l => l.Split(',').Select(v => v.Trim()).ToArray()).ToArray();
            Assert.All(rows, r => Assert.Equal(header.Length, r.Length));
            int task = System.Array.IndexOf(header, "Task"), push = System.Array.IndexOf(header, "Push");
            Assert.Equal("1", rows[^1][task]);
            // Exactly one row in the file has Push True, and it is the second-to-last, the frame
            // right after key B. The first row's time is 1/60 written as a float.
            Assert.Equal(new[] { "True" }, rows.Where(r => r[push] == "True").Select(r => r[push]));
            Assert.Equal("True", rows[^2][push]);
            Assert.Equal("0.016666668", rows[0][0]);
        }
        finally { System.Globalization.CultureInfo.CurrentCulture = culture; }
    }
}
