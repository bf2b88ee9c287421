/*
 * Exercises the Sandbox scene: grabbing with either hand, the finger-closure test, ray targeting,
 * the scene's own movement toward the hand, the RaycastTest distances and the SlidingMax helper.
 * Hands are placed and gripped through command strings. Results are read from Game.Db, from the
 * GrabRight and GrabLeft components on HandController, and from object positions. Near treats
 * vectors closer than 1e-3 units as equal.
 */
using System.IO;
using System.Linq;
using Leap.Unity.Graphing;
using UnityEngine;
using Xunit;

public class SandboxTests
{
    static bool Near(Vector3 a, Vector3 b) { return (a - b).magnitude < 1e-3f; }

    /// <summary>
    /// The object is looked up again on each access, so it reflects the current HandController
    /// component.
    /// </summary>
    static GrabRight Right { get { return Game.Find("HandController").GetComponent<GrabRight>(); } }

    [Fact]
    public void FingersClosingOnATouchedItemCarryItUntilOpened()
    {
        // The hand rests on the milk for two steps before gripping, so its trigger is touched when
        // the fingers close; after the move the milk must sit at the midpoint of R_ThumbEND and
        // R_IndexEND.
        var game = new Game("Sandbox").Run("hand R 0.4 6.4 1.3", "step 2", "grip R", "step", "hand R 3 8 -2", "step");
        Vector3 mid = (Game.Position("R_ThumbEND") + Game.Position("R_IndexEND")) / 2;
        Assert.True(Near(mid, Game.Position("Milk")));
        Assert.Equal("Milk", Game.Db._grabbedName);
        // The data directory must hold exactly one file, and its last line must carry the grabbed
        // name in the third comma-separated field.
        string row = File.ReadLines(Directory.GetFiles(Application.dataPath).Single()).Last();
        Assert.Equal("Milk", row.Split(',')[2]);

        // After opening, the name becomes the text "Null" and the milk keeps the x and z where it
        // was let go while the hand moves away; y is left unchecked.
        game.Run("open R", "step", "hand R 6 8 -2", "step");
        Assert.Equal("Null", Game.Db._grabbedName);
        Assert.Equal(mid.x, Game.Position("Milk").x, 4);
        Assert.Equal(mid.z, Game.Position("Milk").z, 4);
    }

    [Fact]
    public void AHandLostWhileHoldingLetsGoSoTheOtherHandsEmptyGripWritesNull()
    {
        // The right hand grabs, moves, then is reported lost for 30 steps before the left hand
        // grabs the sugar cube, so the later release by the left hand is what writes Null.
        var game = new Game("Sandbox").Run("hand R 0.4 6.4 1.3", "step 2", "grip R", "step 2", "hand R 3 9 -3", "step 3", "hand R off", "step 30",
            "hand L 3.5 7.3 0.5", "step 2", "grip L", "step 2", "hand L -2 8 -3", "step 3");
        Assert.Equal("CubeSugar", Game.Db._grabbedName);
        game.Run("open L", "step 3");
        Assert.Equal("Null", Game.Db._grabbedName);
    }

    [Fact]
    public void ClosingBeforeTheItemsTriggerIsTouchedGrabsNothingUntilTheHandOpens()
    {
        // The grip closes while the hand is away from the milk, then the hand moves into the
        // trigger: the hand counts as grabbed but holds nothing until it opens and closes again.
        var game = new Game("Sandbox").Run("hand R 0.4 6.4 -3", "step 2", "grip R", "step", "hand R 0.4 6.4 1.3", "step 3");
        Assert.True(Game.Find("MilkCollider").GetComponent<GrabTriggerRight>().stay);
        Assert.True(Right.grabbed);
        Assert.Null(Right.grabbedObject);

        game.Run("open R", "step", "grip R", "step");
        Assert.Equal("Milk", Right.grabbedObject.name);
    }

    [Fact]
    public void TheRiggedHandsGrabWhileTheSensorReportsNoHand()
    {
        // Both hands are reported lost, yet with the rigid hand models switched on the grips still
        // pick up both items.
        var game = new Game("Sandbox").Run("hand R 0.4 6.4 1.3", "hand L 3.5 7.3 0.5", "hand R off", "hand L off");
        Game.Find("RigidRoundHand_R").SetActive(true);
        Game.Find("RigidRoundHand_L").SetActive(true);
        game.Run("step 2", "grip R", "grip L", "step");
        Assert.Equal("Milk", Right.grabbedObject.name);
        Assert.Equal("CubeSugar", Game.Find("HandController").GetComponent<GrabLeft>().grabbedObject.name);
    }

    [Fact]
    public void AnyFingerUnderItsOwnThresholdClosesTheHand()
    {
        var game = new Game("Sandbox").Run("hand R 0 9 -3", "step");
        // R43 at 1.45 units from R03 closes the hand and at 1.55 does not, while R13 at 1.05 also
        // leaves it open, so the limit differs per joint.
        Vector3 thumb = Game.Find("R03").transform.localPosition;
        Game.Find("R43").transform.localPosition = thumb + new Vector3(0, 0, 1.45f);
        game.Run("step");
        Assert.True(Right.fingerClose);

        Game.Find("R43").transform.localPosition = thumb + new Vector3(0, 0, 1.55f);
        Game.Find("R13").transform.localPosition = thumb + new Vector3(0, 0, 1.05f);
        game.Run("step");
        Assert.False(Right.fingerClose);
    }

    [Fact]
    public void EachHandArmsOnlyItsOwnGrab()
    {
        // Touching the milk with the right hand arms only the right trigger component; once the
        // right hand is lost that flag clears and the left hand takes the milk.
        var game = new Game("Sandbox").Run("hand L 0 9 -4", "hand R 0.4 6.4 1.3", "step 2");
        GameObject trigger = Game.Find("MilkCollider");
        Assert.True(trigger.GetComponent<GrabTriggerRight>().stay);
        Assert.False(trigger.GetComponent<GrabTriggerLeft>().stay);

        game.Run("hand R off", "hand L 0.4 6.4 1.3", "step 2", "grip L", "step 2");
        Assert.False(trigger.GetComponent<GrabTriggerRight>().stay);
        Assert.Equal("Milk", Game.Find("HandController").GetComponent<GrabLeft>().grabbedObject.name);
        Assert.Equal("Milk", Game.Db._grabbedName);
    }

    [Fact]
    public void WithNothingTouchedTheTargetIsTheNearestItemByRay()
    {
        // With nothing touched the target follows the hand: the coffee pot at x = -5.4, the milk
        // at x = 0.4.
        var game = new Game("Sandbox").Run("hand R -5.4 6.4 -4", "step");
        Assert.Equal("CoffeePot", Right.targetObject.name);
        game.Run("hand R 0.4 6.4 -2.5", "step");
        Assert.Equal("Milk", Right.targetObject.name);
    }

    [Fact]
    public void TheSandboxStepsTowardThePointUntilThreeApart()
    {
        // The sandbox moves 0.5 per step toward the hand's x = 5: after one step it is at 0.5, and
        // after ten more it has stopped at 2, three short of the hand.
        var game = new Game("Sandbox").Run("hand R 5 8 0", "step");
        Assert.Equal(0.5f, Game.Position("Sandbox").x);
        game.Run("step 10");
        Assert.Equal(2f, Game.Position("Sandbox").x);
    }

    [Fact]
    public void TheSandboxStopsAtTenEitherWay()
    {
        // Hands far beyond either side clamp the sandbox at x = 10 and x = -10.
        var game = new Game("Sandbox").Run("hand R 40 8 0", "step 30");
        Assert.Equal(10f, Game.Position("Sandbox").x);
        game.Run("hand R -40 8 0", "step 50");
        Assert.Equal(-10f, Game.Position("Sandbox").x);
    }

    [Fact]
    public void RaycastTestMeasuresFromTheArmToTheMilkAndKeepsTheLastArmWhenLostAndTheLastDistanceFromInsideTheMilk()
    {
        // With the hand at z = -4.7 the distance reads 7 and the fixed distance 6.2.
        var game = new Game("Sandbox").Run("hand R 0.4 6.4 -4.7", "step");
        var test = Game.Find("RaycastTest").GetComponent<RaycastTest>();
        Assert.Equal(7f, test.distance, 4);
        Assert.Equal(6.2f, test.distance_fixed, 4);

        // When the hand is lost, pos1 keeps the last arm point, one unit lower in z than the
        // placed hand.
        game.Run("hand R off", "step");
        Assert.True(Near(new Vector3(0.4f, 6.4f, -5.7f), test.pos1));

        // A hand placed inside the milk leaves distance_fixed at its earlier 6.2.
        game.Run("hand R 0.4 6.4 2.3", "step");
        Assert.Equal(6.2f, test.distance_fixed, 4);
    }

    [Fact]
    public void SlidingMaxGivesTheMaximumOfTheLastValues()
    {
        // With a window of 3 the maximum covers the newest three values: after 5, 2, 3 it is 5,
        // and on the next value the 5 drops out, leaving 3.
        var max = new SlidingMax(3);
        float[] values = { 1, 5, 2, 3, 1, 0 }, expected = { 1, 5, 5, 5, 3, 3 };
        for (int i = 0; i < values.Length; i++)
        {
            max.AddValue(values[i]);
            Assert.Equal(expected[i], max.Max);
        }
    }

    [Fact]
    public void SlidingMaxExpiresTheOldestOfAFallingRunLongerThanItsBuffer()
    {
        // Feeding 20 down to 1 into a 12-value buffer leaves 12 through 1, so the maximum is 12;
        // one more value drops the 12 and gives 11.
        var max = new SlidingMax(12);
        for (int v = 20; v > 0; v--) max.AddValue(v);
        Assert.Equal(12f, max.Max);
        max.AddValue(1);
        Assert.Equal(11f, max.Max);
    }
}
