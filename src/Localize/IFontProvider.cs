using System.Collections.Generic;
using TMPro;

namespace Localize
{
    /// <summary>
    /// Swaps a text's font for one that has the glyphs of a culture.
    /// </summary>
    public interface IFontProvider
    {
        bool Initialized { get; }

        List<Strings.Culture> SupportedCultures { get; }

        void Initialize();

        TMP_FontAsset ConvertFontForCulture(Strings.Culture curCulture, TMP_FontAsset unlocalizedFont);
    }
}
