/*
 * Fills an inventory row for a non-weapon mech component. InitAndCreate takes a pooled widget,
 * binds it to this controller and draws into it, while InitAndFillInSpecificWidget draws into a
 * widget the caller already owns and leaves ItemWidget alone. Both read the definition from the
 * MechComponentRef, refresh ammo data when it is an ammunition box, store the quantity and then
 * call SetupLook. SetupLook switches the widget to the gear layout and runs RefreshInfoOnWidget to
 * write the name, icon, bonuses, tonnage, slots, color and quantity.
 */
using System;
using BattleTech.Data;

using UIWidgets;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using ZENVORIA.Extensions;
using UnityEngine.Events;
using Localize;

namespace BattleTech.UI
{
    public class ListElementController_InventoryGear_NotListView : ListElementController_BASE_NotListView
    {
        public MechComponentRef componentRef;

        public void InitAndCreate(MechComponentRef theComponentRef, DataManager dm, IMechLabDropTarget dropParent,int quantity, bool isStoreItem = false)
        {
            dataManager = dm;
            GameObject theItem = dataManager.PooledInstantiate(INVENTORY_ELEMENT_PREFAB_NotListView, BattleTechResourceType.UIModulePrefabs);
            if (theItem != null)
            {
                ItemWidget = theItem.GetComponent<InventoryItemElement_NotListView>();
            }
            // The widget is bound before componentRef is set. The row's contents are written later
            // by SetupLook, once the definition and quantity are in place.
            ItemWidget.SetData(this, dropParent,quantity,false,null);
            componentRef = theComponentRef;
            componentDef = componentRef.Def;
            if (componentDef != null)
            {
                // The as-cast yields null for any component that is not an ammunition box, so
                // refreshAmmo runs only for ammo boxes.
                ammoBoxDef = componentDef as AmmunitionBoxDef;
                if (ammoBoxDef != null)
                {
                    ammoBoxDef.refreshAmmo(dm);
                }
            }

            if (componentRef != null)
            {
                ItemWidget.ComponentRef = componentRef;
            }

            this.quantity = quantity;
            SetupLook(ItemWidget);
        }

        public void InitAndFillInSpecificWidget(MechComponentRef theComponentRef, SimGameState theSim, DataManager dm, InventoryItemElement_NotListView theWidget, int theQuantity, bool isStoreItem = false)
        {
            dataManager = dm;
            componentRef = theComponentRef;
            componentDef = componentRef.Def;
            if (componentDef != null)
            {
                ammoBoxDef = componentDef as AmmunitionBoxDef;
                if (ammoBoxDef != null)
                {
                    ammoBoxDef.refreshAmmo(dm);
                }
            }

            quantity = theQuantity;
            // With a null widget, only the controller's data is set and nothing is drawn.
            if (theWidget != null)
            {
                SetupLook(theWidget);
            }
        }

        public override void SetupLook(InventoryItemElement_NotListView theWidget)
        {
            // Variable fields in the Row
            theWidget.ItemType = MechLabDraggableItemType.InventoryGear;
            if (theWidget != null)
            {
                // Every optional row element is hidden first and then the gear set is shown. This
                // keeps elements used by other layouts, such as weapon stats, from staying visible
                // after an earlier use of a pooled widget.
                foreach (GameObject go in theWidget.masterListOfElements)
                {
                    go.SetActive(false);
                }
                foreach (GameObject go in theWidget.gearInventoryElements)
                {
                    go.SetActive(true);
                }

                RefreshInfoOnWidget(theWidget);
            }
        }

        public override void RefreshInfo()
        {
            this.RefreshInfoOnWidget(ItemWidget);
        }

        public override void RefreshInfoOnWidget(InventoryItemElement_NotListView theWidget)
        {
            theWidget.itemName.SetText("{0}", componentDef.Description.UIName);
            theWidget.manufacturerName.SetText("{0}", componentDef.Description.Manufacturer);

            theWidget.SetIconNotImageActive(true);
            // Components with no icon id fall back to the generic icon for their component type.
            if (string.IsNullOrEmpty(componentDef.Description.Icon))
            {
                theWidget.icon.vectorGraphics = MechComponentRef.GetComponentTypeIconAsset(componentRef);
            }
            else
            {
                theWidget.icon.vectorGraphics = dataManager.SVGCache.GetAsset(componentDef.Description.Icon);
            }

            theWidget.gearBonusText.SetText("{0}", componentDef.BonusValueA);
            theWidget.gearBonusTextB.SetText("{0}", componentDef.BonusValueB);
            theWidget.tonnageValue.SetText("{0}", componentDef.Tonnage);
            theWidget.tonnageValueColor.SetUIColor(UIColor.White);
            theWidget.slotsValue.SetText("{0}", componentDef.InventorySize);
            theWidget.slotsValueColor.SetUIColor(UIColor.White);
            RefreshItemColor(theWidget);

            //quantity
            RefreshQuantity(theWidget);

            theWidget.statusIcon.SetActive(false);
            theWidget.highlightFrame.SetActive(false);

            // The tooltip is written to ItemWidget rather than theWidget; with no ItemWidget
            // attached, this step returns without effect.
            SetComponentTooltipData(componentDef);
        }

        public override void RefreshItemColor(InventoryItemElement_NotListView theWidget)
        {
            UIColor theColor = MechComponentRef.GetUIColor(componentRef);
            foreach (UIColorRefTracker colorTracker in theWidget.iconBGColors)
            {
                colorTracker.SetUIColor(theColor);
            }
        }

        /// <summary>
        /// Unlike the base version, the no-count value Int32.MinValue hides the quantity element
        /// entirely, and the out-of-stock overlay is not touched. For example, quantity 0 shows "0"
        /// in medium gray and quantity 2 shows "2" in white.
        /// </summary>
        public override void RefreshQuantity(InventoryItemElement_NotListView theWidget)
        {
            if (quantity == Int32.MinValue)
            {
                theWidget.qtyElement.SetActive(false);
            }
            else
            {
                theWidget.qtyElement.SetActive(true);
                theWidget.quantityValue.SetText("{0}",quantity);
                theWidget.quantityValueColor.SetUIColor((quantity > 0 || quantity == Int32.MinValue) ? UIColor.White : UIColor.MedGray);
            }
        }

        public override void CleanUp()
        {
        }
        
        public void ClearAllEverything()
        {
            ItemWidget.ClearEverything();
        }

        public override string GetName()
        {
            return componentRef.Def.Description.UIName;
        }

        public override string GetId()
        {
            return componentRef.Def.Description.Id;
        }

        public override bool IsDuplicateContent(
            ListElementController_BASE_NotListView otherController)
        {
            // Two rows count as duplicates only when their definitions share an Id and their
            // widgets have the same item type. The rows never match when the other controller has
            // no component definition.
            if (otherController.componentDef != null)
            {
                if (componentDef.Description.Id ==
                    otherController.componentDef.Description.Id &&
                    ItemWidget.ItemType ==
                    otherController.ItemWidget.ItemType)
                {
                    return true;
                }
            }

            return false;
        }

        public override int GetCBillValue()
        {
            // A weapon definition's cost takes precedence when weaponDef is set; otherwise the
            // component's own cost is returned.
            if (weaponDef != null)
            {
                return weaponDef.Description.Cost;
            }

            return componentRef.Def.Description.Cost;
        }
    }
}
