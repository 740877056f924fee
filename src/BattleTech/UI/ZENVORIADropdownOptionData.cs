using Localize;

namespace BattleTech.UI
{
    /// <summary>
    /// This class creates the objects that will be used for comparing and storing information about dropdown data.
    /// </summary>
    public class ZENVORIADropdownOptionData
    {
        /// <summary>
        /// This method creates the display text which will be shown to the UI.
        /// </summary>
        public Text DisplayText { get; set; }

        /// <summary>
        /// This method resembles the ITEM information that's accessible.
        /// </summary>
        public object Data { get; set; }

        public ZENVORIADropdownOptionData(string displayText, object data)
        {
            Data = data;
            DisplayText = new Text(displayText);
        }

        public ZENVORIADropdownOptionData(Text displayText, object data)
        {
            Data = data;
            DisplayText = displayText;
        }

        /// <summary>
        /// With only a display string, the string itself becomes Data, so options built this way
        /// match by their label.
        /// </summary>
        public ZENVORIADropdownOptionData(string displayText)
        {
            Data = displayText;
            DisplayText = new Text(displayText);
        }

        /// <summary>
        /// Data stays null here.
        /// </summary>
        public ZENVORIADropdownOptionData(Text displayText)
        {
            DisplayText = displayText;
        }
    }
}
