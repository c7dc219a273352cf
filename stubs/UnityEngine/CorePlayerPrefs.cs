// Plain stand-in for the Unity engine: PlayerPrefs kept in a text file (PLAYER_PREFS_FILE, else PlayerPrefs.txt in the working folder).
// Line format: key<TAB>type(i|f|s)<TAB>value, with \\ \t \n \r escaped.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static Dictionary<string, (char type, string value)> s_Data;
        static CultureInfo Inv => CultureInfo.InvariantCulture;

        static string FilePath => Environment.GetEnvironmentVariable("PLAYER_PREFS_FILE") is string p && p.Length > 0
            ? p : Path.Combine(Directory.GetCurrentDirectory(), "PlayerPrefs.txt");

        static string Esc(string s) => s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
        static string Unesc(string s)
        {
            var b = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] != '\\' || i + 1 == s.Length) { b.Append(s[i]); continue; }
                char c = s[++i];
                b.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
            }
            return b.ToString();
        }

        static Dictionary<string, (char type, string value)> Data
        {
            get
            {
                if (s_Data != null) return s_Data;
                s_Data = new Dictionary<string, (char type, string value)>();
                if (File.Exists(FilePath))
                    foreach (var line in File.ReadAllLines(FilePath))
                    {
                        var p = line.Split('\t');
                        if (p.Length == 3 && p[1].Length == 1) s_Data[Unesc(p[0])] = (p[1][0], Unesc(p[2]));
                    }
                return s_Data;
            }
        }

        /// <summary>
        /// Each Set writes the whole file at once, and DeleteKey and DeleteAll do the same, whereas
        /// Unity keeps changes in memory until Save is called or the application quits.
        /// </summary>
        static void Set(string key, char type, string value) { Data[key] = (type, value); Save(); }
        static bool TryGet(string key, char type, out string value)
        {
            value = null;
            if (!Data.TryGetValue(key, out var v) || v.type != type) return false;
            value = v.value;
            return true;
        }

        public static void SetInt(string key, int value) => Set(key, 'i', value.ToString(Inv));
        public static void SetFloat(string key, float value) => Set(key, 'f', value.ToString("R", Inv));
        public static void SetString(string key, string value) => Set(key, 's', value ?? "");
        public static int GetInt(string key, int defaultValue = 0) => TryGet(key, 'i', out var s) ? int.Parse(s, Inv) : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0f) => TryGet(key, 'f', out var s) ? float.Parse(s, Inv) : defaultValue;
        public static string GetString(string key, string defaultValue = "") => TryGet(key, 's', out var s) ? s : defaultValue;
        public static bool HasKey(string key) => Data.ContainsKey(key);
        public static void DeleteKey(string key) { if (Data.Remove(key)) Save(); }
        public static void DeleteAll() { Data.Clear(); Save(); }

        public static void Save()
        {
            var path = FilePath;
            var dir = Path.GetDirectoryName(Path.GetFullPath(path));
            if (!string.IsNullOrEmpty(dir)) Directory.CreateDirectory(dir);
            File.WriteAllLines(path, Data.Select(kv => Esc(kv.Key) + "\t" + kv.Value.type + "\t" + Esc(kv.Value.value)));
        }

        internal static void Reset() => s_Data = null;
    }
}
