// Stand-in for the engine's immediate-mode GUI (GUI, GUILayout, GUIStyle, GUISkin, GUIContent, GUIUtility, Event, TextEditor): state kept,
// nothing drawn, no button is ever pressed (there is no mouse); the focused text field takes the characters of the key events.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
    public enum TextClipping { Overflow = 0, Clip = 1 }
    public enum FocusType { Keyboard = 1, Passive = 2 }
    public enum EventType { KeyDown = 4, KeyUp = 5, Repaint = 7, Used = 12 }

    /// <summary>The input event being handled by OnGUI (the frame loop's GUI pass sets it); null outside of it.</summary>
    public class Event
    {
        public static Event current { get; set; }

        public EventType type { get; set; }
        public KeyCode keyCode { get; set; }
        public char character { get; set; }
        public bool shift { get; set; }
        public bool isKey { get { return type == EventType.KeyDown || type == EventType.KeyUp; } }

        public void Use() { type = EventType.Used; }
    }

    public class GUIContent
    {
        public static GUIContent none = new GUIContent("");

        public GUIContent() : this("") { }
        public GUIContent(string text) : this(text, "") { }
        public GUIContent(string text, string tooltip) { this.text = text; this.tooltip = tooltip; }

        public string text { get; set; }
        public string tooltip { get; set; }
    }

    public class GUIStyle
    {
        public GUIStyle() { }
        public GUIStyle(GUIStyle other)
        {
            name = other.name;
            alignment = other.alignment;
            clipping = other.clipping;
            wordWrap = other.wordWrap;
            stretchWidth = other.stretchWidth;
            fixedWidth = other.fixedWidth;
            padding = new RectOffset(other.padding.left, other.padding.right, other.padding.top, other.padding.bottom);
            margin = new RectOffset(other.margin.left, other.margin.right, other.margin.top, other.margin.bottom);
        }

        public string name { get; set; } = "";
        public TextAnchor alignment { get; set; }
        public TextClipping clipping { get; set; }
        public bool wordWrap { get; set; }
        public bool stretchWidth { get; set; } = true;
        public float fixedWidth { get; set; }
        public RectOffset padding { get; set; } = new RectOffset(0, 0, 0, 0);
        public RectOffset margin { get; set; } = new RectOffset(0, 0, 0, 0);

        // No fonts are loaded: text is measured at a fixed 7 x 16 pixels per character.
        public float lineHeight { get { return 16f; } }

        public Vector2 CalcSize(GUIContent content)
        {
            string[] lines = (content == null || content.text == null ? "" : content.text).Split('\n');
            int longest = 0;
            foreach (var l in lines) longest = Math.Max(longest, l.Length);
            return new Vector2(longest * 7f + padding.horizontal, lines.Length * lineHeight + padding.vertical);
        }
    }

    public sealed class GUISkin : ScriptableObject
    {
        public GUIStyle box { get; set; } = new GUIStyle { name = "box" };
        public GUIStyle button { get; set; } = new GUIStyle { name = "button" };
        public GUIStyle label { get; set; } = new GUIStyle { name = "label" };
        public GUIStyle window { get; set; } = new GUIStyle { name = "window" };

        public GUIStyle GetStyle(string styleName)
        {
            foreach (var s in new[] { box, button, label, window })
                if (string.Equals(s.name, styleName, StringComparison.OrdinalIgnoreCase)) return s;
            // An unknown name gives a new, empty style on each call here, with no message; Unity
            // logs a warning when the skin lacks the style.
            return new GUIStyle();
        }
    }

    public sealed class GUILayoutOption { }

    public static class GUIUtility
    {
        static int s_NextControlId;
        static readonly Dictionary<KeyValuePair<Type, int>, object> s_States = new Dictionary<KeyValuePair<Type, int>, object>();

        public static int keyboardControl { get; set; }

        // Reached by reflection as a static non-public property (the clipboard helper does so).
        internal static string systemCopyBuffer { get; set; } = "";

        /// <summary>
        /// The counter only ever grows, so the same control gets a new ID on every call; Unity
        /// restarts the sequence for each event, so a control keeps its ID from one event to the
        /// next.
        /// </summary>
        public static int GetControlID(FocusType focus) { return ++s_NextControlId; }

        public static object GetStateObject(Type t, int controlID)
        {
            var key = new KeyValuePair<Type, int>(t, controlID);
            object state;
            if (!s_States.TryGetValue(key, out state)) s_States[key] = state = Activator.CreateInstance(t);
            return state;
        }
    }

    public class GUI
    {
        public delegate void WindowFunction(int id);

        static GUISkin s_Skin;
        static string s_Focused = "", s_NextName = "";

        public static Color color { get; set; } = Color.white;
        public static Color contentColor { get; set; } = Color.white;
        public static Color backgroundColor { get; set; } = Color.white;
        public static bool enabled { get; set; } = true;

        public static GUISkin skin
        {
            get { return s_Skin != null ? s_Skin : (s_Skin = ScriptableObject.CreateInstance<GUISkin>()); }
            set { s_Skin = value; }
        }

        public static void SetNextControlName(string name) { s_NextName = name ?? ""; }
        public static string GetNameOfFocusedControl() { return s_Focused; }
        public static void FocusControl(string name) { s_Focused = name ?? ""; }

        public static void Label(Rect position, string text) { }
        public static void Label(Rect position, GUIContent content, GUIStyle style) { }
        public static void Box(Rect position, GUIContent content) { }
        public static bool Button(Rect position, string text) { return false; }

        /// <summary>When the field has the focus (named so by SetNextControlName), a key event's character is added, Backspace takes the last one.</summary>
        public static string TextField(Rect position, string text)
        {
            bool focused = s_NextName != "" && s_NextName == s_Focused;
            s_NextName = "";
            var e = Event.current;
            if (!focused || e == null || e.type != EventType.KeyDown) return text;
            // Characters go only at the end, and Backspace only trims the last one; unlike Unity's
            // field, there is no cursor, no selection and no handling of Delete or the arrow keys.
            if (e.character >= ' ') text += e.character;
            else if (e.keyCode == KeyCode.Backspace && !string.IsNullOrEmpty(text)) text = text.Substring(0, text.Length - 1);
            else return text;
            e.Use();
            return text;
        }

        public static void BeginGroup(Rect position) { }
        public static void EndGroup() { }
        public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect) { return scrollPosition; }
        public static void EndScrollView(bool handleScrollWheel) { }

        /// <summary>
        /// func is never called here, so nothing inside the window runs; Unity calls it to build
        /// the window's contents.
        /// </summary>
        public static Rect Window(int id, Rect clientRect, WindowFunction func, GUIContent title, GUIStyle style) { return clientRect; }
        public static void DragWindow() { }
        public static void BringWindowToFront(int windowID) { }
    }

    public class GUILayout
    {
        public static void Label(string text, params GUILayoutOption[] options) { }
        public static void Box(string text, params GUILayoutOption[] options) { }
        public static bool Button(string text, params GUILayoutOption[] options) { return false; }
        public static void Space(float pixels) { }
        public static void FlexibleSpace() { }

        public static void BeginHorizontal(params GUILayoutOption[] options) { }
        public static void EndHorizontal() { }
        public static void BeginVertical(params GUILayoutOption[] options) { }
        public static void EndVertical() { }
        public static void BeginArea(Rect screenRect) { }
        public static void EndArea() { }
        public static Vector2 BeginScrollView(Vector2 scrollPosition, params GUILayoutOption[] options) { return scrollPosition; }
        public static void EndScrollView() { }
    }

    /// <summary>Text editing state; only copying to the clipboard does anything.</summary>
    public class TextEditor
    {
        bool m_AllSelected;

        public string text { get; set; } = "";

        public void SelectAll() { m_AllSelected = true; }
        public void MoveTextEnd() { m_AllSelected = false; }
        /// <summary>
        /// Copies only after SelectAll, and then the whole text; Unity copies whatever part is
        /// selected.
        /// </summary>
        public void Copy() { if (m_AllSelected) GUIUtility.systemCopyBuffer = text; }
    }
}
