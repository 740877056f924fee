using BattleTech.UI.TMProWrapper;
using UnityEngine;

namespace BattleTech.UI
{
    /// <summary>
    /// Read-only store panel that shows one piece of gear: model, description, weight, slots
    /// and bonuses.
    /// </summary>
    public class SG_Shop_GearDetailPanel : MonoBehaviour
    {
        [SerializeField] private LocalizableText GearTypeText;

        [SerializeField] private LocalizableText DescriptionText;

        [SerializeField] private LocalizableText TonnageText;

        [SerializeField] private LocalizableText SlotsText;

        [SerializeField] private LocalizableText BonusText;

        public void Initialize(SimGameState state)
        {
        }

        /// <summary>
        /// Every field is rewritten, so the panel can be reused without clearing. Without
        /// bonuses "-" is shown.
        /// </summary>
        public void FillInData(MechComponentDef theComponent)
        {
            GearTypeText.SetText(theComponent.Description.Model, new object[0]);
            DescriptionText.SetText(theComponent.Description.Details, new object[0]);
            TonnageText.SetText("{0}", theComponent.Tonnage);
            SlotsText.SetText("{0}", theComponent.InventorySize);
            bool hasA = !string.IsNullOrEmpty(theComponent.BonusValueA);
            bool hasB = !string.IsNullOrEmpty(theComponent.BonusValueB);
            if (hasA && hasB)
            {
                BonusText.SetText("{0}\n{1}", theComponent.BonusValueA, theComponent.BonusValueB);
            }
            else
            {
                BonusText.SetText(hasA ? theComponent.BonusValueA : (hasB ? theComponent.BonusValueB : "-"), new object[0]);
            }
        }
    }
}
