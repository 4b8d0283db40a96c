// A plain stand-in for Unity's platform parts: Application, PlayerPrefs (a file under
// persistentDataPath), JsonUtility (handed on to Newtonsoft.Json), Debug (the console) and Input
// (keys that the host presses for the next frame).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Application
    {
        static string path;

        /// <summary>The host may set it; by default a folder under the user's local application data.</summary>
        public static string persistentDataPath
        {
            get
            {
                string folder = path ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "SoulsTower");
                Directory.CreateDirectory(folder);
                return folder;
            }
            set { path = value; }
        }

        /// <summary>The stand-in runs only in play mode.</summary>
        public static bool isPlaying { get { return true; } }
    }

    /// <summary>Integer settings kept in PlayerPrefs.txt under persistentDataPath, read at first use.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, int> values;
        static string loadedFrom;

        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

        static Dictionary<string, int> Values
        {
            get
            {
                if (values == null || loadedFrom != FilePath)
                {
                    loadedFrom = FilePath;
                    values = new Dictionary<string, int>();
                    if (File.Exists(loadedFrom))
                        foreach (string line in File.ReadAllLines(loadedFrom))
                        {
                            int split = line.LastIndexOf('=');
                            if (split > 0 && int.TryParse(line.Substring(split + 1), NumberStyles.Integer, CultureInfo.InvariantCulture, out int value))
                                values[line.Substring(0, split)] = value;
                        }
                }
                return values;
            }
        }

        public static bool HasKey(string key)
        {
            return Values.ContainsKey(key);
        }

        public static int GetInt(string key)
        {
            return Values.TryGetValue(key, out int value) ? value : 0;
        }

        public static void SetInt(string key, int value)
        {
            Values[key] = value;
        }

        public static void Save()
        {
            File.WriteAllLines(FilePath, Values.Select(p => p.Key + "=" + p.Value.ToString(CultureInfo.InvariantCulture)));
        }

        internal static void Unload()
        {
            values = null;
        }
    }

    public static class JsonUtility
    {
        public static string ToJson(object obj)
        {
            // Newtonsoft writes public fields and properties and skips private [SerializeField]
            // fields, while Unity's JsonUtility writes public and [SerializeField] fields and no
            // properties.
            return Newtonsoft.Json.JsonConvert.SerializeObject(obj);
        }

        public static T FromJson<T>(string json)
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<T>(json);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogError(object message)
        {
            Console.WriteLine("Error: " + message);
        }
    }

    public enum KeyCode
    {
        Escape
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();

        /// <summary>The host's part: the key is down during the next frame.</summary>
        public static void PressKey(KeyCode key)
        {
            pressed.Add(key);
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return down.Contains(key);
        }

        internal static void BeginFrame()
        {
            down.UnionWith(pressed);
            pressed.Clear();
        }

        internal static void EndFrame()
        {
            down.Clear();
        }

        internal static void Clear()
        {
            pressed.Clear();
            down.Clear();
        }
    }
}
