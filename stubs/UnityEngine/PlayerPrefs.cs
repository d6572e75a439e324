// Stand-in for Unity's PlayerPrefs: held in memory, read from a file in
// Application.persistentDataPath on first use and written there on Save.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static Dictionary<string, object> values;

        class PrefsFile
        {
            public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
            public Dictionary<string, float> floats { get; set; } = new Dictionary<string, float>();
            public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
        }

        /// <summary>
        /// Unity keeps preferences in a store chosen per platform, not in a JSON file under
        /// persistentDataPath.
        /// </summary>
        static string FilePath
        {
            get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); }
        }

        static Dictionary<string, object> Values
        {
            get
            {
                if (values == null)
                {
                    values = new Dictionary<string, object>();
                    if (File.Exists(FilePath))
                    {
                        PrefsFile file = JsonSerializer.Deserialize<PrefsFile>(File.ReadAllText(FilePath));
                        foreach (KeyValuePair<string, int> kv in file.ints) values[kv.Key] = kv.Value;
                        foreach (KeyValuePair<string, float> kv in file.floats) values[kv.Key] = kv.Value;
                        foreach (KeyValuePair<string, string> kv in file.strings) values[kv.Key] = kv.Value;
                    }
                }
                return values;
            }
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return Values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        }

        public static float GetFloat(string key, float defaultValue = 0f)
        {
            return Values.TryGetValue(key, out object v) && v is float f ? f : defaultValue;
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return Values.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Values[key] = value;
        }

        public static void SetFloat(string key, float value)
        {
            Values[key] = value;
        }

        public static void SetString(string key, string value)
        {
            Values[key] = value;
        }

        public static bool HasKey(string key)
        {
            return Values.ContainsKey(key);
        }

        public static void DeleteKey(string key)
        {
            Values.Remove(key);
        }

        public static void DeleteAll()
        {
            Values.Clear();
        }

        public static void Save()
        {
            PrefsFile file = new PrefsFile();
            foreach (KeyValuePair<string, object> kv in Values)
            {
                if (kv.Value is int i) file.ints[kv.Key] = i;
                else if (kv.Value is float f) file.floats[kv.Key] = f;
                else file.strings[kv.Key] = (string)kv.Value;
            }
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(FilePath, JsonSerializer.Serialize(file));
        }

        /// <summary>Forgets the values in memory, so the next use reads the file again.</summary>
        internal static void Unload()
        {
            // Not a Unity API, like Input.PressKey.
            values = null;
        }
    }
}
