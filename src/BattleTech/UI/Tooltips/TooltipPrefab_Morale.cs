/*
 * Fills the morale tooltip from MoraleTooltipData: the level name, the morale range the level
 * spans, the simulation's current morale, the level description, and an icon forced to that level.
 */
using UnityEngine;
using BattleTech.UI.TMProWrapper;

namespace BattleTech.UI.Tooltips
{
    public class TooltipPrefab_Morale : TooltipPrefab
    {
        /// <summary>
        /// Evaluated on every access, so SetData sees the simulation as it is at that moment, or
        /// null.
        /// </summary>
        private SimGameState sim => UnityGameInstance.BattleTechGame.Simulation;

        private const int STANDARD_MORALE_GAP = 9;
        private const int STARTING_MORALE_GAP = 10;

        [SerializeField] private LocalizableText levelName;
        [SerializeField] private LocalizableText curMorale;
        [SerializeField] private LocalizableText reqMorale;
        [SerializeField] private LocalizableText description;
        [SerializeField] private SGMoraleRatingIcon icon;
        private const string currentMoraleFormat = "Current Morale: {0}";

        public override bool SetData(object data)
        {
            MoraleTooltipData tipData = (data as MoraleTooltipData);

            if (tipData == null)
            {
                return false;
            }

            levelName.SetText(tipData.levelName);

            // A required value of zero or less uses the starting gap: 0 shows (0 -> 10), while 20
            // shows (20 -> 29).
            int gap = 0;
            if(tipData.requiredMorale <= 0)
            {
                gap = STARTING_MORALE_GAP;
            }
            else
            {
                gap = STANDARD_MORALE_GAP;
            }
            reqMorale.SetText(new Localize.Text("({0} -> {1})", tipData.requiredMorale, tipData.requiredMorale + gap));

            // With no simulation running, the current morale is shown as 0.
            if(sim != null)
            {
                curMorale.SetText(new Localize.Text(currentMoraleFormat, sim.Morale));
            }
            else
            {
                curMorale.SetText(new Localize.Text(currentMoraleFormat, 0));
            }

            description.SetText(tipData.levelDescription.Details);
            icon.ForceLevel(tipData.moraleLevel);

            return true;
        }
    }
}
