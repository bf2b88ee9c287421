/*
 * Drives the kitchen with simulated tracking. The host commands "hand", "turn", "grip", "open" and
 * "hand X off" set a tracked hand. The tests read HandData's static fields, the ObjectSettings
 * flags on items, and Database's _grabbedName. The local Kitchen(now) helper lets grasping be
 * tried on a step's own item, and the last test runs a recorded command file through the whole
 * task.
 */
using UnityEngine;
using Xunit;

public class HandTests
{
    static bool Near(Vector3 a, Vector3 b) { return (a - b).magnitude < 1e-3f; }

    /// <summary>The kitchen with step 'now' active in place of step 1.</summary>
    static Game Kitchen(int now)
    {
        // Clears step 1's Task flag and sets it for step now together with Now, so exactly one
        // step is active. Comp flags are left as Game.Kitchen set them.
        var game = Game.Kitchen();
        Game.Db.Now = now;
        Game.Db._tMana[1].Task = false;
        Game.Db._tMana[now].Task = true;
        return game;
    }

    [Fact]
    public void HandDataFollowsTheTrackedHandAndIsZeroedWhenLost()
    {
        // A hand at (1, 8, -3) turned 90 degrees about y with a full grip must appear in HandData
        // as that position and turn, confidence 1 and grab strength 1, with the first fingertip at
        // joint R03 and palm_R on the hand.
        var game = Game.Kitchen().Run("hand R 1 8 -3", "turn R 0 90 0", "grip R", "step 2");
        Assert.True(Near(new Vector3(1, 8, -3), HandData.r_handPos));
        Assert.Equal(90f, HandData.r_handRot.eulerAngles.y, 3);
        Assert.True(Near(Game.Position("R03"), HandData.r_fingerPos[0]));
        Assert.Equal(1f, HandData.r_confidence);
        Assert.Equal(1f, HandData.r_grabStrength);
        Assert.True(Near(new Vector3(1, 8, -3), Game.Position("palm_R")));

        // Losing the hand zeroes position and confidence and deactivates the hand rig.
        game.Run("hand R off", "step");
        Assert.Equal(Vector3.zero, HandData.r_handPos);
        Assert.Equal(0f, HandData.r_confidence);
        Assert.False(Game.Find("RigidRoundHand_R").activeSelf);
    }

    [Fact]
    public void TouchingTheBlueButtonInStepOneOpensTheDoor()
    {
        var game = Game.Kitchen().Run("hand R -1.5 7 -0.6", "step 3");
        Assert.True(Game.Find("BlueButton").GetComponent<ObjectSettings>().isTouching);
        Assert.True(Game.Db._tMana[1].Comp);
    }

    [Fact]
    public void OnlyTheStepsItemIsGraspedAndItFollowsTheHandUntilOpened()
    {
        var game = Kitchen(2);
        Vector3 milk = Game.Position("Milk");
        // Milk is not step 2's item, so a left grip beside it grabs nothing and leaves it in
        // place. The 12 frames before each grip let the hand settle at the item.
        game.Run("hand L 0.4 6.4 1.3", "step 12", "grip L", "step 20");
        Assert.Null(Game.Db._grabbedName);
        Assert.True(Near(milk, Game.Position("Milk")));

        game.Run("hand L off", "hand R 2.5 6.3 3.5", "step 12", "grip R", "step 20");
        var filter = Game.Find("Filter").GetComponent<ObjectSettings>();
        Assert.Equal("Filter", Game.Db._grabbedName);
        Assert.True(filter.r_grasped && filter.r_trigger && filter.r_fingerTrigger[0] && filter.r_fingerTrigger[1]);
        // The gripped filter follows the hand and stays at the midpoint of joints R03 and R13.
        // Joint R00 must show local angles (305, 75, 290).
        game.Run("hand R 5 6 3", "step 62");
        Vector3 mid = (Game.Position("R03") + Game.Position("R13")) / 2;
        Assert.True(Near(mid, Game.Position("Filter")));
        Assert.Equal(new Vector3(305, 75, 290), Game.Find("R00").transform.localEulerAngles);

        // After "open R" nothing is grabbed, and the filter stays where it was released when the
        // hand moves on.
        game.Run("open R", "step 20");
        Assert.Null(Game.Db._grabbedName);
        Vector3 released = Game.Position("Filter");
        game.Run("hand R 6 6 3", "step 2");
        Assert.True(Near(released, Game.Position("Filter")));
    }

    [Fact]
    public void LosingTheLeftRigWhileItsModelLingersReleasesTheItemAndZeroesTheHand()
    {
        var game = Kitchen(2);
        game.Run("hand L 2.5 6.3 3.5", "step 12", "grip L", "step 20");
        Assert.Equal("Filter", Game.Db._grabbedName);
        // The left rig is switched off directly, without "hand L off". Within one frame the filter
        // must be released and l_handPos zeroed, and the cleared log must stay empty.
        Game.Find("RigidRoundHand_L").SetActive(false);
        game.Log.Clear();
        game.Run("step");
        Assert.Null(Game.Db._grabbedName);
        Assert.Equal(Vector3.zero, HandData.l_handPos);
        Assert.Empty(game.Log);
    }

    [Fact]
    public void TurningTheHandTiltsTheHeldItem()
    {
        var game = Kitchen(3);
        // With the coffee gripped, turning the hand to 270 about y must set r_rotate, give
        // r_objectRot 90 and a z tilt of 90, and start the content's particles. Turning back to 0
        // undoes all three.
        game.Run("hand R 7.4 7.1 -0.8", "step 12", "grip R", "step 20", "turn R 0 270 0", "step 70");
        var coffee = Game.Find("GroundCoffee").GetComponent<ObjectSettings>();
        Assert.True(coffee.r_rotate);
        Assert.Equal(90f, coffee.r_objectRot);
        Assert.Equal(new Vector3(0, 0, 90), Game.Find("GroundCoffee").transform.eulerAngles);
        Assert.True(Game.Find("GroundCoffeeContent").GetComponent<ParticleSystem>().isPlaying);

        game.Run("turn R 0 0 0", "step 70");
        Assert.False(coffee.r_rotate);
        Assert.Equal(Vector3.zero, Game.Find("GroundCoffee").transform.eulerAngles);
        Assert.False(Game.Find("GroundCoffeeContent").GetComponent<ParticleSystem>().isPlaying);

        // A turn made at (0, 10.5, 2.4) must neither tilt the coffee nor complete step 3.
        game.Run("hand R 0 10.5 2.4", "turn R 0 90 0", "step 200");
        Assert.False(coffee.r_rotate);
        Assert.False(Game.Db._tMana[3].Comp);
    }

    [Fact]
    public void TheWholeTaskCanBeDoneByHand()
    {
        // The command file runs from the start screen in one pass. Afterwards steps 1 to 10 are
        // complete, Now is back at 0 with step 0 active, and the cup shows the blackMilkMatte
        // material.
        new Game().Run(System.IO.File.ReadAllLines(Game.Data("whole-task.txt")));
        for (int i = 1; i <= 10; i++) Assert.True(Game.Db._tMana[i].Comp, "step " + i);
        Assert.Equal(0, Game.Db.Now);
        Assert.True(Game.Db._tMana[0].Task);
        Assert.Equal("blackMilkMatte (Instance)", Game.Find("CupContent").GetComponent<Renderer>().material.name);
    }
}
