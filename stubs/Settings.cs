// Stand-in for Unity's static engine services: PlayerPrefs (kept in PlayerPrefs.txt in the working folder),
// Debug (the console), Application, Time, Input, Screen, QualitySettings, RenderSettings and Shader.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        const string FileName = "PlayerPrefs.txt"; // one key=value a line
        static Dictionary<string, int> prefs;

        static Dictionary<string, int> Prefs
        {
            get
            {
                return prefs ??= File.Exists(FileName)
                    ? File.ReadAllLines(FileName).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
                    : new Dictionary<string, int>();
            }
        }

        public static int GetInt(string key, int defaultValue = 0) { return Prefs.TryGetValue(key, out int value) ? value : defaultValue; }

        /// <summary>
        /// Writes the file on every call; Unity keeps changes in memory until PlayerPrefs.Save or
        /// quit.
        /// </summary>
        public static void SetInt(string key, int value)
        {
            Prefs[key] = value;
            Save();
        }

        public static void DeleteAll()
        {
            Prefs.Clear();
            Save();
        }

        static void Save() { File.WriteAllLines(FileName, Prefs.Select(p => p.Key + "=" + p.Value)); }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
    }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public enum RuntimePlatform { WindowsEditor, Android }

    /// <summary>
    /// Settable fields with fixed defaults, unlike Unity, where both are read-only and report the
    /// device.
    /// </summary>
    public static class Application
    {
        public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        public static RuntimePlatform platform = RuntimePlatform.Android;

        public static void OpenURL(string url) { Console.WriteLine("OpenURL " + url); }
    }

    /// <summary>
    /// These are settable fields here; in Unity time and deltaTime are read-only and set by the
    /// engine.
    /// </summary>
    public static class Time
    {
        public static float time;
        public static float deltaTime;
        public static float smoothDeltaTime;
        public static float timeScale = 1;
    }

    public static class Input
    {
        public static Vector3 acceleration; // the device's tilt
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class Screen
    {
        public static int sleepTimeout;
    }

    public static class QualitySettings
    {
        static int level;

        public static void SetQualityLevel(int index, bool applyExpensiveChanges = true) { level = index; }
        public static int GetQualityLevel() { return level; }
    }

    public static class RenderSettings
    {
        public static Material skybox;
        public static Color ambientSkyColor;
        public static Color ambientEquatorColor;
        public static Color ambientGroundColor;
        public static Cubemap customReflection;
    }

    public static class Shader
    {
        public static int PropertyToID(string name) { return name.GetHashCode(); }
    }
}
