/*
 * ScriptableObject asset that lists font substitutions for one culture. ConvertFontForCulture
 * returns the replacement for a given base font. It returns the font unchanged when the culture
 * differs or when no entry matches.
 */
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using Localize;

namespace Localize {
[CreateAssetMenu(fileName = "New Font Dictionary", menuName = "FontDictionary")]
public class FontLocTable : ScriptableObject
{
    [System.Serializable]
    private class FontConversion
    {
        [SerializeField] public TMP_FontAsset baseFont;
        [SerializeField] public TMP_FontAsset replacementFont;
    }
    
    public Strings.Culture Culture => m_culture;
    
    [SerializeField] private Strings.Culture m_culture;
    [SerializeField] private List<FontConversion> m_fontConversions;

    public TMP_FontAsset ConvertFontForCulture(Strings.Culture curCulture, TMP_FontAsset curFont)
    {
        // A mismatched culture logs an error but still returns the input font.
        if(curCulture != m_culture)
        {
            Debug.LogError($"Attempted to use Culture {curCulture} to access a font from the {m_culture} FontLocTable");
            return curFont;
        }
        
        // If a base font is listed twice, the first matching entry wins.
        foreach (var conversion in m_fontConversions)
        {
            if(conversion.baseFont == curFont)
                return conversion.replacementFont;
        }
        
        return curFont;
    }
}
}
