/*
 * Shows a complete mech's texts and armor in the store. Initialize sets up the armor readout once;
 * FillInFullMech then writes the texts from the def and its chassis. The state parameter of
 * Initialize is not read.
 */
using BattleTech.UI.TMProWrapper;
using UnityEngine;

namespace BattleTech.UI
{
    /// <summary>
    /// Read-only store panel for a complete mech: name, chassis, weight class, stock role,
    /// description and its armor.
    /// </summary>
    public class SG_Shop_FullMechDetailPanel : MonoBehaviour
    {
        [SerializeField] private LocalizableText MechNameText;

        [SerializeField] private LocalizableText ChassisText;

        [SerializeField] private LocalizableText StockRoleText;

        [SerializeField] private LocalizableText DescriptionText;

        [SerializeField] private HUDMechArmorReadout ArmorReadout;

        private bool armorReadoutReady;

        public void Initialize(SimGameState state)
        {
            if (ArmorReadout != null && !armorReadoutReady)
            {
                ArmorReadout.Init(null, false, false, false);
                armorReadoutReady = true;
            }
        }

        public void FillInFullMech(MechDef theMech)
        {
            MechNameText.SetText(theMech.Description.UIName, new object[0]);
            // Formats variant, tonnage and weight class. For example, variant VX-1 at 50 tons
            // reads "VX-1 - 50T" followed by the weight class name.
            ChassisText.SetText("{0} - {1}T {2}", theMech.Chassis.VariantName, theMech.Chassis.Tonnage, theMech.Chassis.weightClass.ToString());
            StockRoleText.SetText(theMech.Chassis.StockRole, new object[0]);
            DescriptionText.SetText(theMech.Chassis.Description.Details, new object[0]);
            // Before Initialize has run, or with no readout assigned, the texts update but the
            // armor display is left as it was.
            if (armorReadoutReady)
            {
                ArmorReadout.DisplayedMechDef = theMech;
            }
        }
    }
}
