// A plain stand-in of the Unity engine's immediate-mode GUI: it draws nothing, it records each
// control with its screen rect and answers the frame's click, key or typed character.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum EventType
    {
        MouseDown,
        KeyDown,
        Repaint,
        Used
    }

    public class Event
    {
        public static Event current;

        public EventType type;
        public KeyCode keyCode;
        public char character;
        public Vector2 mousePosition;

        public void Use()
        {
            type = EventType.Used;
        }
    }

    public class GUIStyleState
    {
        public Texture2D background;
        public Color textColor;
    }

    public class GUIStyle
    {
        public GUIStyleState normal = new GUIStyleState();
        public GUIStyleState hover = new GUIStyleState();
        public GUIStyleState active = new GUIStyleState();
    }

    public class GUISkin
    {
        public GUIStyle button = new GUIStyle();
        public GUIStyle box = new GUIStyle();
        public GUIStyle textField = new GUIStyle();
    }

    public static class GUI
    {
        public static GUISkin skin = new GUISkin();

        internal static int keyboardFocus;
        private static int lastId;
        private static string nextName;
        private static Dictionary<string, int> names = new Dictionary<string, int>();
        private static Vector2 offset;
        private static Rect clip;
        private static Stack<(Vector2, Rect)> scrollViews = new Stack<(Vector2, Rect)>();

        // Starts the controls of a frame anew
        internal static void BeginFrame()
        {
            lastId = 0;
            nextName = null;
            names.Clear();
            offset = Vector2.zero;
            clip = new Rect(-1e6f, -1e6f, 2e6f, 2e6f);
            scrollViews.Clear();
        }

        // Records a control that is not clipped and tells whether the frame's click hit it
        private static bool Draw(string kind, Rect position, string text, out int id)
        {
            id = ++lastId;
            if (nextName != null)
            {
                names[nextName] = id;
                nextName = null;
            }
            Rect screen = new Rect(position.x + offset.x, position.y + offset.y, position.width, position.height);
            if (screen.Overlaps(clip) == false)
            {
                return false;
            }
            Engine.drawn.Add(new Engine.Control(kind, screen, text));
            Event e = Event.current;
            return e.type == EventType.MouseDown && screen.Contains(e.mousePosition) && clip.Contains(e.mousePosition);
        }

        public static bool Button(Rect position, string text)
        {
            if (Draw("Button", position, text, out _))
            {
                Event.current.Use();
                return true;
            }
            return false;
        }

        // Styles change only the look, and nothing is shown here
        public static bool Button(Rect position, string text, GUIStyle style)
        {
            return Button(position, text);
        }

        public static void Label(Rect position, string text)
        {
            Draw("Label", position, text, out _);
        }

        public static void Box(Rect position, string text)
        {
            Draw("Box", position, text, out _);
        }

        /// <summary>
        /// A click gives the field focus; the focused field takes typed characters and Backspace.
        /// </summary>
        public static string TextField(Rect position, string text)
        {
            Event e = Event.current;
            if (Draw("TextField", position, text, out int id))
            {
                keyboardFocus = id;
                e.Use();
            }
            if (keyboardFocus == id && e.type == EventType.KeyDown)
            {
                if (e.keyCode == KeyCode.Backspace && text.Length > 0)
                {
                    text = text.Substring(0, text.Length - 1);
                    e.Use();
                }
                else if (e.character >= ' ')
                {
                    text += e.character;
                    e.Use();
                }
            }
            return text;
        }

        /// <summary>
        /// Until EndScrollView, controls are placed relative to the view, moved by the scroll
        /// position and clipped to the view.
        /// </summary>
        public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect, bool alwaysShowHorizontal, bool alwaysShowVertical)
        {
            scrollViews.Push((offset, clip));
            clip = new Rect(position.x + offset.x, position.y + offset.y, position.width, position.height);
            offset = new Vector2(clip.x - scrollPosition.x, clip.y - scrollPosition.y);
            return scrollPosition;
        }

        public static void EndScrollView()
        {
            (offset, clip) = scrollViews.Pop();
        }

        public static void SetNextControlName(string name)
        {
            nextName = name;
        }

        /// <summary>
        /// Focuses the control of that name in this frame; with none, no control keeps the focus.
        /// </summary>
        public static void FocusControl(string name)
        {
            names.TryGetValue(name, out keyboardFocus);
        }
    }
}
