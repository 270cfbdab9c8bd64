// Stand-in for the Unity engine (not Unity): time, input, logging, preferences, assets,
// attributes and the yield instructions of coroutines. The host sets the input.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        /// <summary>Game time: frames advance it by 1/60 s scaled by timeScale.</summary>
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float timeScale = 1;
        public static int frameCount { get; internal set; }
    }

    public static class Input
    {
        private static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        private static readonly HashSet<string> buttonsDown = new HashSet<string>(), buttonsHeld = new HashSet<string>(), buttonsUp = new HashSet<string>();
        private static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static Vector3 mousePosition;
        public static bool anyKey => keysDown.Count > 0 || buttonsDown.Count > 0 || buttonsHeld.Count > 0;

        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
        /// <summary>
        /// Names must be KeyCode member names, case ignored: Unity's "up" throws here, and "1"
        /// parses as the number 1, which is Backspace, while Unity reads both as key names.
        /// </summary>
        public static bool GetKeyDown(string name) => GetKeyDown(KeyByName(name));
        /// <summary>
        /// Unknown button or axis names give false or 0 here, where Unity throws an
        /// ArgumentException for names not set up in the Input Manager.
        /// </summary>
        public static bool GetButtonDown(string name) => buttonsDown.Contains(name);
        public static bool GetButtonUp(string name) => buttonsUp.Contains(name);
        public static float GetAxis(string name) => axes.TryGetValue(name, out float v) ? v : 0;

        public static KeyCode KeyByName(string name) => (KeyCode)Enum.Parse(typeof(KeyCode), name, true);

        // The host's side: what is pressed or let go lasts one frame; held buttons and axes stay.
        public static void PressKey(KeyCode key) => keysDown.Add(key);
        public static void PressButton(string name) => buttonsDown.Add(name);
        public static void HoldButton(string name) { buttonsDown.Add(name); buttonsHeld.Add(name); }
        public static void ReleaseButton(string name) { buttonsHeld.Remove(name); buttonsUp.Add(name); }
        public static void SetAxis(string name, float value) => axes[name] = value;

        internal static void EndFrame()
        {
            keysDown.Clear();
            buttonsDown.Clear();
            buttonsUp.Clear();
        }

        internal static void Reset()
        {
            EndFrame();
            buttonsHeld.Clear();
            axes.Clear();
            mousePosition = Vector3.zero;
        }
    }

    public static class Application
    {
        /// <summary>Ends the host.</summary>
        public static void Quit() => Host.quitRequested = true;
    }

    public static class Cursor
    {
        public static bool visible = true;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message)
        {
            Host.errors.Add(message?.ToString());
            Console.WriteLine("Error: " + message);
        }
        public static void LogException(Exception e) => LogError(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
        public static void DrawLine(Vector3 start, Vector3 end) { }
    }

    /// <summary>Kept in a file in the working folder, so a choice survives a restart.</summary>
    public static class PlayerPrefs
    {
        private const string FileName = "PlayerPrefs.txt";
        private static Dictionary<string, string> values;

        private static Dictionary<string, string> Values
        {
            get
            {
                if (values != null) return values;
                values = new Dictionary<string, string>();
                if (File.Exists(FileName))
                    foreach (var line in File.ReadAllLines(FileName))
                    {
                        int i = line.IndexOf('=');
                        if (i > 0) values[line.Substring(0, i)] = line.Substring(i + 1);
                    }
                return values;
            }
        }

        public static bool HasKey(string key) => Values.ContainsKey(key);
        public static string GetString(string key) => Values.TryGetValue(key, out var v) ? v : "";

        /// <summary>
        /// Each call rewrites the whole file, whereas Unity writes preferences on quit or on
        /// PlayerPrefs.Save.
        /// </summary>
        public static void SetString(string key, string value)
        {
            Values[key] = value;
            var lines = new List<string>();
            foreach (var pair in Values) lines.Add(pair.Key + "=" + pair.Value);
            File.WriteAllLines(FileName, lines);
        }

        internal static void Reset() => values = null;
    }

    public class TextAsset : Object
    {
        public string text { get; }
        public TextAsset(string text) { this.text = text; }
    }

    /// <summary>A placeholder: only its name.</summary>
    public class Sprite : Object { }

    public class AudioClip : Object
    {
        /// <summary>
        /// A fixed one second unless set, where Unity reports the clip's real length.
        /// </summary>
        public float length = 1;
    }

    public class YieldInstruction { }

    public class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class Coroutine : YieldInstruction
    {
        internal IEnumerator routine;
        internal MonoBehaviour owner;
        internal float resumeAt;
        internal int frame;
    }

    /// <summary>Its progress rises to 0.9, then a few frames later isDone turns true and the scene changes.</summary>
    public class AsyncOperation : YieldInstruction
    {
        internal string scene;
        internal int frames;
        public float progress { get; internal set; }
        public bool isDone { get; internal set; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class MultilineAttribute : Attribute
    {
        public MultilineAttribute(int lines) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max) { }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class CreateAssetMenuAttribute : Attribute
    {
        public string fileName { get; set; }
        public string menuName { get; set; }
    }
}

namespace UnityEngine.Events
{
    /// <summary>Present so the scripts' using directive resolves; the scripts call nothing in it.</summary>
    public class UnityEvent { }
}
