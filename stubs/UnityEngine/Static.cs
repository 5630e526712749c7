// Stand-in for Unity's static services (UnityEngine): Time, Input (KeyCode, Touch, TouchPhase), Screen, Application,
// PlayerPrefs (saved to a file under Application.persistentDataPath), Resources, Debug, SystemInfo,
// SendMessageOptions, the script attributes, and SceneManager (UnityEngine.SceneManagement).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }

        public static int frameCount { get; internal set; }
    }

    public enum KeyCode
    {
        Backspace = 8,
        Tab = 9,
        Return = 13,
        Escape = 27,
        Space = 32,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z
    }

    public enum TouchPhase
    {
        Moved = 1
    }

    public struct Touch
    {
        public Vector2 deltaPosition { get; set; }

        public TouchPhase phase { get; set; }
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        static readonly List<Touch> touches = new List<Touch>();

        public static bool GetKeyDown(KeyCode key)
        {
            return keysDown.Contains(key);
        }

        public static int touchCount
        {
            get { return touches.Count; }
        }

        public static Touch GetTouch(int index)
        {
            return touches[index];
        }

        // Stand-in only: a key pressed down during the next Step.
        public static void SimulateKeyDown(KeyCode key)
        {
            keysDown.Add(key);
        }

        // Stand-in only: a touch present during the next Step.
        public static void SimulateTouch(Touch t)
        {
            touches.Add(t);
        }

        internal static void Clear()
        {
            keysDown.Clear();
            touches.Clear();
        }
    }

    public static class Screen
    {
        public static int width { get; private set; }

        public static int height { get; private set; }

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            // The fullscreen argument is ignored, and width and height stay 0 until this is
            // called, unlike Unity, which reports the real screen or window size.
            Screen.width = width;
            Screen.height = height;
        }
    }

    public static class Application
    {
        static string dataPath = Path.Combine(Path.GetTempPath(), "unity-standin");

        public static string persistentDataPath
        {
            get { return dataPath; }
            internal set { dataPath = value; }
        }

        public static int targetFrameRate { get; set; }

        public static bool isPlaying
        {
            // Always true in this stub; Unity returns false when the code runs in the editor
            // outside Play mode.
            get { return true; }
        }

        // OnApplicationQuit on every active behaviour, saves PlayerPrefs, then Engine.QuitRequested is true.
        public static void Quit()
        {
            if (Engine.QuitRequested)
            {
                return;
            }
            Engine.CallOnApplicationQuit();
            PlayerPrefs.Save();
        }
    }

    public static class PlayerPrefs
    {
        const string FileName = "playerprefs.txt";
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static int GetInt(string key, int defaultValue = 0)
        {
            object v;
            return values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            values[key] = value;
        }

        public static float GetFloat(string key, float defaultValue = 0f)
        {
            object v;
            return values.TryGetValue(key, out v) && v is float ? (float)v : defaultValue;
        }

        public static void SetFloat(string key, float value)
        {
            values[key] = value;
        }

        public static string GetString(string key, string defaultValue = "")
        {
            object v;
            return values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue;
        }

        public static void SetString(string key, string value)
        {
            values[key] = value ?? string.Empty;
        }

        // One line per key: type (i, f, s), key and value separated by tabs.
        public static void Save()
        {
            StringBuilder sb = new StringBuilder();
            foreach (KeyValuePair<string, object> kv in values)
            {
                object v = kv.Value;
                string type = v is int ? "i" : v is float ? "f" : "s";
                string text = v is float ? ((float)v).ToString("R", CultureInfo.InvariantCulture)
                    : Convert.ToString(v, CultureInfo.InvariantCulture);
                sb.Append(type).Append('\t').Append(kv.Key).Append('\t').Append(text).Append('\n');
            }
            File.WriteAllText(Path.Combine(Application.persistentDataPath, FileName), sb.ToString());
        }

        internal static void Load()
        {
            values.Clear();
            string path = Path.Combine(Application.persistentDataPath, FileName);
            if (!File.Exists(path))
            {
                return;
            }
            foreach (string line in File.ReadAllLines(path))
            {
                string[] parts = line.Split('\t');
                if (parts[0] == "i")
                {
                    values[parts[1]] = int.Parse(parts[2], CultureInfo.InvariantCulture);
                }
                else if (parts[0] == "f")
                {
                    values[parts[1]] = float.Parse(parts[2], CultureInfo.InvariantCulture);
                }
                else
                {
                    values[parts[1]] = parts[2];
                }
            }
        }
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

        // Stand-in only: registers an asset; a GameObject (with its hierarchy) leaves the scene and becomes a prefab.
        public static void Add(string path, Object asset)
        {
            GameObject go = asset as GameObject;
            if (go != null)
            {
                go.MakeAsset();
            }
            assets[path] = asset;
        }

        public static Object Load(string path)
        {
            Object asset;
            return assets.TryGetValue(path, out asset) && asset != null ? asset : null;
        }

        internal static void Clear()
        {
            foreach (Object asset in assets.Values)
            {
                asset.destroyed = true;
            }
            assets.Clear();
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.Error.WriteLine(message);
        }

        public static void LogWarning(object message)
        {
            Console.Error.WriteLine("Warning: " + message);
        }

        public static void LogError(object message)
        {
            Console.Error.WriteLine("Error: " + message);
        }

        public static void LogException(Exception exception)
        {
            Console.Error.WriteLine("Exception: " + exception);
        }
    }

    public static class SystemInfo
    {
        public static string deviceModel
        {
            // A fixed string in this stub; Unity reports the model of the device the game runs on.
            get { return "Stand-in Device"; }
        }
    }

    public enum SendMessageOptions
    {
        RequireReceiver = 0,
        DontRequireReceiver = 1
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ExecuteInEditMode : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public sealed class ContextMenu : Attribute
    {
        /// <summary>
        /// The menu name is dropped here, as it is for AddComponentMenu below; Unity keeps it and
        /// uses it to build the editor's menu entry.
        /// </summary>
        public ContextMenu(string itemName)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName)
        {
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();

        // Stand-in only: the scene list (Unity's build settings); build creates the scene's objects.
        public static void AddScene(string name, Action build)
        {
            scenes[name] = build;
        }

        // At the end of the current (or next) frame: destroys the scene's objects, then builds this scene.
        public static void LoadScene(string sceneName)
        {
            if (!scenes.ContainsKey(sceneName))
            {
                Debug.LogError("Scene '" + sceneName + "' couldn't be loaded: it was not added (SceneManager.AddScene)");
                return;
            }
            Engine.pendingScene = sceneName;
        }

        internal static void Build(string sceneName)
        {
            Action build;
            if (scenes.TryGetValue(sceneName, out build))
            {
                build();
            }
        }

        internal static void Clear()
        {
            scenes.Clear();
        }
    }
}
