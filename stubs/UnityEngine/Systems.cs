// Stand-in for Unity's engine (UnityEngine): time, input, screen, log, prefs, resources, application and scene loading.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public const float frameTime = 1f / 60f;
        public static float timeScale = 1f;
        public static float deltaTime { get; private set; }
        public static float time { get; private set; }
        public static float unscaledDeltaTime { get; private set; }

        internal static void Advance()
        {
            // Every frame lasts exactly 1/60 s here whatever real time passes, whereas Unity
            // measures the real frame time.
            unscaledDeltaTime = frameTime;
            deltaTime = frameTime * timeScale;
            time += deltaTime;
        }

        internal static void Reset() { timeScale = 1f; deltaTime = time = unscaledDeltaTime = 0f; }
    }

    public enum KeyCode
    {
        Escape = 27, Space = 32, A = 97, C = 99, D = 100, F = 102, K = 107, L = 108, O = 111, P = 112, R = 114, S = 115, T = 116,
        V = 118, Z = 122, RightArrow = 275, LeftArrow = 276, Mouse0 = 323
    }

    /// <summary>Keys and the mouse as the host sets them; a change shows as down or up on the next frame only.</summary>
    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        static readonly List<KeyValuePair<KeyCode, bool>> changes = new List<KeyValuePair<KeyCode, bool>>();
        public static Vector3 mousePosition { get; set; }

        public static void SetKey(KeyCode key, bool pressed) { changes.Add(new KeyValuePair<KeyCode, bool>(key, pressed)); }

        internal static void BeginFrame()
        {
            down.Clear();
            up.Clear();
            var delayedChanges = new List<KeyValuePair<KeyCode, bool>>();
            foreach (var c in changes)
            {
                // A key pressed and released in the same command is down this frame and up the next.
                if (!c.Value && down.Contains(c.Key)) { delayedChanges.Add(c); continue; }
                if (c.Value && held.Add(c.Key)) down.Add(c.Key);
                if (!c.Value && held.Remove(c.Key)) up.Add(c.Key);
            }
            changes.Clear();
            changes.AddRange(delayedChanges);
        }

        internal static void Reset() { held.Clear(); down.Clear(); up.Clear(); changes.Clear(); mousePosition = Vector3.zero; }

        public static bool GetKey(KeyCode key) { return held.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }
        public static bool GetMouseButtonDown(int button) { return button == 0 && down.Contains(KeyCode.Mouse0); }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed values here; Unity reports the actual window or display size, which cannot be
        /// assigned.
        /// </summary>
        public static int width = 1280;
        public static int height = 720;
    }

    public static class Debug
    {
        public static void Log(object message) { Engine.Print("[log] " + message); }
        public static void LogWarning(object message) { Engine.Print("[warning] " + message); }
        public static void LogError(object message) { Engine.Print("[error] " + message); }
        /// <summary>
        /// Empty body: nothing is drawn, whereas Unity draws the line in the Scene view.
        /// </summary>
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
    }

    /// <summary>Kept in a file under Application.persistentDataPath so settings and coins outlast a run.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;
        static string loadedFrom;

        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "playerprefs.txt"); } }

        static Dictionary<string, string> Values
        {
            get
            {
                if (values == null || loadedFrom != FilePath)
                {
                    loadedFrom = FilePath;
                    values = new Dictionary<string, string>();
                    if (File.Exists(FilePath))
                        foreach (var line in File.ReadAllLines(FilePath))
                        {
                            int tab = line.IndexOf('\t');
                            if (tab > 0) values[line.Substring(0, tab)] = line.Substring(tab + 1);
                        }
                }
                return values;
            }
        }

        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue) { return Values.TryGetValue(key, out var v) && int.TryParse(v, out var i) ? i : defaultValue; }
        public static void SetInt(string key, int value) { Values[key] = value.ToString(); }
        public static void DeleteAll() { Values.Clear(); Save(); }

        public static void Save()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllLines(FilePath, Values.Select(p => p.Key + "\t" + p.Value));
        }
    }

    public class TextAsset : Object
    {
        public string text { get; }
        public TextAsset(string text) { this.text = text; }
    }

    public static class Resources
    {
        /// <summary>The file path.* under the program's Resources/ folder, as a TextAsset; null when there is none.</summary>
        public static Object Load(string path)
        {
            // A match is always read as text and returned as a TextAsset; Unity returns the asset
            // of whatever type the file was imported as.
            string dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path) ?? "");
            if (!Directory.Exists(dir)) return null;
            string file = Directory.GetFiles(dir, Path.GetFileName(path) + ".*").FirstOrDefault();
            return file == null ? null : new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(path) };
        }
    }

    public static class Application
    {
        public static string persistentDataPath { get; set; } =
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.DoNotVerify), "fighting-game");
        public static int loadedLevel { get; internal set; }

        public static void LoadLevel(int index) { Engine.RequestScene(index); }
        /// <summary>
        /// The URL is only printed; Unity opens it in the system browser.
        /// </summary>
        public static void OpenURL(string url) { Engine.Print("[url] " + url); }

        public static void Quit()
        {
            Engine.Print("[quit]");
            foreach (var mb in Engine.behaviours.ToArray())
                if (mb.awoken && !mb.destroyed) Engine.Call(mb, "OnApplicationQuit");
            Engine.quitRequested = true;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex) { Engine.RequestScene(sceneBuildIndex); }
    }
}
