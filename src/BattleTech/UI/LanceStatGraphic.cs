/*
 * Draws one lance stat as a horizontal bar. SetValue sizes a fill bar and one of two delta bars as
 * fractions of the background bar's width, and SetText and SetTextColor fill in and tint the name
 * label and the optional value label. All sizing changes the x of each bar's
 * rectTransform.sizeDelta, so the background width acts as the full scale for every bar.
 */
using Localize;
using UnityEngine;
using UnityEngine.UI;

namespace BattleTech.UI
{
    public class LanceStatGraphic : MonoBehaviour
    {
        [SerializeField] private TMProWrapper.LocalizableText statName;
        [SerializeField] private TMProWrapper.LocalizableText statValue;

        [SerializeField] private Image fillbar;
        [SerializeField] private Image deltaBarPositive;
        [SerializeField] private Image deltaBarNegative;
        [SerializeField] private Image fillbarBG;

        [Header("=== COLORS ===")]
        [SerializeField] private UIColorRefTracker bgColor;
        [SerializeField] private UIColorRefTracker fillColor;
        [SerializeField] private UIColorRefTracker deltaColorPositive;
        [SerializeField] private UIColorRefTracker deltaColorNegative;
        [SerializeField] private UIColorRefTracker nameTextColor;
        [SerializeField] private UIColorRefTracker valueTextColor;


        /// <summary>
        /// Both ratios are clamped to 0..1, so a current or delta above max, or below zero, never
        /// makes a bar wider than the background or negative. For example, current 30, max 100,
        /// delta 20 and a 200-wide background give a 60-wide fill bar and a 40-wide delta bar.
        /// </summary>
        public void SetValue(float current, float max, float delta, bool usePositiveDelta)
        {
            // A max of zero or less would divide by zero, so the error is logged and every bar
            // keeps its previous width.
            if (max <= 0)
            {
                Debug.LogError($"LanceStat.SetValue had invalid Max value!");
            }
            else
            {
                float ratio = Mathf.Clamp01(current/max);
                float deltaRatio = Mathf.Clamp01(delta/max);
                
                float maxWidth = fillbarBG.rectTransform.sizeDelta.x;
                
                Vector2 barSize = fillbar.rectTransform.sizeDelta;
                barSize.x = ratio * maxWidth;
                fillbar.rectTransform.sizeDelta = barSize;
                
                // Only one delta bar is given width. The other is set to zero so that a delta from
                // an earlier call does not stay visible.
                if (usePositiveDelta)
                {
                    barSize = deltaBarPositive.rectTransform.sizeDelta;
                    barSize.x = deltaRatio * maxWidth;
                    deltaBarPositive.rectTransform.sizeDelta = barSize;
                    
                    barSize = deltaBarNegative.rectTransform.sizeDelta;
                    barSize.x = 0;
                    deltaBarNegative.rectTransform.sizeDelta = barSize;
                }
                else
                {
                    barSize = deltaBarNegative.rectTransform.sizeDelta;
                    barSize.x = deltaRatio * maxWidth;
                    deltaBarNegative.rectTransform.sizeDelta = barSize;
                    
                    barSize = deltaBarPositive.rectTransform.sizeDelta;
                    barSize.x = 0;
                    deltaBarPositive.rectTransform.sizeDelta = barSize;
                }
                
            }
        }
        
        public void SetText(string nameText, string statText = "")
        {
            statName.SetText(nameText);
            // statValue may be left unassigned for stats that show only a name; in that case
            // statText is ignored.
            if (statValue != null) {
                statValue.SetText(statText);
            }
        }

        public void SetTextColor(UIColor nameColor, UIColor statColor)
        {
            nameTextColor.SetUIColor(nameColor);
            // valueTextColor is optional in the same way, while the name color is always applied.
            if (valueTextColor != null) { 
                valueTextColor.SetUIColor(statColor);
            }
        }
    }
}
