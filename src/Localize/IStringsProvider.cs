using System.Collections.Generic;
using BattleTech.Data;

namespace Localize
{
    /// <summary>
    /// A source of translated strings for the cultures it supports. A key is the English text;
    /// without a translation it is returned as it is.
    /// </summary>
    public interface IStringsProvider
    {
        bool Initialized { get; }

        Strings.Culture CurrentCulture { get; }

        List<Strings.Culture> SupportedCultures { get; }

        void Initialize(DataManager dataManager);

        void LoadCulture(Strings.Culture culture);

        string StringForKey(string key);

        string StringForKeyFormat(string key, params object[] args);

        bool GetTranslationFor(string key, out string result);

        Dictionary<string, string> GetAllTranslations();
    }
}
