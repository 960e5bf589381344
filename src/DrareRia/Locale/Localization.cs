/*
 * Holds the active language's string table, a JSON object of strings at a path PackageLoader
 * resolves from the language's numeric enum value. Languages must be registered before
 * PrefferedLanguage picks one. Setting Language loads its file and raises OnLanguageChanged, and
 * Ready turns true after the first load; lookups before that throw on the null table.
 */
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using UnityEngine;
using DrareRia.Package;

namespace DrareRia.Locale
{
    public static class Localization
    {
        public static bool Ready { get => localizeDict_ != null; }
        static Dictionary<string, string> localizeDict_;
        static List<SystemLanguage> supportedLanguageList_ = new List<SystemLanguage>();

        public static void AddSupportedLanguage(SystemLanguage language)
        {
            supportedLanguageList_.Add(language);
        }

        public static SystemLanguage PrefferedLanguage()
        {
            // The Language preference stores the enum as an int; Unknown means no saved choice.
            var language = (SystemLanguage)PlayerPrefs.GetInt("Language", (int)SystemLanguage.Unknown);

            if (language == SystemLanguage.Unknown)
            {
                language = Application.systemLanguage;
            }

            // Simplified Chinese is folded into Chinese, so only Chinese needs registering.
            if (language == SystemLanguage.ChineseSimplified)
            {
                language = SystemLanguage.Chinese;
            }

            if (!supportedLanguageList_.Contains(language))
            {
                language = SystemLanguage.English;
            }

            // English may be unsupported too; then the first registered language wins, or Unknown
            // with an error if none were added.
            if (!supportedLanguageList_.Contains(language))
            {
                if (supportedLanguageList_.Count > 0)
                {
                    language = supportedLanguageList_[0];
                }
                else
                {
                    language = SystemLanguage.Unknown;
                    Debug.LogError("Localization: No supported language");
                }
            }

            return language;
        }

        public static string LocalizeFile(SystemLanguage language)
        {
            return PackageLoader.ResolvePath($"localize/{(int)language}.json", false);
        }

        static SystemLanguage language_ = SystemLanguage.Unknown;
        public static SystemLanguage Language
        {
            get => language_;
            set
            {
                // Reassigning the current language does nothing; Reload rereads the file instead.
                if (value == language_) return;
                LoadLanguage(value);
            }
        }

        static bool LoadLanguage(SystemLanguage language)
        {
            var file = LocalizeFile(language);
            if (string.IsNullOrEmpty(file))
            {
                Debug.LogError($"Resolve path for language {language} fail");
                return false;
            }
            // A missing or malformed file throws here, leaving the previous table and language in
            // place.
            localizeDict_ = JsonConvert.DeserializeObject<Dictionary<string, string>>(File.ReadAllText(file));

            language_ = language;
            OnLanguageChanged.Invoke();
            return true;
        }

        public static void Reload()
        {
            LoadLanguage(language_);
        }

        public static event System.Action OnLanguageChanged = delegate { };

        public static bool TryGet(string key, out string value)
        {
            return localizeDict_.TryGetValue(key, out value);
        }

        public static string Get(string key)
        {
            TryGet(key, out var value);
            return value;
        }

        public static string Get(string key, params object[] args)
        {
            // A missing key gives a null format, which string.Format rejects with
            // ArgumentNullException.
            return string.Format(Get(key), args);
        }
    }
}
