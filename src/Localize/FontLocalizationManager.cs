/*
 * Swaps TextMeshPro fonts per culture using FontLocTable assets loaded from Resources. Initialize
 * must run first: it fills the table list and the parallel culture list. Until at least one table
 * has loaded, ConvertFontForCulture returns the given font unchanged.
 */
using System.Collections.Generic;
using BattleTech;
using TMPro;
using UnityEngine;

namespace Localize
{
    public class FontLocalizationManager : IFontProvider
    {

        private const string FontLocDirectory = "FontLocalization";

        private List<FontLocTable> m_allLocTables;
        public List<FontLocTable> AllLocTables { get => m_allLocTables; }

        private List<Strings.Culture> m_supportedCultures;
        public List<Strings.Culture> SupportedCultures { get => m_supportedCultures;  }

        
        private bool m_initialized = false;
        public bool Initialized => m_initialized;
        

        public void Initialize()
        {
            // Every FontLocTable under Resources/FontLocalization; calling Initialize again
            // rebuilds both lists from scratch.
            var fontLocTables = Resources.LoadAll(FontLocDirectory, typeof(FontLocTable));
            m_allLocTables = new List<FontLocTable>(fontLocTables.Length);
            m_supportedCultures = new List<Strings.Culture>(fontLocTables.Length);
            foreach (FontLocTable cultureObj in fontLocTables)
            {
                m_allLocTables.Add(cultureObj);
                m_supportedCultures.Add(cultureObj.Culture);
            }

            if (m_allLocTables.Count <= 0)
            {
                Debug.LogError("No Localization Tables were found for FontLocalizationManager");
                m_initialized = false;
                return;
            }

            m_initialized = true;
        }

        public TMP_FontAsset ConvertFontForCulture(Strings.Culture curCulture, TMP_FontAsset unlocalizedFont)
        {
            // en-US never consults a table, even if one exists for it.
            if (!m_initialized || curCulture == Strings.Culture.CULTURE_EN_US)
            {
                return unlocalizedFont;
            }
            
            // If several tables share a culture, the first one wins; a culture with no table keeps
            // the unlocalized font.
            foreach (var foundTable in m_allLocTables)
            {
                if (foundTable.Culture == curCulture)
                {
                    return foundTable.ConvertFontForCulture(curCulture, unlocalizedFont);
                }
            }
            return unlocalizedFont;
        }
    }
}
