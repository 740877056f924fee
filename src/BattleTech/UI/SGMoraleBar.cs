/*
 * Draws morale as a main fill bar, a predictive fill bar, a pip placed along the bar and one of
 * three change markers, along with value text, a title and the rating icon. Init stores the
 * SimGameState, fills the five level tooltips and shows current morale. Every other method reads
 * simState, so Init must run first. ShowMoraleChange does the drawing, and ShowCurrentMorale and
 * ShowForcedMoraleValue call it with equal values to show no change. Bar fills and pip position
 * are morale divided by MaxMorale, clamped to 0 through 1.
 */
using BattleTech.UI.TMProWrapper;
using BattleTech.UI.Tooltips;
using SVGImporter;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace BattleTech.UI
{
    /// <summary>
    /// This class handles the visuals for the Morale Bar on the Sim Game screen.
    /// </summary>
    public class SGMoraleBar : MonoBehaviour
    {
        // Text
        [SerializeField] private LocalizableText moraleValueText;
        [SerializeField] private LocalizableText moraleTitleText;

        // Misc
        [SerializeField] private SGMoraleRatingIcon moraleIcon;   

        // SVGImage bars
        [SerializeField] private SVGImage mainFill;
        /// <summary>
        /// After ShowMoraleChange, mainFill holds the smaller of the two values and predictiveFill
        /// the larger, or 0 when they are equal.
        /// </summary>
        [SerializeField] private SVGImage predictiveFill;        

        // Types of pips
        [SerializeField] private GameObject mainPipObject;
        
        /// <summary>
        /// ShowMoraleChange leaves exactly one of these three markers active: no change, loss or
        /// gain.
        /// </summary>
        [SerializeField] private Image noChangeDiamond;
        [SerializeField] private Image lossArrow;
        [SerializeField] private Image gainArrow;

        // Tooltip references
        [Header("Tooltip References")]
        [SerializeField] private ZENVORIATooltip levelOneTooltip;
        /// <summary>
        /// Level one through five are filled from morale level indices 0 through 4.
        /// </summary>
        [SerializeField] private ZENVORIATooltip levelTwoTooltip;
        [SerializeField] private ZENVORIATooltip levelThreeTooltip;
        [SerializeField] private ZENVORIATooltip levelFourTooltip;
        [SerializeField] private ZENVORIATooltip levelFiveTooltip;

        // Sim State for reference
        private SimGameState simState;

        public void Init(SimGameState sim)
        {
            simState = sim;

            PopulateMoraleLevelTooltips();

            ShowCurrentMorale();
        }

        // Refreshes solely based on the Morale from the sim state
        public void ShowCurrentMorale()
        {
            int curMoraleVal = simState.Morale;

            // Passing the same value twice takes the no-change branch, which clears the predictive
            // bar.
            ShowMoraleChange(curMoraleVal, curMoraleVal);
        }

        // Allows the bar to show a forced value, irrespective of the current sim state
        public void ShowForcedMoraleValue(int value)
        {
            ShowMoraleChange(value, value);
        }

        /// <summary>
        /// Refreshes the Morale Bar text to a certain value
        /// </summary>
        /// <param name="value">The Value to show</param>
        public void RefreshTextForMoraleValue(int value)
        {
            moraleValueText.SetText("{0}", value);

            // The value is turned into a level index that drives both the title descriptor and the
            // icon image.
            int moraleLevel = simState.GetMoraleLevelFromMoraleValue(value);
            moraleTitleText.SetText("MORALE ({0})", simState.GetDescriptorForMoraleLevel(moraleLevel));
            moraleIcon.ForceLevel(moraleLevel);
        }

        /// <summary>
        /// Shows the expected change to morale, and sets the bar to the currentValue amount
        /// </summary>
        /// <param name="currentValue">The Value of morale currently</param>
        /// <param name="newValue">The new morale, after the current operation</param>
        public void ShowMoraleChange(int currentValue, int newValue)
        {
            // Each branch first writes the text for currentValue, and the last line then rewrites
            // it for newValue. The final text, title and icon therefore always show newValue,
            // while the pip stays at currentValue.
            if(newValue == currentValue)
            {
                // No change - clear the predictive bar
                RefreshTextForMoraleValue(currentValue);
                SetBarToValue(mainFill, currentValue);
                SetBarToValue(predictiveFill, 0);

                SetPipPositionToValue(currentValue);
                noChangeDiamond.gameObject.SetActive(true);
                lossArrow.gameObject.SetActive(false);
                gainArrow.gameObject.SetActive(false);
            }
            else if(newValue > currentValue)
            {
                // Green bar for positive change
                RefreshTextForMoraleValue(currentValue);
                SetBarToValue(mainFill, currentValue);
                // Gain: mainFill stops at the current value and predictiveFill extends to the new
                // one.
                SetBarToValue(predictiveFill, newValue);

                SetPipPositionToValue(currentValue);
                noChangeDiamond.gameObject.SetActive(false);
                lossArrow.gameObject.SetActive(false);
                gainArrow.gameObject.SetActive(true);
            }
            else // newValue < currentValue
            {
                // Red bar for negative change
                RefreshTextForMoraleValue(currentValue);
                // Loss example: current 20, new 15. mainFill is set to 15, predictiveFill to 20,
                // the pip stays at 20, lossArrow turns on, and the text ends at 15.
                SetBarToValue(mainFill, newValue);
                SetBarToValue(predictiveFill, currentValue);

                SetPipPositionToValue(currentValue);
                noChangeDiamond.gameObject.SetActive(false);
                lossArrow.gameObject.SetActive(true);
                gainArrow.gameObject.SetActive(false);
            }

            // Overwrites the text set in the branch above, so the labels describe the value after
            // the change.
            RefreshTextForMoraleValue(newValue);
        }

        public void SetBarToValue(SVGImage bar, int moraleValue)
        {
            // The cast makes this a float division. Half of MaxMorale gives 0.5; negative values
            // clamp to 0 and values above MaxMorale clamp to 1.
            float floatVal = moraleValue / (float)simState.Constants.Story.MaxMorale;
            floatVal = Math.Max(0, floatVal);
            floatVal = Math.Min(floatVal, 1);

            bar.fillAmount = floatVal;
        }

        public void SetPipPositionToValue(int moraleValue)
        {
            // Same fraction and clamping as SetBarToValue, so the pip lines up with the end of a
            // bar filled to the same value.
            float floatVal = moraleValue / (float)simState.Constants.Story.MaxMorale;
            floatVal = Math.Max(0, floatVal);
            floatVal = Math.Min(floatVal, 1);

            RectTransform pipRectTransform = mainPipObject.transform as RectTransform;
            RectTransform parentRect = pipRectTransform.parent as RectTransform;
            // Only x moves, set to the parent's width times the fraction; y is kept. sizeDelta.x
            // equals the parent's width only when its horizontal anchors coincide.
            pipRectTransform.anchoredPosition = new Vector2(parentRect.sizeDelta.x * floatVal, pipRectTransform.anchoredPosition.y);                

        }
        
        public void PopulateMoraleLevelTooltips()
        {
            // The data for all five levels is built even when some tooltip references are null;
            // only the non-null ones receive it.
            MoraleTooltipData dataLevelOne = new MoraleTooltipData(simState, 0);
            MoraleTooltipData dataLevelTwo = new MoraleTooltipData(simState, 1);
            MoraleTooltipData dataLevelThree = new MoraleTooltipData(simState, 2);
            MoraleTooltipData dataLevelFour = new MoraleTooltipData(simState, 3);
            MoraleTooltipData dataLevelFive = new MoraleTooltipData(simState, 4);

            if (levelOneTooltip != null)
            {
                levelOneTooltip.SetDefaultStateData(TooltipUtilities.GetStateDataFromObject(dataLevelOne));
            }
            if (levelTwoTooltip != null)
            {
                levelTwoTooltip.SetDefaultStateData(TooltipUtilities.GetStateDataFromObject(dataLevelTwo));
            }
            if (levelThreeTooltip != null)
            {
                levelThreeTooltip.SetDefaultStateData(TooltipUtilities.GetStateDataFromObject(dataLevelThree));
            }
            if (levelFourTooltip != null)
            {
                levelFourTooltip.SetDefaultStateData(TooltipUtilities.GetStateDataFromObject(dataLevelFour));
            }
            if (levelFiveTooltip != null)
            {
                levelFiveTooltip.SetDefaultStateData(TooltipUtilities.GetStateDataFromObject(dataLevelFive));
            }
        }
    }
}
