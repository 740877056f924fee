/*
 * Draws one lance statistic as a fill bar, an overlaid delta bar and optional name and value text.
 * Bar lengths are set as fractions of the given maximum.
 */
using BattleTech.UI.TMProWrapper;
using Localize;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.UI;

namespace BattleTech.UI
{
    public class LanceStat : MonoBehaviour
    {
        [SerializeField]
        private LocalizableText statName;

        [SerializeField]
        private LocalizableText statValue;

        [SerializeField]
        private Image fillbar;

        [SerializeField]
        private Image deltaBar;

        [SerializeField]
        private Image fillbarBG;
        
        [Header("=== COLORS ===")]
        [SerializeField]
        private UIColorRefTracker bgColor;

        [SerializeField]
        private UIColorRefTracker fillColor;

        [SerializeField]
        private UIColorRefTracker deltaColor;

        [SerializeField]
        private UIColorRefTracker nameTextColor;

        [SerializeField]
        private UIColorRefTracker valueTextColor;

        /// <summary>
        /// The delta color is applied even when max is not positive. In that case the bars keep
        /// their old fill.
        /// </summary>
        public void SetValue(float current, float max, float delta = 0f, UIColor dColor = UIColor.Clear)
        {
            this.deltaColor.SetUIColor(dColor);
            if (max <= 0f)
            {
                Debug.LogError("LanceStat.SetValue had invalid Max value!");
                return;
            }
            // Example: current 30 and max 40 give 0.75; delta 50 and max 40 clamp to 1.
            float fillRatio = Mathf.Clamp01(current / max);
            float deltaRatio = Mathf.Clamp01(delta / max);

            this.fillbar.fillAmount = fillRatio;
            this.deltaBar.fillAmount = deltaRatio;
        }

        public void SetText(string nameText, string statText = "")
        {
            this.statName.SetText(nameText);
            // The value text and its color tracker are optional; both are skipped when not
            // assigned.
            if (this.statValue != null)
            {
                this.statValue.SetText(statText);
            }
        }

        public void SetTextColor(UIColor nameColor, UIColor statColor)
        {
            this.nameTextColor.SetUIColor(nameColor);
            if (this.valueTextColor != null)
            {
                this.valueTextColor.SetUIColor(statColor);
            }
        }
    }
}
