// Stand-in for the Unity engine: application, time, screen, input, logging, saved settings and resources.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;

namespace UnityEngine
{
    public enum LogType { Error, Assert, Warning, Log, Exception }

    public static class Debug
    {
        private static readonly object gate = new object();

        private static void Write(LogType type, object message)
        {
            string text = message == null ? "Null" : message.ToString();
            lock (gate)
            {
                TextWriter w = type == LogType.Log ? Console.Out : Console.Error;
                w.WriteLine(type == LogType.Log ? text : type + ": " + text);
            }
            Application.Report(text, type);
        }

        public static void Log(object message) { Write(LogType.Log, message); }
        public static void Log(object message, Object context) { Write(LogType.Log, message); }
        public static void LogWarning(object message) { Write(LogType.Warning, message); }
        public static void LogWarning(object message, Object context) { Write(LogType.Warning, message); }
        public static void LogError(object message) { Write(LogType.Error, message); }
        public static void LogError(object message, Object context) { Write(LogType.Error, message); }
        public static void LogException(Exception e) { Write(LogType.Exception, e); }
    }

    public static class Time
    {
        private static double last;
        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static int frameCount { get; private set; }
        public static float timeScale = 1f;
        public static float realtimeSinceStartup { get { return (float)Frames.clock.Elapsed.TotalSeconds; } }

        internal static void BeginFrame()
        {
            double now = Frames.clock.Elapsed.TotalSeconds;
            deltaTime = (float)(Math.Min(now - last, 1.0 / 3) * timeScale);
            last = now;
            time += deltaTime;
            frameCount++;
        }
    }

    public enum RuntimePlatform
    {
        OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, OSXWebPlayer = 3, OSXDashboardPlayer = 4, WindowsWebPlayer = 5,
        WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13
    }

    public enum UserAuthorization { WebCam = 1, Microphone = 2 }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);
        public static event LogCallback logMessageReceived;
        public static int targetFrameRate = -1;
        public static bool isEditor { get { return false; } }
        public static bool isWebPlayer { get { return false; } }
        public static bool isPlaying { get { return true; } }
        public static bool isQuitting { get; private set; }

        public static RuntimePlatform platform
        {
            get
            {
                if (OperatingSystem.IsWindows()) return RuntimePlatform.WindowsPlayer;
                if (OperatingSystem.IsMacOS()) return RuntimePlatform.OSXPlayer;
                return RuntimePlatform.LinuxPlayer;
            }
        }

        // The saved data folder; the environment variable GAME_DATA_PATH moves it.
        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("GAME_DATA_PATH");
                if (string.IsNullOrEmpty(path))
                    path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "mahjong-hall");
                Directory.CreateDirectory(path);
                return path;
            }
        }

        /// <summary>
        /// Gives the program's own folder, unlike a Unity player, whose dataPath is a separate data
        /// folder beside the executable.
        /// </summary>
        public static string dataPath { get { return AppContext.BaseDirectory.TrimEnd('/', '\\'); } }

        /// <summary>
        /// Passes an empty stack trace with every message, unlike Unity, which fills one in.
        /// </summary>
        internal static void Report(string text, LogType type) { logMessageReceived?.Invoke(text, "", type); }

        /// <summary>
        /// Only sets the flag and logs; unlike Unity, the program keeps running.
        /// </summary>
        public static void Quit() { isQuitting = true; Debug.Log("Application.Quit"); }

        /// <summary>
        /// Only logs the URL; unlike Unity, it opens no browser.
        /// </summary>
        public static void OpenURL(string url) { Debug.Log("Application.OpenURL " + url); }

        public static void ExternalCall(string functionName, params object[] args) { }

        /// <summary>
        /// Writes no file, unlike Unity, which saves a PNG.
        /// </summary>
        public static void CaptureScreenshot(string filename) { Debug.LogWarning("No screen to capture: " + filename); }

        public static void LoadLevelAdditive(string name) { LoadLevelAsync(name); }

        // The scenes of the build, as the host hands them over; a scene loads in the frame after it is asked for, as in Unity.
        private static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();

        public static void AddScene(string name, Action load) { scenes[name] = load; }

        public static AsyncOperation LoadLevelAsync(string name)
        {
            AsyncOperation op = new AsyncOperation();
            Action load;
            if (!scenes.TryGetValue(name, out load))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded: it is not in the build.");
                op.isDone = true;
            }
            else
                Frames.After(0f, () => { load(); op.isDone = true; });
            return op;
        }

        public static AsyncOperation RequestUserAuthorization(UserAuthorization mode) { return new AsyncOperation { isDone = true }; }

        public static bool HasUserAuthorization(UserAuthorization mode) { return true; }
    }

    public struct Resolution
    {
        public int width, height, refreshRate;
    }

    public static class Screen
    {
        public static int width { get; private set; } = 854;
        public static int height { get; private set; } = 480;
        public static bool fullScreen;
        public static float dpi { get { return 96f; } }
        /// <summary>
        /// Lists only the current size, unlike Unity, which lists the display's supported modes.
        /// </summary>
        public static Resolution[] resolutions { get { return new[] { new Resolution { width = width, height = height, refreshRate = 60 } }; } }
        /// <summary>
        /// Only records the values; no window changes size.
        /// </summary>
        public static void SetResolution(int w, int h, bool full) { width = w; height = h; fullScreen = full; }
    }

    public enum KeyCode { None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32, KeypadEnter = 271 }

    // No keyboard or mouse is attached: no key is down and the pointer stays at the origin.
    public static class Input
    {
        public static Vector3 mousePosition { get { return Vector3.zero; } }
        public static bool GetKeyDown(KeyCode key) { return false; }
        public static bool GetKey(KeyCode key) { return false; }
        public static bool GetMouseButton(int button) { return false; }
        public static bool GetMouseButtonDown(int button) { return false; }
        public static bool GetMouseButtonUp(int button) { return false; }
    }

    public static class SystemInfo
    {
        public static string deviceUniqueIdentifier
        {
            get
            {
                // Hashes the machine and user names, unlike Unity, which derives the identifier
                // from the hardware, so each user of one machine gets a different value.
                byte[] hash = SHA1.HashData(Encoding.UTF8.GetBytes(Environment.MachineName + "/" + Environment.UserName));
                return Convert.ToHexString(hash).ToLowerInvariant();
            }
        }
        public static string deviceModel { get { return Environment.OSVersion.ToString(); } }
    }

    // Saved settings, kept in a file in Application.persistentDataPath.
    public static class PlayerPrefs
    {
        private static Dictionary<string, string> prefs;
        private static string loadedFrom;

        private static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

        private static Dictionary<string, string> Prefs
        {
            get
            {
                if (prefs == null || loadedFrom != FilePath)
                {
                    loadedFrom = FilePath;
                    prefs = File.Exists(loadedFrom)
                        ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(loadedFrom))
                        : new Dictionary<string, string>();
                }
                return prefs;
            }
        }

        /// <summary>
        /// Writes the whole file on every change, unlike Unity, which keeps changes in memory until
        /// Save or quit.
        /// </summary>
        private static void Set(string key, string value) { Prefs[key] = value; Save(); }

        public static void SetString(string key, string value) { Set(key, "s" + value); }
        public static void SetInt(string key, int value) { Set(key, "i" + value); }
        public static void SetFloat(string key, float value) { Set(key, "f" + value.ToString(System.Globalization.CultureInfo.InvariantCulture)); }

        private static string Get(string key, char kind)
        {
            return Prefs.TryGetValue(key, out string v) && v.Length > 0 && v[0] == kind ? v.Substring(1) : null;
        }

        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string defaultValue) { return Get(key, 's') ?? defaultValue; }
        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue) { string v = Get(key, 'i'); return v == null ? defaultValue : int.Parse(v); }
        public static float GetFloat(string key) { return GetFloat(key, 0f); }
        public static float GetFloat(string key, float defaultValue)
        {
            string v = Get(key, 'f');
            return v == null ? defaultValue : float.Parse(v, System.Globalization.CultureInfo.InvariantCulture);
        }
        public static bool HasKey(string key) { return Prefs.ContainsKey(key); }
        public static void DeleteKey(string key) { Prefs.Remove(key); Save(); }
        public static void DeleteAll() { Prefs.Clear(); Save(); }
        public static void Save() { File.WriteAllText(FilePath, JsonSerializer.Serialize(Prefs)); }
    }

    // Loads the files under Resources/ beside the program (the game's src/Resources, copied to the output),
    // and the prefabs that Unity's editor would have built, as a host hands them over with AddPrefab.
    public static class Resources
    {
        public static string Root = Path.Combine(AppContext.BaseDirectory, "Resources");
        private static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();

        // The template is built inactive, so none of its components wakes; it leaves the scene, and
        // each instance of it starts active, as an instance of a saved prefab does.
        public static void AddPrefab(string path, GameObject template)
        {
            foreach (Transform t in template.GetComponentsInChildren<Transform>(true)) GameObject.all.Remove(t.gameObject);
            template.isPrefab = true;
            prefabs[path] = template;
        }

        public static Object Load(string path) { return Load(path, typeof(Object)); }

        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

        public static Object Load(string path, Type systemTypeInstance)
        {
            if (prefabs.TryGetValue(path, out GameObject prefab)) return systemTypeInstance.IsInstanceOfType(prefab) ? prefab : null;
            string dir = Path.Combine(Root, Path.GetDirectoryName(path) ?? "");
            if (!Directory.Exists(dir)) return null;
            // Takes the first file, in sorted order, whose name matches whatever its extension;
            // only png, jpg and jpeg become textures and every other file a TextAsset.
            string file = Directory.GetFiles(dir, Path.GetFileName(path) + ".*").OrderBy(f => f).FirstOrDefault();
            if (file == null) return null;
            // Each call builds a new object, unlike Unity, which gives back the same loaded asset.
            byte[] bytes = File.ReadAllBytes(file);
            string ext = Path.GetExtension(file).ToLowerInvariant();
            Object asset;
            if (ext == ".png" || ext == ".jpg" || ext == ".jpeg")
            {
                Texture2D tex = new Texture2D(2, 2);
                tex.LoadImage(bytes);
                asset = tex;
            }
            else asset = new TextAsset(bytes);
            asset.name = Path.GetFileName(path);
            return systemTypeInstance.IsInstanceOfType(asset) ? asset : null;
        }

        /// <summary>
        /// Frees nothing, unlike Unity.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { isDone = true }; }
    }

    public class TextAsset : Object
    {
        private readonly byte[] data;
        public TextAsset(byte[] data) { this.data = data; }
        public TextAsset(string text) : this(Encoding.UTF8.GetBytes(text)) { }
        public byte[] bytes { get { return data; } }
        public string text
        {
            get
            {
                string s = Encoding.UTF8.GetString(data);
                return s.Length > 0 && s[0] == '\uFEFF' ? s.Substring(1) : s;
            }
        }
    }

    public sealed class AssetBundle : Object
    {
        /// <summary>
        /// Always null, unlike Unity, which returns the named asset from the bundle.
        /// </summary>
        public Object Load(string name) { return null; }
        public Object Load(string name, Type type) { return null; }
        public void Unload(bool unloadAllLoadedObjects) { }
    }
}
