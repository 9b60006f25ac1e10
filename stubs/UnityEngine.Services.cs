// Stand-in for Unity's static services (UnityEngine: Time, Input, Screen, Application, Debug,
// PlayerPrefs, Resources, QualitySettings, SystemInfo). Input and Screen are set by the host through Engine.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        internal static float scale = 1f;
        public static float time { get; internal set; }
        public static float unscaledTime { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        /// <summary>
        /// This gives the raw deltaTime of the current frame. Unity's smoothDeltaTime is smoothed
        /// over recent frames.
        /// </summary>
        public static float smoothDeltaTime => deltaTime;
        public static int frameCount { get; internal set; }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float timeScale
        {
            get { return scale; }
            set { scale = value < 0f ? 0f : value; }
        }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
    public struct Touch
    {
        public int fingerId;
        public Vector2 position;
        public TouchPhase phase;
    }

    public enum KeyCode { None, Escape, Space, Return, LeftArrow, RightArrow, UpArrow, DownArrow }

    public static class Input
    {
        internal static Vector3 mouse;
        internal static bool mouseHeld, mouseDown, mouseUp;
        internal static readonly List<Touch> touchList = new List<Touch>();
        internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        internal static readonly HashSet<string> buttonsHeld = new HashSet<string>(), buttonsDown = new HashSet<string>();

        public static Vector3 mousePosition => mouse;
        /// <summary>
        /// Only button 0 is tracked: buttons 1 and 2 always read false here, though Unity reports
        /// the right and middle buttons too. GetMouseButtonDown and GetMouseButtonUp below work the
        /// same way.
        /// </summary>
        public static bool GetMouseButton(int button) => button == 0 && mouseHeld;
        public static bool GetMouseButtonDown(int button) => button == 0 && mouseDown;
        public static bool GetMouseButtonUp(int button) => button == 0 && mouseUp;
        public static int touchCount => touchList.Count;
        public static Touch GetTouch(int index) => touchList[index];
        public static Touch[] touches => touchList.ToArray();
        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
        /// <summary>
        /// An axis name that was never set reads 0 in this stub. Unity throws an ArgumentException
        /// for an axis that is not set up in its input settings.
        /// </summary>
        public static float GetAxisRaw(string axisName) => axes.TryGetValue(axisName, out float v) ? v : 0f;
        public static bool GetButton(string buttonName) => buttonsHeld.Contains(buttonName);
        public static bool GetButtonDown(string buttonName) => buttonsDown.Contains(buttonName);
    }

    public enum ScreenOrientation { Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, AutoRotation }

    public static class Screen
    {
        internal static ScreenOrientation current = ScreenOrientation.LandscapeLeft;
        public static int width { get; internal set; } = 1920;
        public static int height { get; internal set; } = 1080;
        public static ScreenOrientation orientation
        {
            get { return current; }
            set
            {
                current = value;
                bool portrait = value == ScreenOrientation.Portrait || value == ScreenOrientation.PortraitUpsideDown;
                if (portrait != (height > width))
                {
                    int w = width;
                    width = height;
                    height = w;
                }
            }
        }
    }

    public enum RuntimePlatform { OSXPlayer, WindowsPlayer, IPhonePlayer, Android, LinuxPlayer }

    public static class Application
    {
        public static int targetFrameRate { get; set; } = -1;
        /// <summary>
        /// The platform is fixed as LinuxPlayer whatever machine this runs on, so every platform
        /// check in the scripts takes the Linux branch.
        /// </summary>
        public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;
        public static string streamingAssetsPath => Folder("StreamingAssets");
        public static string persistentDataPath => Folder("PersistentData");
        /// <summary>
        /// Both data paths are folders under the current working directory, and each is created on
        /// first use. Unity's paths are set by the player and are not created by reading them.
        /// </summary>
        static string Folder(string name)
        {
            string path = Path.Combine(Directory.GetCurrentDirectory(), name);
            Directory.CreateDirectory(path);
            return path;
        }
        public static void Quit()
        {
            Debug.Log("Application.Quit");
            PlayerPrefs.Save();
            Engine.quit = true;
        }
        public static void OpenURL(string url) => Debug.Log("OpenURL: " + url);
    }

    public static class Debug
    {
        public static void Log(object message) => Engine.Print(message == null ? "Null" : message.ToString());
        public static void LogWarning(object message) => Engine.Print("Warning: " + message);
        public static void LogError(object message) => Engine.Print("Error: " + message);
    }

    public static class QualitySettings
    {
        public static int vSyncCount { get; set; } = 1;
    }

    public static class SystemInfo
    {
        // The memory of the machine this runs on, in MB.
        public static int systemMemorySize => (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes / (1024 * 1024));
    }

    /// <summary>Kept in memory and in a file under the persistent-data folder (on Save and on quit).</summary>
    public static class PlayerPrefs
    {
        internal static Dictionary<string, object> values;
        static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");

        internal static Dictionary<string, object> Values
        {
            get
            {
                if (values == null)
                {
                    values = new Dictionary<string, object>();
                    if (File.Exists(FilePath))
                    {
                        foreach (string line in File.ReadAllLines(FilePath))
                        {
                            string[] p = line.Split('\t');
                            if (p.Length < 3) continue;
                            values[p[0]] = p[1] == "i" ? int.Parse(p[2], CultureInfo.InvariantCulture)
                                : p[1] == "f" ? (object)float.Parse(p[2], CultureInfo.InvariantCulture) : p[2];
                        }
                    }
                }
                return values;
            }
        }

        public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        public static void SetInt(string key, int value) => Values[key] = value;
        public static float GetFloat(string key, float defaultValue = 0f) => Values.TryGetValue(key, out object v) && v is float f ? f : defaultValue;
        public static void SetFloat(string key, float value) => Values[key] = value;
        public static void Save()
        {
            if (values == null) return;
            File.WriteAllLines(FilePath, values.Select(kv => kv.Key + "\t" + (kv.Value is int ? "i" : kv.Value is float ? "f" : "s") + "\t"
                + Convert.ToString(kv.Value, CultureInfo.InvariantCulture)));
        }
    }

    public static class Resources
    {
        internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
        public static Object Load(string path) => assets.TryGetValue(path, out Object o) ? o : null;
        public static T Load<T>(string path) where T : Object => Load(path) as T;
    }
}
