/*
 * Builds the list of cultures that have string files and loads one culture's strings into a single
 * lookup table. Initialize must run first: without a data manager no files are found and only
 * en-US is listed. LoadCulture has the subclass read each matching file into a fresh
 * activeStrings. It merges the files, with the first file to define a key winning, and leaves the
 * merged table for the lookup methods.
 */
using System;
using System.Collections.Generic;
using BattleTech.Data;
using Localize;

namespace BattleTech
{
    /// <summary>
    /// A strings provider whose tables are data files of one resource type, one or more per
    /// culture: a file belongs to a culture when its id ends with the culture's name (e.g.
    /// "strings_de-DE"). A subclass reads one file into activeStrings.
    /// </summary>
    public abstract class StringsProviderBase<T> : IStringsProvider
    {
        protected Dictionary<string, string> activeStrings = new Dictionary<string, string>();
        protected BattleTechResourceType resourceType;
        protected string resourceFileExtName;
        protected string resourceFileExt;
        protected DataManager dataManager;

        private Strings.Culture culture = Strings.Culture.CULTURE_EN_US;

        public bool Initialized { get; private set; }

        public Strings.Culture CurrentCulture
        {
            get { return culture; }
        }

        public List<Strings.Culture> SupportedCultures { get; private set; }

        public abstract void LoadCultureFromReader(T reader);

        protected abstract T GetReader(string path);

        public void Initialize(DataManager dataManager)
        {
            this.dataManager = dataManager;
            SupportedCultures = new List<Strings.Culture> { Strings.Culture.CULTURE_EN_US };
            foreach (Strings.Culture candidate in Enum.GetValues(typeof(Strings.Culture)))
            {
                // en-US is always listed first, even without files; other cultures are listed only
                // when at least one file matches them.
                if (!SupportedCultures.Contains(candidate) && FilesForCulture(candidate).Count > 0)
                {
                    SupportedCultures.Add(candidate);
                }
            }
            // The language that the user chose (by its English name), when its table is there; else en-US.
            LoadCulture(SupportedCultures.Find(c => Strings.GetCultureNameEnglish(c) == Save.ActiveOrDefaultSettings.CloudSettings.languageId));
            Initialized = true;
        }

        public void LoadCulture(Strings.Culture culture)
        {
            this.culture = culture;
            Dictionary<string, string> merged = new Dictionary<string, string>();
            foreach (string path in FilesForCulture(culture))
            {
                // A fresh table per file lets the merge below see only that file's entries,
                // whatever LoadCultureFromReader adds.
                activeStrings = new Dictionary<string, string>();
                LoadCultureFromReader(GetReader(path));
                foreach (KeyValuePair<string, string> pair in activeStrings)
                {
                    if (!merged.ContainsKey(pair.Key))
                    {
                        merged.Add(pair.Key, pair.Value);
                    }
                }
            }
            // With no matching files the table is left empty, so every lookup falls back to its
            // key.
            activeStrings = merged;
        }

        private List<string> FilesForCulture(Strings.Culture culture)
        {
            List<string> paths = new List<string>();
            if (dataManager == null || dataManager.ResourceLocator == null)
            {
                return paths;
            }
            string suffix = Strings.CultureToString(culture);
            foreach (VersionManifestEntry entry in dataManager.ResourceLocator.AllEntriesOfResource(resourceType))
            {
                // The suffix match ignores case, so ids ending in de-DE or DE-DE both count;
                // entries that are not file assets are skipped.
                if (entry.Id != null && entry.Id.EndsWith(suffix, StringComparison.OrdinalIgnoreCase) && entry.IsFileAsset)
                {
                    paths.Add(entry.FilePath);
                }
            }
            return paths;
        }

        public string StringForKey(string key)
        {
            string result;
            // A missing key returns the key itself, so untranslated text still shows something; a
            // null key returns null.
            return key != null && activeStrings.TryGetValue(key, out result) ? result : key;
        }

        public string StringForKeyFormat(string key, params object[] args)
        {
            string text = StringForKey(key);
            // Without arguments the text is returned unformatted, so braces in it cannot make
            // string.Format throw.
            return args == null || args.Length == 0 ? text : string.Format(text, args);
        }

        public bool GetTranslationFor(string key, out string result)
        {
            result = null;
            return key != null && activeStrings.TryGetValue(key, out result);
        }

        public Dictionary<string, string> GetAllTranslations()
        {
            // Returns a copy, so callers cannot change the active table.
            return new Dictionary<string, string>(activeStrings);
        }
    }
}
