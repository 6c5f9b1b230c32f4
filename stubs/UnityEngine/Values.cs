// A plain stand-in of the Unity engine's value types, textures, time and log: only what the mod
// calls.
using System.Globalization;

namespace UnityEngine
{
    public record struct Vector2(float x, float y)
    {
        public static Vector2 zero
        {
            get { return new Vector2(0, 0); }
        }
    }

    public record struct Vector3(float x, float y, float z)
    {
        public static Vector3 operator +(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        }

        public static Vector3 operator -(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "({0}, {1}, {2})", x, y, z);
        }
    }

    public record struct Quaternion(float x, float y, float z, float w)
    {
        public static Quaternion identity
        {
            get { return new Quaternion(0, 0, 0, 1); }
        }
    }

    public record struct Rect(float x, float y, float width, float height)
    {
        public bool Contains(Vector2 point)
        {
            return point.x >= x && point.x < x + width && point.y >= y && point.y < y + height;
        }

        public bool Overlaps(Rect other)
        {
            return other.x < x + width && x < other.x + other.width && other.y < y + height && y < other.y + other.height;
        }
    }

    public record struct Color(float r, float g, float b, float a)
    {
        public Color(float r, float g, float b) : this(r, g, b, 1)
        {
        }

        public static Color black
        {
            get { return new Color(0, 0, 0); }
        }

        public static Color white
        {
            get { return new Color(1, 1, 1); }
        }
    }

    public static class Mathf
    {
        public static float Clamp(float value, float min, float max)
        {
            return value < min ? min : (value > max ? max : value);
        }
    }

    public class Texture2D : Object
    {
        public int width;
        public int height;
        private Color[] pixels;

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
            pixels = new Color[width * height];
        }

        /// <summary>
        /// A new 4 x 4 texture, all (0, 0, 0, 0).
        /// </summary>
        public static Texture2D blackTexture
        {
            get { return new Texture2D(4, 4); }
        }

        public void SetPixels(Color[] colors)
        {
            colors.CopyTo(pixels, 0);
        }

        // There is no graphics card here to upload to: GetPixel reads the pixels as set.
        public void Apply()
        {
        }

        /// <summary>
        /// Coordinates outside the texture throw here, since they index the array directly. Unity
        /// instead clamps or repeats them according to the texture's wrap mode.
        /// </summary>
        public Color GetPixel(int x, int y)
        {
            return pixels[y * width + x];
        }
    }

    public static class Time
    {
        public static float timeScale = 1;
    }

    public enum LogType
    {
        Log
    }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        internal static LogCallback logCallback;

        /// <summary>
        /// Replaces the handler that Debug.Log hands each message to.
        /// </summary>
        public static void RegisterLogCallback(LogCallback handler)
        {
            logCallback = handler;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            // The stack trace is always empty here, where Unity passes the caller's trace. A null
            // message is passed on as null, while Unity logs it as "Null". Unity also writes the
            // message to its own log and console, which this stub never does.
            Application.logCallback?.Invoke(message?.ToString(), "", LogType.Log);
        }
    }

    public enum KeyCode
    {
        None = 0,
        Backspace = 8,
        Tab = 9,
        F1 = 282
    }

    public enum TextAnchor
    {
        MiddleCenter
    }
}
