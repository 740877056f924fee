using UnityEngine;

namespace ZENVORIA.Util
{
    /// <summary>
    /// Colours written as hex text: "#RGB", "#RGBA", "#RRGGBB", "#RRGGBBAA" or "RGB".
    /// </summary>
    public static class ColorUtil
    {
        /// <summary>The colour the text names, or transparent black when it names none.</summary>
        public static Color Parse(string hex)
        {
            return TryParseColor(hex, Color.clear);
        }

        public static Color TryParseColor(string hex, Color defaultColor)
        {
            if (string.IsNullOrEmpty(hex))
            {
                return defaultColor;
            }
            try
            {
#pragma warning disable 618
                return ZENVORIA.Text.StringUtil.TryParseColor(hex.Trim(), defaultColor);
#pragma warning restore 618
            }
            catch (System.ArgumentException)
            {
                return defaultColor;
            }
        }
    }
}
