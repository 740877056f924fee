/*
 * Gathers what a morale tooltip shows for one morale level: the level's descriptor, the company's
 * current morale, the level's threshold and per-turn resolve from the morale constants, and an
 * optional description def.
 */
using BattleTech.StringInterpolation;
using ZENVORIA.Logging;

namespace BattleTech
{
    public class MoraleTooltipData
    {
        public string levelName { get; private set; }
        public int curMorale { get; private set; }
        public int moraleLevel { get; private set; }
        public int requiredMorale { get; private set; }
        public int resolvePerTurn { get; private set; }
        public BaseDescriptionDef levelDescription { get; private set; }

        public MoraleTooltipData(SimGameState sim, int moraleLevel)
        {
            // Uses the passed state, else the global simulation; if both are null the constructor
            // returns early and every property keeps its default, null or 0.
            SimGameState sgs;
            if (sim == null) {
                sgs = UnityGameInstance.BattleTechGame.Simulation;
            } else {
                sgs = sim;
	        }
            if (sgs == null) { return;  }

            this.moraleLevel = moraleLevel;

            levelName = sgs.GetDescriptorForMoraleLevel(this.moraleLevel);
            curMorale = sgs.Morale;

            // moraleLevel must be a valid index into both constant lists, which are read at the
            // same index.
            requiredMorale = sgs.CombatConstants.MoraleConstants.BaselineAddFromSimGameThresholds[moraleLevel];
            resolvePerTurn = sgs.CombatConstants.MoraleConstants.BaselineAddFromSimGameValues[moraleLevel];

            // Description ids are one-based: level 0 looks up "TooltipMorale1", and a missing def
            // only logs a warning and leaves levelDescription null.
            string descriptorToLookFor = string.Format("TooltipMorale{0}", moraleLevel + 1);
            if (sgs.DataManager.Exists(BattleTechResourceType.BaseDescriptionDef, descriptorToLookFor))
            {
                levelDescription = sgs.DataManager.BaseDescriptionDefs.Get(descriptorToLookFor);
            }
            else
            {
                UnityEngine.Debug.LogWarning($"Unable to find BDD for Morale Tooltip Data {descriptorToLookFor}");
            }
        }
    }
}
