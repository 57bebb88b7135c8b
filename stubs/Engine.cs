// Stand-in for the Unity engine: window, scenes, saved ints, keys and frame time, set and read by the start in play/.
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Screen
    {
        public static int width, height;

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
        }
    }

    public static class Application
    {
        public static bool quitting;

        public static void LoadLevel(string name) => SceneManager.LoadScene(name);
        public static void Quit() => quitting = true;
    }

    // Kept for the run only.
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue) => ints.TryGetValue(key, out var v) ? v : defaultValue;
        public static void SetInt(string key, int value) => ints[key] = value;
    }

    public enum KeyCode { DownArrow }

    public static class Input
    {
        // The keys pressed for this frame.
        public static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();

        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
    }

    public static class Time
    {
        public static float deltaTime;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // The scene that was asked for and is not built yet.
        public static string asked;

        public static void LoadScene(string sceneName) => asked = sceneName;
    }
}

namespace UnityEngine.UI
{
    public class Text
    {
        public string text;
    }
}
