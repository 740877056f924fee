/*
 * Wraps one serialized inventory widget and an overlay object so that a salvage screen can fill,
 * sort, filter and lock the salvage list. Nearly every method forwards straight to the widget.
 * Init must run first: it stores the game state and its data manager, binds the widget to the
 * screen, sorts it by salvage type and hides the overlay.
 */
using System.Collections.Generic;
using BattleTech.Data;
using ZENVORIA;
using Localize;
using UnityEngine;
using UnityEngine.UI;

namespace BattleTech.UI
{
    [UIModule.PrefabNameAttr("uixPrfPanl_AA_SalvageList-Widget")]
    public class AAR_SalvageSelection : UIModule
    {
        /// <summary>
        /// Set only in Init, and dm comes from this object, so both stay null until Init has run.
        /// </summary>
        private SimGameState simState;
        private DataManager dm;

        [SerializeField]
        private MechLabInventoryWidget inventoryWidget;


        [SerializeField]
        private GameObject SalvageAssignedOverlay;
       
        public GameObject GetInventoryWidgetGameObject()
        {
            return inventoryWidget.gameObject;
        }

        public MechLabInventoryWidget GetInventoryWidget()
        {
            return inventoryWidget;
        }

        public List<InventoryItemElement_NotListView> GetSalvageInventory()
        {
            // Hands out the widget's own list object, so callers that change it change the
            // widget's inventory.
            return inventoryWidget.localInventory;
        }

        public void Init(AAR_SalvageScreen theScreen, SimGameState sim)
        {
            base.Init();
            simState = sim;
            dm = simState.DataManager;
            inventoryWidget.SetData(theScreen, dm, false, null);
            inventoryWidget.SetSortBySalvageType();
            // Each Init starts with the overlay hidden.
            SetSalvageSelectedOverlayActive(false);
        }


        public void AddNewItemToList(ListElementController_BASE_NotListView widgetController)
        {
            // Passes false in the slot where OnSalvageAddItem forwards its validate flag.
            inventoryWidget.OnAddItem(widgetController.ItemWidget, false);
        }


        public void OnSalvageAddItem(IMechLabDraggableItem item, bool validate)
        {
            inventoryWidget.OnAddItem(item, validate);
        }

        public void ApplySalvageSorting()
        {
            inventoryWidget.ApplySorting(true);
        }

        public void RemoveItemFromInventory(InventoryItemElement_NotListView item)
        {
            // Touches only the list. List.Remove does nothing if the item is absent, and its
            // result is ignored here.
            inventoryWidget.localInventory.Remove(item);
        }

        public void DisableAllFilterButtons()
        {
            inventoryWidget.DisableAllFilterButtons();
        }

        public void DisableAllFilteringCompletely()
        {
            inventoryWidget.DisableAndHideAllFilters();
        }

        public void SetRaycastBlockerActive(bool isActive)
        {
            inventoryWidget.SetRaycastBlockerActive(isActive);
        }

        public void SetSalvageSelectedOverlayActive(bool isActive)
        {
            SalvageAssignedOverlay.SetActive(isActive);
        }

    }
}
