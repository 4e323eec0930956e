// Stand-in for UnityEngine.PlayerPrefs (Unity engine): int/float/string values kept in playerprefs.json under Application.persistentDataPath (loaded lazily, saved on every change).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public class PlayerPrefs
    {
        // key -> [kind ("i", "f", "s"), value]
        private static Dictionary<string, string[]> s_Values;
        private static string s_File;

        private static Dictionary<string, string[]> Values
        {
            get
            {
                string file = Path.Combine(EngineHost.PersistentDataPath, "playerprefs.json");
                if (s_Values == null || s_File != file)
                {
                    s_File = file;
                    s_Values = null;
                    if (File.Exists(file))
                    {
                        try { s_Values = JsonSerializer.Deserialize<Dictionary<string, string[]>>(File.ReadAllText(file)); }
                        catch (Exception e) { Debug.LogWarning("PlayerPrefs: unreadable " + file + ": " + e.Message); }
                    }
                    if (s_Values == null) s_Values = new Dictionary<string, string[]>();
                }
                return s_Values;
            }
        }

        private static void Set(string key, string kind, string value)
        {
            Values[key] = new[] { kind, value };
            Save();
        }

        private static string Get(string key, string kind)
        {
            return Values.TryGetValue(key, out var v) && v.Length == 2 && v[0] == kind ? v[1] : null;
        }

        public static void SetInt(string key, int value) { Set(key, "i", value.ToString(CultureInfo.InvariantCulture)); }
        public static void SetFloat(string key, float value) { Set(key, "f", value.ToString("R", CultureInfo.InvariantCulture)); }
        public static void SetString(string key, string value) { Set(key, "s", value ?? ""); }

        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue)
        {
            string v = Get(key, "i");
            return v != null && int.TryParse(v, NumberStyles.Integer, CultureInfo.InvariantCulture, out int r) ? r : defaultValue;
        }
        public static float GetFloat(string key) { return GetFloat(key, 0f); }
        public static float GetFloat(string key, float defaultValue)
        {
            string v = Get(key, "f");
            return v != null && float.TryParse(v, NumberStyles.Float, CultureInfo.InvariantCulture, out float r) ? r : defaultValue;
        }
        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string defaultValue) { return Get(key, "s") ?? defaultValue; }

        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static void DeleteKey(string key) { if (Values.Remove(key)) Save(); }
        public static void DeleteAll() { Values.Clear(); Save(); }

        public static void Save()
        {
            var values = Values;
            try { File.WriteAllText(s_File, JsonSerializer.Serialize(values)); }
            catch (Exception e) { Debug.LogWarning("PlayerPrefs: can't write " + s_File + ": " + e.Message); }
        }
    }
}
