// The Sandbox scene: what the scripts that no other scene holds need. The kitchen, plus the
// finger-distance grab (HandController with GrabLeft and GrabRight, the rigged hand clones with their
// ThumbEND to PinkyEND tips, a target sphere a hand, a NAMECollider trigger an item), the
// SandboxScript object, and RaycastTest with RArm; Point and RArm sit on the right hand. The grab rig
// rides on the kitchen's hand rig, so the hand commands drive it: each rigged clone is shown while its
// hand is tracked and each tip sits on that hand's bone-3 finger tip.
using UnityEngine;

public static partial class Scenes
{
    static void Sandbox()
    {
        Kitchen();
        var controller = new GameObject("HandController");
        controller.AddComponent<GrabLeft>();
        controller.AddComponent<GrabRight>();
        GrabRig(true);
        GrabRig(false);
        foreach (string name in MovableItems)
        {
            GameObject item = Player.FindAny(name);
            item.tag = "KitchenStuff";
            var trigger = new GameObject(name + "Collider");
            trigger.transform.SetParent(item.transform, false);
            var box = trigger.AddComponent<BoxCollider>();
            box.isTrigger = true;
            box.size = Vector3.one * 2;
            trigger.AddComponent<GrabTriggerLeft>();
            trigger.AddComponent<GrabTriggerRight>();
        }

        new GameObject("Sandbox").AddComponent<SandboxScript>().transform.position = new Vector3(0, 5, -6);
        new GameObject("Point") { tag = "Point" }.transform.SetParent(Player.FindAny("HandContainer_R").transform, false);

        var arm = new GameObject("RArm");
        arm.transform.SetParent(Player.FindAny("HandContainer_R").transform, false);
        arm.transform.localPosition = new Vector3(0, 0, -1);
        new GameObject("RaycastTest").AddComponent<RaycastTest>();
    }

    /// <summary>One side's grab rig on the kitchen rig: the rigged clone, the tips with their finger colliders, the target sphere.</summary>
    static void GrabRig(bool left)
    {
        string s = left ? "L" : "R", side = left ? "Left" : "Right";
        Transform hand = Player.FindAny("HandContainer_" + s).transform;
        var rigged = new GameObject("Rigged" + side + "HandForVK(Clone)");
        rigged.transform.SetParent(hand, false);
        if (left) rigged.AddComponent<GrabCollisionLeft>();
        else rigged.AddComponent<GrabCollisionRight>();
        string[] fingers = { "Thumb", "Index", "Middle", "Ring", "Pinky" };
        for (int f = 0; f < 5; f++)
        {
            var tip = new GameObject(s + "_" + fingers[f] + "END") { tag = side + "Finger" };
            tip.transform.SetParent(Player.FindAny(s + f + "3").transform, false);
            var collider = tip.AddComponent<BoxCollider>();
            collider.isTrigger = true;
            collider.size = Vector3.one * 0.3f;
        }
        var sphere = new GameObject("TargetSphere" + side);
        sphere.transform.SetParent(hand, false);
        sphere.AddComponent<BoxCollider>().isTrigger = true;
        if (left) sphere.AddComponent<TargetSphereLeft>();
        else sphere.AddComponent<TargetSphereRight>();
    }
}
