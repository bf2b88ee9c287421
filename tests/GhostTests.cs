/*
 * Checks the Training scene's ghost hand and demonstration hand. Each test starts from
 * Game.Training with one step made current, drives frames and keys as host commands, then reads
 * scene objects and Database fields. The tests expect that setting ErrorLessState to 4 and running
 * frames lets the ghost act: GhostPerformAction turns true and DesktopConfiguration is hidden.
 * Keys Q, R, W and J, K, L switch the demonstration hand and its poses. Near compares points
 * within a distance of 0.001; looser bounds are used where only an approximate place is asserted.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class GhostTests
{
    static bool Near(Vector3 a, Vector3 b) { return (a - b).magnitude < 1e-3f; }


    [Fact]
    public void TheGhostHandCompletesStepsByItselfAndHandsControlBack()
    {
        // Steps 1, 2, 3 and 7 each get a fresh Game, because Game's constructor resets the player
        // and the event listener list. Within 1200 frames the ghost must complete the step, clear
        // GhostPerformAction and show DesktopConfiguration again.
        foreach (int now in new[] { 1, 2, 3, 7 })
        {
            var game = Game.Training(now);
            Game.Db.ErrorLessState = 4;
            game.Run("step 2");
            Assert.True(Game.Db.GhostPerformAction);
            Assert.False(Game.Find("DesktopConfiguration").activeSelf);
            game.Run("step 1200");
            Assert.True(Game.Db._tMana[now].Comp, "step " + now);
            Assert.False(Game.Db.GhostPerformAction);
            Assert.True(Game.Find("DesktopConfiguration").activeSelf);
        }
    }

    [Fact]
    public void TheGhostHandStartsFromTheUsersPalmOrItsRestPose()
    {
        // In this pass the right hand is tracked at (1, 8, -3) before the ghost starts, so the
        // ghost palm must begin within 0.1 of palm_R. The second pass has no tracked hand and
        // expects the rest pose (2.0, 5.09, -0.8).
        var game = Game.Training(1, "hand R 1 8 -3", "step 2");
        Game.Db.ErrorLessState = 4;
        game.Run("step 2");
        Assert.True((Game.Position("palm_R") - Game.Position("GhostPalm")).magnitude < 0.1f);

        game = Game.Training(1);
        Game.Db.ErrorLessState = 4;
        game.Run("step 2");
        Assert.True((new Vector3(2.0f, 5.09f, -0.8f) - Game.Position("GhostPalm")).magnitude < 0.1f);
    }

    [Fact]
    public void QShowsTheDemonstrationHandAndRHidesIt()
    {
        // Q shows the demonstration hand with the balloon flattened to scale (0, 1, 0) and
        // Sub2Filter hidden, unlike W below, which enlarges the balloon and carries the item.
        var game = Game.Training(2).Run("key Q", "step 2");
        Assert.True(Game.Find("Sub2RiggedRightHandForVK").activeSelf);
        Assert.Equal(new Vector3(0, 1, 0), Game.Find("Balloon").transform.localScale);
        Assert.False(Game.Find("Sub2Filter").activeSelf);
        // R hides the hand again and must leave ErrorFlag at 0.
        game.Run("key R", "step");
        Assert.False(Game.Find("Sub2RiggedRightHandForVK").activeSelf);
        Assert.Equal(0, Game.Db.ErrorFlag);
    }

    [Fact]
    public void WanderShowsTheBalloonAndTheDemonstrationCarriesTheItem()
    {
        var game = Game.Training(2, "hand R 1 8 -3", "step 2").Run("key W", "step 2");
        var camera = Game.Find("Sub Camera").GetComponent<Camera>();
        Assert.False(camera.enabled);
        // The sub camera turns on some frames after W. The loop allows up to 100 frames and stops
        // at the first one where it is enabled.
        for (int i = 0; i < 100 && !camera.enabled; i++) game.Run("step");
        game.Run("step", "gui");
        Assert.True(camera.enabled);
        Assert.True(Near(new Vector3(1.05f, 1, 0.6f), Game.Find("Balloon").transform.localScale));
        Assert.Equal(new Rect(0.58f, 0.57f, 0.3f, 0.3f), camera.rect);
        Assert.Contains("label: こうして欲しいんだけどなぁ", game.Log);
        Assert.True(Near(Game.Position("palm_R"), Game.Position("Sub2RArm")));

        game.Run("step 300");
        Vector3 filter = Game.Position("Filter"), root = Game.Position("Sub2Root");
        // After 300 frames the arm must sit at the filter plus the hand's Adjustment2 plus
        // Sub2Root's position, with finger Sub2R10 in the first FilterIndex pose.
        Assert.True(Near(filter + Game.Find("Sub2RArm").GetComponent<Sub2Hand>().Adjustment2 + root, Game.Position("Sub2RArm")));
        Assert.True(Quaternion.Euler(Game.Db.FilterIndex[0]) == Game.Find("Sub2R10").transform.rotation);
        Vector3 atDoor = Game.Position("FilterDoor") + new Vector3(-0.1f, 0.8f, 0.5f);
        bool carried = false;
        // Run returns the Game itself, never null, so the comparison only serves to run one frame
        // before Sub2Filter is read. The loop ends once the item reaches FilterDoor + (-0.1, 0.8,
        // 0.5).
        for (int i = 0; i < 300 && !carried; i++) carried = Near(atDoor, game.Run("step") == null ? default : Game.Position("Sub2Filter"));
        Assert.True(carried);

        // The sub camera's starting place. "click all over" must bring it back there within 120
        // frames. "click at hand" must then move it more than halfway toward the arm and point its
        // forward axis at it.
        Vector3 start = new Vector3(0.1387362f, 14.3639f, -10.70586f);
        game.Run("key M", "step", "click all over", "step 120");
        Assert.True(Near(start, Game.Position("Sub Camera")));
        game.Run("click at hand", "step 120");
        Vector3 toArm = Game.Position("Sub2RArm") - Game.Position("Sub Camera");
        Assert.True(toArm.magnitude < 0.5f * (Game.Position("Sub2RArm") - start).magnitude);
        Assert.True(Near(toArm.normalized, Game.Find("Sub Camera").transform.rotation * Vector3.forward));
    }

    [Fact]
    public void TheDemonstrationTiltsThePouringItem()
    {
        var game = Game.Training(3, "hand R 1 8 -3", "step 2").Run("key W");
        bool tilted = false;
        // The same Run-then-read pattern as above. Up to 700 frames are allowed for the coffee to
        // reach exactly 60 degrees about z.
        for (int i = 0; i < 700 && !tilted; i++) tilted = game.Run("step") != null && Game.Find("Sub2GroundCoffee").transform.eulerAngles.z == 60f;
        Assert.True(tilted);
    }

    [Fact]
    public void WithNoErrorTheBalloonStaysBetweenCameraAndAvatar()
    {
        Game.Training(2).Run("step");
        Vector3 camera = Game.Position("Main Camera"), avatar = Game.Position("ALICE(Clone)"), balloon = Game.Position("Balloon");
        Vector3 toAvatar = (avatar - camera).normalized, toBalloon = (balloon - camera).normalized;
        // Equal unit directions from the main camera mean the balloon lies on the line to the
        // avatar. It must also sit 9.2 beyond the camera in z.
        Assert.True((toAvatar - toBalloon).magnitude < 1e-3f);
        Assert.Equal(camera.z + 9.2f, balloon.z, 3);
    }

    [Fact]
    public void AStillHandAfterTheInstructionTimeIsWandering()
    {
        var game = Game.Training(2, "hand R 1 8 -3", "step 2");
        // With InstTime 0, 470 still frames are not yet wandering. A 0.5 move in y restarts the
        // count, and 470 then 490 still frames bracket the point where _wander turns true.
        Game.Db._tMana[2].InstTime = 0;
        game.Run("step 470");
        Assert.False(Game.Db._wander);
        game.Run("hand R 1 8.5 -3", "step 470");
        Assert.False(Game.Db._wander);
        game.Run("step 20");
        Assert.True(Game.Db._wander);
    }

    [Fact]
    public void PoseKeysTweenTheDemonstrationArmToThePushPose()
    {
        // After Q shows the hand, J, K and L choose poses. Once L is pressed the arm must end on
        // PushArm and finger Sub2R11 on PushIndex[1], and the arm's rotation must also appear in
        // the log as its ToString text.
        var game = Game.Training(1).Run("key Q", "step 2", "key J", "step", "key K", "step 2", "key L", "step");
        var db = Game.Db;
        Assert.True(Quaternion.Euler(db.PushArm) == Game.Find("Sub2RArm").transform.rotation);
        Assert.True(Quaternion.Euler(db.PushIndex[1]) == Game.Find("Sub2R11").transform.rotation);
        Assert.Contains(game.Log, l => l == Game.Find("Sub2RArm").transform.rotation.ToString());
    }
}
