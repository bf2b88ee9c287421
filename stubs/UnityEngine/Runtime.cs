// Stand-in for Unity's Time, Input, Screen, Application, Debug and SceneManager: fixed 1/60 s
// frames, keys pressed by the host for one frame, a 1920x1080 screen, and a log that goes to the host.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    /// <summary>
    /// Time advances a fixed 1/60 s per Step whatever real time passes, and a key the host presses
    /// shows as down for exactly one frame. The mouse never clicks and stays at the origin, the
    /// screen is always 1920x1080 and targetFrameRate is ignored. LogError prints like Log, with no
    /// separate severity.
    /// </summary>
    public static class Time
    {
        public static float deltaTime { get; private set; }
        public static float fixedDeltaTime { get; set; } = 1f / 60f;
        public static float time { get; private set; }
        public static int frameCount { get; private set; }

        internal static void Advance() { deltaTime = 1f / 60f; time += deltaTime; frameCount++; }
        internal static void Reset() { deltaTime = 0; time = 0; frameCount = 0; }
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> next = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();

        /// <summary>The host presses a key: GetKeyDown answers true for it during the next frame.</summary>
        public static void Press(KeyCode key) { next.Add(key); }

        public static bool GetKeyDown(KeyCode key) { Begin(); return down.Contains(key); }
        public static bool GetMouseButtonDown(int button) { return false; }
        public static Vector3 mousePosition { get { return Vector3.zero; } }

        static int frame = -1;

        static void Begin()
        {
            if (frame == Time.frameCount) return;
            frame = Time.frameCount;
            down.Clear();
            down.UnionWith(next);
            next.Clear();
        }

        internal static void EndFrame() { Begin(); }
        internal static void Reset() { next.Clear(); down.Clear(); frame = -1; }
    }

    public enum KeyCode { B, E, I, J, K, L, M, O, Q, R, W, UpArrow, DownArrow }

    public static class Screen
    {
        public static int width { get { return 1920; } }
        public static int height { get { return 1080; } }
    }

    public enum RuntimePlatform { OSXEditor, OSXWebPlayer, WindowsWebPlayer, WindowsEditor, LinuxPlayer }

    public static class Application
    {
        static string data;

        public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
        public static int targetFrameRate { get; set; }

        /// <summary>The player's data folder: VirtualKitchen_Data in the working folder unless the host names another.</summary>
        public static string dataPath
        {
            get { Directory.CreateDirectory(data ??= Path.GetFullPath("VirtualKitchen_Data")); return data; }
            set { data = value; }
        }

        public static void Quit() { Player.QuitRequested = true; }
    }

    public static class Debug
    {
        public static void Log(object message) { Player.Output(message == null ? "Null" : message.ToString()); }
        public static void LogError(object message) { Log(message); }
        public static void LogException(Exception e) { Log(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace?.Split('\n')[0].Trim()); }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        public static void LoadScene(string sceneName) { Player.RequestScene(sceneName); }
        public static Scene GetActiveScene() { return new Scene { name = Player.ActiveScene }; }
    }
}
