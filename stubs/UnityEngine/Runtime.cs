// Stand-in for the Unity engine's runtime services: Application, Time, Debug, Resources, PlayerPrefs, Input,
// Screen. Plain, called members only.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Text;

namespace UnityEngine
{
    public enum RuntimePlatform { Android, IPhonePlayer, WindowsEditor }

    public enum ThreadPriority { Low, BelowNormal, Normal, High }

    public enum KeyCode { None = 0, Escape = 27 }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        private static string sDataPath;

        public static bool isPlaying { get { return true; } }
        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
        public static int targetFrameRate { get; set; } = -1;

        /// <summary>From the machine's network interfaces: one up other than loopback is a local area network.</summary>
        public static NetworkReachability internetReachability
        {
            get
            {
                return NetworkInterface.GetAllNetworkInterfaces().Any(n => n.OperationalStatus == OperationalStatus.Up
                    && n.NetworkInterfaceType != NetworkInterfaceType.Loopback)
                    ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;
            }
        }

        /// <summary>A folder the host sets; by default "save" under the working folder.</summary>
        public static string persistentDataPath
        {
            get { return sDataPath ?? Path.Combine(Environment.CurrentDirectory, "save"); }
            set { sDataPath = value; Directory.CreateDirectory(value); PlayerPrefs.Reload(); }
        }

        public static void LoadLevel(int index) { EngineStandIn.RequestLoad(index); }
        public static void LoadLevel(string name) { EngineStandIn.RequestLoad(name); }
        public static void Quit() { EngineStandIn.QuitRequested = true; }
    }

    public static class Time
    {
        private static float sTime;

        /// <summary>One frame of game time: 1 / targetFrameRate seconds (30 frames a second when unset).</summary>
        public static float FrameLength { get { return 1f / (Application.targetFrameRate > 0 ? Application.targetFrameRate : 30); } }
        public static float time { get { return sTime; } }
        public static float deltaTime { get { return FrameLength; } }
        public static float smoothDeltaTime { get { return FrameLength; } }

        internal static void Advance() { sTime += FrameLength; }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
    }

    public class TextAsset : Object
    {
        public byte[] bytes { get; internal set; }
        public string text { get { return Encoding.UTF8.GetString(bytes); } }
    }

    public static class Resources
    {
        /// <summary>Where the game's Resources folder is copied beside the build.</summary>
        public static string Folder = Path.Combine(AppContext.BaseDirectory, "Resources");

        private static TextAsset LoadText(string path)
        {
            var dir = Path.GetDirectoryName(Path.Combine(Folder, path));
            if (!Directory.Exists(dir)) return null;
            var file = Directory.GetFiles(dir, Path.GetFileName(path) + ".*")
                .FirstOrDefault(f => Path.GetFileNameWithoutExtension(f) == Path.GetFileName(path) && !f.EndsWith(".md"));
            return file == null ? null : new TextAsset { name = Path.GetFileName(path), bytes = File.ReadAllBytes(file) };
        }

        /// <summary>A file under Resources is a TextAsset; anything else is a blank placeholder prefab named by its path.</summary>
        public static Object Load(string path)
        {
            return (Object)LoadText(path) ?? EngineStandIn.AssetPlaceholder(path);
        }

        public static T Load<T>(string path) where T : Object
        {
            if (typeof(T) == typeof(TextAsset)) return LoadText(path) as T;
            if (typeof(T) == typeof(GameObject) || typeof(T) == typeof(Object)) return (T)(Object)EngineStandIn.AssetPlaceholder(path);
            var asset = (T)Activator.CreateInstance(typeof(T), true);
            asset.name = path.Substring(path.LastIndexOf('/') + 1);
            return asset;
        }
    }

    /// <summary>Kept in a file in Application.persistentDataPath, written on every change.</summary>
    public static class PlayerPrefs
    {
        private static Dictionary<string, string> sValues;

        private static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

        internal static void Reload() { sValues = null; }

        private static Dictionary<string, string> Values
        {
            get
            {
                if (sValues != null) return sValues;
                sValues = new Dictionary<string, string>();
                if (File.Exists(FilePath))
                    foreach (var line in File.ReadAllLines(FilePath))
                    {
                        int tab = line.IndexOf('\t');
                        if (tab > 0) sValues[Unescape(line.Substring(0, tab))] = Unescape(line.Substring(tab + 1));
                    }
                return sValues;
            }
        }

        private static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }

        private static string Unescape(string s)
        {
            var sb = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] == '\\' && i + 1 < s.Length)
                {
                    char n = s[++i];
                    sb.Append(n == 't' ? '\t' : n == 'n' ? '\n' : n == 'r' ? '\r' : n);
                }
                else sb.Append(s[i]);
            }
            return sb.ToString();
        }

        private static void Save()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllLines(FilePath, Values.Select(p => Escape(p.Key) + "\t" + Escape(p.Value)));
        }

        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static void DeleteKey(string key) { if (Values.Remove(key)) Save(); }
        public static string GetString(string key) { string v; return Values.TryGetValue(key, out v) ? v : ""; }
        public static void SetString(string key, string value) { Values[key] = value; Save(); }

        public static int GetInt(string key, int defaultValue)
        {
            string v; int i;
            return Values.TryGetValue(key, out v) && int.TryParse(v, out i) ? i : defaultValue;
        }

        public static void SetInt(string key, int value) { SetString(key, value.ToString()); }
    }

    /// <summary>The host sets the mouse and keys; a press or release counts for the frame that follows it.</summary>
    public static class Input
    {
        private static bool sHeld, sDown, sUp;
        private static readonly HashSet<KeyCode> sKeysUp = new HashSet<KeyCode>();

        public static Vector3 mousePosition { get; private set; }

        public static bool GetMouseButton(int button) { return button == 0 && sHeld; }
        public static bool GetMouseButtonDown(int button) { return button == 0 && sDown; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && sUp; }
        public static bool GetKeyUp(KeyCode key) { return sKeysUp.Contains(key); }

        public static void MouseDown(float x, float y) { mousePosition = new Vector3(x, y, 0); sHeld = true; sDown = true; }
        public static void MouseMove(float x, float y) { mousePosition = new Vector3(x, y, 0); }
        public static void MouseUp(float x, float y) { mousePosition = new Vector3(x, y, 0); sHeld = false; sUp = true; }
        public static void KeyUp(KeyCode key) { sKeysUp.Add(key); }

        internal static void EndFrame() { sDown = false; sUp = false; sKeysUp.Clear(); }
    }

    public static class Screen
    {
        public static int width { get; set; } = 720;
        public static int height { get; set; } = 1280;
    }
}
