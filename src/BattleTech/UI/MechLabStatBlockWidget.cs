/*
 * Shows six mech stat bars in the mech lab and highlights increases against a baseline taken from
 * the unedited mech. Awake labels the slots by index and Init supplies the panel whose
 * originalMechDef marks the baseline. SetData or ClearData then feed each slot through
 * SetMechStat, or SetHeatEfficiencyStat for heat, and refresh the matching tooltip when one is
 * assigned. The original* fields keep the baseline between calls and are rewritten whenever the
 * mech passed in is null or is the panel's original. Init must run before SetData gets a non-null
 * mech, because the baseline check reads the panel.
 */
using UnityEngine;
using System;
using BattleTech.UI.Tooltips;

namespace BattleTech.UI {
    public class MechLabStatBlockWidget : MonoBehaviour {
        private MechLabPanel mechLab;
        [SerializeField]
        private LanceStatGraphic[] mechStats;
        [HideInInspector]
        public float originalInitiativeStat;
        [HideInInspector]
        public float originalHeatSinkCapacity;
        [HideInInspector]
        public float originalAlphaStrikeHeat;
        [HideInInspector]
        public float originalSpeedStat;
        [HideInInspector]
        public float originalRangeStat;
        [HideInInspector]
        public float originalDurabilityStat;
        [HideInInspector]
        public float originalFirepowerStat;
        [HideInInspector]
        public float originalStabilityStat;
        [HideInInspector]
        public float originalMeleeStat;
        [Header("TooltipComponents")]
        [SerializeField]
        private ZENVORIATooltip FirepowerTooltip;
        [SerializeField]
        private ZENVORIATooltip MovementTooltip;
        [SerializeField]
        private ZENVORIATooltip DurabilityTooltip;
        [SerializeField]
        private ZENVORIATooltip HeatTooltip;
        [SerializeField]
        private ZENVORIATooltip RangeTooltip;
        [SerializeField]
        private ZENVORIATooltip MeleeTooltip; 

        /// <summary>
        /// The slot order fixed here must match the order used by SetData and ClearData, and
        /// mechStats needs at least six entries.
        /// </summary>
        void Awake() {
            this.mechStats[0].SetText("Firepower", "");
            this.mechStats[1].SetText("Movement", "");
            this.mechStats[2].SetText("Durability", "");
            this.mechStats[3].SetText("Heat Efficiency", "");
            this.mechStats[4].SetText("Avg. Range", "");
            this.mechStats[5].SetText("Melee", "");
        }

        public void Init(MechLabPanel mechLab) {
            this.mechLab = mechLab;
        }

        /// <summary>
        /// Each slot takes its calculator from MechStatisticsRules and its own baseline field, so a
        /// slot can only be compared against its own earlier value.
        /// </summary>
        public void SetData(MechDef mechDef) {
            this.SetMechStat(this.mechStats[0], mechDef, new MechLabStatBlockWidget.StatisticValidationFunction(MechStatisticsRules.CalculateFirepowerStat), ref this.originalFirepowerStat);

            if (FirepowerTooltip != null)
                FirepowerTooltip.SetDefaultStateData(TooltipUtilities.GetStateDataFromObject(new StatTooltipData(StatType.Firepower, mechDef, null)));

            this.SetMechStat(this.mechStats[1], mechDef, new MechLabStatBlockWidget.StatisticValidationFunction(MechStatisticsRules.CalculateMovementStat), ref this.originalSpeedStat);

            if (MovementTooltip != null)
                MovementTooltip.SetDefaultStateData(TooltipUtilities.GetStateDataFromObject(new StatTooltipData(StatType.Movement, mechDef, null)));

            this.SetMechStat(this.mechStats[2], mechDef, new MechLabStatBlockWidget.StatisticValidationFunction(MechStatisticsRules.CalculateDurabilityStat), ref this.originalDurabilityStat);

            if (DurabilityTooltip != null)
                DurabilityTooltip.SetDefaultStateData(TooltipUtilities.GetStateDataFromObject(new StatTooltipData(StatType.Durability, mechDef, null)));

            // Heat takes its own path because it draws a ratio of capacity to alpha strike heat,
            // and it refreshes two baseline fields instead of one.
            this.SetHeatEfficiencyStat(this.mechStats[3], mechDef, new MechLabStatBlockWidget.StatisticValidationFunction(MechStatisticsRules.CalculateHeatEfficiencyStat));

            if (HeatTooltip != null)
                HeatTooltip.SetDefaultStateData(TooltipUtilities.GetStateDataFromObject(new StatTooltipData(StatType.HeatEffeciency, mechDef, null)));

            this.SetMechStat(this.mechStats[4], mechDef, new MechLabStatBlockWidget.StatisticValidationFunction(MechStatisticsRules.CalculateRangeStat), ref this.originalRangeStat);

            if (RangeTooltip != null)
                RangeTooltip.SetDefaultStateData(TooltipUtilities.GetStateDataFromObject(new StatTooltipData(StatType.AvgRange, mechDef, null)));

            this.SetMechStat(this.mechStats[5], mechDef, new MechLabStatBlockWidget.StatisticValidationFunction(MechStatisticsRules.CalculateMeleeStat), ref this.originalMeleeStat);

            if (MeleeTooltip != null)
                MeleeTooltip.SetDefaultStateData(TooltipUtilities.GetStateDataFromObject(new StatTooltipData(StatType.Melee, mechDef, null)));
        }

        /// <summary>
        /// Passing null makes each helper draw zero against a max of 1 and resets every baseline to
        /// zero. The panel is not read on this path because the null check short-circuits first.
        /// </summary>
        public void ClearData() {
            this.SetMechStat(this.mechStats[0], null, new MechLabStatBlockWidget.StatisticValidationFunction(MechStatisticsRules.CalculateFirepowerStat), ref this.originalFirepowerStat);

            if (FirepowerTooltip != null)
                FirepowerTooltip.ClearObjects();

            this.SetMechStat(this.mechStats[1], null, new MechLabStatBlockWidget.StatisticValidationFunction(MechStatisticsRules.CalculateMovementStat), ref this.originalSpeedStat);

            if (MovementTooltip != null)
                MovementTooltip.ClearObjects();

            this.SetMechStat(this.mechStats[2], null, new MechLabStatBlockWidget.StatisticValidationFunction(MechStatisticsRules.CalculateDurabilityStat), ref this.originalDurabilityStat);

            if (DurabilityTooltip != null)
                DurabilityTooltip.ClearObjects();

            this.SetHeatEfficiencyStat(this.mechStats[3], null, new MechLabStatBlockWidget.StatisticValidationFunction(MechStatisticsRules.CalculateHeatEfficiencyStat));

            if (HeatTooltip != null)
                HeatTooltip.ClearObjects();

            this.SetMechStat(this.mechStats[4], null, new MechLabStatBlockWidget.StatisticValidationFunction(MechStatisticsRules.CalculateRangeStat), ref this.originalRangeStat);
            if (RangeTooltip != null)
                RangeTooltip.ClearObjects();

            this.SetMechStat(this.mechStats[5], null, new MechLabStatBlockWidget.StatisticValidationFunction(MechStatisticsRules.CalculateMeleeStat), ref this.originalMeleeStat);
            if (MeleeTooltip != null)
                MeleeTooltip.ClearObjects();
        }

        /// <summary>
        /// Example: with a baseline of 40 and a current value of 55, the bar gets left 40, right 55
        /// and a changed flag. With a current value of 30 it gets left 30 and right 40 with no
        /// flag.
        /// </summary>
        private void SetMechStat(LanceStatGraphic stat, MechDef mechDef, MechLabStatBlockWidget.StatisticValidationFunction calcStat, ref float originalValue) {
            float currentValue = 0f;
            float maxValue = 1f;
            // Without a mech or a calculator the defaults of 0 and 1 remain, so the bar draws 0
            // out of 1.
            if ((mechDef != null) && (calcStat != null)) {
                calcStat(mechDef, ref currentValue, ref maxValue);
            }
            
            // Viewing the original mech, or clearing, moves the baseline to the current value, so
            // later edits are measured from that point.
            if ((mechDef == null) || (mechDef == this.mechLab.originalMechDef)) {
                originalValue = currentValue;
                // When the heat slot is routed here, its max is also stored as the alpha strike
                // heat baseline.
                if (stat == this.mechStats[3])
                    this.originalAlphaStrikeHeat = maxValue;
            }
            // Only an increase counts as a change, and an equal or lower value puts the current
            // value on the left.
            bool hasChanged = (currentValue > originalValue);
            
            float leftValue = 0f;
            float rightValue = 0f;
            if (hasChanged) {
                leftValue = originalValue;
                rightValue = currentValue;
            } else {
                leftValue = currentValue;
                rightValue = originalValue;
            }

            stat.SetValue(leftValue, maxValue, rightValue, hasChanged);
        }

        /// <summary>
        /// Example: a baseline of 30 capacity against 60 alpha heat gives 0.5, and an edited mech
        /// with 45 against 60 gives 0.75. The bar then gets min 0.5, buffer 0.75 and a changed
        /// flag.
        /// </summary>
        private void SetHeatEfficiencyStat(LanceStatGraphic stat, MechDef mechDef, MechLabStatBlockWidget.StatisticValidationFunction calcStat) {
            float currentValue = 0f;
            float maxValue = 1f;
            if ((mechDef != null) && (calcStat != null)) {
                calcStat(mechDef, ref currentValue, ref maxValue);
            }
            
            // The capacity and the alpha heat are stored together so the baseline ratio always
            // uses values from the same mech.
            if ((mechDef == null) || (mechDef == this.mechLab.originalMechDef)) {
                this.originalHeatSinkCapacity = currentValue;
                this.originalAlphaStrikeHeat = maxValue;
            }
            
            float minValue = 0f;
            float bufferValue = 0f;
            float dangerValue = 1f;
            // Both ratios are clamped to 0..1, which matches the dangerValue of 1 used as the
            // bar's full scale.
            float leftValue = Mathf.Clamp01(this.originalHeatSinkCapacity / this.originalAlphaStrikeHeat);
            float rightValue = Mathf.Clamp01(currentValue / maxValue);
            bool hasChanged = false;
            if (rightValue > leftValue) {
                minValue = leftValue;
                bufferValue = rightValue;
                hasChanged = true;
            } else {
                minValue = rightValue;
                bufferValue = leftValue;
                hasChanged = false;
            }

            stat.SetValue(minValue, dangerValue, bufferValue, hasChanged);
        }
        
        /// <summary>
        /// The calculator fills both values through ref. If it never runs, the callers' defaults of
        /// 0 and 1 stay in place.
        /// </summary>
        private delegate void StatisticValidationFunction(MechDef mechDef, ref float currentValue, ref float maxValue);
    }
}
