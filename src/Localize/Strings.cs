using System.Globalization;

namespace Localize
{
    /// <summary>
    /// The game's entry point for translation: T looks a text up in the strings provider that
    /// Initialize installed, and falls back to the text itself (formatted with its arguments)
    /// before that or when no translation exists.
    /// </summary>
    public static class Strings
    {
        public enum Culture
        {
            CULTURE_EN_US,
            CULTURE_DE_DE,
            CULTURE_FR_FR,
            CULTURE_RU_RU,
            CULTURE_ZH_CN
        }

        private static readonly string[] cultureNames = { "en-US", "de-DE", "fr-FR", "ru-RU", "zh-CN" };
        private static readonly string[] cultureNamesEnglish = { "English", "German", "French", "Russian", "Chinese" };

        private static IStringsProvider provider;
        private static IFontProvider fontProvider;

        public static bool Initialized
        {
            get { return provider != null; }
        }

        public static IStringsProvider Provider
        {
            get { return provider; }
        }

        public static IFontProvider FontProvider
        {
            get { return fontProvider; }
        }

        public static Culture CurrentCulture
        {
            get { return provider != null ? provider.CurrentCulture : Culture.CULTURE_EN_US; }
        }

        public static CultureInfo CurrentCultureInfo
        {
            get { return new CultureInfo(CultureToString(CurrentCulture)); }
        }

        public static void Initialize(IStringsProvider stringsProvider, IFontProvider fontLocalizationProvider)
        {
            provider = stringsProvider;
            fontProvider = fontLocalizationProvider;
        }

        /// <summary>
        /// The culture's name as used for folders and files, e.g. "en-US".
        /// </summary>
        public static string CultureToString(Culture culture)
        {
            int index = (int)culture;
            return index >= 0 && index < cultureNames.Length ? cultureNames[index] : cultureNames[0];
        }

        /// <summary>
        /// Reads "en-US", "en_US" or "CULTURE_EN_US" in any case; anything else is en-US.
        /// </summary>
        public static Culture CultureFromString(string name)
        {
            if (!string.IsNullOrEmpty(name))
            {
                string wanted = name.Trim().Replace('_', '-').ToLowerInvariant();
                if (wanted.StartsWith("culture-"))
                {
                    wanted = wanted.Substring("culture-".Length);
                }
                for (int i = 0; i < cultureNames.Length; i++)
                {
                    if (cultureNames[i].ToLowerInvariant() == wanted)
                    {
                        return (Culture)i;
                    }
                }
            }
            return Culture.CULTURE_EN_US;
        }

        /// <summary>
        /// The language's name in English, e.g. "German".
        /// </summary>
        public static string GetCultureNameEnglish(Culture culture)
        {
            int index = (int)culture;
            return index >= 0 && index < cultureNamesEnglish.Length ? cultureNamesEnglish[index] : cultureNamesEnglish[0];
        }

        public static string T(string text)
        {
            if (provider == null || string.IsNullOrEmpty(text))
            {
                return text;
            }
            return provider.StringForKey(text);
        }

        public static string T(string text, params object[] args)
        {
            if (text == null)
            {
                return null;
            }
            if (provider == null)
            {
                return args == null || args.Length == 0 ? text : string.Format(text, args);
            }
            return provider.StringForKeyFormat(text, args);
        }
    }
}
