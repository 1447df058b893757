// Stand-in for the Unity engine (UnityEngine): Time (a fixed 1/30 s frame scaled by timeScale), Input fed by the
// Player (keys, the mouse), a fixed 1280x720 Screen, Application, Debug to standard output, PlayerPrefs in a file, Resources.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public const float Frame = 1f / 30f;

        public static float timeScale { get; set; } = 1f;
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float time { get; private set; }
        public static float realtimeSinceStartup { get; private set; }
        public static int frameCount { get; private set; }

        /// <summary>
        /// Each frame counts as exactly 1/30 s, and realtimeSinceStartup also advances by that step
        /// instead of by wall-clock time as in Unity, so timings repeat from run to run.
        /// </summary>
        internal static void Advance()
        {
            frameCount++;
            unscaledDeltaTime = Frame;
            deltaTime = Frame * timeScale;
            time += deltaTime;
            realtimeSinceStartup += Frame;
        }

        internal static void Reset()
        {
            timeScale = 1f;
            deltaTime = unscaledDeltaTime = time = realtimeSinceStartup = 0f;
            frameCount = 0;
        }
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        static bool mouseHeld, mouseReleased;

        public static Vector3 mousePosition { get; set; }

        // The Player holds a key during the next frame.
        public static void Press(KeyCode key)
        {
            held.Add(key);
        }

        // The Player moves the mouse to a screen point, pressing (true) or releasing (false) its button there; a
        // release shows in the next frame.
        public static void Mouse(Vector3 position, bool? press)
        {
            mousePosition = position;
            mouseReleased = press == false && mouseHeld;
            mouseHeld = press ?? mouseHeld;
        }

        internal static void EndFrame()
        {
            held.Clear();
            mouseReleased = false;
        }

        internal static void Clear()
        {
            held.Clear();
            mouseHeld = mouseReleased = false;
        }

        /// <summary>
        /// Unlike Unity, where GetKeyDown is true only on the frame a key goes down and GetKey
        /// while it stays held, both read the same set here, which the Player fills for one frame.
        /// </summary>
        public static bool GetKeyDown(KeyCode key)
        {
            return held.Contains(key);
        }

        public static bool GetKey(KeyCode key)
        {
            return held.Contains(key);
        }

        /// <summary>
        /// Only the left button, 0, is tracked; any other button reads false, unlike Unity.
        /// </summary>
        public static bool GetMouseButton(int button)
        {
            return button == 0 && mouseHeld;
        }

        public static bool GetMouseButtonUp(int button)
        {
            return button == 0 && mouseReleased;
        }
    }

    public static class Screen
    {
        /// <summary>
        /// The size is fixed, unlike Unity, where it follows the actual window or display.
        /// </summary>
        public static int width
        {
            get { return 1280; }
        }

        public static int height
        {
            get { return 720; }
        }

        public static int sleepTimeout { get; set; }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public enum RuntimePlatform
    {
        LinuxPlayer = 13,
        Android = 11,
        IPhonePlayer = 8
    }

    public enum SystemLanguage
    {
        English = 10,
        Korean = 23,
        Unknown = 42
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
    }

    public static class Application
    {
        static string data;

        // src/Assets, found from where the program runs.
        public static string dataPath
        {
            get
            {
                if (data == null)
                {
                    DirectoryInfo d = new DirectoryInfo(AppContext.BaseDirectory);
                    while (d != null && !Directory.Exists(Path.Combine(d.FullName, "src", "Assets")))
                        d = d.Parent;
                    data = d == null ? Path.GetFullPath("src/Assets") : Path.Combine(d.FullName, "src", "Assets");
                }
                return data;
            }
        }

        public static string persistentDataPath
        {
            get
            {
                string home = Environment.GetEnvironmentVariable("HOME") ?? Path.GetTempPath();
                string path = Path.Combine(home, ".config", "unity3d", "Assembly-CSharp");
                Directory.CreateDirectory(path);
                return path;
            }
        }

        /// <summary>
        /// This is a fixed string, where Unity returns the version set in the player settings.
        /// </summary>
        public static string version
        {
            get { return "1.0"; }
        }

        public static RuntimePlatform platform
        {
            get { return RuntimePlatform.LinuxPlayer; }
        }

        public static SystemLanguage systemLanguage
        {
            get { return SystemLanguage.English; }
        }

        public static void LoadLevel(string name)
        {
            Engine.RequestScene(name);
        }

        public static AsyncOperation LoadLevelAsync(string name)
        {
            return Engine.RequestScene(name);
        }

        public static void Quit()
        {
            Engine.QuitRequested = true;
        }

        // Blank: no browser here; the request is logged.
        public static void OpenURL(string url)
        {
            Debug.Log("OpenURL " + url);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogWarning(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogError(object message)
        {
            Console.WriteLine("Error: " + message);
        }

        /// <summary>
        /// This draws nothing; Unity draws the line in the editor's Scene view.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end, Color color)
        {
        }
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;

        static string FilePath
        {
            get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); }
        }

        static Dictionary<string, string> Values
        {
            get
            {
                if (values == null)
                {
                    values = new Dictionary<string, string>();
                    if (File.Exists(FilePath))
                        foreach (string line in File.ReadAllLines(FilePath))
                        {
                            int tab = line.IndexOf('\t');
                            if (tab > 0)
                                values[Uri.UnescapeDataString(line.Substring(0, tab))] = Uri.UnescapeDataString(line.Substring(tab + 1));
                        }
                }
                return values;
            }
        }

        static void Set(string key, string value)
        {
            Values[key] = value;
            // The whole file is written on every change, where Unity keeps changes in memory until
            // Save or quit.
            Save();
        }

        public static void Save()
        {
            File.WriteAllLines(FilePath, Values.Select(p => Uri.EscapeDataString(p.Key) + "\t" + Uri.EscapeDataString(p.Value)));
        }

        public static void DeleteAll()
        {
            Values.Clear();
            Save();
        }

        public static void SetInt(string key, int value)
        {
            Set(key, "i" + value);
        }

        public static void SetFloat(string key, float value)
        {
            Set(key, "f" + value.ToString("R", System.Globalization.CultureInfo.InvariantCulture));
        }

        public static void SetString(string key, string value)
        {
            Set(key, "s" + value);
        }

        static string Get(string key, char kind)
        {
            string v;
            return Values.TryGetValue(key, out v) && v.Length > 0 && v[0] == kind ? v.Substring(1) : null;
        }

        public static int GetInt(string key)
        {
            return GetInt(key, 0);
        }

        public static int GetInt(string key, int defaultValue)
        {
            string v = Get(key, 'i');
            return v == null ? defaultValue : int.Parse(v);
        }

        public static float GetFloat(string key)
        {
            return GetFloat(key, 0f);
        }

        public static float GetFloat(string key, float defaultValue)
        {
            string v = Get(key, 'f');
            return v == null ? defaultValue : float.Parse(v, System.Globalization.CultureInfo.InvariantCulture);
        }

        public static string GetString(string key)
        {
            return GetString(key, "");
        }

        public static string GetString(string key, string defaultValue)
        {
            return Get(key, 's') ?? defaultValue;
        }
    }

    public class TextAsset : Object
    {
        public TextAsset()
        {
        }

        public TextAsset(string text)
        {
            this.text = text;
        }

        public string text { get; internal set; } = "";

        public override string ToString()
        {
            return text;
        }
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();
        static readonly string[] textExtensions = { ".txt", ".xml", ".bytes", ".json", ".csv" };
        // Set by the Player: the prefab of that path as its table holds it, or null.
        public static Func<string, GameObject> PrefabTable;

        internal static void Clear()
        {
            loaded.Clear();
        }

        public static Object Load(string path)
        {
            return Load(path, typeof(Object));
        }

        public static T Load<T>(string path) where T : Object
        {
            return (T)Load(path, typeof(T));
        }

        // A text asset from src/Assets/Resources; else the Player's prefab; else a prefab placeholder named after the path's last part, carrying
        // the component of that name when the game has one; else a blank asset of the type asked for.
        public static Object Load(string path, Type type)
        {
            string key = type.FullName + ":" + path;
            Object o;
            if (loaded.TryGetValue(key, out o))
                return o;
            string file = textExtensions.Select(e => Path.Combine(Application.dataPath, "Resources", path + e)).FirstOrDefault(File.Exists);
            string last = path.Substring(path.LastIndexOf('/') + 1);
            // Unity's Resources.Load gives null for a path with no asset; this stub gives null
            // only when no branch fits, such as an abstract type, or a TextAsset asked for with no
            // text file.
            if (file != null && type.IsAssignableFrom(typeof(TextAsset)))
                o = new TextAsset(File.ReadAllText(file)) { name = last };
            else if (type == typeof(Object) || type == typeof(GameObject))
                o = (PrefabTable == null ? null : PrefabTable(path)) ?? Prefab(last);
            else if (!type.IsAbstract && type.GetConstructor(Type.EmptyTypes) != null && type != typeof(TextAsset))
            {
                o = (Object)Activator.CreateInstance(type);
                o.name = last;
            }
            loaded[key] = o;
            return o;
        }

        static GameObject Prefab(string name)
        {
            GameObject go = new GameObject(name, true) { placeholder = true };
            Type type = Engine.FindType(name);
            if (type != null && type.Assembly != typeof(Engine).Assembly)
                go.AddComponent(type);
            return go;
        }
    }
}
