// The Replay scene: the log player. DataImporter comes first, so each frame's record is read before
// the hands and items take it up in their Update.
using UnityEngine;

public static partial class Scenes
{
    static void Replay()
    {
        // DataImporter is created first so that each frame's record has been read before the hands
        // and items take it up in their Update.
        new GameObject("DataImporter").AddComponent<DataImporter>();
        var browser = new GameObject("Browser").AddComponent<Browser>();
        // The browser gets a blank skin and blank textures, so none of its assets is null.
        browser.skins = new[] { ScriptableObject.CreateInstance<GUISkin>() };
        browser.file = new Texture2D();
        browser.folder = new Texture2D();
        browser.back = new Texture2D();
        browser.drive = new Texture2D();
        new GameObject("Framerate").AddComponent<Framerate>();

        var right = new GameObject("ReplayRightHand").AddComponent<ReplayRightHand>();
        // HandRig returns the joints finger by finger in the order thumb, index, middle, ring,
        // pinky, and hands back the arm through the out parameter. The indexes 0 to 4 below follow
        // that order.
        GameObject[][] r = HandRig("Right", out right.arm);
        right.thumb = r[0]; right.index = r[1]; right.middle = r[2]; right.ring = r[3]; right.pinky = r[4];
        var left = new GameObject("ReplayLeftHand").AddComponent<ReplayLeftHand>();
        GameObject[][] l = HandRig("Left", out left.arm);
        left.thumb = l[0]; left.index = l[1]; left.middle = l[2]; left.ring = l[3]; left.pinky = l[4];

        // Each replayed item is a box at its kitchen position carrying its Replay component. The
        // liquid ones also get a particle object as their content.
        var pot = Box("CoffeePot", -5.4f, 6.4f, -1.9f).AddComponent<ReplayCoffeePot>();
        pot.content = Particles("CoffeePotContent");
        Box("GroundCoffee", 7.4f, 7.3f, -0.8f).AddComponent<ReplayGroundCoffee>().content = Particles("GroundCoffeeContent");
        Box("WaterPot", 4.6f, 7.7f, 1.3f).AddComponent<ReplayWaterPot>().content = Particles("WaterPotContent");
        Box("Milk", 0.4f, 6.4f, 1.3f).AddComponent<ReplayMilk>().content = Particles("MilkContent");
        Box("Filter", 1, 6.3f, 1.5f).AddComponent<ReplayFilter>();
        Box("FilterDoor", -3, 7.5f, 2, true).AddComponent<ReplayFilterDoor>();
        Box("CubeSugar", 3.5f, 7.3f, 0.5f).AddComponent<ReplayCubeSugar>();
        Box("CupContent", 2, 5.6f, -1).AddComponent<ReplayCupContent>();
        Box("capot_cafetiere", -3, 9, 2.5f).AddComponent<ReplayCoffeeMakerCap>();

        var spawner = new GameObject("ObjectSpawner").AddComponent<ObjectSpawner>();
        // Each spawner field is loaded from a prefab registered here. SetFilter and RightHand
        // carry only the box collider that every prefab gets.
        spawner.filter = Prefab("Filter", go => go.AddComponent<ReplayFilter>());
        spawner.setFilter = Prefab("SetFilter", go => { });
        spawner.sugar = Prefab("CubeSugar", go => go.AddComponent<ReplayCubeSugar>());
        spawner.handRight = Prefab("RightHand", go => { });

        var grapher = new GameObject("Grapher").AddComponent<Grapher1>();
        // The plot object is a child of the grapher.
        grapher.plot = new GameObject("Plot");
        grapher.plot.transform.SetParent(grapher.transform);
    }

    /// <summary>A hand's arm with its five fingers of three joints each, named SIDEArm, SIDEThumb1 ... SIDEPinky3.</summary>
    static GameObject[][] HandRig(string side, out GameObject arm)
    {
        arm = new GameObject(side + "Arm");
        var fingers = new GameObject[5][];
        string[] names = { "Thumb", "Index", "Middle", "Ring", "Pinky" };
        for (int f = 0; f < 5; f++)
        {
            fingers[f] = new GameObject[3];
            for (int j = 0; j < 3; j++)
            {
                // Joints are numbered from 1, giving names such as "RightIndex2". All fifteen are
                // direct children of the arm and are not chained.
                fingers[f][j] = new GameObject(side + names[f] + (j + 1));
                fingers[f][j].transform.SetParent(arm.transform);
            }
        }
        return fingers;
    }

    /// <summary>A prefab asset: a box with what build adds.</summary>
    static GameObject Prefab(string name, System.Action<GameObject> build)
    {
        // The builder is registered under the same name that Resources.Load is given next, and it
        // adds the box collider before calling build.
        Player.RegisterPrefab(name, go => { go.AddComponent<BoxCollider>(); build(go); });
        return (GameObject)Resources.Load(name);
    }
}
