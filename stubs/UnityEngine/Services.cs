// A plain stand-in for the Unity engine: input, log, prefs, resources, coroutine waits and the
// script attributes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// The members take the values 0 to 8, not Unity's key codes, so casting a key to int gives
    /// other numbers.
    /// </summary>
    public enum KeyCode { Space, LeftShift, RightShift, H, R, LeftArrow, RightArrow, UpArrow, DownArrow }

    /// <summary>The keys the host holds for the current frame and the one before it.</summary>
    public static class Input
    {
        static HashSet<KeyCode> _held = new HashSet<KeyCode>(), _before = new HashSet<KeyCode>();

        internal static void Next(KeyCode[] keys)
        {
            _before = _held;
            _held = new HashSet<KeyCode>(keys);
        }

        public static bool GetKey(KeyCode key) { return _held.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return _held.Contains(key) && !_before.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return !_held.Contains(key) && _before.Contains(key); }

        public static float GetAxisRaw(string axisName)
        {
            // Any name other than Horizontal reads the up and down arrows, while Unity reads its
            // configured axes and throws on an unknown name.
            return axisName == "Horizontal"
                ? (GetKey(KeyCode.RightArrow) ? 1 : 0) - (GetKey(KeyCode.LeftArrow) ? 1 : 0)
                : (GetKey(KeyCode.UpArrow) ? 1 : 0) - (GetKey(KeyCode.DownArrow) ? 1 : 0);
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
    }

    /// <summary>Kept as key=value lines in the file PLAYERPREFS_FILE names, else playerprefs.txt.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, int> _values;

        static string FilePath { get { return Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "playerprefs.txt"; } }

        static Dictionary<string, int> Values
        {
            get
            {
                return _values ?? (_values = File.Exists(FilePath)
                    ? File.ReadAllLines(FilePath).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
                    : new Dictionary<string, int>());
            }
        }

        public static int GetInt(string key, int defaultValue) { return Values.TryGetValue(key, out var v) ? v : defaultValue; }
        public static void SetInt(string key, int value) { Values[key] = value; }
        public static void Save() { File.WriteAllLines(FilePath, Values.Select(p => p.Key + "=" + p.Value)); }
    }

    public class TextAsset : Object
    {
        public TextAsset(string text) { this.text = text; }
        public string text { get; }
    }

    /// <summary>An object the host registered under the path, else Resources/path.txt beside the program.</summary>
    public static class Resources
    {
        internal static readonly Dictionary<string, Object> registered = new Dictionary<string, Object>();

        public static Object Load(string path)
        {
            if (registered.TryGetValue(path, out var asset)) return asset;
            var file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
            return File.Exists(file) ? new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(path) } : null;
        }

        /// <summary>The asset's reference answers null afterwards.</summary>
        public static void UnloadAsset(Object assetToUnload) { assetToUnload.destroyed = true; }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute { }

    /// <summary>AddComponent adds the required component first where the object lacks it.</summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        internal readonly Type type;
        public RequireComponent(Type requiredComponent) { type = requiredComponent; }
    }
}
