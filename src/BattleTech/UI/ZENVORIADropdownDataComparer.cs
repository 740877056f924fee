using System.Collections.Generic;

namespace BattleTech.UI
{
    /// <summary>
    /// Orders dropdown options by their display text.
    /// </summary>
    public class ZENVORIADropdownDataComparer : IComparer<ZENVORIADropdownOptionData>
    {
        public int Compare(ZENVORIADropdownOptionData x, ZENVORIADropdownOptionData y)
        {
            // Culture-sensitive string comparison; a null option or DisplayText throws.
            return x.DisplayText.ToString(true).CompareTo(y.DisplayText.ToString(true));
        }
    }
}
