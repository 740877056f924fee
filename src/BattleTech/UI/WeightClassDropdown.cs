/*
 * One row of a weight-class selector. Initialize sets the header and the max battle value text.
 * ReceiveButtonPress recognizes only the "Random" button.
 */
using BattleTech.UI.TMProWrapper;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace BattleTech.UI
{
    public class WeightClassDropdown : MonoBehaviour
    {
        [SerializeField]
        private LocalizableText rowHeader;

        [SerializeField]
        private LocalizableText lanceCurrentValueText;

        [SerializeField]
        private LocalizableText lanceMaxValueText;

        [SerializeField]
        private Dropdown OptionsDropdown;

        /// <summary>
        /// The battle value is written as a plain integer string, for example 350 becomes "350".
        /// lanceCurrentValueText is not set here.
        /// </summary>
        public void Initialize(string header, int battleValue)
        {
            this.rowHeader.SetText(header);
            this.lanceMaxValueText.SetText(battleValue.ToString());
        }

        public void ReceiveButtonPress(string button)
        {
            switch (button)
            {
                case "Random":
                    
                break;
            }
        }
    }
}
