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
            new Game().Run("step", "click Avatar OFF", "step 2");
            Assert.True(Game.Find("VRConfiguration").activeSelf);
            Assert.False(Game.Find("DesktopConfiguration").activeSelf);
            Assert.False(Game.Find("Main Camera").activeSelf);
            Assert.True(VRSettings.enabled);
            Assert.Equal(1.4f, VRSettings.renderScale);
            Assert.Single(GameObject.FindGameObjectsWithTag("Untagged"), go => go.name == "VRDeviceManager");
        }
        finally { Scenes.VREnabled = false; }

        var game = new Game().Run("step", "click Avatar OFF", "step 2");
        Assert.False(Game.Find("VRConfiguration").activeSelf);
        Assert.True(Game.Find("DesktopConfiguration").activeSelf && Game.Find("Main Camera").activeSelf);
        Assert.False(VRSettings.enabled);
        Game.Find("RightHandController").SetActive(false);
        game.Run("step");
        Assert.True(Game.Find("RightHandController").activeSelf);
    }
}
