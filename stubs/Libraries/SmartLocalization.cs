// Small working replacement for SmartLocalization, written from this game's calls: LanguageManager reads
// the supported cultures from Resources "Localization/Languages" (lines `code|englishName|nativeName|rtl 0/1`)
// and each language from "Localization/Language.<code>" (lines `key=value`; a "\n" escape becomes a newline).
using System;
using System.Collections.Generic;
using UnityEngine;

namespace SmartLocalization
{
    public class SmartCultureInfo
    {
        public string languageCode, englishName, nativeName;
        public bool isRightToLeft;
    }

    public delegate void ChangeLanguageEventHandler(LanguageManager thisLanguageManager);

    public class LanguageManager
    {
        const string DeviceCulture = "en-US"; // the device's culture on this host
        static LanguageManager instance;
        readonly List<SmartCultureInfo> cultures = new List<SmartCultureInfo>();
        readonly Dictionary<string, string> values = new Dictionary<string, string>();

        public static LanguageManager Instance => instance ??= new LanguageManager();
        public SmartCultureInfo CurrentlyLoadedCulture { get; private set; }
        public event ChangeLanguageEventHandler OnChangeLanguage;

        LanguageManager()
        {
            foreach (var line in Lines("Localization/Languages"))
            {
                var p = line.Split('|');
                if (p.Length < 4) continue;
                cultures.Add(new SmartCultureInfo { languageCode = p[0].Trim(), englishName = p[1].Trim(), nativeName = p[2].Trim(), isRightToLeft = p[3].Trim() == "1" });
            }
            var first = GetDeviceCultureIfSupported() ?? (cultures.Count > 0 ? cultures[0] : null);
            if (first != null) Load(first);
        }

        static IEnumerable<string> Lines(string path)
        {
            var asset = Resources.Load<TextAsset>(path);
            if (asset == null) { Debug.LogWarning("SmartLocalization: no resource " + path); yield break; }
            foreach (var raw in asset.text.Split('\n'))
            {
                var line = raw.TrimEnd('\r');
                if (line.Trim().Length > 0) yield return line;
            }
        }

        void Load(SmartCultureInfo culture)
        {
            values.Clear();
            foreach (var line in Lines("Localization/Language." + culture.languageCode))
            {
                int i = line.IndexOf('=');
                if (i > 0) values[line.Substring(0, i).Trim()] = line.Substring(i + 1).Replace("\\n", "\n");
            }
            CurrentlyLoadedCulture = culture;
        }

        /// <summary>The loaded language's value for key, or the key itself when it has none.</summary>
        public string GetTextValue(string key) => key != null && values.TryGetValue(key, out var v) ? v : key;

        public void ChangeLanguage(SmartCultureInfo culture)
        {
            Load(culture);
            OnChangeLanguage?.Invoke(this);
        }

        /// <summary>Loads the supported culture with this code; an unknown code keeps the current language.</summary>
        public void ChangeLanguage(string languageCode)
        {
            var culture = cultures.Find(c => c.languageCode == languageCode);
            if (culture != null) ChangeLanguage(culture);
            else Debug.LogWarning("SmartLocalization: unsupported language " + languageCode);
        }

        public SmartCultureInfo GetDeviceCultureIfSupported() => cultures.Find(c => string.Equals(c.languageCode, DeviceCulture, StringComparison.OrdinalIgnoreCase));

        public List<SmartCultureInfo> GetSupportedLanguages() => new List<SmartCultureInfo>(cultures);
    }
}
