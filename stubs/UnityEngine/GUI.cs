// Stand-in for Unity's immediate-mode GUI: GUI and GUILayout record what each OnGUI pass draws, so
// the host can print it; a button returns true in the pass after the host clicked its text, and
// the next horizontal slider returns the value the host dragged it to.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class GUI
    {
        static List<string> pass = new List<string>();
        static string click, clicked;
        static float? slide;

        /// <summary>What the last OnGUI pass drew: a line a label, box or button.</summary>
        public static List<string> Drawn { get; private set; } = new List<string>();

        /// <summary>The host clicks the button showing text in the next OnGUI pass.</summary>
        public static void Click(string text) { click = text; }

        /// <summary>The host drags the next horizontal slider to value.</summary>
        public static void Slide(float value) { slide = value; }

        public static GUISkin skin { get; set; } = new GUISkin();

        internal static void BeginPass() { pass = new List<string>(); clicked = click; click = null; }
        internal static void EndPass() { Drawn = pass; clicked = null; }
        internal static void Reset() { pass.Clear(); Drawn = new List<string>(); click = clicked = null; slide = null; skin = new GUISkin(); }

        internal static bool Button(string text)
        {
            pass.Add("button: " + text);
            if (clicked == null || clicked != text) return false;
            clicked = null;
            return true;
        }

        internal static void Label(string kind, string text) { if (!string.IsNullOrWhiteSpace(text)) pass.Add(kind + ": " + text.Trim()); }

        public static void Label(Rect position, string text, GUIStyle style) { Label("label", text); }
        public static void Box(Rect position, string text, GUIStyle style) { Label("box", text); }
        public static bool Button(Rect position, string text) { return Button(text); }
        public static bool Button(Rect position, string text, GUIStyle style) { return Button(text); }

        public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue)
        {
            pass.Add("slider: " + value);
            if (slide == null) return value;
            value = Mathf.Clamp(slide.Value, Mathf.Min(leftValue, rightValue), Mathf.Max(leftValue, rightValue));
            slide = null;
            return value;
        }
    }

    /// <summary>The event an OnGUI pass handles. Unity makes several passes a frame (layout, input,
    /// repaint); the stand-in makes one, the repaint.</summary>
    public sealed class Event
    {
        public static Event current { get; } = new Event();
        public EventType type { get { return EventType.Repaint; } }
    }

    public enum EventType { Repaint }

    public static class GUILayout
    {
        public static bool Button(GUIContent content) { return GUI.Button(content.text); }
        public static bool Button(GUIContent content, GUIStyle style) { return GUI.Button(content.text); }
        public static void Label(GUIContent content) { GUI.Label("label", content.text); }
        public static void Label(GUIContent content, GUIStyle style) { GUI.Label("label", content.text); }
    }

    public class GUIContent
    {
        public string text;

        public GUIContent(string text) { this.text = text; }
        public GUIContent(string text, Texture image) { this.text = text; }
    }

    public class GUIStyleState
    {
        public Texture2D background;
        public Color textColor;
    }

    public class GUIStyle
    {
        public int fontSize;
        public GUIStyleState normal = new GUIStyleState();

        public static implicit operator GUIStyle(string name) { return GUI.skin.GetStyle(name); }
    }

    public class GUISkin : ScriptableObject
    {
        readonly Dictionary<string, GUIStyle> styles = new Dictionary<string, GUIStyle>();

        public GUIStyle GetStyle(string styleName)
        {
            if (!styles.TryGetValue(styleName, out GUIStyle style)) styles[styleName] = style = new GUIStyle();
            return style;
        }
    }

    public class Texture : Object { }
    public class Texture2D : Texture { }
}
