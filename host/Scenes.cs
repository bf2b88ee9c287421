// The scenes the host builds in code, as the Unity editor's scene files would hold them: objects,
// their components and the field values a scene serialises. No art: a box collider or an empty
// object stands in for a model.
using Leap.Unity;
using UnityEngine;

public static partial class Scenes
{
    /// <summary>Database.VREnabled as the Start scene's inspector sets it: the host's --vr option.</summary>
    public static bool VREnabled;

    /// <summary>The kitchen items a hand carries.</summary>
    static readonly string[] MovableItems = { "Filter", "GroundCoffee", "WaterPot", "CoffeePot", "CubeSugar", "Milk" };

    /// <summary>
    /// Maps each scene and prefab name to the method that builds it. Program calls this before the
    /// first LoadScene. The ROPE prefab is only a trigger collider.
    /// </summary>
    public static void Register()
    {
        Player.RegisterScene("Start", Start);
        Player.RegisterScene("PreTraining", PreTraining);
        Player.RegisterScene("Training", Training);
        Player.RegisterPrefab("ALICE", Alice);
        Player.RegisterPrefab("ROPE", rope => rope.AddComponent<BoxCollider>().isTrigger = true);
        Player.RegisterScene("Replay", Replay);
        Player.RegisterScene("Sandbox", Sandbox);
    }

    /// <summary>
    /// The persistent singletons, created when the scene was started without them. TaskConfiguration
    /// comes first: Database.Start reads the task table that TaskConfiguration.Start builds.
    /// </summary>
    static void Singletons()
    {
        // Each singleton is made only when its static instance is still null, so loading another
        // scene adds no second copy. Database takes the --vr option at creation.
        if (TaskConfiguration._tConfigInstance == null) new GameObject("TaskConfiguration").AddComponent<TaskConfiguration>();
        if (Database._DatabaseInstance == null) new GameObject("Database").AddComponent<Database>().VREnabled = VREnabled;
        if (AvatarConfiguration._aConfigInstance == null) new GameObject("AvatarConfiguration").AddComponent<AvatarConfiguration>();
    }

    static void Start()
    {
        // The start menu gets a blank skin and a blank backdrop texture, and the scene has its own
        // camera.
        Singletons();
        var camera = new GameObject("Main Camera") { tag = "MainCamera" };
        camera.AddComponent<Camera>();
        new GameObject("VRDeviceManager").AddComponent<VRStandardAssets.Utils.VRDeviceManager>();
        var menu = new GameObject("StartMenu").AddComponent<StartMenu>();
        menu.StartGUI = ScriptableObject.CreateInstance<GUISkin>();
        menu.backdrop = new Texture2D();
    }

    static void PreTraining()
    {
        // PreTraining is the bare kitchen, with no avatar or helpers added.
        Kitchen();
    }

    /// <summary>The kitchen with the avatar, its speech bubble and light, the ghost hand and the demonstration hand.</summary>
    static void Training()
    {
        new GameObject("Demo1").AddComponent<Demo1>();
        Kitchen();
        // FindAny looks the items up by name, so this must come after Kitchen has created them.
        foreach (string item in MovableItems) Player.FindAny(item).AddComponent<PositionSender>();
        new GameObject("CallAvatar").AddComponent<CallAvatar>();
        var subCamera = new GameObject("Sub Camera");
        // The sub camera starts at a fixed point with its Camera disabled, and SmoothFollow is
        // added alongside.
        subCamera.transform.position = new Vector3(0.1387362f, 14.3639f, -10.70586f);
        subCamera.AddComponent<Camera>().enabled = false;
        subCamera.AddComponent<SmoothFollow>();
        new GameObject("Balloon").AddComponent<BallonController>();
        new GameObject("Image").AddComponent<UnityEngine.UI.Image>();
        new GameObject("Text").AddComponent<UnityEngine.UI.Text>();
        new GameObject("spotLight").AddComponent<Light>().gameObject.AddComponent<spotLight>();
        new GameObject("Rope").AddComponent<Rope>();
        new GameObject("WanderCheck").AddComponent<WanderCheck>();
        new GameObject("AvatarErrorAction").AddComponent<AvatarErrorAction>().AvatarGUI = ScriptableObject.CreateInstance<GUISkin>();
        new GameObject("TestSub").AddComponent<TestSub>();

        // The demonstration hand is a root holding an arm with fifteen joint objects, named
        // Sub2R00 to Sub2R42 (five fingers by three). The root also holds one Sub2 object per
        // movable item, such as Sub2Filter.
        var demonstration = new GameObject("Sub2RiggedRightHandForVK");
        var root = new GameObject("Sub2Root");
        root.transform.SetParent(demonstration.transform);
        root.AddComponent<Sub2Root>();
        var arm = new GameObject("Sub2RArm");
        arm.transform.SetParent(root.transform);
        arm.AddComponent<Sub2Hand>();
        for (int f = 0; f < 5; f++)
            for (int b = 0; b < 3; b++) new GameObject("Sub2R" + f + b).transform.SetParent(arm.transform);
        foreach (string item in MovableItems) new GameObject("Sub2" + item).transform.SetParent(root.transform);

        // The ghost hand is a palm with a Renderer, five FingerModels under it and four bones
        // each, named GhostBone00 to GhostBone43.
        var ghost = new GameObject("GhostHand");
        var rigged = ghost.AddComponent<RiggedHand>();
        rigged.palm = new GameObject("GhostPalm").transform;
        rigged.palm.SetParent(ghost.transform);
        rigged.palm.gameObject.AddComponent<Renderer>();
        rigged.fingers = new FingerModel[5];
        for (int f = 0; f < 5; f++)
        {
            rigged.fingers[f] = new GameObject("GhostFinger" + f).AddComponent<FingerModel>();
            rigged.fingers[f].transform.SetParent(rigged.palm);
            rigged.fingers[f].bones = new Transform[4];
            for (int b = 0; b < 4; b++)
            {
                rigged.fingers[f].bones[b] = new GameObject("GhostBone" + f + b).transform;
                rigged.fingers[f].bones[b].SetParent(rigged.fingers[f].transform);
            }
        }
        var ghostHand = ghost.AddComponent<GhostHand>();
        // Both objects were made by Kitchen earlier in this method: DesktopConfiguration, and
        // HandControllerVR under VRConfiguration.
        ghostHand.desktopConfiguration = Player.FindAny("DesktopConfiguration");
        ghostHand.vrConfiguration = Player.FindAny("HandControllerVR");
    }

    /// <summary>The avatar prefab: ALICE with the scripts that decide, move, speak and sound, and Alice, the model.</summary>
    static void Alice(GameObject root)
    {
        // The decision, motion, sound and speech scripts sit on the root with the NavMeshAgent.
        // Direction, error and Animator go on the child model named Alice.
        root.AddComponent<AvatarDecisionMarking>();
        root.AddComponent<AvatarMotionMarking>();
        root.AddComponent<AudioSource>();
        root.AddComponent<AvatarSounds>().On_sound = true;
        var words = root.AddComponent<AvatarWords>();
        words.On_speech = true;
        words.AvatarGUI = ScriptableObject.CreateInstance<GUISkin>();
        root.AddComponent<UnityEngine.AI.NavMeshAgent>();
        var model = new GameObject("Alice");
        model.transform.SetParent(root.transform);
        model.AddComponent<AvatarDirection>();
        model.AddComponent<AvatarErrorLess>();
        model.AddComponent<Animator>();
    }

    /// <summary>
    /// The kitchen of the PreTraining and Training scenes: every object that Detector and the
    /// controllers and views look up, with their components. The Detector comes first, so its Start
    /// fills the Database before the views' Start registers with the controllers it found.
    /// </summary>
    static void Kitchen()
    {
        Singletons();
        // The hand objects are built in both modes, and virtualRealityConfiguration gets the
        // desktop and VR roots to choose between.
        new GameObject("Detector").AddComponent<Detector>();
        new GameObject("HandData").AddComponent<HandData>();
        var desktop = new GameObject("DesktopConfiguration");
        var hands = desktop.AddComponent<HandGenerator>();
        var vr = new GameObject("VRConfiguration");
        var vrCamera = new GameObject("VRCamera") { tag = "MainCamera" };
        vrCamera.AddComponent<Camera>();
        vrCamera.transform.SetParent(vr.transform);
        var vrHands = new GameObject("HandControllerVR");
        vrHands.transform.SetParent(vr.transform);
        if (VREnabled)
        {
            // In VR both sides' rigs go under the single HandControllerVR, and HandGenerator's
            // controller fields stay unset.
            Hands.Rig(false, vrHands);
            Hands.Rig(true, vrHands);
        }
        else
        {
            // Rig returns the controller it was given, so each HandGenerator field holds its
            // side's controller. That controller is then put under DesktopConfiguration.
            hands.rightHandController = Hands.Rig(false, new GameObject("RightHandController"));
            hands.leftHandController = Hands.Rig(true, new GameObject("LeftHandController"));
            hands.rightHandController.transform.SetParent(desktop.transform);
            hands.leftHandController.transform.SetParent(desktop.transform);
        }
        var configuration = new GameObject("VirtualRealityConfiguration").AddComponent<virtualRealityConfiguration>();
        configuration.desktopConfiguration = desktop;
        configuration.vrConfiguration = vr;
        new GameObject("VRDeviceManager").AddComponent<VRStandardAssets.Utils.VRDeviceManager>();

        var taskManager = new GameObject("TaskManager");
        taskManager.AddComponent<ReactionController>();
        taskManager.AddComponent<ReactionView>();
        var manager = taskManager.AddComponent<TaskManager>();
        // The TaskManager object carries the reaction controller and view and the task manager,
        // with sound and text on.
        manager.source = taskManager.AddComponent<AudioSource>();
        manager.On_sound = true;
        manager.On_text = true;
        manager.style = new GUIStyle();

        // Box gives the main camera a solid box collider as well as its position.
        var camera = Box("Main Camera", 0, 10, -12);
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        camera.AddComponent<TrackIRCamera>();
        camera.AddComponent<TrainingButton>().TrainingGUI = ScriptableObject.CreateInstance<GUISkin>();

        new GameObject("Target").AddComponent<TargetControl>();
        new GameObject("DataExporter").AddComponent<DataExporter>();

        // The table is widened to 20 by 2.6 by 10 around (0, 5, 0).
        Box("Table", 0, 5, 0).GetComponent<BoxCollider>().size = new Vector3(20, 2.6f, 10);
        // "tasse" and "Cup" share the point (2, 6, -1): tasse is the anchor for the pouring
        // targets, while Cup carries a one-second sound.
        var cup = Box("tasse", 2, 6, -1);
        Box("Cup", 2, 6, -1).AddComponent<AudioSource>().clip = Clip("cup", 1);
        Box("CoffeeMaker", -3, 6.5f, 2.5f).AddComponent<AudioSource>().clip = Clip("coffeemaker", 10);
        Box("CoffeePotTarget", -3, 5.8f, 1.5f, true);
        Box("FilterDoor", -3, 7.5f, 2, true);
        Box("capot_cafetiere", -3, 9, 2.5f).AddComponent<CapotView>();
        // Both buttons are made kinematic, so physics does not move them.
        Item<BluebuttonController, BluebuttonView>("BlueButton", -1.5f, 7, 1.2f).GetComponent<Rigidbody>().isKinematic = true;
        Item<RedbuttonController, RedbuttonView>("RedButton", -1.5f, 6.3f, 1.2f).GetComponent<Rigidbody>().isKinematic = true;
        Box("Sugarpot", 3.5f, 6, 0.5f);
        var content = Box("CupContent", 2, 5.6f, -1);
        // CupContent is flattened to a disc, and its material comes from Resources. With "as", a
        // missing asset leaves the material null instead of throwing.
        content.transform.localScale = new Vector3(0.5f, 0.1f, 0.5f);
        content.AddComponent<Renderer>().material = Resources.Load("Materials/CupContent", typeof(Material)) as Material;
        Item<FilterController, FilterView>("Filter", 2.5f, 6.3f, 3.5f);
        // With a zero scale, coffeeBean exists for lookups but has no size.
        Box("coffeeBean", -3, 8, 2).transform.localScale = Vector3.zero;
        Item<GroundCoffeeController, GroundCoffeeView>("GroundCoffee", 7.4f, 7.1f, -0.8f).content = Particles("GroundCoffeeContent");
        Item<WaterPotController, WaterPotView>("WaterPot", 4.6f, 7.1f, 1.3f).content = Particles("WaterPotContent");
        var pot = Item<CoffeePotController, CoffeePotView>("CoffeePot", -5.4f, 6.4f, -1.9f);
        pot.content = Particles("CoffeePotContent");
        pot.steam = Particles("Steam");
        pot.steam.AddComponent<SteamView>();
        Item<SugarController, SugarView>("CubeSugar", 3.5f, 7.3f, 0.5f);
        Item<MilkController, MilkView>("Milk", 0.4f, 6.4f, 1.3f).content = Particles("MilkContent");

        // The targets sit relative to the cup. With c = (2, 6, -1), PourCoffeeTargetRight is at
        // (4, 10.5, -1), MilkTargetLeft at (0.5, 9, -1) and SugarTarget at (2, 7, -1). The
        // coffee-maker targets are at fixed points.
        Vector3 c = cup.transform.position;
        Box("PourCoffeeTargetRight", c.x + 2, c.y + 4.5f, c.z, true);
        Box("PourCoffeeTargetLeft", c.x - 2, c.y + 4.5f, c.z, true);
        Box("MilkTargetRight", c.x + 1.5f, c.y + 3, c.z, true);
        Box("MilkTargetLeft", c.x - 1.5f, c.y + 3, c.z, true);
        Box("SugarTarget", c.x, c.y + 1, c.z, true);
        Box("GroundCoffeeTargetRight", -0.5f, 10.5f, 2.5f, true);
        Box("GroundCoffeeTargetLeft", -5.5f, 10.5f, 2.5f, true);
        Box("WaterPotTargetRight", -1.3f, 11.5f, 2.5f, true);
        Box("WaterPotTargetLeft", -4.7f, 11.5f, 2.5f, true);
    }

    /// <summary>
    /// The collider is solid unless trigger is passed, and it keeps the default size unless the
    /// caller changes it.
    /// </summary>
    static GameObject Box(string name, float x, float y, float z, bool trigger = false)
    {
        var go = new GameObject(name);
        go.transform.position = new Vector3(x, y, z);
        go.AddComponent<BoxCollider>().isTrigger = trigger;
        return go;
    }

    /// <summary>A kitchen item: its controller and view, ObjectSettings, collider, Rigidbody and AudioSource.</summary>
    static TView Item<TController, TView>(string name, float x, float y, float z) where TController : Component where TView : Component
    {
        GameObject go = Box(name, x, y, z);
        // Items get a 1.6 collider and a Rigidbody without gravity. Only GroundCoffee, WaterPot
        // and Milk are marked rotatable, and each item has a two-second clip named after it.
        go.GetComponent<BoxCollider>().size = Vector3.one * 1.6f;
        go.AddComponent<TController>();
        var view = go.AddComponent<TView>();
        go.AddComponent<ObjectSettings>().rotatable = name == "GroundCoffee" || name == "WaterPot" || name == "Milk";
        go.AddComponent<Rigidbody>().useGravity = false;
        go.AddComponent<AudioSource>().clip = Clip(name, 2);
        return view;
    }

    static GameObject Particles(string name)
    {
        // The particle object is created without a parent, and the caller stores it as the item's
        // content or steam.
        var go = new GameObject(name);
        go.AddComponent<ParticleSystem>();
        return go;
    }

    /// <summary>A blank placeholder for a scene's sound.</summary>
    static AudioClip Clip(string name, int seconds)
    {
        // The clip is mono at 8000 samples a second and not streamed: Clip("coffeemaker", 10)
        // holds 80000 samples.
        return AudioClip.Create(name, 8000 * seconds, 1, 8000, false);
    }
}
