// Stand-in for the Unity engine (not Unity's code): time, application, scenes, prefs, input, console,
// screen and GUI, with the state that Engine's host API sets.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; internal set; }
        /// <summary>Scaled: 0 while timeScale is 0.</summary>
        public static float deltaTime { get; internal set; }
        public static float timeScale { get; set; } = 1;
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public static class Application
    {
        public static string loadedLevelName => Engine.scene;
        public static bool isLoadingLevel => Engine.pendingScene != null;
        public static void LoadLevel(string name) => Engine.LoadScene(name);
        public static void Quit() => Engine.quit = true;
        /// <summary>
        /// Only logs the line, where Unity opens the URL.
        /// </summary>
        public static void OpenURL(string url) => Debug.Log("OpenURL " + url);
    }

    /// <summary>Kept in Engine.prefs and written to Engine.PrefsFile when the host names one.</summary>
    public static class PlayerPrefs
    {
        public static int GetInt(string key) => Engine.prefs.TryGetValue(key, out var v) && v is int i ? i : 0;
        public static float GetFloat(string key) => Engine.prefs.TryGetValue(key, out var v) && v is float f ? f : 0;
        public static string GetString(string key) => Engine.prefs.TryGetValue(key, out var v) && v is string s ? s : "";
        public static void SetInt(string key, int value) => Set(key, value);
        public static void SetFloat(string key, float value) => Set(key, value);
        public static void SetString(string key, string value) => Set(key, value);
        public static void DeleteAll() { Engine.prefs.Clear(); Engine.SavePrefs(); }
        static void Set(string key, object value) { Engine.prefs[key] = value; Engine.SavePrefs(); }
    }

    public enum KeyCode { Escape }
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public TouchPhase phase;
        public Vector2 position;
    }

    public static class Input
    {
        /// <summary>
        /// A set value is returned at once with no smoothing, so GetAxisRaw equals GetAxis here,
        /// whereas Unity smooths GetAxis for button-driven axes.
        /// </summary>
        public static float GetAxis(string axisName) => Engine.axes.TryGetValue(axisName, out var v) ? v : 0;
        public static float GetAxisRaw(string axisName) => GetAxis(axisName);
        /// <summary>True in the frame of the press only.</summary>
        public static bool GetKeyDown(KeyCode key) => Engine.keys.Contains(key);
        public static int touchCount => Engine.touches.Length;
        public static Touch[] touches => Engine.touches;
    }

    public struct LayerMask
    {
        public int value;
        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);

        public static void LogError(object message)
        {
            Engine.errors.Add(message + "");
            Console.WriteLine("Error: " + message);
        }
    }

    public static class Screen
    {
        /// <summary>
        /// A fixed 800 by 480 screen, where Unity reports the real display size.
        /// </summary>
        public static int width => 800;
        public static int height => 480;
        public static int sleepTimeout { get; set; }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class AudioListener
    {
        public static bool pause { get; set; }
    }

    public enum ScaleMode { StretchToFill }

    public static class GUI
    {
        /// <summary>Records the texture in Engine.drawn, the list of what this frame drew.</summary>
        public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend) => Engine.drawn.Add(image);
    }

    public sealed class HideInInspector : Attribute { }

    public sealed class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName) { }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Engine.LoadScene(sceneName);
    }
}
