/*
 * Tests the Replay scene playing tests/data/replay.csv: its file browser, how each row is posed
 * onto the scene, the on-screen readout, the play controls and the confidence graph marker.
 * Replay(row) copies the log into the data folder, picks it in the browser and runs frames until
 * that row is shown. At normal speed each frame reads one more line, as readCount shows. GUI.Drawn
 * lists drawn items as "button:" and "label:" lines, and Exceptions counts logged lines containing
 * "Exception", which the header line makes 1.
 */
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;

// The Replay scene on tests/data/replay.csv: a kitchen frame log (header and 33 rows, about 3.7 s
// apart) edited so that rows 0-2 are task 1, 3-5 task 2 ... 27-29 task 10, 30-32 task 0 (finished).
// Edited rows: held items by task (2 R Filter, 3 R GroundCoffee, 5 L WaterPot, 6 R CoffeePot,
// 8 L CoffeePot, 9 R CubeSugar, 10 R Milk); confidences R/L row 1 .74/.31, row 2 .76/.36,
// row 3 .04/-1, rows 10-11 .5/.8, row 20 .9/.1, else .9/.8; tilted about z: row 7 GroundCoffee 30,
// row 13 WaterPot 45, row 22 CoffeePot 40, Milk row 26 10, row 27 30, row 28 10; row 16 at 59.73 s;
// hands at (±(1 + k/10), 8, -2) turned 5k degrees about y, finger joints turned about x.
public class ReplayTests
{
    static string Data() { return Game.Data("replay.csv"); }

    static DataImporter Importer { get { return Game.Find("DataImporter").GetComponent<DataImporter>(); } }

    static bool Near(Vector3 a, Vector3 b) { return (a - b).magnitude < 1e-3f; }

    static bool Pouring(string content) { return Game.Find(content).GetComponent<ParticleSystem>().isPlaying; }

    static int Exceptions(Game game) { return game.Log.Count(l => l.Contains("Exception")); }

    /// <summary>The log chosen in the browser and played up to record row (0 is the first after the header).</summary>
    static Game Replay(int row)
    {
        // Each Game gets a new temporary data folder, so this copy never meets an earlier test's
        // file.
        var game = new Game("Replay");
        File.Copy(Data(), Path.Combine(Application.dataPath, "replay.csv"));
        // the pass that chooses the file, then the header line (not a number: one FormatException)
        return game.Run("step", "click replay.csv", "step", "step " + (row + 2));
    }

    [Fact]
    public void ChoosingALogInTheBrowserStartsItsPlayback()
    {
        // The log sits in a logs subfolder, so the browser must be entered there and ".." must
        // climb back out.
        var game = new Game("Replay");
        Directory.CreateDirectory(Path.Combine(Application.dataPath, "logs"));
        File.Copy(Data(), Path.Combine(Application.dataPath, "logs", "replay.csv"));
        // closing the browser before a log is chosen leaves it open
        game.Run("step", "click ブラウザを閉じる", "step", "click logs", "step", "step");
        Assert.Contains("button: replay.csv", GUI.Drawn);
        Assert.Contains("button: ブラウザを閉じる", GUI.Drawn);
        game.Run("click ..", "step", "step");
        Assert.Contains("button: logs", GUI.Drawn);
        game.Run("click logs", "step", "click replay.csv", "step");
        // 34 lines are the header plus 33 rows.
        Assert.Equal(34, Importer.dataLength);
        Assert.True(Importer.playing && !Importer.browsing);

        game.Run("step 3", "gui");
        Assert.Equal(3, Importer.readCount);
        Assert.Contains("label: タスク1 ： 青いボタンを押す", game.Log);
        Assert.Contains("button: ブラウザを開く", game.Log);
        // Opening the browser stops playback at readCount 4, and closing it resumes playback,
        // which reads one more line.
        game.Run("click ブラウザを開く", "step", "step 5");
        Assert.False(Importer.playing);
        Assert.Equal(4, Importer.readCount);
        Assert.Contains("button: replay.csv", GUI.Drawn);
        game.Run("click ブラウザを閉じる", "step 2");
        Assert.Equal(5, Importer.readCount);
    }

    [Fact]
    public void PlayingShowsEachRecordAndPosesTheScene()
    {
        var game = Replay(1);
        // Row 1 is task 1 at about 3.7 s, shown as 00:04. Right confidence .74 shows as 中 (7) and
        // left .31 as 低 (3). With k = 1 the hands are at (±1.1, 8, -2) and the right arm is turned
        // 5 degrees about y.
        Assert.Subset(GUI.Drawn.ToHashSet(), new[] { "label: タスク1 ： 青いボタンを押す", "label: 00 : 04", "label: 中 （7）", "label: 低 （3）" }.ToHashSet());
        Assert.True(Near(Game.Position("RightArm"), new Vector3(1.1f, 8, -2)) && Near(Game.Position("LeftArm"), new Vector3(-1.1f, 8, -2)));
        Assert.Equal(5, Game.Find("RightArm").transform.eulerAngles.y, 2);
        Assert.Equal(21, Game.Find("LeftIndex2").transform.eulerAngles.x, 2);

        game.Run("step 3");
        // Row 4 (task 2) holds the filter. Row 7 (task 3) tilts GroundCoffee 30, so it pours and
        // SetFilter replaces Filter. Rows 13, 22 and 27 tilt WaterPot, CoffeePot and Milk in turn.
        Assert.True(Near(Game.Position("Filter"), new Vector3(-0.6f, 7.5f, 1.5f)));
        game.Run("step 3");
        Assert.Subset(GUI.Drawn.ToHashSet(), new[] { "label: タスク3 ： コーヒーの粉を入れる", "label: GroundCoffee" }.ToHashSet());
        Assert.True(Pouring("GroundCoffeeContent"));
        Assert.Null(GameObject.Find("Filter"));
        Assert.True(Near(Game.Position("SetFilter"), new Vector3(-0.6f, 7.5f, 2)));
        game.Run("step 6");
        Assert.True(Pouring("WaterPotContent") && !Pouring("GroundCoffeeContent"));
        Assert.True(Game.Position("capot_cafetiere").x < -3.1f);
        game.Run("step 9");
        Assert.True(Pouring("CoffeePotContent"));
        game.Run("step 5");
        Assert.True(Pouring("MilkContent"));
        Assert.Null(GameObject.Find("CubeSugar"));
        Assert.True(Game.Position("CupContent").y > 5.7f);

        game.Run("click ブラウザを開く", "step", "step");
        // Opening the browser puts items back at their start places and removes SetFilter.
        Assert.True(Near(Game.Position("Filter"), new Vector3(1, 6.3f, 1.5f)) && Near(Game.Position("CubeSugar"), new Vector3(3.5f, 7.3f, 0.5f)));
        Assert.Null(GameObject.Find("SetFilter"));
    }

    [Fact]
    public void ControlsPauseChangeSpeedLoopSeekAndLeave()
    {
        var game = Replay(0).Run("click ||", "step 3");
        Assert.Equal(3, Importer.readCount);
        Assert.Contains("button: ▶", GUI.Drawn);
        // Starting from x 1/1, two 下げる and one 上げる leave x 1/2, so 4 frames read 2 lines.
        game.Run("click ▶", "step", "click 下げる", "step", "click 下げる", "step", "click 上げる", "step", "step");
        Assert.Contains("label: x  1 / 2", GUI.Drawn);
        float count = Importer.readCount;
        game.Run("step 4");
        Assert.Equal(count + 2, Importer.readCount);

        // Loop start is set and loop end 6 frames later; 8 more frames must keep readCount within
        // the loop. The only exception is the header's.
        game.Run("click 開始", "step 6", "click 終了", "step", "step 8");
        Assert.True(Importer.loopIn && Importer.loopOut);
        Assert.InRange(Importer.readCount, Importer.loopInCount, Importer.loopOutCount);
        Assert.Equal(1, Exceptions(game));
        // Reset clears the loop, and 80 frames are enough to reach the last of the 34 lines.
        game.Run("click リセット", "step", "step 80");
        Assert.Equal(34, Importer.readCount);

        // Seeking with slide 20000 shows 01:21 and with 29000 shows 01:58, and neither may add an
        // exception.
        game.Run("slide 20000", "step", "step");
        Assert.Contains("label: 01 : 21", GUI.Drawn);
        game.Run("slide 29000", "step", "step 3");
        Assert.Contains("label: 01 : 58", GUI.Drawn);
        Assert.Equal(1, Exceptions(game));
        game.Run("click 戻る", "step");
        Assert.Equal("Start", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void GraphMarkerFollowsTheCountAndTheRightConfidence()
    {
        var game = Replay(1);
        // The test's formula puts x at -5 + readCount × 3/99 and y at the right confidence × 5. At
        // row 1, readCount 3 and .74 give -5 + 9/99 and 3.7; one frame later, readCount 4 and .76
        // give y 3.8.
        Assert.True(Near(Game.Find("Plot").transform.localPosition, new Vector3(-5 + 3 * 3f / 99, 0.74f * 5, 20)));
        game.Run("step");
        Assert.True(Near(Game.Find("Plot").transform.localPosition, new Vector3(-5 + 4 * 3f / 99, 0.76f * 5, 20)));
    }

    [Fact]
    public void ReadoutRoundsTheTimeAndBandsTheConfidence()
    {
        var game = Replay(2);
        // Row 2 is about 7.4 s, shown as 00:07; .76 shows as 高 (8) and .36 as 中 (4). Row 3 shows
        // .04 as 低 (0) and -1 as 中 (-10). Row 16, at 59.73 s, shows 01:00, and row 30 is task 0.
        Assert.Subset(GUI.Drawn.ToHashSet(), new[] { "label: 00 : 07", "label: 高 （8）", "label: 中 （4）" }.ToHashSet());
        game.Run("step");
        Assert.Subset(GUI.Drawn.ToHashSet(), new[] { "label: 低 （0）", "label: 中 （-10）" }.ToHashSet());
        game.Run("step 13");
        Assert.Contains("label: 01 : 00", GUI.Drawn);
        game.Run("step 14");
        Assert.Contains("label: タスク0 ： 終了", GUI.Drawn);
    }

    [Fact]
    public void ItemsPourByTheirTiltAndAHeldItemTakesTheHandsTurn()
    {
        // Row 22 tilts CoffeePot 40, so it pours. Milk tilted 10 does not pour in row 26 but does
        // in row 28, where task 10 has it held in the right hand; row 29 has no tilt, so pouring
        // stops.
        var game = Replay(22);
        Assert.True(Pouring("CoffeePotContent"));
        Assert.Equal(180, Game.Find("CoffeePot").transform.eulerAngles.y, 2);
        game.Run("step 4");
        Assert.False(Pouring("CoffeePotContent") || Pouring("MilkContent"));
        game.Run("step");
        Assert.True(Pouring("MilkContent"));
        game.Run("step");
        Assert.True(Pouring("MilkContent"));
        game.Run("step");
        Assert.False(Pouring("MilkContent"));
    }

    [Fact]
    public void CapMovesOnlyInStepFiveAndTheCupFillsAfterStepEight()
    {
        // Paused on row 13 (task 5), the cap ends at x -5. After one frame of play it is back at x
        // -3 with the cup content still at 5.6, and playing on raises the content to 6.4.
        var game = Replay(13).Run("click ||", "step 70");
        Assert.Equal(new Vector3(-5, 9, 2.5f), Game.Position("capot_cafetiere"));
        game.Run("click ▶", "step", "click ||", "step 70");
        Assert.Equal(new Vector3(-3, 9, 2.5f), Game.Position("capot_cafetiere"));
        Assert.Equal(5.6f, Game.Position("CupContent").y, 4);
        game.Run("click ▶", "step 20", "step 70");
        Assert.Equal(6.4f, Game.Position("CupContent").y, 4);
    }

    [Fact]
    public void SetFilterAndRightHandFollowThePlayback()
    {
        // Row 9 is task 4. RightHand(Clone) exists during playback, is removed while the browser
        // is open, and returns with SetFilter when the browser closes.
        var game = Replay(9);
        Assert.True(Near(Game.Position("SetFilter"), new Vector3(-3, 7.5f, 2)));
        Assert.True(Near(Game.Position("ObjectSpawner"), new Vector3(-2.8f, 8.3f, 2.3f)));
        Assert.NotNull(GameObject.Find("RightHand(Clone)"));
        game.Run("click ブラウザを開く", "step", "step");
        Assert.Null(GameObject.Find("RightHand(Clone)"));
        game.Run("click ブラウザを閉じる", "step", "step");
        Assert.NotNull(GameObject.Find("RightHand(Clone)"));
        Assert.NotNull(GameObject.Find("SetFilter"));
    }

    [Fact]
    public void SpeedStaysInOneToTenALoopEndMustFollowItsStartAndANewLogStartsOver()
    {
        // Speed stays within range: 上げる at x 1/1 leaves it there, and ten 下げる stop at x 1/10.
        var game = Replay(0).Run("click 上げる", "step", "step");
        Assert.Contains("label: x  1 / 1", GUI.Drawn);
        for (int i = 0; i < 10; i++) game.Run("click 下げる", "step");
        game.Run("step");
        Assert.Contains("label: x  1 / 10", GUI.Drawn);

        // An end clicked one frame after the start must be refused: loopOut stays false and
        // loopOutCount stays 34, the line count.
        game.Run("click 開始", "step", "click 終了", "step");
        Assert.True(Importer.loopIn);
        Assert.False(Importer.loopOut);
        Assert.Equal(34, Importer.loopOutCount);
        game.Run("click リセット", "step");
        Assert.False(Importer.loopIn);

        // Choosing a log again resets the speed to x 1/1, clears the loop and restarts at
        // readCount 1.
        game.Run("click 開始", "step", "click ブラウザを開く", "step", "click replay.csv", "step", "step");
        Assert.Contains("label: x  1 / 1", GUI.Drawn);
        Assert.False(Importer.loopIn);
        Assert.Equal(1, Importer.readCount);
    }
}
