// Stand-in for the Unity engine's services (Unity is not on these machines): time and timers, keys, prefs, logging,
// the data folder, resources and JSON. The host's part moves time on and presses keys.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1, deltaTime, time;
        static readonly List<(float at, Object owner, Action run)> timers = new List<(float, Object, Action)>();

        internal static void After(float seconds, Object owner, Action run) => timers.Add((time + seconds, owner, run));

        /// <summary>The host's frame: scaled time moves on, and the waits, invokes and delayed destroys that fall due
        /// run, while their object lives. What they start waits for a later frame.</summary>
        public static void Advance(float seconds)
        {
            deltaTime = seconds * timeScale;
            time += deltaTime;
            var due = timers.FindAll(t => t.at <= time);
            timers.RemoveAll(t => t.at <= time);
            foreach (var t in due)
                if (t.owner) t.run();
        }
    }

    public class WaitForSeconds
    {
        public readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    /// <summary>Scenes load at once, so the operation is always done.</summary>
    public class AsyncOperation
    {
        public bool isDone => true;
        public float progress => 1;
    }

    public enum KeyCode { Escape, Alpha1, Alpha2, Alpha3, Alpha4 }

    public static class Input
    {
        /// <summary>The keys the host holds down, and those pressed this frame.</summary>
        public static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();
        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        public static int GetInt(string key, int defaultValue = 0) => ints.TryGetValue(key, out int v) ? v : defaultValue;
        public static void SetInt(string key, int value) => ints[key] = value;
        public static void DeleteAll() => ints.Clear();
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class GUILayout
    {
        public static void Label(string text) => Console.WriteLine(text);
        public static void Space(float pixels) { }
    }

    public static class Application
    {
        static string dataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "unity-stand-in");
        public static bool quitRequested;
        public static string openedURL;

        /// <summary>A folder that outlives the program; settable here so that each test has its own.</summary>
        public static string persistentDataPath
        {
            get => Directory.CreateDirectory(dataPath).FullName;
            set => dataPath = value;
        }

        public static void Quit() => quitRequested = true;
        public static void OpenURL(string url) => openedURL = url;
        public static void LoadLevel(int index) => SceneManagement.SceneManager.LoadScene(index);
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class Screen
    {
        public static int sleepTimeout = -2;
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    /// <summary>Reads the build's data files from the Resources folder beside the program, as a Unity build does.</summary>
    public static class Resources
    {
        public static T Load<T>(string path) where T : Object =>
            new TextAsset { name = path, text = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Resources", path + ".json")) } as T;
    }

    /// <summary>Public fields of [Serializable] classes, as Unity's JSON does.</summary>
    public static class JsonUtility
    {
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };
        public static string ToJson(object obj) => JsonSerializer.Serialize(obj, obj.GetType(), options);
        public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, options);
    }

    public class HideInInspector : Attribute { }

    public class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName) { }
    }
}
