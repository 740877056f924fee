/*
 * Fills in the default tooltip data for each slot of a reputation scale. The seven level slots,
 * Loathed through Honored, each get ReputationTooltipData built for that level. The enemy and
 * allied end slots get the ConceptEnemy and ConceptAllied BaseDescriptionDefs when the data
 * manager has them.
 */
using UnityEngine;
using BattleTech.UI;

namespace BattleTech.UI
{
    public class ReputationScaleTooltips : MonoBehaviour
    {
        [SerializeField]
        private Tooltips.ZENVORIATooltip enemyTooltip;

        [SerializeField]
        private Tooltips.ZENVORIATooltip negThreeTooltip;

        [SerializeField]
        private Tooltips.ZENVORIATooltip negTwoTooltip;

        [SerializeField]
        private Tooltips.ZENVORIATooltip negOneTooltip;

        [SerializeField]
        private Tooltips.ZENVORIATooltip zeroTooltip;

        [SerializeField]
        private Tooltips.ZENVORIATooltip plusOneTooltip;

        [SerializeField]
        private Tooltips.ZENVORIATooltip plusTwoTooltip;

        [SerializeField]
        private Tooltips.ZENVORIATooltip plusThreeTooltip;

        [SerializeField]
        private Tooltips.ZENVORIATooltip alliedTooltip;

        /// <summary>
        /// Description IDs for the two end slots, read only when the data manager reports that they
        /// exist.
        /// </summary>
        private const string enemyDefID = "ConceptEnemy";
        private const string alliedDefID = "ConceptAllied";

        public void SetAllTooltips(SimGameState simState)
        {
            SimGameState simToUse = simState;
            // A null argument falls back to the running game's simulation; if that is null too,
            // every slot is left unchanged.
            if (simToUse == null) { simToUse = UnityGameInstance.BattleTechGame.Simulation; };

            //Set all the reputation-based tooltips using the default tooltips provided in the scene.

            SetTooltip(negThreeTooltip, SimGameReputation.LOATHED, simToUse);
            SetTooltip(negTwoTooltip, SimGameReputation.HATED, simToUse);
            SetTooltip(negOneTooltip, SimGameReputation.DISLIKED, simToUse);
            SetTooltip(zeroTooltip, SimGameReputation.INDIFFERENT, simToUse);
            SetTooltip(plusOneTooltip, SimGameReputation.LIKED, simToUse);
            SetTooltip(plusTwoTooltip, SimGameReputation.FRIENDLY, simToUse);
            SetTooltip(plusThreeTooltip, SimGameReputation.HONORED, simToUse);

            // use the shipped ConceptEnemy/Allied BaseDescriptions
            if (enemyTooltip != null && simToUse != null && simToUse.DataManager.Exists(BattleTechResourceType.BaseDescriptionDef, enemyDefID))
            {
                // A missing definition leaves that end slot's current tooltip data in place.
                BaseDescriptionDef enemyDef = simToUse.DataManager.BaseDescriptionDefs.Get(enemyDefID);
                enemyTooltip.SetDefaultStateData(Tooltips.TooltipUtilities.GetStateDataFromObject(enemyDef));
            }
            if (alliedTooltip != null && simToUse != null && simToUse.DataManager.Exists(BattleTechResourceType.BaseDescriptionDef, alliedDefID))
            {
                BaseDescriptionDef alliedDef = simToUse.DataManager.BaseDescriptionDefs.Get(alliedDefID);
                alliedTooltip.SetDefaultStateData(Tooltips.TooltipUtilities.GetStateDataFromObject(alliedDef));
            }
        }

        /// <summary>
        /// Used to set a single tooltip slot in the reputation scale tooltip box.
        /// </summary>
        private void SetTooltip(Tooltips.ZENVORIATooltip toSet, SimGameReputation rep, SimGameState sim)
        {
            // Unassigned slots and a missing sim are skipped without error, so a scene may omit
            // any slot.
            if (toSet == null || sim == null) { return; }

            // The data is built with the invalid-unset faction value instead of a specific
            // faction.
            ReputationTooltipData data = new ReputationTooltipData(rep, FactionEnumeration.GetInvalidUnsetFactionValue(), sim);

            // The data becomes the tooltip's default state through the shared object-to-state
            // conversion.
            toSet.SetDefaultStateData(Tooltips.TooltipUtilities.GetStateDataFromObject(data));
        }
    }
}
