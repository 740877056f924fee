/*
 * Fills the selected-mech panel from a MechDef. SetData records the sim, bay panel, data manager
 * and card; ShowMech then writes the texts and armor readout; finally the overlay, repair and
 * maintenance objects are switched from the card's state. The stock-preview overload first clears
 * everything by calling the full SetData with nulls, then shows the given def, so its overlay and
 * buttons stay hidden. Every serialized reference is null-checked, so a prefab may leave any of
 * them unassigned.
 */
using BattleTech.Data;
using BattleTech.UI.TMProWrapper;
using UnityEngine;

namespace BattleTech.UI
{
    /// <summary>
    /// Info panel of the selected mech in the mech bay, lance configurator and stock popup: name,
    /// chassis details, tonnage, value and the armor readout, or a "no mech" overlay.
    /// </summary>
    public class MechBayMechInfoWidget : MonoBehaviour
    {
        [SerializeField]
        private LocalizableText mechName;
        [SerializeField]
        private LocalizableText mechDetails;
        [SerializeField]
        private LocalizableText mechStockRole;
        [SerializeField]
        private LocalizableText tonnageText;
        [SerializeField]
        private LocalizableText valueText;
        [SerializeField]
        private HUDMechArmorReadout armorReadout;
        [SerializeField]
        private GameObject noMechOverlay;
        [SerializeField]
        private GameObject repairButtonObj;
        [SerializeField]
        private GameObject maintenanceObj;

        private SimGameState sim;
        private MechBayPanel mechBay;
        private DataManager dataManager;
        private MechBayMechUnitElement selectedMech;
        /// <summary>
        /// Set once the armor readout has been initialised. This keeps Init to a single run per
        /// widget, however often a mech is shown.
        /// </summary>
        private bool armorReadoutReady;

        public MechDef SelectedMechDef { get; private set; }

        /// <summary>
        /// Shows the card's mech. useNoMechOverlay shows the overlay when there is none;
        /// useRepairButton shows repair for a damaged mech in the sim game.
        /// </summary>
        public void SetData(SimGameState sim, MechBayPanel mechBay, DataManager dataManager, MechBayMechUnitElement mechElement, bool useNoMechOverlay, bool useRepairButton)
        {
            this.sim = sim;
            this.mechBay = mechBay;
            this.dataManager = dataManager;
            this.selectedMech = mechElement;
            MechDef mechDef = mechElement != null ? mechElement.MechDef : null;
            this.ShowMech(mechDef);
            if (this.noMechOverlay != null)
            {
                this.noMechOverlay.SetActive(useNoMechOverlay && mechDef == null);
            }
            if (this.repairButtonObj != null)
            {
                // mechDef is non-null only when it came from mechElement, so the card exists
                // whenever this reads inMaintenance. The repair button needs the flag, a sim, a
                // damaged mech and a mech not already in maintenance.
                this.repairButtonObj.SetActive(useRepairButton && sim != null && mechDef != null && mechDef.IsDamaged && !mechElement.inMaintenance);
            }
            if (this.maintenanceObj != null)
            {
                // The maintenance marker shows whether or not there is a sim or a repair flag.
                this.maintenanceObj.SetActive(mechDef != null && mechElement.inMaintenance);
            }
        }

        /// <summary>
        /// Stock preview: a bare def, no card, no sim.
        /// </summary>
        public void SetData(MechDef mechDef, DataManager dataManager)
        {
            this.SetData(null, null, dataManager, null, false, false);
            // Replaces the null def that the call above showed, so SelectedMechDef ends as the
            // given def.
            this.ShowMech(mechDef);
        }

        private void ShowMech(MechDef mechDef)
        {
            this.SelectedMechDef = mechDef;
            // The readout is set up once, without a combat HUD, before it shows anything.
            if (this.armorReadout != null && !this.armorReadoutReady)
            {
                this.armorReadout.Init(null, false, false, false);
                this.armorReadoutReady = true;
            }
            // A def without a chassis is treated like no mech, because every text below reads the
            // chassis.
            if (mechDef == null || mechDef.Chassis == null)
            {
                this.SetText(this.mechName, "No 'Mech Selected");
                this.SetText(this.mechDetails, "---");
                this.SetText(this.mechStockRole, "");
                this.SetText(this.tonnageText, "---");
                this.SetText(this.valueText, "---");
                if (this.armorReadout != null)
                {
                    this.armorReadout.DisplayedMechDef = null;
                }
                return;
            }
            float tonnage = 0f;
            float maxTonnage = 0f;
            // Both calls return their results through ref parameters. maxTonnage and maxValue are
            // not read afterwards.
            MechStatisticsRules.CalculateTonnage(mechDef, ref tonnage, ref maxTonnage);
            float value = 0f;
            float maxValue = 0f;
            MechStatisticsRules.CalculateCBillValue(mechDef, ref value, ref maxValue);
            this.SetText(this.mechName, mechDef.Description.Name);
            this.SetText(this.mechDetails, string.Format("{0} - {1} - {2}", mechDef.Chassis.Description.Name, mechDef.Chassis.VariantName, mechDef.Chassis.weightClass));
            this.SetText(this.mechStockRole, mechDef.Chassis.StockRole);
            // Shows the computed tonnage against the chassis rating with at most one decimal. For
            // example, 47.5 of 50 reads "47.5 / 50", and 50 of 50 reads "50 / 50".
            this.SetText(this.tonnageText, string.Format("{0:0.#} / {1:0.#}", tonnage, mechDef.Chassis.Tonnage));
            // The value is cut to whole C-Bills before formatting, so 1234567.9 becomes 1234567.
            this.SetText(this.valueText, SimGameState.GetCBillString((int)value));
            if (this.armorReadout != null)
            {
                this.armorReadout.DisplayedMechDef = mechDef;
            }
        }

        private void SetText(LocalizableText text, string value)
        {
            if (text != null)
            {
                text.SetText(value);
            }
        }
    }
}
