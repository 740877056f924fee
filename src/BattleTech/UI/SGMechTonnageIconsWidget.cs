/*
 * Turns tonnage limits into which restriction icons are shown, then fills those icons' tooltips
 * from description defs. DisplayIconsForWeightValues_Flashpoint passes ready-made restriction
 * types straight to DisplayIcons in Flashpoint mode with a full lance of 4.
 * DisplayIconsForWeightValues_Contract first classifies raw tonnages: the lance limits go through
 * GetLanceDropTonnageTypeFromMaxAndMin, and the four slots go through
 * GetUnitDropTonnageTypeFromMaxAndMin and are folded into one type. It then calls DisplayIcons and
 * SetTooltips in contract mode. Apart from the serialized icon and tooltip references, no state is
 * kept between calls.
 */
using System.Collections.Generic;
using BattleTech.UI.Tooltips;
using UnityEngine;
using UnityEngine.UI;

namespace BattleTech.UI
{
    /// <summary>
    /// This class handles the display of <see cref="DropTonnageTypes"/>
    /// </summary>
    public class SGMechTonnageIconsWidget : MonoBehaviour
    {
        // Images
        [Header("====== Images ======")]
        [SerializeField] private Image unitLightIcon;
        /// <summary>
        /// Per-slot icons. Light or Heavy shows exactly one of them. Both are on together only for
        /// a Flashpoint Mixed restriction, and both are off for None or a contract Mixed
        /// restriction.
        /// </summary>
        [SerializeField] private Image unitHeavyIcon;

        /// <summary>
        /// Lance-wide icons, switched by the lance restriction with the same rules as the per-slot
        /// pair.
        /// </summary>
        [SerializeField] private Image lanceLightIcon;
        [SerializeField] private Image lanceHeavyIcon;

        /// <summary>
        /// Lance-size icons. At most one is active, picked from numUnitsAllowed 1, 2 or 3.
        /// </summary>
        [SerializeField] private Image lanceOneUnitIcon;
        [SerializeField] private Image lanceTwoUnitIcon;
        [SerializeField] private Image lanceThreeUnitIcon;

        /// <summary>
        /// Shown only outside Flashpoints when either restriction is Mixed, in place of the hidden
        /// light/heavy pair.
        /// </summary>
        [SerializeField] private Image someRestrictionsIcon;

        // Tooltips
        [Header("====== Tooltips ======")]
        [SerializeField] private ZENVORIATooltip lightMechTooltip;
        /// <summary>
        /// Any of these tooltip references may be left unset; SetTooltips skips the null ones.
        /// </summary>
        [SerializeField] private ZENVORIATooltip heavyMechTooltip;

        [SerializeField] private ZENVORIATooltip lightLanceTooltip;
        [SerializeField] private ZENVORIATooltip heavyLanceTooltip;

        [SerializeField] private ZENVORIATooltip oneUnitLanceTooltip;
        [SerializeField] private ZENVORIATooltip twoUnitLanceTooltip;
        [SerializeField] private ZENVORIATooltip threeUnitLanceTooltip;

        [SerializeField] private ZENVORIATooltip someRestrictionsTooltip;

        // Flashpoint-specific tooltips
        private const string FP_LIGHT_MECH_DESC_ID = "TooltipFPTonnageSlotMaximum";
        /// <summary>
        /// Flashpoint description ids. Only the light/heavy mech and lance tooltips have one, so
        /// the some-restrictions and lance-size tooltips are not touched in Flashpoint mode.
        /// </summary>
        private const string FP_HEAVY_MECH_DESC_ID = "TooltipFPTonnageSlotMinimum";
        private const string FP_LIGHT_LANCE_DESC_ID = "TooltipFPTonnageLanceMaximum";
        private const string FP_HEAVY_LANCE_DESC_ID = "TooltipFPTonnageLanceMinimum";

        // Contract Tooltip Descriptions
        private const string CONTRACT_LIGHT_MECH_DESC_ID = "TooltipContractTonnageSlotMaximum";
        /// <summary>
        /// Contract description ids, used by SetTooltips when isFlashpoint is false.
        /// </summary>
        private const string CONTRACT_HEAVY_MECH_DESC_ID = "TooltipContractTonnageSlotMinimum";
        private const string CONTRACT_OTHER_MECH_DESC_ID = "TooltipContractTonnageSlotSomeRestrictions";

        private const string CONTRACT_LIGHT_LANCE_DESC_ID = "TooltipContractTonnageLanceMaximum";
        private const string CONTRACT_HEAVY_LANCE_DESC_ID = "TooltipContractTonnageLanceMinimum";

        /// <summary>
        /// Descriptions for the one-, two- and three-unit lance-size tooltips, set only in contract
        /// mode.
        /// </summary>
        private const string CONTRACT_ONE_SLOT_DESC_ID = "TooltipContractSlotOne";
        private const string CONTRACT_TWO_SLOT_DESC_ID = "TooltipContractSlotTwo";
        private const string CONTRACT_THREE_SLOT_DESC_ID = "TooltipContractSlotThree";

        /// <summary>
        /// Displays the provided restrictions as icons.
        /// </summary>
        /// <param name="unitRestriction"></param>
        /// <param name="lanceRestriction"></param>
        /// <param name="numUnitsAllowed"></param>
        /// <param name="isFlashpoint"></param>
        public void DisplayIcons(DropTonnageTypes unitRestriction, DropTonnageTypes lanceRestriction,
            int numUnitsAllowed, bool isFlashpoint = false)
        {
            // A restriction value matching none of the four cases leaves both icons in whatever
            // state they were in.
            switch (unitRestriction)
            {
                case DropTonnageTypes.None:
                    unitLightIcon.gameObject.SetActive(false);
                    unitHeavyIcon.gameObject.SetActive(false);
                    break;
                case DropTonnageTypes.Light:
                    unitLightIcon.gameObject.SetActive(true);
                    unitHeavyIcon.gameObject.SetActive(false);
                    break;
                case  DropTonnageTypes.Heavy:
                    unitLightIcon.gameObject.SetActive(false);
                    unitHeavyIcon.gameObject.SetActive(true);
                    break;
                case DropTonnageTypes.Mixed:
                    // In a Flashpoint, Mixed lights both icons. In a contract it hides both, and
                    // someRestrictionsIcon stands in for them below.
                    if (isFlashpoint)
                    {
                        unitLightIcon.gameObject.SetActive(true);
                        unitHeavyIcon.gameObject.SetActive(true);
                    }
                    else
                    {
                        unitLightIcon.gameObject.SetActive(false);
                        unitHeavyIcon.gameObject.SetActive(false);
                    }
                    break;
            }

            // Same mapping as the per-slot switch, applied to the lance-wide icons.
            switch (lanceRestriction)
            {
                case DropTonnageTypes.None:
                    lanceLightIcon.gameObject.SetActive(false);
                    lanceHeavyIcon.gameObject.SetActive(false);
                    break;
                case DropTonnageTypes.Light:
                    lanceLightIcon.gameObject.SetActive(true);
                    lanceHeavyIcon.gameObject.SetActive(false);
                    break;
                case DropTonnageTypes.Heavy:
                    lanceLightIcon.gameObject.SetActive(false);
                    lanceHeavyIcon.gameObject.SetActive(true);
                    break;
                case DropTonnageTypes.Mixed:
                    if (isFlashpoint)
                    {
                        lanceLightIcon.gameObject.SetActive(true);
                        lanceHeavyIcon.gameObject.SetActive(true);
                    }
                    else
                    {
                        lanceLightIcon.gameObject.SetActive(false);
                        lanceHeavyIcon.gameObject.SetActive(false);
                    }
                    break;
            }

            // Example: a contract with unit Mixed and lance Light ends with both unit icons off,
            // lanceLightIcon on and this icon on. The same inputs in a Flashpoint show both unit
            // icons and keep this icon off.
            if (isFlashpoint == false && (lanceRestriction == DropTonnageTypes.Mixed || unitRestriction == DropTonnageTypes.Mixed))
            {
                someRestrictionsIcon.gameObject.SetActive(true);
            }
            else
            {
                someRestrictionsIcon.gameObject.SetActive(false);
            }

            // Lance Comp
            if (numUnitsAllowed >= 4)
            {
                // Four or more units is treated as an unrestricted lance, so no size icon is
                // shown.
                lanceOneUnitIcon.gameObject.SetActive(false);
                lanceTwoUnitIcon.gameObject.SetActive(false);
                lanceThreeUnitIcon.gameObject.SetActive(false);
            }
            else
            {
                // Exactly 1, 2 or 3 turns on the matching icon and hides the other two.
                if (numUnitsAllowed == 1)
                {
                    lanceOneUnitIcon.gameObject.SetActive(true);
                    lanceTwoUnitIcon.gameObject.SetActive(false);
                    lanceThreeUnitIcon.gameObject.SetActive(false);
                }
                else if (numUnitsAllowed == 2)
                {
                    lanceOneUnitIcon.gameObject.SetActive(false);
                    lanceTwoUnitIcon.gameObject.SetActive(true);
                    lanceThreeUnitIcon.gameObject.SetActive(false);
                }
                else if (numUnitsAllowed == 3)
                {
                    lanceOneUnitIcon.gameObject.SetActive(false);
                    lanceTwoUnitIcon.gameObject.SetActive(false);
                    lanceThreeUnitIcon.gameObject.SetActive(true);
                }
                else
                {
                    // Zero or a negative count also hides all three size icons.
                    lanceOneUnitIcon.gameObject.SetActive(false);
                    lanceTwoUnitIcon.gameObject.SetActive(false);
                    lanceThreeUnitIcon.gameObject.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Displays the provided weights as icons. Uses Flashpoint constants to determine icons and displays.
        /// All units have 4 slots for Flashpoints.
        /// </summary>
        /// <param name="sim"></param>
        /// <param name="unitRestriction"></param>
        /// <param name="lanceRestriction"></param>
        public void DisplayIconsForWeightValues_Flashpoint(SimGameState sim, DropTonnageTypes unitRestriction,
            DropTonnageTypes lanceRestriction)
        {
            // numUnitsAllowed is ignored for Flashpoints, since it wouldn't make sense for those
            DisplayIcons(unitRestriction, lanceRestriction, 4, true);

            // Flashpoint mode updates only the four light/heavy tooltips, leaving the
            // some-restrictions and lance-size tooltips unchanged.
            SetTooltips(sim, true);
        }

        /// <summary>
        /// Displays the provided weights as icons. Uses Normal constants to determine icons and displays.
        /// </summary>
        /// <param name="sim"></param>
        /// <param name="numUnitsAllowed"></param>
        /// <param name="lanceMinTonnage"></param>
        /// <param name="lanceMaxTonnage"></param>
        /// <param name="unitSlot0MinTonnage"></param>
        /// <param name="unitSlot1MinTonnage"></param>
        /// <param name="unitSlot2MinTonnage"></param>
        /// <param name="unitSlot3MinTonnage"></param>
        /// <param name="unitSlot0MaxTonnage"></param>
        /// <param name="unitSlot1MaxTonnage"></param>
        /// <param name="unitSlot2MaxTonnage"></param>
        /// <param name="unitSlot3MaxTonnage"></param>
        public void DisplayIconsForWeightValues_Contract(SimGameState sim,
                int numUnitsAllowed, 
                float lanceMinTonnage, 
                float lanceMaxTonnage, 
                float unitSlot0MinTonnage, 
                float unitSlot1MinTonnage, 
                float unitSlot2MinTonnage, 
                float unitSlot3MinTonnage, 
                float unitSlot0MaxTonnage, 
                float unitSlot1MaxTonnage, 
                float unitSlot2MaxTonnage,
                float unitSlot3MaxTonnage)
        {
            // Use Flashpoint consts since they're more restrictive here
            FlashpointConstantsDef constants = sim.Constants.Flashpoints;

            // first determine Lance tonnage
            DropTonnageTypes lanceTonnageType = GetLanceDropTonnageTypeFromMaxAndMin(constants, 
                                                    lanceMinTonnage, 
                                                    lanceMaxTonnage);

            // next determine overall mech tonnage - we go through each plan individually to see what we get

            // Will display the most restrictive across all available units
            DropTonnageTypes unitTonnageType = DropTonnageTypes.None;
            // One classified type per slot, in slot order 0 to 3. Each slot is classified against
            // the same Flashpoint thresholds as the lance.
            List<DropTonnageTypes> dropTonnageRestrictionCounts = new List<DropTonnageTypes>();

            // A negative min or max passed in for a slot means that bound is not set; see
            // GetUnitDropTonnageTypeFromMaxAndMin.
            dropTonnageRestrictionCounts.Add(GetUnitDropTonnageTypeFromMaxAndMin(constants,
                unitSlot0MinTonnage, 
                unitSlot0MaxTonnage));
            dropTonnageRestrictionCounts.Add(GetUnitDropTonnageTypeFromMaxAndMin(constants,
                unitSlot1MinTonnage,
                unitSlot1MaxTonnage));
            dropTonnageRestrictionCounts.Add(GetUnitDropTonnageTypeFromMaxAndMin(constants,
                unitSlot2MinTonnage,
                unitSlot2MaxTonnage));
            dropTonnageRestrictionCounts.Add(GetUnitDropTonnageTypeFromMaxAndMin(constants,
                unitSlot3MinTonnage,
                unitSlot3MaxTonnage));


            // Loop through the array above - if we encounter a type that isn't a type we've seen
            // before, it is Mixed, otherwise we just take the new value
            foreach (DropTonnageTypes t in dropTonnageRestrictionCounts)
            {
                // Fold: the first non-None type is taken, and any later type that differs from it
                // makes the result Mixed. Example [Light, Light, Light, Light] gives Light, and
                // [None, None, None, None] gives None. For [None, Light, Light, None], the first
                // None matches the start value, Light replaces None, and the last None differs
                // from Light, so the result is Mixed. An unrestricted slot next to a restricted
                // one therefore counts as Mixed.
                if (t != unitTonnageType)
                {
                    if (unitTonnageType == DropTonnageTypes.None)
                    {
                        unitTonnageType = t;
                    }
                    else
                    {
                        unitTonnageType = DropTonnageTypes.Mixed;
                        // Once Mixed, no later slot can change the result, so the rest of the list
                        // is skipped.
                        break; // can exit loop here, as it will stay Mixed
                    }
                }
            }
        
            // Display based on tonnage
            DisplayIcons(unitTonnageType, lanceTonnageType, numUnitsAllowed);

            // Set tooltips
            SetTooltips(sim);
        }

        /// <summary>
        /// A negative bound means no limit on that side; zero counts as a set bound. Neither set
        /// gives None, only a max gives Light, only a min gives Heavy, and both set gives Mixed.
        /// Example: min -1 and max 300 gives Light.
        /// </summary>
        public DropTonnageTypes GetLanceDropTonnageTypeFromMaxAndMin(FlashpointConstantsDef constants, float lanceMinTonnage, float lanceMaxTonnage)
        {
            DropTonnageTypes lanceTonnageType = DropTonnageTypes.None;
            if (lanceMinTonnage < 0f && lanceMaxTonnage < 0f)
            {
                lanceTonnageType = DropTonnageTypes.None;
            }
            else if (lanceMinTonnage < 0f && lanceMaxTonnage >= 0f)
            {
                lanceTonnageType = DropTonnageTypes.Light;
            }
            else if (lanceMinTonnage >= 0f && lanceMaxTonnage < 0f)
            {
                lanceTonnageType = DropTonnageTypes.Heavy;
            }
            else
            {
                // Reached only when both bounds are zero or more.
                lanceTonnageType = DropTonnageTypes.Mixed;
            }

            return lanceTonnageType;
        }

        /// <summary>
        /// Like the lance check, but a one-sided bound must also pass a threshold. Light needs no
        /// min and a max at or below LessThanThisWeightIsLightUnit. Heavy needs no max and a min at
        /// or above GreaterThanThisWeightIsHeavyUnit.
        /// </summary>
        public DropTonnageTypes GetUnitDropTonnageTypeFromMaxAndMin(FlashpointConstantsDef constants, float unitMinTonnage, float unitMaxTonnage)
        {
            DropTonnageTypes unitTonnageType = DropTonnageTypes.None;
            if (unitMinTonnage < 0f && unitMaxTonnage < 0f)
            {
                unitTonnageType = DropTonnageTypes.None;
            }
            else if (unitMinTonnage < 0f && unitMaxTonnage <= constants.LessThanThisWeightIsLightUnit)
            {
                unitTonnageType = DropTonnageTypes.Light;
            }
            else if (unitMaxTonnage < 0f && unitMinTonnage >= constants.GreaterThanThisWeightIsHeavyUnit)
            {
                unitTonnageType = DropTonnageTypes.Heavy;
            }
            else
            {
                // Anything else is Mixed. This includes both bounds set, a max above the light
                // threshold, or a min below the heavy threshold.
                unitTonnageType = DropTonnageTypes.Mixed;
            }

            return unitTonnageType;
        }

        /// <summary>
        /// Fills each tooltip's default state from a BaseDescriptionDef looked up by id. A tooltip
        /// is set only if its reference is non-null and the DataManager reports the id exists.
        /// Otherwise it keeps its previous data.
        /// </summary>
        public void SetTooltips(SimGameState simState, bool isFlashpoint = false)
        {
            if (simState == null)
            {
                // With no sim state there is no DataManager to read from, so every tooltip is left
                // as it was.
                return;
            }

            if (isFlashpoint)
            {
                // Flashpoint branch: the four light/heavy tooltips, read from the FP_ ids.
                if (lightMechTooltip != null && simState.DataManager.Exists(BattleTechResourceType.BaseDescriptionDef, FP_LIGHT_MECH_DESC_ID))
                {
                    BaseDescriptionDef lightMechDescDef = simState.DataManager.BaseDescriptionDefs.Get(FP_LIGHT_MECH_DESC_ID);
                    lightMechTooltip.SetDefaultStateData(TooltipUtilities.GetStateDataFromObject(lightMechDescDef));
                }

                if (heavyMechTooltip != null && simState.DataManager.Exists(BattleTechResourceType.BaseDescriptionDef, FP_HEAVY_MECH_DESC_ID))
                {
                    BaseDescriptionDef heavyMechDescDef = simState.DataManager.BaseDescriptionDefs.Get(FP_HEAVY_MECH_DESC_ID);
                    heavyMechTooltip.SetDefaultStateData(TooltipUtilities.GetStateDataFromObject(heavyMechDescDef));
                }

                if (lightLanceTooltip != null && simState.DataManager.Exists(BattleTechResourceType.BaseDescriptionDef, FP_LIGHT_LANCE_DESC_ID))
                {
                    BaseDescriptionDef lightLanceDescDef = simState.DataManager.BaseDescriptionDefs.Get(FP_LIGHT_LANCE_DESC_ID);
                    lightLanceTooltip.SetDefaultStateData(TooltipUtilities.GetStateDataFromObject(lightLanceDescDef));
                }

                if (heavyLanceTooltip != null && simState.DataManager.Exists(BattleTechResourceType.BaseDescriptionDef, FP_HEAVY_LANCE_DESC_ID))
                {
                    BaseDescriptionDef heavyLanceDescDef = simState.DataManager.BaseDescriptionDefs.Get(FP_HEAVY_LANCE_DESC_ID);
                    heavyLanceTooltip.SetDefaultStateData(TooltipUtilities.GetStateDataFromObject(heavyLanceDescDef));
                }
            }
            else
            {
                // Per mech tonnage
                if (lightMechTooltip != null && simState.DataManager.Exists(BattleTechResourceType.BaseDescriptionDef, CONTRACT_LIGHT_MECH_DESC_ID))
                {
                    // Contract branch: all eight tooltips are set, including the some-restrictions
                    // and lance-size ones that have no Flashpoint text.
                    BaseDescriptionDef lightMechDescDef = simState.DataManager.BaseDescriptionDefs.Get(CONTRACT_LIGHT_MECH_DESC_ID);
                    lightMechTooltip.SetDefaultStateData(TooltipUtilities.GetStateDataFromObject(lightMechDescDef));
                }

                if (heavyMechTooltip != null && simState.DataManager.Exists(BattleTechResourceType.BaseDescriptionDef, CONTRACT_HEAVY_MECH_DESC_ID))
                {
                    BaseDescriptionDef heavyMechDescDef = simState.DataManager.BaseDescriptionDefs.Get(CONTRACT_HEAVY_MECH_DESC_ID);
                    heavyMechTooltip.SetDefaultStateData(TooltipUtilities.GetStateDataFromObject(heavyMechDescDef));
                }

                if (someRestrictionsTooltip != null && simState.DataManager.Exists(BattleTechResourceType.BaseDescriptionDef, CONTRACT_OTHER_MECH_DESC_ID))
                {
                    BaseDescriptionDef someRestrictionsDescDef = simState.DataManager.BaseDescriptionDefs.Get(CONTRACT_OTHER_MECH_DESC_ID);
                    // The some-restrictions text is only needed in contracts, the only mode in
                    // which DisplayIcons shows that icon.
                    someRestrictionsTooltip.SetDefaultStateData(TooltipUtilities.GetStateDataFromObject(someRestrictionsDescDef));
                }

                // Per Lance
                if (lightLanceTooltip != null && simState.DataManager.Exists(BattleTechResourceType.BaseDescriptionDef, CONTRACT_LIGHT_LANCE_DESC_ID))
                {
                    BaseDescriptionDef lightLanceDescDef = simState.DataManager.BaseDescriptionDefs.Get(CONTRACT_LIGHT_LANCE_DESC_ID);
                    lightLanceTooltip.SetDefaultStateData(TooltipUtilities.GetStateDataFromObject(lightLanceDescDef));
                }

                if (heavyLanceTooltip != null && simState.DataManager.Exists(BattleTechResourceType.BaseDescriptionDef, CONTRACT_HEAVY_LANCE_DESC_ID))
                {
                    BaseDescriptionDef heavyLanceDescDef = simState.DataManager.BaseDescriptionDefs.Get(CONTRACT_HEAVY_LANCE_DESC_ID);
                    heavyLanceTooltip.SetDefaultStateData(TooltipUtilities.GetStateDataFromObject(heavyLanceDescDef));
                }

                // Units per Lance
                if (oneUnitLanceTooltip != null && simState.DataManager.Exists(BattleTechResourceType.BaseDescriptionDef, CONTRACT_ONE_SLOT_DESC_ID))
                {
                    // Lance-size tooltips match the one, two and three unit icons that
                    // DisplayIcons chooses from numUnitsAllowed.
                    BaseDescriptionDef oneSlotDescDef = simState.DataManager.BaseDescriptionDefs.Get(CONTRACT_ONE_SLOT_DESC_ID);
                    oneUnitLanceTooltip.SetDefaultStateData(TooltipUtilities.GetStateDataFromObject(oneSlotDescDef));
                }

                if (twoUnitLanceTooltip != null && simState.DataManager.Exists(BattleTechResourceType.BaseDescriptionDef, CONTRACT_TWO_SLOT_DESC_ID))
                {
                    BaseDescriptionDef twoSlotDescDef = simState.DataManager.BaseDescriptionDefs.Get(CONTRACT_TWO_SLOT_DESC_ID);
                    twoUnitLanceTooltip.SetDefaultStateData(TooltipUtilities.GetStateDataFromObject(twoSlotDescDef));
                }

                if (threeUnitLanceTooltip != null && simState.DataManager.Exists(BattleTechResourceType.BaseDescriptionDef, CONTRACT_THREE_SLOT_DESC_ID))
                {
                    BaseDescriptionDef threeSlotDescDef = simState.DataManager.BaseDescriptionDefs.Get(CONTRACT_THREE_SLOT_DESC_ID);
                    threeUnitLanceTooltip.SetDefaultStateData(TooltipUtilities.GetStateDataFromObject(threeSlotDescDef));
                }
            }
        }
    }
}
