/*
 * Runs the Training scene and checks the avatar's prompting: the timed rise of ErrorLessState, the
 * avatar's state names and animator flags at each level, positions taken from the avatar
 * configuration, voice clips and written labels, the VR speech bubble and the spotlight.
 * Game.Training(n) starts at a given step. Tests often set Game.Db.ErrorLessState directly and
 * then step so the avatar reacts. Flat measures distance in the horizontal plane, ignoring height.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class TrainingTests
{
    static float Flat(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, 0, a.z - b.z).magnitude; }


    [Fact]
    public void TheAvatarAppearsAndDetectorFindsIt()
    {
        var game = new Game().Run("step", "click Training", "step 3");
        var avatar = Game.Find("ALICE(Clone)");
        Assert.NotNull(avatar);
        var config = AvatarConfiguration._aConfigInstance;
        // The avatar spawns at the InductivePos of the Base row of the avatar configuration.
        Assert.Equal(config._aConfig[config.Base].InductivePos, avatar.transform.position);
        Assert.NotNull(Game.Db._agent);
        Assert.Equal(2, StartMenu.SFLAG);
    }

    [Fact]
    public void PromptsEscalateWithTimeAndStartStepOneAfterTheWaitingRow()
    {
        // errorlessTime counts in units of 60 steps: with 3 the level reaches 1 within 192 steps
        // (3 × 60 = 180), and once step 1 begins with a limit of 10, 601 steps pass the 600
        // needed.
        var game = new Game("Training").Run("step 2");
        Assert.Equal(3, Game.Db.errorlessTime);
        game.Run("step 190");
        Assert.Equal(1, Game.Db.ErrorLessState);
        game.Run("step 540");
        Assert.Equal(1, Game.Db.Now);
        Assert.Equal(0, Game.Db.ErrorLessState);
        Assert.Equal(10, Game.Db.errorlessTime);
        game.Run("step 601");
        Assert.Equal(1, Game.Db.ErrorLessState);

        // A level of 5 does not rise further after another full interval.
        Game.Db.ErrorLessState = 5;
        game.Run("step 601");
        Assert.Equal(5, Game.Db.ErrorLessState);
    }

    [Fact]
    public void AfterResetTaskFromTheMenuTheAvatarStaysWhereItIsPutAndThePromptsEscalateAgain()
    {
        // M opens the menu, and Reset Task restarts step 1 at level 0.
        var game = new Game("Training").Run("step 2", "key M", "step", "click Reset Task", "step 2");
        Assert.Equal(1, Game.Db.Now);
        Assert.Equal(0, Game.Db.ErrorLessState);
        game.Run("step 120");
        Assert.Equal(new Vector3(0, 6.46047f, 0), Game.Position("ALICE(Clone)"));
        // 120 steps have already passed, so this run ends 10 steps past errorlessTime × 60.
        game.Run("step " + (Game.Db.errorlessTime * 60 - 110));
        Assert.Equal(1, Game.Db.ErrorLessState);
    }

    [Fact]
    public void ANewStepResetsTheLevelAndGraspingItsItemRestartsTheTimer()
    {
        var game = Game.Training(3).Run("step 300");
        // Grabbing the step's item restarts the timer: 400 steps after the grab the level is still
        // 0, and 201 more, 601 in all, raise it to 1.
        Game.Db._grabbedName = "GroundCoffee";
        game.Run("step 400");
        Assert.Equal(0, Game.Db.ErrorLessState);
        game.Run("step 201");
        Assert.Equal(1, Game.Db.ErrorLessState);

        // Moving to step 4 resets the level and returns GroundCoffee to (7.4, 7.3, -0.8) even
        // though it was lifted away.
        Game.Find("GroundCoffee").transform.position = new Vector3(0, 20, 0);
        Game.Db.Now = 4;
        game.Run("step");
        Assert.Equal(0, Game.Db.ErrorLessState);
        Assert.Equal(new Vector3(7.4f, 7.3f, -0.8f), Game.Position("GroundCoffee"));
    }

    [Fact]
    public void StateMovesTheAvatarAndTheTarget()
    {
        var game = Game.Training(2);
        var animator = Game.Db._animator;
        Assert.Equal("VerbalPrompt1", Game.Db._AvatarState);
        Assert.True(animator.GetBool("Idle"));
        var alice = Game.Find("Alice").transform;
        Vector3 camera = Game.Position("Main Camera");
        // At level 0 the avatar idles and faces the camera in the horizontal plane.
        Assert.True((alice.rotation * Vector3.forward - new Vector3(camera.x - alice.position.x, 0, camera.z - alice.position.z).normalized).magnitude < 1e-3f);

        Game.Db.ErrorLessState = 1;
        game.Run("step");
        Assert.Equal("VerbalPrompt2", Game.Db._AvatarState);

        var config = AvatarConfiguration._aConfigInstance;
        Vector3 target = Game.Position("Target");
        // Level 2 sends the avatar walking toward the Target, which sits at the CollaborativePos
        // of the current line; it stops within 0.3 horizontal units of it.
        Assert.Equal(config._aConfig[Game.Db.Line].CollaborativePos, target);
        Game.Db.ErrorLessState = 2;
        game.Run("step 2");
        Assert.True(animator.GetBool("walk"));
        Assert.Equal("PhysicalPrompt1", Game.Db._AvatarState);
        game.Run("step 300");
        Assert.Equal("StopWalking", Game.Db._AvatarState);
        Assert.False(animator.GetBool("walk"));
        Assert.True(Flat(Game.Position("ALICE(Clone)"), target) < 0.3f);

        Game.Db.ErrorLessState = 3;
        game.Run("step");
        Assert.Equal("Pushing", Game.Db._AvatarState);
        Assert.True(animator.GetBool("Pushing"));
        Game.Db.ErrorLessState = 4;
        game.Run("step");
        Assert.Equal("AutoCompletion", Game.Db._AvatarState);

        // Completing step 2 switches to Thanks and moves Target back to InductivePos, and the
        // avatar walks back near the origin.
        Game.Db._tMana[2].Comp = true;
        game.Run("step");
        Assert.Equal("Thanks", Game.Db._AvatarState);
        Assert.Equal(config._aConfig[Game.Db.Line].InductivePos, Game.Position("Target"));
        game.Run("step 200");
        Assert.True(Flat(Game.Position("ALICE(Clone)"), Vector3.zero) < 0.3f);
        Assert.False(animator.GetBool("walk"));
    }

    [Fact]
    public void TheAvatarSaysAndVoicesThePrompt()
    {
        // The first prompt is shown as a label, and its clip plays exactly once, still once after
        // 100 more steps.
        var game = Game.Training(1).Run("gui");
        var words = AvatarConfiguration._aConfigInstance._aConfig[1];
        Assert.Contains("label: " + words.VerbalPrompt1, game.Log);
        Assert.Single(game.Log, "Playing clip VerbalPrompt1");
        game.Run("step 100");
        Assert.Single(game.Log, "Playing clip VerbalPrompt1");

        // With written and voice output off, the label leaves the menu dump and the next clip is
        // not played; turning text back on and switching the dialect gives text containing
        // "Appuie".
        game.Run("key M", "step", "click Written on/off", "step", "click Voice on/off", "step", "gui");
        // Only the log after the last menu dump is searched, since the label was already logged
        // earlier.
        Assert.DoesNotContain("label: " + words.VerbalPrompt1, game.Log.Skip(game.Log.LastIndexOf("button: Main menu")));
        Game.Db.ErrorLessState = 1;
        game.Run("step 2");
        Assert.DoesNotContain("Playing clip VerbalPrompt2", game.Log);

        game.Run("click Written on/off", "step", "click Dialect : EN", "step", "gui");
        Assert.Contains("label: " + AvatarConfiguration._aConfigInstance._aConfig[1].VerbalPrompt2, game.Log);
        Assert.Contains("Appuie", AvatarConfiguration._aConfigInstance._aConfig[1].VerbalPrompt2);
    }

    [Fact]
    public void PullingVoicesPhysicalPromptTwoAndShowsTheRopeUntilAutoCompletion()
    {
        var game = Game.Training(8);
        // Level 2 alone shows no rope and plays no PhysicalPrompt2; level 3 at step 8 starts
        // pulling with the rope, which is removed at level 4.
        Game.Db.ErrorLessState = 2;
        game.Run("step 400");
        Assert.Null(Game.Find("ROPE(Clone)"));
        Assert.DoesNotContain("Playing clip PhysicalPrompt2", game.Log);
        Game.Db.ErrorLessState = 3;
        game.Run("step 2");
        Assert.Equal("Pulling", Game.Db._AvatarState);
        Assert.Contains("Playing clip PhysicalPrompt2", game.Log);
        Assert.NotNull(Game.Find("ROPE(Clone)"));
        Game.Db.ErrorLessState = 4;
        game.Run("step 2");
        Assert.Null(Game.Find("ROPE(Clone)"));
    }

    [Fact]
    public void OnAButtonStepTheAvatarPullsToo()
    {
        // At step 1, level 3 also gives Pulling, but no rope appears.
        var game = Game.Training(1);
        Game.Db.ErrorLessState = 2;
        game.Run("step 400");
        Game.Db.ErrorLessState = 3;
        game.Run("step 2");
        Assert.Equal("Pulling", Game.Db._AvatarState);
        Assert.Null(Game.Find("ROPE(Clone)"));
    }

    [Fact]
    public void InVRTheSpeechBubbleShowsThePrompt()
    {
        Scenes.VREnabled = true;
        try
        {
            // In VR the prompt goes into the speech bubble's Text with a trailing newline, and the
            // bubble stays visible after 200 steps.
            var game = Game.Training(1);
            Assert.True(Game.Find("Image").GetComponent<UnityEngine.UI.Image>().enabled);
            Assert.Equal(AvatarConfiguration._aConfigInstance._aConfig[1].VerbalPrompt1 + "\n", Game.Find("Text").GetComponent<UnityEngine.UI.Text>().text);
            game.Run("step 200");
            Assert.True(Game.Find("Image").GetComponent<UnityEngine.UI.Image>().enabled);
            Assert.True(Game.Find("Text").GetComponent<UnityEngine.UI.Text>().enabled);
        }
        finally { Scenes.VREnabled = false; }
    }

    [Fact]
    public void TheLightFollowsTheAvatarAndBlinks()
    {
        var game = Game.Training(8);
        // The light sits 2.5 above the avatar. B makes it blink, so it must be off at least once
        // within 30 steps; a second B leaves it on, and level 4 turns it off.
        var light = Game.Find("spotLight").GetComponent<Light>();
        Assert.Equal(Game.Position("ALICE(Clone)") + new Vector3(0, 2.5f, 0), Game.Position("spotLight"));
        Assert.True(light.enabled);
        game.Run("key B");
        bool blinked = false;
        for (int i = 0; i < 30; i++) { game.Run("step"); blinked |= !light.enabled; }
        Assert.True(blinked);
        game.Run("key B", "step 30");
        Assert.True(light.enabled);
        Game.Db.ErrorLessState = 4;
        game.Run("step 2");
        Assert.False(light.enabled);

        // CallAvatar, AvatarSounds and AvatarWords each inherit AvatarMaster.Update: a key press counts three times.
        Vector3 size = Game.Find("Alice").transform.localScale;
        // Two presses up and one down net one press, counted three times: 3 × 0.01 gives the 0.03
        // growth.
        game.Run("key UpArrow", "step", "key UpArrow", "step", "key DownArrow", "step");
        Assert.Equal(size + Vector3.one * 0.03f, Game.Find("Alice").transform.localScale);
    }
}
