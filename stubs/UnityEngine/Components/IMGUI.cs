// Stand-in for the Unity engine: the immediate-mode GUI (GUI, GUIStyle, GUIContent, GUISkin, GUIUtility, Event); it keeps styles and colours and draws nothing. OnGUI is never driven, so Event.current stays null as outside a GUI pass.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum ScaleMode
    {
        StretchToFill,
        ScaleAndCrop,
        ScaleToFit
    }

    public enum TextAnchor
    {
        UpperLeft,
        UpperCenter,
        UpperRight,
        MiddleLeft,
        MiddleCenter,
        MiddleRight,
        LowerLeft,
        LowerCenter,
        LowerRight
    }

    public static class GUI
    {
        private static GUISkin _skin;

        public static Color color = Color.white;
        public static bool enabled = true;
        public static int depth;
        public static Matrix4x4 matrix = Matrix4x4.identity;

        public static GUISkin skin => _skin ?? (_skin = new GUISkin());

        public static void Label(Rect position, string text, GUIStyle style)
        {
        }

        public static void Box(Rect position, string text, GUIStyle style)
        {
        }

        public static void Box(Rect position, GUIContent content, GUIStyle style)
        {
        }

        public static void DrawTexture(Rect position, Texture image)
        {
        }

        public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode)
        {
        }

        // Nothing is clicked without GUI events.
        public static bool Button(Rect position, string text) => false;

        // Nothing is typed without GUI events: the text comes back unchanged.
        public static string TextField(Rect position, string text, GUIStyle style) => text;

        public static void BeginGroup(Rect position)
        {
        }

        public static void EndGroup()
        {
        }

        public static void SetNextControlName(string name)
        {
        }

        /// <summary>
        /// Leaves keyboardControl unchanged; Unity moves keyboard focus to the control of that
        /// name.
        /// </summary>
        public static void FocusControl(string name)
        {
        }
    }

    public class GUIStyleState
    {
        public Texture2D background;
        public Color textColor = Color.black;
    }

    public class RectOffset
    {
        public int left;
        public int right;
        public int top;
        public int bottom;

        public RectOffset()
        {
        }

        public RectOffset(int left, int right, int top, int bottom)
        {
            this.left = left;
            this.right = right;
            this.top = top;
            this.bottom = bottom;
        }
    }

    public class GUIStyle
    {
        public GUIStyleState normal { get; set; } = new GUIStyleState();
        public RectOffset border { get; set; } = new RectOffset();
        public TextAnchor alignment { get; set; }
        public int fontSize { get; set; }

        public GUIStyle()
        {
        }

        public GUIStyle(GUIStyle other)
        {
            normal = new GUIStyleState { background = other.normal.background, textColor = other.normal.textColor };
            border = new RectOffset(other.border.left, other.border.right, other.border.top, other.border.bottom);
            alignment = other.alignment;
            fontSize = other.fontSize;
        }

        // No fonts are loaded, so text measures nothing.
        public Vector2 CalcSize(GUIContent content) => Vector2.zero;
    }

    public class GUIContent
    {
        public static readonly GUIContent none = new GUIContent(string.Empty);

        public string text;

        public GUIContent(string text)
        {
            this.text = text;
        }
    }

    public class GUISkin : ScriptableObject
    {
        public GUIStyle label { get; set; } = new GUIStyle();
        public GUIStyle textField { get; set; } = new GUIStyle();
    }

    public static class GUIUtility
    {
        private static readonly Dictionary<int, object> StateObjects = new Dictionary<int, object>();

        public static int keyboardControl { get; set; }
        public static bool hasModalWindow => false;

        // One state object per control id, created on first request.
        public static object GetStateObject(Type type, int controlID)
        {
            if (!StateObjects.TryGetValue(controlID, out object state) || state.GetType() != type)
            {
                state = Activator.CreateInstance(type);
                StateObjects[controlID] = state;
            }
            return state;
        }
    }

    public class TextEditor
    {
        /// <summary>
        /// Does nothing here; Unity places the text cursor at the character nearest the given
        /// position.
        /// </summary>
        public void MoveCursorToPosition(Vector2 position)
        {
        }
    }

    public class Event
    {
        // Only set during a GUI pass, which never runs here.
        public static Event current { get; private set; }

        public EventType type { get; private set; }
        public bool isKey { get; private set; }
        public bool isMouse { get; private set; }
        public KeyCode keyCode { get; set; }
        public Vector2 mousePosition { get; set; }
        public string commandName { get; set; }

        /// <summary>
        /// Changes nothing here; in Unity it marks the event as used, setting its type to Used.
        /// </summary>
        public void Use()
        {
        }
    }

    public enum EventType
    {
        MouseDown,
        KeyDown,
        DragPerform,
        ExecuteCommand
    }
}
