// Stand-in for UnityEngine's static services: Time, PlayerPrefs, Debug, Application, Screen, QualitySettings, Cursor, AudioListener, RenderSettings, attributes.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
    /// <summary>
    /// Advance moves both clocks together, so realtimeSinceStartup only moves when a frame is
    /// advanced, whereas in Unity it is wall-clock time that also grows within a frame.
    /// </summary>
    public static class Time
    {
        static float scale = 1f;
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float unscaledTime { get; internal set; }
        public static float realtimeSinceStartup { get { return unscaledTime; } }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static int frameCount { get; internal set; }

        public static float timeScale
        {
            get { return scale; }
            set { scale = Math.Max(0f, value); }
        }

        internal static void Reset()
        {
            scale = 1f; deltaTime = unscaledDeltaTime = time = unscaledTime = 0f; fixedDeltaTime = 0.02f; frameCount = 0;
        }

        internal static void Advance(float step)
        {
            unscaledDeltaTime = step;
            unscaledTime += step;
            deltaTime = step * scale;
            time += deltaTime;
            frameCount++;
        }
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();
        internal static void Reset() { prefs.Clear(); }
        public static bool HasKey(string key) { return prefs.ContainsKey(key); }
        public static void DeleteKey(string key) { prefs.Remove(key); }
        public static void DeleteAll() { prefs.Clear(); }
        /// <summary>
        /// Does nothing, and every pref lives only in this dictionary, whereas Unity writes them to
        /// disk.
        /// </summary>
        public static void Save() { }
        public static void SetInt(string key, int value) { prefs[key] = value; }
        public static void SetFloat(string key, float value) { prefs[key] = value; }
        public static void SetString(string key, string value) { prefs[key] = value; }
        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue) { return prefs.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
        public static float GetFloat(string key) { return GetFloat(key, 0f); }
        public static float GetFloat(string key, float defaultValue) { return prefs.TryGetValue(key, out object v) && v is float f ? f : defaultValue; }
        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string defaultValue) { return prefs.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
    }

    public static class Debug
    {
        public static void Log(object message) { System.Diagnostics.Debug.WriteLine(message); }
        public static void LogWarning(object message) { System.Diagnostics.Debug.WriteLine("Warning: " + message); }
        public static void LogError(object message) { System.Diagnostics.Debug.WriteLine("Error: " + message); }
    }

    public static class Application
    {
        public static int targetFrameRate { get; set; } = -1;
        public static string lastOpenedURL { get; internal set; }
        public static bool isQuitting { get; internal set; }
        /// <summary>
        /// Only records the URL, whereas Unity opens it in the system browser.
        /// </summary>
        public static void OpenURL(string url) { lastOpenedURL = url; }
        public static void Quit() { isQuitting = true; }
        internal static void Reset() { targetFrameRate = -1; lastOpenedURL = null; isQuitting = false; }
    }

    public struct Resolution
    {
        public int width, height, refreshRate;
    }

    public static class Screen
    {
        /// <summary>
        /// A fixed 1920×1080 at 60 Hz, where Unity reports the real display.
        /// </summary>
        public static Resolution currentResolution { get; internal set; } = new Resolution { width = 1920, height = 1080, refreshRate = 60 };
    }

    public static class QualitySettings
    {
        public static string[] names { get; } = { "Very Low", "Low", "Medium", "High", "Very High", "Ultra" };
        static int level = 2;
        public static int GetQualityLevel() { return level; }
        public static void SetQualityLevel(int index) { level = Math.Clamp(index, 0, names.Length - 1); }
        internal static void Reset() { level = 2; }
    }

    public enum CursorLockMode { None, Locked, Confined }

    public static class Cursor
    {
        public static bool visible { get; set; } = true;
        public static CursorLockMode lockState { get; set; }
    }

    public static class AudioListener
    {
        public static float volume { get; set; } = 1f;
        public static bool pause { get; set; }
        internal static void Reset() { volume = 1f; pause = false; }
    }

    public static class RenderSettings
    {
        public static Color ambientLight { get; set; } = Color.white;
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }

    [AttributeUsage(AttributeTargets.Field)]
    public class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }
}
