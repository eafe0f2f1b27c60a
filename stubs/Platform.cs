// Stand-in for the Unity engine's Time, Input, Debug and PlayerPrefs. The host feeds Input with
// keys and the mouse; Debug writes to the console; PlayerPrefs keeps its strings in a file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
    }

    public enum KeyCode { None, Space, C, F10, F11, F12 }

    /// <summary>
    /// A key pressed by the host reads down for the next frame only; the mouse (button 0, a touch)
    /// stays as the host last set it.
    /// </summary>
    public static class Input
    {
        static readonly HashSet<KeyCode> _pressed = new HashSet<KeyCode>();
        static bool _button, _buttonLastFrame;

        public static Vector3 mousePosition { get; private set; }

        public static bool GetKeyDown(KeyCode key) => _pressed.Contains(key);
        public static bool GetMouseButtonDown(int button) => button == 0 && _button && !_buttonLastFrame;
        public static bool GetMouseButton(int button) => button == 0 && _button;
        public static bool GetMouseButtonUp(int button) => button == 0 && !_button && _buttonLastFrame;

        public static void PressKey(KeyCode key) { if (key != KeyCode.None) _pressed.Add(key); }

        public static void SetMouse(bool held, Vector3 position)
        {
            _button = held;
            mousePosition = position;
        }

        internal static void EndFrame()
        {
            _pressed.Clear();
            _buttonLastFrame = _button;
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
    }

    /// <summary>Strings by key, written to the file at path on Save and read back from it.</summary>
    public static class PlayerPrefs
    {
        static string _path = Path.Combine(AppContext.BaseDirectory, "player.prefs");
        static Dictionary<string, string> _values;

        public static string path { get => _path; set { _path = value; _values = null; } }

        static Dictionary<string, string> Values => _values ??= File.Exists(_path)
            ? File.ReadAllLines(_path).Select(l => l.Split('\t', 2)).ToDictionary(p => p[0], p => p[1])
            : new Dictionary<string, string>();

        public static bool HasKey(string key) => Values.ContainsKey(key);
        public static string GetString(string key) => Values.TryGetValue(key, out var value) ? value : "";
        public static void SetString(string key, string value) => Values[key] = value;
        public static void Save() => File.WriteAllLines(_path, Values.Select(p => p.Key + "\t" + p.Value));
    }
}
