// The scenes the host builds in code, as the Unity editor's scene files would hold them: objects,
// their components and the field values a scene serialises. No art: a box collider or an empty
// object stands in for a model.
using UnityEngine;

public static class Scenes
{
    public static void Register()
    {
        Player.RegisterScene("Start", Start);
    }

    /// <summary>
    /// The persistent singletons, created when the scene was started without them. TaskConfiguration
    /// comes first: Database.Start reads the task table that TaskConfiguration.Start builds.
    /// </summary>
    static void Singletons()
    {
        if (TaskConfiguration._tConfigInstance == null) new GameObject("TaskConfiguration").AddComponent<TaskConfiguration>();
        if (Database._DatabaseInstance == null) new GameObject("Database").AddComponent<Database>();
        if (AvatarConfiguration._aConfigInstance == null) new GameObject("AvatarConfiguration").AddComponent<AvatarConfiguration>();
    }

    static void Start()
    {
        Singletons();
        var camera = new GameObject("Main Camera") { tag = "MainCamera" };
        camera.AddComponent<Camera>();
        var menu = new GameObject("StartMenu").AddComponent<StartMenu>();
        menu.StartGUI = ScriptableObject.CreateInstance<GUISkin>();
        menu.backdrop = new Texture2D();
    }
}
