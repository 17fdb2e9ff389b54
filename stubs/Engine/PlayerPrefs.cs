// Stand-in for Unity's PlayerPrefs (not the engine): ints and strings in one JSON file (GAME_PREFS_PATH, default ./PlayerPrefs.json), written on each change.
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static Dictionary<string, object> m_Values = new Dictionary<string, object>();
        static string FilePath { get { var p = Environment.GetEnvironmentVariable("GAME_PREFS_PATH"); return string.IsNullOrEmpty(p) ? "PlayerPrefs.json" : p; } }

        internal static void Load() =>
            m_Values = File.Exists(FilePath) ? JsonConvert.DeserializeObject<Dictionary<string, object>>(File.ReadAllText(FilePath)) ?? new Dictionary<string, object>() : new Dictionary<string, object>();
        static void Write() => File.WriteAllText(FilePath, JsonConvert.SerializeObject(m_Values, Formatting.Indented));

        public static int GetInt(string key, int defaultValue = 0) => m_Values.TryGetValue(key, out var v) && v is long l ? (int)l : defaultValue;
        public static string GetString(string key, string defaultValue = "") => m_Values.TryGetValue(key, out var v) && v is string s ? s : defaultValue;
        /// <summary>
        /// Every Set and DeleteAll writes the file at once. Unity keeps changes in memory and
        /// writes them to disk on Save or when the application quits.
        /// </summary>
        public static void SetInt(string key, int value) { m_Values[key] = (long)value; Write(); }
        public static void SetString(string key, string value) { m_Values[key] = value ?? ""; Write(); }
        public static bool HasKey(string key) => m_Values.ContainsKey(key);
        public static void DeleteAll() { m_Values.Clear(); Write(); }
        public static void Save() => Write();
    }
}
