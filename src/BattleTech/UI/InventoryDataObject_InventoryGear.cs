/*
 * Describes one stack of owned non-weapon gear as a row of the mech lab inventory list.
 * Init_ListView must come first: it stores the component, its definition and, for ammunition
 * boxes, the box definition, then hands the row to the list widget. When the list binds a widget,
 * SetupLook shows only the gear elements and fills them through RefreshInfoOnWidget, and
 * RefreshInfo repeats that fill on the bound widget. IsDuplicateContent decides which rows count
 * as the same entry.
 */
using System;
using BattleTech.Data;
using UnityEngine;

namespace BattleTech.UI
{
    /// <summary>
    /// Mech lab inventory row for gear owned by the player (ammunition, heat sinks, jump jets,
    /// upgrades): bonus text, tonnage, slots, damage state and quantity.
    /// </summary>
    public class InventoryDataObject_InventoryGear : InventoryDataObject_BASE
    {
        public MechComponentRef componentRef;

        private IMechLabDropTarget dropParent;

        /// <summary>
        /// Fills the row from the component and adds it to the list view's inventory, where it
        /// stacks onto a matching row if the list stacks quantities.
        /// </summary>
        public void Init_ListView(MechComponentRef theComponentRef, DataManager dm, MechLabInventoryWidget_ListView inventoryWidget, int theQuantity, bool isStoreItem = false)
        {
            dataManager = dm;
            dropParent = inventoryWidget;
            componentRef = theComponentRef;
            componentDef = componentRef.Def;
            ammoBoxDef = componentDef as AmmunitionBoxDef;
            if (ammoBoxDef != null)
            {
                // Only ammunition boxes get refreshAmmo with the data manager, before the row
                // reaches the widget.
                ammoBoxDef.refreshAmmo(dm);
            }
            quantity = theQuantity;
            draggableItemType = MechLabDraggableItemType.InventoryGear;
            // Last, so every field is set before the list widget sees the row.
            inventoryWidget.AddItemToInventory(this);
        }

        public override void SetupLook(InventoryItemElement theWidget)
        {
            theWidget.ItemType = MechLabDraggableItemType.InventoryGear;
            theWidget.SetData(this, dropParent, quantity);
            theWidget.ComponentRef = componentRef;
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

        public override void RefreshInfo()
        {
            // Does nothing while no widget is bound to the row.
            if (ItemWidget != null)
            {
                RefreshInfoOnWidget(ItemWidget);
            }
        }

        public override void RefreshInfoOnWidget(InventoryItemElement theWidget)
        {
            theWidget.itemName.SetText("{0}", componentDef.Description.UIName);
            theWidget.manufacturerName.SetText("{0}", componentDef.Description.Manufacturer);
            theWidget.gearBonusText.SetText("{0}", componentDef.BonusValueA);
            theWidget.gearBonusTextB.SetText("{0}", componentDef.BonusValueB);
            theWidget.tonnageValue.SetText("{0}", componentDef.Tonnage);
            theWidget.tonnageValueColor.SetUIColor(UIColor.White);
            theWidget.slotsValue.SetText("{0}", componentDef.InventorySize);
            theWidget.slotsValueColor.SetUIColor(UIColor.White);
            theWidget.SetIconNotImageActive(true);
            // An empty icon id falls back to the generic icon of the component's type; otherwise
            // the icon comes from the data manager's SVG cache.
            if (string.IsNullOrEmpty(componentDef.Description.Icon))
            {
                theWidget.icon.vectorGraphics = MechComponentRef.GetComponentTypeIconAsset(componentRef);
            }
            else
            {
                theWidget.icon.vectorGraphics = dataManager.SVGCache.GetAsset(componentDef.Description.Icon);
            }
            RefreshItemColor(theWidget);
            RefreshQuantity(theWidget);
            theWidget.statusIcon.SetActive(false);
            theWidget.highlightFrame.SetActive(false);
            theWidget.SetDamageAndRepairOverlays();
            SetComponentTooltipData(componentDef, theWidget);
        }

        public override void RefreshItemColor(InventoryItemElement theWidget)
        {
            // Every background tracker of the icon gets the colour chosen for this component
            // reference.
            UIColor color = MechComponentRef.GetUIColor(componentRef);
            foreach (UIColorRefTracker tracker in theWidget.iconBGColors)
            {
                tracker.SetUIColor(color);
            }
        }

        /// <summary>The no-count value hides the quantity element.</summary>
        public override void RefreshQuantity(InventoryItemElement theWidget)
        {
            if (quantity == Int32.MinValue)
            {
                theWidget.qtyElement.SetActive(false);
                return;
            }
            theWidget.qtyElement.SetActive(true);
            theWidget.quantityValue.SetText("{0}", quantity);
            // A count of zero or less is still shown, but in gray.
            theWidget.quantityValueColor.SetUIColor(quantity > 0 ? UIColor.White : UIColor.MedGray);
        }

        public override void CleanUp()
        {
        }

        public override string GetName()
        {
            return componentDef.Description.UIName;
        }

        public override string GetId()
        {
            return componentDef.Description.Id;
        }

        /// <summary>Same component id, same damage level and the same kind of row.</summary>
        public override bool IsDuplicateContent(InventoryDataObject_BASE otherController)
        {
            InventoryDataObject_InventoryGear other = otherController as InventoryDataObject_InventoryGear;
            // A null reference on the other row never matches, and two stacks of one component at
            // different damage levels stay separate rows.
            return other != null && other.componentRef != null
                && componentDef.Description.Id == other.componentDef.Description.Id
                && componentRef.DamageLevel == other.componentRef.DamageLevel;
        }

        public override int GetCBillValue()
        {
            // The cost of a single item from its description, whatever the quantity.
            return componentDef.Description.Cost;
        }
    }
}
