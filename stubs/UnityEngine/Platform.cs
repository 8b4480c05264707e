// Stand-in of Unity's platform services: Input, Time, PlayerPrefs (kept in a file), Resources, Application,
// Debug, and AndroidJavaClass, the stand-in of the Android activity, which prints each call it gets.
using System;
using System.Collections.Generic;
using System.IO;
using System.Globalization;
using System.Linq;
using System.Net.NetworkInformation;

namespace UnityEngine
{
    public enum KeyCode { None = 0, Escape = 27, Space = 32, Mouse0 = 323 }
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public TouchPhase phase;
        public Vector2 position;
    }

    /// <summary>The host sets the state through EngineHost; a key or button goes down and up on a frame of its own.</summary>
    public static class Input
    {
        internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        public static Vector3 mousePosition { get; internal set; }
        /// <summary>
        /// Always an empty array in this stub, so touchCount is always 0 and GetTouch always
        /// throws; Unity reports the current touches.
        /// </summary>
        public static Touch[] touches => new Touch[0];
        public static int touchCount => touches.Length;
        public static Touch GetTouch(int index) => touches[index];
        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static bool GetKeyUp(KeyCode key) => up.Contains(key);
    }

    public static class Time
    {
        public static float timeScale { get; set; } = 1f;
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float realtimeSinceStartup { get; internal set; }
        public static float fixedDeltaTime { get; set; } = 0.02f;
    }

    /// <summary>Saved in a text file, a line a key, written on every change.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, object> values;
        static string file;

        internal static string Path
        {
            get => file ?? System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData, Environment.SpecialFolderOption.DoNotVerify), "brick-breaker", "prefs.txt");
            set { file = value; values = null; }
        }

        static Dictionary<string, object> Values
        {
            get
            {
                if (values != null) return values;
                values = new Dictionary<string, object>();
                if (File.Exists(Path))
                    foreach (string[] f in File.ReadAllLines(Path).Select(l => l.Split('\t')).Where(f => f.Length == 3))
                        values[f[0]] = f[1] == "i" ? int.Parse(f[2]) : f[1] == "f" ? float.Parse(f[2], CultureInfo.InvariantCulture) : (object)f[2];
                return values;
            }
        }

        static T Get<T>(string key, T defaultValue) => Values.TryGetValue(key, out object v) && v is T t ? t : defaultValue;
        static void Set(string key, object value)
        {
            Values[key] = value;
            Directory.CreateDirectory(System.IO.Path.GetDirectoryName(System.IO.Path.GetFullPath(Path)));
            File.WriteAllLines(Path, Values.Select(p => p.Key + "\t" + (p.Value is int ? "i" : p.Value is float ? "f" : "s") + "\t" + Convert.ToString(p.Value, CultureInfo.InvariantCulture)));
        }

        public static bool HasKey(string key) => Values.ContainsKey(key);
        public static int GetInt(string key, int defaultValue = 0) => Get(key, defaultValue);
        public static float GetFloat(string key, float defaultValue = 0f) => Get(key, defaultValue);
        public static string GetString(string key, string defaultValue = "") => Get(key, defaultValue);
        public static void SetInt(string key, int value) => Set(key, value);
        public static void SetFloat(string key, float value) => Set(key, value);
        public static void SetString(string key, string value) => Set(key, value);
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    /// <summary>Reads the files under Resources beside the game assembly.</summary>
    public static class Resources
    {
        public static Object Load(string path, Type systemTypeInstance)
        {
            // The type argument is ignored: the first file under Resources named after the path
            // plus a dot comes back as a TextAsset, whereas Unity returns an asset of the
            // requested type or null.
            string dir = System.IO.Path.Combine(AppContext.BaseDirectory, "Resources", System.IO.Path.GetDirectoryName(path));
            string file = Directory.Exists(dir) ? Directory.GetFiles(dir, System.IO.Path.GetFileName(path) + ".*").FirstOrDefault() : null;
            return file == null ? null : new TextAsset { name = System.IO.Path.GetFileName(path), text = File.ReadAllText(file) };
        }
    }

    public static class Application
    {
        public static void OpenURL(string url) => Console.WriteLine("OpenURL " + url);
        /// <summary>
        /// Only prints and sets EngineHost.QuitRequested; Unity closes the player.
        /// </summary>
        public static void Quit()
        {
            Console.WriteLine("Quit");
            EngineHost.QuitRequested = true;
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message);
    }

    /// <summary>Stand-in of the Android activity that shows ads, talks to Play Games and reports analytics:
    /// each call prints "MainActivity.method(arguments)"; isOnlineUnity answers whether this machine has a network.</summary>
    public class AndroidJavaClass
    {
        readonly string className;
        public AndroidJavaClass(string className) { this.className = className.Substring(className.LastIndexOf('.') + 1); }

        public void CallStatic(string methodName, params object[] args) =>
            Console.WriteLine(className + "." + methodName + "(" + string.Join(", ", args) + ")");

        /// <summary>
        /// Returns default for every method except isOnlineUnity, which answers from
        /// EngineHost.Online or the machine's network; Unity calls the Java method and returns its
        /// result.
        /// </summary>
        public T CallStatic<T>(string methodName, params object[] args)
        {
            CallStatic(methodName, args);
            object answer = methodName == "isOnlineUnity" ? EngineHost.Online ?? NetworkInterface.GetIsNetworkAvailable() : null;
            return answer is T t ? t : default;
        }
    }
}
