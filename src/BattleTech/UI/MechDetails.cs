/*
 * Fills a mech detail panel from a MechDef: Init stores the mech and data manager, puts the panel
 * back into description-and-stats mode, then writes the name texts, six stat bars, the armor
 * paperdoll and the equipment list. SetPortraitData is a separate entry point that swaps the
 * description and stats areas for the pilot portraits widget, and the next Init swaps them back.
 * Awake prepares the armor readout once, before any Init, so the paperdoll step only has to assign
 * a mech and redraw.
 */
using BattleTech.Data;
using BattleTech.UI.TMProWrapper;
using Localize;
using System.Collections.Generic;
using UnityEngine;

namespace BattleTech.UI
{
    public class MechDetails : MonoBehaviour
    {
        // REFS ------------------------------
        [SerializeField]
        private LocalizableText mechDetailsHeader;
        [SerializeField]
        private LocalizableText statsHeader;
        [SerializeField]
        private LocalizableText loadoutHeader;
        [SerializeField]
        private LocalizableText descriptionHeader;

        [SerializeField]
        private GameObject descriptionObj;
        [SerializeField]
        private LocalizableText mechNickname;
        [SerializeField]
        private LocalizableText mechChassisName;
        [SerializeField]
        private LocalizableText mechDescription;

        [SerializeField]
        private LanceMechPilotPortraits portraitsWidget;

        [SerializeField]
        private GameObject statsObj;
        [SerializeField]
        private List<LanceStat> statList;

        [SerializeField]
        private HUDMechArmorReadout mechStatus;

        [SerializeField]
        private LanceMechEquipmentList equipmentList;
        // -----------------------------------

        private DataManager dataManager;
        /// <summary>
        /// Set on every Init, including to null; the Set* helpers read it, and Init calls them only
        /// when it is non-null.
        /// </summary>
        private MechDef activeMech;

        //////////////////////////////////
        // METHODS ///////////////////////

        private void Awake()
        {
            // Initialises the readout and both of its bars once, with null and false arguments, so
            // SetPaperdoll only has to assign DisplayedMechDef and redraw.
            mechStatus.Init(null, false, false, false);
            mechStatus.ArmorBar.Init(false);
            mechStatus.StructureBar.Init(false);
        }

        public void Init(MechDef mechDef, DataManager dataManager)
        {
            this.dataManager = dataManager;

            activeMech = mechDef;
            // Runs before the null check, so a null mech still puts the panel back in description
            // mode; the texts, stats, paperdoll and loadout then keep whatever the previous mech
            // wrote.
            ClearPortraitData();

            if (activeMech == null)
            {
                return;
            }
            SetDescriptions();
            SetStats();
            SetPaperdoll();
            SetLoadout();
        }

        private void SetDescriptions()
        {
            mechNickname.SetText("{0}", activeMech.Description.Name);
            mechChassisName.SetText("{0} - {1}", activeMech.Chassis.Description.Name, activeMech.Chassis.VariantName);
            mechDescription.SetText("{0}", activeMech.Chassis.Description.Details);
        }

        private void SetStats()
        {
            // Only indices 1 to 5 and 7 are filled, so statList needs at least eight entries; the
            // entries at 0 and 6 are left untouched.
            SetStat(statList[1], MechStatisticsRules.CalculateHeatEfficiencyStat);
            SetStat(statList[2], MechStatisticsRules.CalculateMovementStat);
            SetStat(statList[3], MechStatisticsRules.CalculateRangeStat);
            SetStat(statList[4], MechStatisticsRules.CalculateDurabilityStat);
            SetStat(statList[5], MechStatisticsRules.CalculateFirepowerStat);
            SetStat(statList[7], MechStatisticsRules.CalculateMeleeStat);
        }

        /// <summary>
        /// Matches the MechStatisticsRules calculators passed in SetStats, which return the current
        /// and maximum values through the ref parameters.
        /// </summary>
        private delegate void StatisticValidationFunction(MechDef mechDef, ref float currentValue, ref float maxValue);

        private void SetStat(LanceStat stat, StatisticValidationFunction calcStat)
        {
            // These defaults remain when calcStat is null or leaves them unchanged, so the bar is
            // given 0 out of 1.
            float curStat = 0;
            float maxStat = 1;
            if (calcStat != null)
            {
                calcStat(activeMech, ref curStat, ref maxStat);
            }

            stat.SetValue(curStat, maxStat, 0, UIColor.Clear);
        }

        private void SetPaperdoll()
        {
            mechStatus.DisplayedMechDef = activeMech;
            mechStatus.UpdateMechStructureAndArmor(AttackDirection.None);
        }

        private void SetLoadout()
        {
            equipmentList.Init(activeMech, dataManager);
        }

        private void ClearPortraitData()
        {
            descriptionObj.SetActive(true);
            portraitsWidget.gameObject.SetActive(false);

            statsObj.SetActive(true);
        }

        public void SetPortraitData(MechDef mechDef, PilotDef pilotDef, DataManager dataManager)
        {
            // Mirrors ClearPortraitData but leaves activeMech alone, so the mech in the portraits
            // can differ from the one Init last filled in.
            descriptionObj.SetActive(false);
            portraitsWidget.gameObject.SetActive(true);

            statsObj.SetActive(false);
            portraitsWidget.Init(mechDef, pilotDef, dataManager);
        }
    }
}
