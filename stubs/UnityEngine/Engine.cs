// The engine's own part in this plain stand-in of the Unity engine: the scene's objects, the build
// scenes and the host's scene builder, and the frame that calls Start, Update and OnGUI.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>
        /// One control that the last frame's OnGUI drew, in screen coordinates.
        /// </summary>
        public record Control(string kind, Rect rect, string text);

        public static List<string> scenePaths = new List<string>();

        /// <summary>
        /// The host builds the named scene with it.
        /// </summary>
        public static Action<string> sceneBuilder;

        public static List<Control> drawn = new List<Control>();

        internal static List<GameObject> objects = new List<GameObject>();

        // Every object with its components, inactive ones too
        internal static IEnumerable<Object> All()
        {
            foreach (GameObject gameObject in objects.ToList())
            {
                yield return gameObject;
                foreach (Component component in gameObject.components)
                {
                    yield return component;
                }
            }
        }

        /// <summary>
        /// Start once for each new active MonoBehaviour, then Update, then OnGUI with the input,
        /// or with none.
        /// </summary>
        public static void Frame(Event input = null)
        {
            foreach (MonoBehaviour behaviour in Running())
            {
                if (behaviour.started == false)
                {
                    behaviour.started = true;
                    Call(behaviour, "Start");
                }
            }
            foreach (MonoBehaviour behaviour in Running())
            {
                Call(behaviour, "Update");
            }
            GUI.BeginFrame();
            drawn.Clear();
            Event.current = input ?? new Event { type = EventType.Repaint };
            foreach (MonoBehaviour behaviour in Running())
            {
                Call(behaviour, "OnGUI");
            }
        }

        private static List<MonoBehaviour> Running()
        {
            return Object.FindObjectsOfType<MonoBehaviour>().Where(b => b.enabled).ToList();
        }

        // Calls the behaviour's method of that name, as the engine finds it, unless the behaviour
        // has been destroyed, switched off or not yet started meanwhile
        private static void Call(MonoBehaviour behaviour, string method)
        {
            if (behaviour == false || behaviour.started == false || behaviour.enabled == false || behaviour.gameObject.activeInHierarchy == false)
            {
                return;
            }
            MethodInfo found = behaviour.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, System.Type.EmptyTypes);
            found?.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, null, null);
        }

        public static void Key(KeyCode key)
        {
            Frame(new Event { type = EventType.KeyDown, keyCode = key });
        }

        public static void Type(char character)
        {
            Frame(new Event { type = EventType.KeyDown, character = character });
        }

        public static void Click(float x, float y)
        {
            Frame(new Event { type = EventType.MouseDown, mousePosition = new Vector2(x, y) });
        }

        /// <summary>
        /// Clicks the middle of the last drawn control with exactly that text; false when there is
        /// none.
        /// </summary>
        public static bool Click(string text)
        {
            Control control = drawn.LastOrDefault(c => c.text == text);
            if (control == null)
            {
                return false;
            }
            Click(control.rect.x + control.rect.width / 2, control.rect.y + control.rect.height / 2);
            return true;
        }

        /// <summary>
        /// An empty engine, for tests.
        /// </summary>
        public static void Reset()
        {
            objects.Clear();
            scenePaths.Clear();
            sceneBuilder = null;
            drawn.Clear();
            Time.timeScale = 1;
            Application.logCallback = null;
            GUI.skin = new GUISkin();
            GUI.keyboardFocus = 0;
            SceneManagement.SceneManager.ClearHandlers();
        }
    }
}
