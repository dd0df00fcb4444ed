// Stand-in for the Unity engine's static services (Time, Debug, Application, scenes, PlayerPrefs,
// Handheld, RenderSettings, Gizmos) and its attributes, written for this project from what the
// game's scripts call. Not Unity's code. Gizmos belong to a renderer, so nothing is drawn.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale { get; set; } = 1;
        public static float time => (float)Host.time;
        // Inside FixedUpdate it is the fixed step, as in Unity.
        public static float deltaTime => Host.inFixedUpdate ? fixedDeltaTime : (float)Host.deltaTime;
        public static float fixedDeltaTime => Host.FrameTime;
        public static float unscaledTime => (float)Host.unscaledTime;
    }

    public static class Debug
    {
        public static void Log(object message) => Host.Log.WriteLine(message);

        public static void LogError(object message)
        {
            Host.Errors.Add(message.ToString());
            Host.Log.WriteLine("Error: " + message);
        }

        public static void LogException(Exception exception) => LogError(exception);
    }

    public static class Application
    {
        // The scene loads at the end of the frame.
        [Obsolete("Use SceneManager.LoadScene")]
        public static void LoadLevel(string name) => Host.LoadLevel(name);
    }

    public class AsyncOperation : YieldInstruction
    {
        internal string scene;
        public bool allowSceneActivation = true;
        // Climbs to 0.9 and holds there while allowSceneActivation is false.
        public float progress { get; internal set; }
        public bool isDone { get; internal set; }
    }

    public static class PlayerPrefs
    {
        internal static string file = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "unity3d", "PlayerPrefs.txt");
        internal static Dictionary<string, int> values;

        // Kept in a file, a line a key, so that a later start sees what an earlier one saved.
        static Dictionary<string, int> Values => values ??= File.Exists(file)
            ? File.ReadAllLines(file).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
            : new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out int v) ? v : defaultValue;

        public static void SetInt(string key, int value)
        {
            Values[key] = value;
            Save();
        }

        public static void DeleteAll()
        {
            Values.Clear();
            Save();
        }

        public static void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(file)));
            File.WriteAllLines(file, Values.Select(p => p.Key + "=" + p.Value));
        }
    }

    public static class Handheld
    {
        public static bool activityIndicatorRunning { get; internal set; }
        public static void StartActivityIndicator() => activityIndicatorRunning = true;
        public static void StopActivityIndicator() => activityIndicatorRunning = false;
    }

    public static class RenderSettings
    {
        public static Color ambientLight;
        public static Material skybox;
    }

    public static class Gizmos
    {
        public static Color color;
        public static void DrawLine(Vector3 from, Vector3 to) { }
        public static void DrawWireSphere(Vector3 center, float radius) { }
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max) { }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName) { }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static AsyncOperation LoadSceneAsync(string sceneName) => Host.LoadAsync(sceneName);
    }
}

namespace UnityEngine.Serialization
{
    [AttributeUsage(AttributeTargets.Field)]
    public class FormerlySerializedAsAttribute : Attribute
    {
        public FormerlySerializedAsAttribute(string oldName) { }
    }
}
