// Working replacement of I2 Localization's LocalizationManager (I2.Loc), written from the calls in src/: current language and term lookup in the sources loaded from Resources/I2Languages.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace I2.Loc
{
    public static class LocalizationManager
    {
        public delegate void OnLocalizeCallback();

        private const string GlobalSourceName = "I2Languages";

        public static event OnLocalizeCallback OnLocalizeEvent;

        public static List<LanguageSourceData> Sources = new List<LanguageSourceData>();

        internal static readonly List<Localize> ActiveComponents = new List<Localize>();

        private static string _currentLanguage;

        /// <summary>
        /// Starts as the first enabled language of the sources. Setting an unknown language is
        /// ignored; setting a new one relocalizes everything.
        /// </summary>
        public static string CurrentLanguage
        {
            get
            {
                InitializeIfNeeded();
                return _currentLanguage;
            }
            set
            {
                InitializeIfNeeded();
                // Only an exact language name is accepted here. I2 also matches a language code or
                // the closest supported name.
                string supported = GetAllLanguages().FirstOrDefault(x => x == value);
                if (supported == null || supported == _currentLanguage)
                    return;

                _currentLanguage = supported;
                LocalizeAll();
            }
        }

        public static bool UpdateSources()
        {
            var asset = Resources.Load<LanguageSourceAsset>(GlobalSourceName);
            if (asset != null && asset.SourceData != null && !Sources.Contains(asset.SourceData))
                Sources.Add(asset.SourceData);
            return Sources.Count > 0;
        }

        public static List<string> GetAllLanguages(bool SkipDisabled = true)
        {
            InitializeIfNeeded();
            var languages = new List<string>();
            foreach (LanguageSourceData source in Sources)
            {
                foreach (LanguageData language in source.mLanguages)
                {
                    if ((!SkipDisabled || language.IsEnabled()) && !languages.Contains(language.Name))
                        languages.Add(language.Name);
                }
            }

            return languages;
        }

        /// <summary>
        /// The term's text in the current language, or null when no source has it.
        /// </summary>
        public static string GetTranslation(string Term)
        {
            string language = CurrentLanguage;
            foreach (LanguageSourceData source in Sources)
            {
                if (source.TryGetTranslation(Term, language, out string translation))
                    return translation;
            }

            return null;
        }

        public static TermData GetTermData(string term)
        {
            InitializeIfNeeded();
            foreach (LanguageSourceData source in Sources)
            {
                TermData data = source.GetTermData(term);
                if (data != null)
                    return data;
            }

            return null;
        }

        public static Object FindAsset(string value) =>
            string.IsNullOrEmpty(value) ? null : Resources.Load<Object>(value);

        /// <summary>
        /// Relocalizes every enabled Localize component, then raises OnLocalizeEvent.
        /// </summary>
        public static void LocalizeAll(bool Force = false)
        {
            foreach (Localize component in ActiveComponents.ToArray())
                component.OnLocalize(Force);
            OnLocalizeEvent?.Invoke();
        }

        private static void InitializeIfNeeded()
        {
            if (Sources.Count == 0)
                UpdateSources();

            // The first enabled language is taken here. I2 first tries a saved choice and then the
            // device's language.
            if (_currentLanguage == null)
            {
                _currentLanguage = Sources
                    .SelectMany(x => x.mLanguages)
                    .Where(x => x.IsEnabled())
                    .Select(x => x.Name)
                    .FirstOrDefault();
            }
        }
    }
}
