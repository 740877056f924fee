/*
 * Base for inventory row controllers that are plain objects rather than UI components. Each
 * controller holds the definitions for one item (component, weapon, ammo box, mech, chassis and
 * others), a quantity, and a pooled InventoryItemElement_NotListView widget that it draws into.
 * InitAndCreate takes a widget from the DataManager pool and Pool returns it, while subclasses
 * supply the row's look, name, id, value and duplicate test. The quantity and tooltip helpers here
 * work on ItemWidget, so they need a widget to be attached between those two calls.
 */
using System;
using BattleTech.Data;
using BattleTech.UI.Tooltips;
using DG.Tweening;

using Localize;
using UIWidgets;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace BattleTech.UI
{
    public abstract class ListElementController_BASE_NotListView
    {
        public InventoryItemElement_NotListView ItemWidget;

        /// <summary>
        /// The same prefab name is passed both when taking widgets from the pool and when returning
        /// them.
        /// </summary>
        public static string INVENTORY_ELEMENT_PREFAB_NotListView = "uixPrfPanl_ITEM_inventory-Element_NOTLISTVIEW";
        public int quantity;
        public SalvageDef salvageDef;
        public MechComponentDef componentDef;
        public AmmunitionBoxDef ammoBoxDef;
        public WeaponDef weaponDef;
        public MechDef mechDef;
        public ChassisDef chassisDef;
        public ShopDefItem shopDefItem;
        public DataManager dataManager;

        public void InitAndCreate(DataManager dataman)
        {
            dataManager = dataman;
            GameObject theItem = dataManager.PooledInstantiate(INVENTORY_ELEMENT_PREFAB_NotListView, BattleTechResourceType.UIModulePrefabs);
            // If the pool returns nothing, ItemWidget keeps whatever value it had before.
            if (theItem != null)
            {
                ItemWidget = theItem.GetComponent<InventoryItemElement_NotListView>();
            }
        }

        /// <summary>
        /// Clickable and draggable are restored before pooling so that the next row reusing this
        /// widget starts in the default state. ItemWidget is then cleared, so any later call that
        /// uses it needs a new InitAndCreate.
        /// </summary>
        public void Pool()
        {
            ItemWidget.SetClickable(true);
            ItemWidget.SetDraggable(true);
            dataManager.PoolGameObject(INVENTORY_ELEMENT_PREFAB_NotListView, ItemWidget.gameObject);
            ItemWidget = null;
        }

        /// <summary>
        /// For example, a quantity of 3 with quantityToAdd -3 gives 0, which RefreshQuantity shows
        /// in medium gray.
        /// </summary>
        public void ModifyQuantity(int quantityToAdd)
        {
            quantity += quantityToAdd;
            RefreshQuantity(ItemWidget);
        }

        public virtual void RefreshQuantity(InventoryItemElement_NotListView theWidget)
        {
            // Int32.MinValue is treated as a no-count value and shown as "---"; other values are
            // shown as numbers. The text is white above zero or for no-count, and medium gray at
            // zero or below. The out-of-stock overlay is cleared on every call.
            if (quantity == Int32.MinValue)
            {
                theWidget.quantityValue.SetText("---");
            }
            else
            {
                theWidget.qtyElement.SetActive(true);
                theWidget.quantityValue.SetText(string.Format("{0}", quantity));
            }

            theWidget.quantityValueColor.SetUIColor(
                (quantity > 0 || quantity == Int32.MinValue) ? UIColor.White : UIColor.MedGray);
            theWidget.SetOutOfStockOverlay(false);
        }

        public virtual void RefreshPrice(bool isSelling)
        {
        }

        public void ClearEverything()
        {
            ItemWidget.ClearEverything();
        }

        public abstract void SetupLook(InventoryItemElement_NotListView theWidget);
        public abstract void RefreshInfo();
        public abstract void RefreshInfoOnWidget(InventoryItemElement_NotListView theWidget);
        public abstract void CleanUp();

        /// <summary>
        /// Returns NOT_SET when no widget is attached, for example after Pool.
        /// </summary>
        public MechLabDraggableItemType GetItemType()
        {
            if (ItemWidget != null)
            {
                return ItemWidget.ItemType;
            }

            return MechLabDraggableItemType.NOT_SET;
        }


        /// <summary>
        /// The three tooltip setters leave the tooltip unchanged when the widget, its tooltip or
        /// the definition is missing. A component definition is wrapped by TooltipUtilities, while
        /// mech and chassis definitions are stored as they are.
        /// </summary>
        public virtual void SetComponentTooltipData(MechComponentDef componentDef)
        {
            if (ItemWidget == null || ItemWidget.tooltip == null || componentDef == null)
            {
                return;
            }

            ZENVORIATooltipStateData data = new ZENVORIATooltipStateData();
            data.SetObject(TooltipUtilities.MechComponentDefHandlerForTooltip(componentDef));
            ItemWidget.tooltip.SetDefaultStateData(data);
        }

        public virtual void SetMechTooltipData(MechDef mechDef)
        {
            if (ItemWidget == null || ItemWidget.tooltip == null || mechDef == null)
            {
                return;
            }

            ZENVORIATooltipStateData data = new ZENVORIATooltipStateData();
            data.SetObject(mechDef);
            ItemWidget.tooltip.SetDefaultStateData(data);
        }

        public virtual void SetChassisTooltipData(ChassisDef chassisDef)
        {
            if (ItemWidget == null || ItemWidget.tooltip == null || chassisDef == null)
            {
                return;
            }

            ZENVORIATooltipStateData data = new ZENVORIATooltipStateData();
            data.SetObject(chassisDef);
            ItemWidget.tooltip.SetDefaultStateData(data);
        }

        public void SetItemDraggable(bool isDraggable)
        {
            ItemWidget.SetDraggable(isDraggable);
        }

        public void SetItemButtonClickable(bool isClickable)
        {
            ItemWidget.SetClickable(isClickable);
        }

        public abstract string GetName();

        public abstract string GetId();

        public abstract bool IsDuplicateContent(ListElementController_BASE_NotListView otherController);

        public abstract int GetCBillValue();

        public abstract void RefreshItemColor(InventoryItemElement_NotListView theWidget);
    }
}
