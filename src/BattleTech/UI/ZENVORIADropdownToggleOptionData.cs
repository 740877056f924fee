/*
 * Dropdown option that also carries a checked flag, which the multi-select dropdown reads and
 * writes as items are toggled.
 */
namespace BattleTech.UI
{
    public class ZENVORIADropdownToggleOptionData : ZENVORIADropdownOptionData
    {
        public bool Toggled { get; set; }

        public ZENVORIADropdownToggleOptionData(string displayText, bool toggled, object data) : base(displayText, data)
        {
            Toggled = toggled;
        }


        /// <summary>
        /// The base constructor makes Data the display string itself; Toggled starts false.
        /// </summary>
        public ZENVORIADropdownToggleOptionData(string displayText) : base(displayText)
        {
            Toggled = false;
        }

        public ZENVORIADropdownToggleOptionData(string displayText, object data) : base(displayText, data)
        {
            Toggled = false;
        }
    }
}
