/*
 * A list row for one career-mode score type. It shows the score's name and details from its
 * BaseDescriptionDef, the current and maximum values, a fill bar for their ratio, and a tooltip
 * built from the same description. SetupView reads the global simulation instead of taking one as
 * input, and stores the score type that SetTooltips later uses. SetTooltips therefore shows this
 * row's tooltip only after SetupView has run.
 */
using BattleTech.Data;
using BattleTech.UI.TMProWrapper;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace BattleTech.UI
{
    public class SGCareerStatListItem : ZENVORIAListViewItem,
        IPointerEnterHandler,
        IPointerExitHandler
    {
        [SerializeField] private LocalizableText statNameText;
        [SerializeField] private LocalizableText descriptionText;
        [SerializeField] private LocalizableText currentValueText;
        [SerializeField] private LocalizableText maxValueText;
        [SerializeField] private Image currentValueFillBar;

        [Header("TooltipReferences")]
        [SerializeField] private BattleTech.UI.Tooltips.ZENVORIATooltip StatMeaningTooltip; 

        private SimGameState simState;

        /// <summary>
        /// Set by SetupView and read by SetTooltips.
        /// </summary>
        private SimGameState.CareerModeScoreTypes ScoreType;

        private const string TOOLTIP_START_ID = "TooltipScoreItem";

        public void SetupView(SimGameState.CareerModeScoreTypes scoreType)
        {
            SimGameState sim = UnityGameInstance.BattleTechGame.Simulation;

            DataManager dm = sim.DataManager;

            this.ScoreType = scoreType;

            // Get our name and description from the BaseDescriptionDef
            BaseDescriptionDef def = dm.GetBaseDescriptionDef(scoreType);

            this.statNameText.SetText(def.Name);

            this.descriptionText.SetText(def.Details);

            // Modified, so we set values
            float currentValue = (float)sim.GetCareerModeScore(ScoreType);
            float maxValue = (float)sim.GetMaxModifiedCareerModeScore(ScoreType);

            // The "n0" format adds group separators and no decimals; for example, 12345.6 shows as
            // "12,346" in an English culture.
            currentValueText.SetText("{0:n0}", currentValue);
            maxValueText.SetText("{0:n0}", maxValue);

            // The ratio is clamped to 0 through 1; for example, 30 of 120 fills a quarter, and a
            // value above the maximum fills the whole bar.
            float fillPercent = Mathf.Clamp01(currentValue / maxValue);

            currentValueFillBar.fillAmount = fillPercent;

            SetTooltips(sim);
        }

        public void SetTooltips( SimGameState sim)
        {
            // Null check on our tooltip, which will be a prefab set in Unity
            if (StatMeaningTooltip == null)
            {
                Debug.LogError("Meaning Tooltip Ref for the Career Mode Scoring is not set, let Morgan know if you see this");
                return;
            }


            // Looks up the same description as SetupView, using the stored score type.
            BaseDescriptionDef def = sim.DataManager.GetBaseDescriptionDef(this.ScoreType);


            StatMeaningTooltip.SetDefaultStateData(
                BattleTech.UI.Tooltips.TooltipUtilities.GetStateDataFromObject(def));

        }
    }
}
