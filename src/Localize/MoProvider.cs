/*
 * Serves translated strings from gettext MO catalogs stored as Resources under Loc/<culture>/code.
 * The first lookup triggers Initialize, which probes every Strings.Culture for a catalog and loads
 * en-US if no catalog has been loaded yet. LoadCulture switches the active catalog at any time.
 * Lookups fall back to the key itself when the catalog gives nothing.
 */
using BattleTech.Data;
using GettextInterface;
using NGettext;
using UnityEngine;
using System.Collections.Generic;

namespace Localize
{
    public class MoProvider : IStringsProvider
    {
        /// <summary>
        /// Static, so it masks the output of every instance at once.
        /// </summary>
        public static bool DEBUG_MODE = false;

        private Strings.Culture culture;
        public bool Initialized { get; private set; }

        public Strings.Culture CurrentCulture
        {
            get { return culture; }
        }

        public void LoadCulture(Strings.Culture culture)
        {
            this.culture = culture;
            LoadCurrentCulture();
        }

        public List<Strings.Culture> SupportedCultures { get; private set; }

        private void Initialize()
        {
            BuildSupportedCultures();
            // A LoadCulture call made before the first lookup is kept, because its catalog is no
            // longer null.
            if (catalog == null)
                LoadCulture(Strings.Culture.CULTURE_EN_US);
            Initialized = true;
        }

        private const string RESOURCES_PATH = "Loc/";
        NGettext.ICatalog catalog;
        private void LoadCurrentCulture()
        {
            string path = RESOURCES_PATH + Strings.CultureToString(culture) + "/code";
            catalog = GettextInterface.Strings.LoadMOFileFromResources(path);
        }

        private void BuildSupportedCultures()
        {
            // Probing runs only once; an empty result is probed again on the next Initialize.
            if (SupportedCultures != null && SupportedCultures.Count > 0)
                return;

            SupportedCultures = new List<Strings.Culture>();

            foreach (Strings.Culture c in System.Enum.GetValues(typeof(Strings.Culture)))
            {
                // A culture is supported when Loc/<culture name>/code exists.
                if (Resources.Load<TextAsset>(RESOURCES_PATH + Strings.CultureToString(c) + "/code") != null)
                    SupportedCultures.Add(c);
            }
        }

        public string StringForKey(string key)
        {
            if (!Initialized)
                Initialize();

            var result = GettextInterface.Strings.T(catalog, key);
            if (string.IsNullOrEmpty(result))
                result = key;

            if (DEBUG_MODE)
            {
                var localizedText = result;
                result = "";
                // Each character becomes '*' except newlines, so line breaks survive: "Hi\nYou"
                // shows as "**\n***".
                for (int i = 0; i < localizedText.Length; ++i)
                {
                    if (localizedText[i] == '\n')
                        result += "\n";
                    else
                        result += "*";
                }
            }

            return result;
        }

        public bool GetTranslationFor(string key, out string result)
        {
            // Always reports no translation, whatever the key.
            result = null;
            return false;
        }

        public string StringForKeyFormat(string key, params object[] args)
        {
            if (!Initialized)
                Initialize();

            var result = GettextInterface.Strings.T(catalog, key, args);
            // The untranslated key is formatted with the same args, which throws FormatException
            // if they do not match its placeholders.
            if (string.IsNullOrEmpty(result))
                result = string.Format(key, args);

            if (DEBUG_MODE)
            {
                var localizedText = result;
                result = "";
                // Unlike StringForKey, newlines are masked too.
                for (int i = 0; i < localizedText.Length; ++i)
                {
                    result += "*";
                }
            }

            return result;
        }

        public void Initialize(DataManager dataManager)
        {
            // dataManager is not used.
            Initialize();
        }

        public Dictionary<string, string> GetAllTranslations()
        {
            // Returns a new empty dictionary on every call.
            return new Dictionary<string, string>();
        }
    }
}
