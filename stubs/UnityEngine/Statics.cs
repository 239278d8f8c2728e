// Stand-in for the Unity engine's static services (not the engine): Input, Application, Screen,
// PlayerPrefs (kept in memory), Debug, Time and Random, with only the members that the scripts in
// src/ call. Nothing here drives a real screen, browser or file.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        internal static bool buttonDown, buttonUp;

        public static bool GetMouseButtonDown(int button)
        {
            return button == 0 && buttonDown;
        }

        public static bool GetMouseButtonUp(int button)
        {
            return button == 0 && buttonUp;
        }
    }

    public static class Application
    {
        /// <summary>
        /// Only prints the scene name, while Unity loads that scene.
        /// </summary>
        public static void LoadLevel(string name)
        {
            Console.WriteLine("LoadLevel: " + name);
        }

        public static void OpenURL(string url)
        {
            Console.WriteLine("OpenURL: " + url);
        }
    }

    public static class Screen
    {
        public static int width { get; private set; }
        public static int height { get; private set; }
        public static bool fullScreen { get; private set; }

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
            fullScreen = fullscreen;
            Console.WriteLine("SetResolution: " + width + " x " + height + (fullscreen ? ", full screen" : ""));
        }
    }

    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, object> saved = new Dictionary<string, object>();

        public static void DeleteAll()
        {
            saved.Clear();
        }

        public static bool HasKey(string key)
        {
            return saved.ContainsKey(key);
        }

        public static string GetString(string key)
        {
            object value;
            return saved.TryGetValue(key, out value) && value is string ? (string)value : "";
        }

        public static float GetFloat(string key)
        {
            object value;
            return saved.TryGetValue(key, out value) && value is float ? (float)value : 0f;
        }

        public static int GetInt(string key)
        {
            object value;
            return saved.TryGetValue(key, out value) && value is int ? (int)value : 0;
        }

        public static void SetString(string key, string value)
        {
            saved[key] = value;
        }

        public static void SetFloat(string key, float value)
        {
            saved[key] = value;
        }

        public static void SetInt(string key, int value)
        {
            saved[key] = value;
        }

        /// <summary>
        /// An empty body: Unity's Save writes the prefs to disk, while here they live only in the
        /// dictionary for the run.
        /// </summary>
        public static void Save()
        {
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public static class Time
    {
        // Every frame lasts a sixtieth of a second.
        public static float deltaTime
        {
            get { return 1f / 60f; }
        }

        /// <summary>
        /// Fixed at 1 with no setter, while Unity's timeScale can be set to slow or pause time.
        /// </summary>
        public static float timeScale
        {
            get { return 1f; }
        }
    }

    public static class Random
    {
        private static readonly System.Random random = new System.Random();

        // max is left out.
        public static int Range(int min, int max)
        {
            return random.Next(min, max);
        }
    }
}
