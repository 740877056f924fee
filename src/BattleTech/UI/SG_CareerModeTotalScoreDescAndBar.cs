using BattleTech.UI.Tooltips;
using BattleTech.UI.TMProWrapper;
using UnityEngine;
using UnityEngine.UI;

namespace BattleTech.UI
{
    /// <summary>
    /// Difficulty multiplier label, fill bar and warning icon. RefreshInfo does nothing until Init
    /// supplies simState.
    /// </summary>
    public class SG_CareerModeTotalScoreDescAndBar : MonoBehaviour
    {
        protected SimGameState simState;
        
        [SerializeField]
        public LocalizableText TotalScoreModifierLabel;
        
        [SerializeField]
        public LocalizableText TotalScoreModifierValue;
        
        [SerializeField]
        public Image DifficultyFillBar;
        
        [SerializeField]
        public GameObject ModifierWarningObj;
        
        //Tooltip area
        [Header("TooltipReferences")]
        [SerializeField]
        private ZENVORIATooltip OverallTooltip;
        //Modifier Tooltip Warning, if it goes above the max possible amount
        [SerializeField]
        private ZENVORIATooltip AboveMaxModifierWarningTip;

        public void Init(SimGameState theSimGameState)
        {
            simState = theSimGameState;
            RefreshInfo();
            // This runs after RefreshInfo, so the warning ends hidden after Init whatever
            // RefreshInfo set.
            ShowWarningIcon(false);
            SetupTooltip();
        }

        public void RefreshInfo()
        {
            if (simState != null)
            {
                float baseDiffMod = simState.GetCareerModeOverallDifficultyMod();
                float diffMod = simState.GetClampedCareerModeDifficultyMod();
                
                //Display the difficulty mod value, using the clamped mod, since we don't want to go over 1
                TotalScoreModifierValue.SetText("{0:n2}", diffMod);
                
                //show the warning if the base difficulty score goes above the max, so show the warning icon
                if (ModifierWarningObj != null)
                {
                    // Approximately keeps float noise such as 1.0000001 from showing the warning.
                    bool difficultyModAtMaxLimit = Mathf.Approximately(baseDiffMod, 1f);
                    ModifierWarningObj.SetActive((baseDiffMod > 1f) && !difficultyModAtMaxLimit);
                }
                
                //Assign the fill amount of the bar, use the clamped diff mod, since we don't want to exceed the bar width, and keep players from just getting 1
                float normalizedDifficultyModifier = Mathf.Clamp01(diffMod / 1f);
                // Clamp01 keeps the fill within 0 to 1. A value of 0.75 fills three quarters, and
                // anything from 1 up fills the bar.
                DifficultyFillBar.fillAmount = normalizedDifficultyModifier;
            }
        }
        
        private void SetupTooltip()
        {
            // Both references are checked before either is set, so one missing reference leaves
            // both tooltips unset.
            if (OverallTooltip == null)
            {
                Debug.LogError("Overall Tooltip Ref for the Career Mode ingame score tracker diff bar, let Jordan know if you see this");
                return;
            }
            if (AboveMaxModifierWarningTip == null)
            {
                Debug.LogError("Modifier Above Max Warning Tooltip Ref for the Career Mode ingame score tracker diff bar, let Jordan know if you see this");
                return;
            }
            
            BaseDescriptionDef multiplierDef = simState.DataManager.BaseDescriptionDefs.Get("TooltipScoreTotalMultiplier");
            OverallTooltip.SetDefaultStateData(TooltipUtilities.GetStateDataFromObject(multiplierDef));
            
            BaseDescriptionDef warningDef = simState.DataManager.BaseDescriptionDefs.Get("TooltipScoreModifierAboveMaxValueWarning");
            AboveMaxModifierWarningTip.SetDefaultStateData(TooltipUtilities.GetStateDataFromObject(warningDef));
        }

        public void ShowWarningIcon(bool show)
        {
            ModifierWarningObj.SetActive(show);
        }
    }
}
