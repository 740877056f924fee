using System;
using BattleTech.Data;
using BattleTech.UI.Tooltips;
using UnityEngine;

namespace BattleTech.UI
{
    /// <summary>
    /// One row of data in a looping inventory list (mech lab inventory, salvage, shop). The list
    /// view owns the row widgets and hands one to SetupLook whenever the row scrolls into view;
    /// the salvage rows that are built outside a list keep their own widget in ItemWidget.
    /// </summary>
    public abstract class InventoryDataObject_BASE
    {
        public static string INVENTORY_ELEMENT_PREFAB = "uixPrfPanl_ITEM_weapon-Element";

        /// <summary>The widget this row created or was bound to, if any.</summary>
        public InventoryItemElement ItemWidget;

        /// <summary>
        /// Int32.MinValue means "no count".
        /// </summary>
        public int quantity;
        public SalvageDef salvageDef;
        public MechComponentDef componentDef;
        public AmmunitionBoxDef ammoBoxDef;
        public WeaponDef weaponDef;
        public MechDef mechDef;
        public ChassisDef chassisDef;
        public ShopDefItem shopDefItem;
        public DataManager dataManager;

        /// <summary>Set by rows that know their kind up front; otherwise the widget's type is used.</summary>
        public MechLabDraggableItemType draggableItemType = MechLabDraggableItemType.NOT_SET;

        /// <summary>
        /// Gives the row's own widget back to the pool, clickable and draggable again for its next
        /// user. Rows shown only through a list view have no widget of their own.
        /// </summary>
        public void Pool()
        {
            if (ItemWidget == null)
            {
                return;
            }
            ItemWidget.SetClickable(true);
            ItemWidget.SetDraggable(true);
            if (dataManager != null)
            {
                dataManager.PoolGameObject(INVENTORY_ELEMENT_PREFAB, ItemWidget.gameObject);
            }
            ItemWidget = null;
        }

        public void ModifyQuantity(int quantityToAdd)
        {
            quantity += quantityToAdd;
            if (ItemWidget != null)
            {
                RefreshQuantity(ItemWidget);
            }
        }

        public virtual void RefreshQuantity(InventoryItemElement theWidget)
        {
            if (quantity == Int32.MinValue)
            {
                theWidget.quantityValue.SetText("---");
            }
            else
            {
                theWidget.qtyElement.SetActive(true);
                theWidget.quantityValue.SetText(string.Format("{0}", quantity));
            }
            theWidget.quantityValueColor.SetUIColor((quantity > 0 || quantity == Int32.MinValue) ? UIColor.White : UIColor.MedGray);
            theWidget.SetOutOfStockOverlay(false);
        }

        public virtual void RefreshPrice(bool isSelling)
        {
        }

        public void ClearEverything()
        {
            ItemWidget.ClearEverything();
        }

        /// <summary>Only reaches a widget this row owns; list view rows are set up by SetupLook.</summary>
        public void SetItemDraggable(bool isDraggable)
        {
            if (ItemWidget != null)
            {
                ItemWidget.SetDraggable(isDraggable);
            }
        }

        public MechLabDraggableItemType GetItemType()
        {
            if (draggableItemType != MechLabDraggableItemType.NOT_SET)
            {
                return draggableItemType;
            }
            if (ItemWidget != null)
            {
                return ItemWidget.ItemType;
            }
            return MechLabDraggableItemType.NOT_SET;
        }

        /// <summary>
        /// Puts the def into the tooltip of the given widget, or of ItemWidget when none is given.
        /// No-op when there is no widget, tooltip or def.
        /// </summary>
        public virtual void SetComponentTooltipData(MechComponentDef def, InventoryItemElement theWidget)
        {
            InventoryItemElement widget = theWidget != null ? theWidget : ItemWidget;
            if (widget == null || widget.tooltip == null || def == null)
            {
                return;
            }
            ZENVORIATooltipStateData data = new ZENVORIATooltipStateData();
            data.SetObject(TooltipUtilities.MechComponentDefHandlerForTooltip(def));
            widget.tooltip.SetDefaultStateData(data);
        }

        public virtual void SetMechTooltipData(MechDef def, InventoryItemElement theWidget)
        {
            InventoryItemElement widget = theWidget != null ? theWidget : ItemWidget;
            if (widget == null || widget.tooltip == null || def == null)
            {
                return;
            }
            ZENVORIATooltipStateData data = new ZENVORIATooltipStateData();
            data.SetObject(def);
            widget.tooltip.SetDefaultStateData(data);
        }

        public abstract void SetupLook(InventoryItemElement theWidget);
        public abstract void RefreshInfo();
        public abstract void RefreshInfoOnWidget(InventoryItemElement theWidget);
        public abstract void RefreshItemColor(InventoryItemElement theWidget);
        public abstract void CleanUp();
        public abstract string GetName();
        public abstract string GetId();
        public abstract bool IsDuplicateContent(InventoryDataObject_BASE otherController);
        public abstract int GetCBillValue();
    }
}
