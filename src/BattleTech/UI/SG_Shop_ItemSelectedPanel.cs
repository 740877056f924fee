/*
 * Switches the store's selection strip between three states: the detail object for a selected
 * item, the nothing-selected object, or neither. The four fill entry points differ only in their
 * kind label. Each one shows the detail object and copies name, price and stock from the shop data
 * object. The sim state kept by Initialize is not read here.
 */
using BattleTech.UI.TMProWrapper;
using UnityEngine;

namespace BattleTech.UI
{
    /// <summary>
    /// Store strip for the selected item: its name, kind, price and how many are on offer, or a
    /// "nothing selected" line.
    /// </summary>
    public class SG_Shop_ItemSelectedPanel : MonoBehaviour
    {
        [SerializeField] private GameObject SelectedItemObject;

        [SerializeField] private GameObject NothingSelectedObject;

        [SerializeField] private LocalizableText ItemNameText;

        [SerializeField] private LocalizableText ItemTypeText;

        [SerializeField] private LocalizableText PriceText;

        [SerializeField] private LocalizableText QuantityText;

        private SimGameState simState;

        public void Initialize(SimGameState state)
        {
            simState = state;
        }

        public void DisableSelectedItemWidget()
        {
            // Hides both objects, unlike FillInNothingSelected, which shows the placeholder.
            SetShown(false, false);
        }

        public void FillInNothingSelected()
        {
            SetShown(false, true);
        }

        public void FillInWeaponDetail(InventoryDataObject_SHOP controller)
        {
            FillIn(controller, "Weapon");
        }

        public void FillInGearDetail(InventoryDataObject_SHOP controller)
        {
            FillIn(controller, "Gear");
        }

        public void FillInMechPartDetail(InventoryDataObject_SHOP controller)
        {
            FillIn(controller, "'Mech Part");
        }

        public void FillInFullMechDetail(InventoryDataObject_SHOP controller)
        {
            FillIn(controller, "'Mech");
        }

        private void FillIn(InventoryDataObject_SHOP controller, string kind)
        {
            // The detail object is shown before the texts are written, and the placeholder is
            // hidden at the same time.
            SetShown(true, false);
            // controller must be non-null; its name is shown as it is.
            ItemNameText.SetText(controller.GetName(), new object[0]);
            ItemTypeText.SetText(kind, new object[0]);
            // The price is the shop data object's C-Bill value, using the shared C-Bill
            // formatting.
            PriceText.SetText(SimGameState.GetCBillString(controller.GetCBillValue()), new object[0]);
            // Zero or fewer is shown as unlimited stock.
            QuantityText.SetText(controller.quantity > 0 ? controller.quantity.ToString() : "-", new object[0]);
        }

        /// <summary>
        /// The two objects are set separately, so the caller picks the combination. The methods
        /// here never show both at once.
        /// </summary>
        private void SetShown(bool selected, bool nothingSelected)
        {
            if (SelectedItemObject != null)
            {
                SelectedItemObject.SetActive(selected);
            }
            if (NothingSelectedObject != null)
            {
                NothingSelectedObject.SetActive(nothingSelected);
            }
        }
    }
}
