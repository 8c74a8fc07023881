// Stand-in for the Unity engine (UnityEngine): vectors, colours, time, input, saved settings and
// the other static services that the game's scripts call. Not Unity; the host feeds input.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 up => new Vector3(0, 1, 0);
        public static Vector3 right => new Vector3(1, 0, 0);
        public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);
        /// <summary>
        /// A zero vector gives NaN components here, while Unity's normalized returns the zero
        /// vector.
        /// </summary>
        public Vector3 normalized => this * (1f / magnitude);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static Vector3 Scale(Vector3 a, Vector3 b) => new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
        public static Vector3 Cross(Vector3 a, Vector3 b) => new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Math.Clamp(t, 0f, 1f);
        public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;
    }

    public struct Quaternion
    {
        public float x, y, z, w;
        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

        public static Quaternion identity => new Quaternion(0, 0, 0, 1);

        public static Quaternion AngleAxis(float angle, Vector3 axis)
        {
            double half = angle * Mathf.Deg2Rad / 2;
            Vector3 a = axis.normalized * (float)Math.Sin(half);
            return new Quaternion(a.x, a.y, a.z, (float)Math.Cos(half));
        }

        // Turns about the world up axis, then pitches, so the up side stays toward the world's up.
        public static Quaternion LookRotation(Vector3 forward)
        {
            Vector3 f = forward.normalized;
            return AngleAxis((float)Math.Atan2(f.x, f.z) / Mathf.Deg2Rad, Vector3.up)
                * AngleAxis(-(float)Math.Asin(f.y) / Mathf.Deg2Rad, Vector3.right);
        }

        internal static Quaternion Inverse(Quaternion q) => new Quaternion(-q.x, -q.y, -q.z, q.w);

        public static Quaternion Lerp(Quaternion a, Quaternion b, float t)
        {
            t = Math.Clamp(t, 0f, 1f);
            float s = a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w < 0 ? -t : t;
            Quaternion q = new Quaternion(a.x * (1 - t) + b.x * s, a.y * (1 - t) + b.y * s, a.z * (1 - t) + b.z * s, a.w * (1 - t) + b.w * s);
            float n = (float)Math.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
            return new Quaternion(q.x / n, q.y / n, q.z / n, q.w / n);
        }

        public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
            a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
            a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
            a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
            a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            Vector3 u = new Vector3(q.x, q.y, q.z), t = Vector3.Cross(u, v) * 2;
            return v + t * q.w + Vector3.Cross(u, t);
        }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a = 1f) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color black => new Color(0, 0, 0);
        public static Color white => new Color(1, 1, 1);
    }

    public static class ColorUtility
    {
        public static bool TryParseHtmlString(string htmlString, out Color color)
        {
            color = default;
            if (htmlString?.Length != 7 || htmlString[0] != '#'
                || !int.TryParse(htmlString.Substring(1), NumberStyles.AllowHexSpecifier, null, out int v)) return false;
            // Only the "#RRGGBB" form parses here, while Unity also accepts "#RGB", "#RGBA",
            // "#RRGGBBAA" and colour names such as "red".
            color = new Color((v >> 16) / 255f, (v >> 8 & 255) / 255f, (v & 255) / 255f);
            return true;
        }

        public static string ToHtmlStringRGB(Color color) => Hex(color.r) + Hex(color.g) + Hex(color.b);
        static string Hex(float v) => ((int)Math.Round(Math.Clamp(v, 0f, 1f) * 255)).ToString("X2");
    }

    public static class Mathf
    {
        public const float Deg2Rad = (float)(Math.PI / 180);
        public static float Lerp(float a, float b, float t) => a + (b - a) * Math.Clamp(t, 0f, 1f);
        public static float PingPong(float t, float length) => length - Math.Abs(t % (2 * length) - length);
        public static int RoundToInt(float f) => (int)Math.Round(f);
    }

    public static class Random
    {
        static readonly System.Random generator = new System.Random();
        public static int Range(int min, int max) => generator.Next(min, max);
    }

    public static class Time
    {
        internal static double now, sinceLoad;
        public static float time => (float)now;
        public static float timeSinceLevelLoad => (float)sinceLoad;
        public static float deltaTime { get; internal set; }
        public static float fixedDeltaTime = 0.02f;
        public static float timeScale = 1f;
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values live only in memory and are lost when the process ends, while Unity writes them
        /// to persistent storage.
        /// </summary>
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public static void SetInt(string key, int value) => values[key] = value;
        public static void SetFloat(string key, float value) => values[key] = value;
        public static void SetString(string key, string value) => values[key] = value;
        public static int GetInt(string key) => values.GetValueOrDefault(key) is int v ? v : 0;
        public static float GetFloat(string key) => values.GetValueOrDefault(key) is float v ? v : 0f;
        public static string GetString(string key) => values.GetValueOrDefault(key) as string ?? "";
        public static void DeleteAll() => values.Clear();
    }

    public enum KeyCode { Space, P }

    // Fed by the host (Host.Press, Host.Click, Host.Axis); a press lasts one frame.
    public static class Input
    {
        internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        internal static readonly HashSet<int> buttons = new HashSet<int>();
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        public static bool GetKeyDown(KeyCode key) => keys.Contains(key);
        public static bool GetMouseButtonDown(int button) => buttons.Contains(button);
        public static float GetAxis(string axisName) => axes.GetValueOrDefault(axisName);
    }

    public static class Screen
    {
        /// <summary>
        /// A fixed value that the host can set, while Unity reports the real window height in
        /// pixels.
        /// </summary>
        public static int height = 1080;
    }

    // Opens nothing: keeps the last address for the host to read, and logs it.
    public static class Application
    {
        public static string openedURL;
        public static void OpenURL(string url)
        {
            openedURL = url;
            Debug.Log("OpenURL: " + url);
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    public class SpaceAttribute : Attribute { }
    public class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
    public class TextAreaAttribute : Attribute { public TextAreaAttribute(int minLines, int maxLines) { } }
}
