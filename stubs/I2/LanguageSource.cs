// Working replacement of I2 Localization's language source (I2.Loc), written from the calls in src/: languages and terms, looked up for real.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace I2.Loc
{
    [Serializable]
    public class LanguageData
    {
        public string Name;
        public string Code;
        public byte Flags;

        public bool IsEnabled() => (Flags & (byte)eLanguageDataFlags.DISABLED) == 0;
    }

    /// <summary>
    /// One term and its translations, in the order of the source's languages.
    /// </summary>
    [Serializable]
    public class TermData
    {
        public string Term;
        public string[] Languages = new string[0];
    }

    [Serializable]
    public class LanguageSourceData
    {
        public List<TermData> mTerms = new List<TermData>();
        public List<LanguageData> mLanguages = new List<LanguageData>();

        [NonSerialized]
        private Dictionary<string, TermData> _dictionary;

        public TermData GetTermData(string term)
        {
            if (string.IsNullOrEmpty(term))
                return null;

            if (_dictionary == null)
            {
                _dictionary = new Dictionary<string, TermData>();
                foreach (TermData data in mTerms)
                    _dictionary[data.Term] = data;
            }

            return _dictionary.TryGetValue(term, out TermData found) ? found : null;
        }

        public int GetLanguageIndex(string language) =>
            mLanguages.FindIndex(x => x.Name == language || x.Code == language);

        /// <summary>
        /// False when the term or the language is unknown, or the translation is empty.
        /// </summary>
        public bool TryGetTranslation(string term, string language, out string translation)
        {
            translation = null;
            TermData data = GetTermData(term);
            int index = GetLanguageIndex(language);
            if (data == null || index < 0 || index >= data.Languages.Length)
                return false;

            translation = data.Languages[index];
            return !string.IsNullOrEmpty(translation);
        }
    }

    /// <summary>
    /// The asset the global source is loaded from (Resources/I2Languages).
    /// </summary>
    public class LanguageSourceAsset : ScriptableObject, ILanguageSource
    {
        public LanguageSourceData mSource = new LanguageSourceData();

        public LanguageSourceData SourceData
        {
            get => mSource;
            set => mSource = value;
        }
    }
}
