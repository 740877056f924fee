using BattleTech.UI.TMProWrapper;
using UnityEngine;

namespace BattleTech.UI
{
    /// <summary>
    /// Read-only store panel for a mech part: the mech it builds, the description, and how many
    /// undamaged parts of it are held out of the number needed.
    /// </summary>
    public class SG_Shop_MechPartDetailPanel : MonoBehaviour
    {
        [SerializeField] private LocalizableText MechNameText;

        [SerializeField] private LocalizableText ChassisText;

        [SerializeField] private LocalizableText DescriptionText;

        [SerializeField] private LocalizableText PartsCountText;

        private SimGameState simState;

        public void Initialize(SimGameState state)
        {
            simState = state;
        }

        public void FillInMechPart(MechDef theMech)
        {
            MechNameText.SetText(theMech.Description.UIName, new object[0]);
            ChassisText.SetText("{0} - {1}T {2}", theMech.Chassis.VariantName, theMech.Chassis.Tonnage, theMech.Chassis.weightClass.ToString());
            DescriptionText.SetText(theMech.Chassis.Description.Details, new object[0]);
            int held = simState.GetItemCount(theMech.Description.Id, "MECHPART", SimGameState.ItemCountType.UNDAMAGED_ONLY);
            PartsCountText.SetText("{0} / {1}", held, simState.Constants.Story.DefaultMechPartMax);
        }
    }
}
