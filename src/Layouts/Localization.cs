using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using App.Packing;
using Newtonsoft.Json;

namespace Layouts
{
    /// <summary>
    /// The game's languages and their texts. A configuration file (JSON) lists the languages;
    /// each language's texts are in a file named by its code with the configuration's
    /// extension, in the configuration's folder (or the folder given): a JSON object mapping each
    /// key to its list of texts. A missing file is logged and the call that needed it returns
    /// false; a missing key or entry gives null.
    /// </summary>
    public static class Localization
    {
        public delegate void SettingsChangedHandler(string language);

        public class Language
        {
            public string Code;
            public string Name;
            public string NativeName;
            public bool RightToLeft;
        }
        class Configuration
        {
            public List<Language> Languages = new List<Language>();
        }

        static List<Language> languages = new List<Language>();
        static string folder;
        static string extension;
        static int current = -1;
        static Dictionary<string, List<string>> texts = new Dictionary<string, List<string>>();
        static Dictionary<string, List<string>> fallback = new Dictionary<string, List<string>>();
        static event SettingsChangedHandler LanguageChanged;

        /// <summary>Reads the list of languages from the configuration file.</summary>
        public static bool Load(string configPath, string textFolder, bool quiet)
        {
            if (!File.Exists(configPath))
            {
                if (!quiet)
                    Logger.Error("language configuration missing: " + configPath);
                return false;
            }
            try
            {
                languages = JsonConvert.DeserializeObject<Configuration>(File.ReadAllText(configPath))?.Languages ?? new List<Language>();
            }
            catch (Exception ex)
            {
                Logger.LogException(ex, configPath);
                return false;
            }
            folder = textFolder ?? Path.GetDirectoryName(configPath);
            extension = Path.GetExtension(configPath);
            return true;
        }
        public static bool A(string configPath, string textFolder, bool quiet) => Load(configPath, textFolder, quiet);

        static string FileOf(int index) => Path.Combine(folder ?? string.Empty, languages[index].Code + extension);

        static Dictionary<string, List<string>> ReadTexts(int index)
        {
            string path = FileOf(index);
            if (!File.Exists(path))
            {
                Logger.Error("language file missing: " + path);
                return null;
            }
            try
            {
                return JsonConvert.DeserializeObject<Dictionary<string, List<string>>>(File.ReadAllText(path));
            }
            catch (Exception ex)
            {
                Logger.LogException(ex, path);
                return null;
            }
        }

        /// <summary>Loads the first listed language's texts, used for keys another language lacks.</summary>
        public static bool LoadFallback()
        {
            if (languages.Count == 0)
                return false;
            fallback = ReadTexts(0);
            if (fallback == null)
                fallback = new Dictionary<string, List<string>>();
            return fallback.Count > 0;
        }
        public static bool A() => LoadFallback();

        /// <summary>Whether every listed language has its file; each missing one is logged.</summary>
        public static bool CheckFiles()
        {
            bool all = true;
            for (int i = 0; i < languages.Count; i++)
            {
                if (!File.Exists(FileOf(i)))
                {
                    Logger.Error("language file missing: " + FileOf(i));
                    all = false;
                }
            }
            return all;
        }
        public static bool a() => CheckFiles();

        /// <summary>Selects the system's language when it is listed, else the first.</summary>
        public static void SelectSystemLanguage()
        {
            int index = languages.FindIndex(l => CardUtil.A(l.Code, CultureInfo.CurrentUICulture.TwoLetterISOLanguageName));
            Select(index < 0 ? 0 : index);
        }
        public static void B() => SelectSystemLanguage();

        /// <summary>Selects a language by index: loads its texts and tells the handlers.</summary>
        public static void Select(int index)
        {
            if (index < 0 || index >= languages.Count)
            {
                Logger.Warn("no language " + index);
                return;
            }
            current = index;
            texts = ReadTexts(index) ?? new Dictionary<string, List<string>>();
            LanguageChanged?.Invoke(languages[index].Code);
        }
        public static void C(int index) => Select(index);
        /// <summary>Selects a language by its code or name.</summary>
        public static void Select(string language) => Select(languages.FindIndex(l => CardUtil.A(l.Code, language) || CardUtil.A(l.Name, language)));
        public static void B(string language) => Select(language);

        public static int Count() => languages.Count;
        public static int g() => Count();
        public static string GetCode() => current < 0 ? null : languages[current].Code;
        public static string I() => GetCode();
        public static string GetName() => current < 0 ? null : languages[current].Name;
        public static string H() => GetName();
        public static int GetIndex() => current;
        public static int J() => GetIndex();
        public static bool IsRightToLeft() => current >= 0 && languages[current].RightToLeft;
        public static bool i() => IsRightToLeft();

        public static string GetCode(int index) => languages[index].Code;
        public static string B(int index) => GetCode(index);
        public static string GetName(int index) => languages[index].Name;
        public static string A(int index) => GetName(index);
        public static string GetNativeName(int index) => languages[index].NativeName;
        public static string a(int index) => GetNativeName(index);
        public static bool HasNativeName(int index) => CardUtil.a(languages[index].NativeName);
        public static bool b(int index) => HasNativeName(index);
        /// <summary>The name of the language with this code, or null.</summary>
        public static string NameOf(string code) => languages.Find(l => CardUtil.A(l.Code, code))?.Name;
        public static string b(string code) => NameOf(code);

        public static void AddChangedHandler(SettingsChangedHandler handler) => LanguageChanged += handler;
        public static void A(SettingsChangedHandler handler) => AddChangedHandler(handler);

        static List<string> Entries(string key)
        {
            if (key == null)
                return null;
            if (texts.TryGetValue(key, out List<string> list) || fallback.TryGetValue(key, out list))
                return list;
            return null;
        }

        public static bool Has(string key) => Entries(key) != null;
        public static bool C(string key) => Has(key);

        /// <summary>
        /// Entry index of key, or null when there is none. With no language texts loaded at all (the
        /// language files are missing), every entry is a blank placeholder line, as missing art is.
        /// </summary>
        public static TextLine Get(string key, int index)
        {
            if (texts.Count == 0 && fallback.Count == 0)
                return new TextLine(string.Empty);
            List<string> list = Entries(key);
            return list != null && index >= 0 && index < list.Count ? new TextLine(list[index]) : null;
        }
        public static TextLine B(string key, int index) => Get(key, index);
        public static TextLine GetIndexed(string key, sbyte index) => Get(key, index);
        public static TextLine D(string key) => Get(key, 0);
        /// <summary>The first entry of key, or the fallback text (logged with log) when there is none.</summary>
        public static TextLine Get(string key, string fallbackText, bool log)
        {
            TextLine line = Get(key, 0);
            if (line != null)
                return line;
            if (log)
                Logger.Warn("no text for " + key);
            return fallbackText == null ? null : new TextLine(fallbackText);
        }
        public static TextLine B(string key, string fallbackText, bool log) => Get(key, fallbackText, log);
        /// <summary>The first entry of key with {0} filled in, or null.</summary>
        public static string Format(string key, string value)
        {
            string text = Get(key, 0)?.COL;
            return text == null ? null : string.Format(CultureInfo.InvariantCulture, text, value);
        }
        public static string A(string key, string value) => Format(key, value);

        /// <summary>Drops the languages, texts and handlers.</summary>
        public static void Release()
        {
            languages = new List<Language>();
            texts = new Dictionary<string, List<string>>();
            fallback = new Dictionary<string, List<string>>();
            current = -1;
            LanguageChanged = null;
        }
        public static void k() => Release();
    }
}
