/*
 * Drives the game through command strings with the VR flag on and then off, and checks which
 * camera rig, VR settings and hand controllers end up active. The VR part sets Scenes.VREnabled
 * before the game is built and clears it in a finally block. A failing assertion therefore still
 * leaves the static flag off for the desktop part and for other tests.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.VR;
using Xunit;

public class RigTests
{
    [Fact]
    public void TheVRSettingChoosesTheRig()
    {
        Scenes.VREnabled = true;
        try
        {
            // The left hand is placed after the right, and the next assertion reads the left
            // position back from HandData.l_handPos after the following step.
            new Game().Run("step", "click Avatar OFF", "step 2", "hand R 1 8 -3", "hand L 2 8 -3", "step");
            Assert.Equal(new Vector3(2, 8, -3), HandData.l_handPos);
            Assert.True(Game.Find("VRConfiguration").activeSelf);
            Assert.False(Game.Find("DesktopConfiguration").activeSelf);
            Assert.False(Game.Find("Main Camera").activeSelf);
            Assert.True(VRSettings.enabled);
            Assert.Equal(1.4f, VRSettings.renderScale);
            // Exactly one untagged object may carry this name, so a second device manager would
            // fail Assert.Single.
            Assert.Single(GameObject.FindGameObjectsWithTag("Untagged"), go => go.name == "VRDeviceManager");
        }
        finally { Scenes.VREnabled = false; }

        var game = new Game().Run("step", "click Avatar OFF", "step 2");
        Assert.False(Game.Find("VRConfiguration").activeSelf);
        Assert.True(Game.Find("DesktopConfiguration").activeSelf && Game.Find("Main Camera").activeSelf);
        Assert.False(VRSettings.enabled);
        // In desktop mode a disabled right controller is switched back on by the next step.
        Game.Find("RightHandController").SetActive(false);
        game.Run("step");
        Assert.True(Game.Find("RightHandController").activeSelf);
        // With handedness set to 1, the same re-enabling is expected of the left controller.
        Game.Db.handedness = 1;
        Game.Find("LeftHandController").SetActive(false);
        game.Run("step");
        Assert.True(Game.Find("LeftHandController").activeSelf);
    }

    [Fact]
    public void InVRTheTrackedHandsDoTheStepsAndLeadTheGhostHand()
    {
        Scenes.VREnabled = true;
        try
        {
            // The right hand visits several positions, grips, moves and opens, and training steps
            // 1 and 2 must then both be marked complete.
            var game = Game.Training(1).Run("hand R -1.5 7 -0.6", "step 3", "hand R 5 9 -4", "step 300",
                "hand R 2.5 6.3 3.5", "step 12", "grip R", "step 20", "hand R 0 7.5 2", "step 5", "open R", "step 20");
            Assert.True(Game.Db._tMana[1].Comp && Game.Db._tMana[2].Comp);
            game.Run("hand R 1 8 -3", "step 300");
            // Forcing level 4 and stepping twice must bring the tracked right palm within 0.1
            // units of the ghost palm, while the desktop hand controller stays inactive.
            Game.Db.ErrorLessState = 4;
            game.Run("step 2");
            Assert.True((Game.Position("palm_R") - Game.Position("GhostPalm")).magnitude < 0.1f);
            Assert.False(Game.Find("HandControllerVR").activeSelf);
            Assert.True(Game.Find("VRCamera").activeInHierarchy);
        }
        finally { Scenes.VREnabled = false; }
    }
}
