/*
 * Describes one stack of owned weapons as a row of the mech lab inventory list. Init_ListView must
 * come first: it stores the component, its definition and that definition cast to a weapon, then
 * hands the row to the list widget. SetupLook shows only the weapon elements of a bound widget and
 * fills them through RefreshInfoOnWidget, which writes bonus texts, combat stats, size, icon,
 * colour and quantity; RefreshInfo repeats that fill on the bound widget. IsDuplicateContent
 * decides which rows count as the same entry.
 */
using System;
using BattleTech.Data;
using UnityEngine;

namespace BattleTech.UI
{
    /// <summary>
    /// Mech lab inventory row for a weapon owned by the player: damage, stability, heat, tonnage,
    /// slots, damage state and quantity.
    /// </summary>
    public class InventoryDataObject_InventoryWeapon : InventoryDataObject_BASE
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
            // The cast yields null for a definition that is not a WeaponDef.
            weaponDef = componentDef as WeaponDef;
            quantity = theQuantity;
            draggableItemType = MechLabDraggableItemType.InventoryWeapon;
            // Last, so every field is set before the list widget sees the row.
            inventoryWidget.AddItemToInventory(this);
        }

        public override void SetupLook(InventoryItemElement theWidget)
        {
            theWidget.ItemType = MechLabDraggableItemType.InventoryWeapon;
            theWidget.SetData(this, dropParent, quantity);
            theWidget.ComponentRef = componentRef;
            foreach (GameObject go in theWidget.masterListOfElements)
            {
                go.SetActive(false);
            }
            foreach (GameObject go in theWidget.weaponInventoryElements)
            {
                go.SetActive(true);
            }
            RefreshInfoOnWidget(theWidget);
        }

        public override void RefreshInfo()
        {
            if (ItemWidget != null)
            {
                RefreshInfoOnWidget(ItemWidget);
            }
        }

        public override void RefreshInfoOnWidget(InventoryItemElement theWidget)
        {
            theWidget.itemName.SetText("{0}", componentDef.Description.UIName);
            theWidget.manufacturerName.SetText("{0}", componentDef.Description.Manufacturer);
            // Bonus A goes in slot 1 and B in slot 2; a lone B moves up into slot 1.
            if (!string.IsNullOrEmpty(componentDef.BonusValueA))
            {
                // A null B leaves slot 2 empty.
                theWidget.bonusStat1.SetText(componentDef.BonusValueA);
                theWidget.bonusStat2.SetText(componentDef.BonusValueB ?? "");
            }
            else
            {
                theWidget.bonusStat1.SetText(componentDef.BonusValueB ?? "");
                theWidget.bonusStat2.SetText("");
            }
            // Without a weapon definition the damage, stability and heat texts keep whatever the
            // widget showed before.
            if (weaponDef != null)
            {
                // Multi-shot weapons read per shot with a count, e.g. "5x4".
                if (weaponDef.ShotsWhenFired > 1)
                {
                    // Stability uses the same form, so 10 instability over 4 shots reads 10x4.
                    theWidget.damageValue.SetText("{0}x{1}", weaponDef.Damage, weaponDef.ShotsWhenFired);
                    theWidget.stabilityValue.SetText("{0}x{1}", weaponDef.Instability, weaponDef.ShotsWhenFired);
                }
                else
                {
                    // With ShotsWhenFired of 1 or less the plain value is shown.
                    theWidget.damageValue.SetText("{0}", weaponDef.Damage);
                    theWidget.stabilityValue.SetText("{0}", weaponDef.Instability);
                }
                theWidget.damageValueColor.SetUIColor(UIColor.White);
                theWidget.stabilityValueColor.SetUIColor(UIColor.White);
                // Heat is shown once per firing, without the shot count.
                theWidget.heatValue.SetText("{0}", weaponDef.HeatGenerated);
                theWidget.heatValueColor.SetUIColor(UIColor.White);
            }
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
            UIColor color = MechComponentRef.GetUIColor(componentRef);
            // Every background tracker of the icon gets the colour chosen for this component
            // reference.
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

        /// <summary>Same weapon id, same damage level and the same kind of row.</summary>
        public override bool IsDuplicateContent(InventoryDataObject_BASE otherController)
        {
            InventoryDataObject_InventoryWeapon other = otherController as InventoryDataObject_InventoryWeapon;
            // A null reference on the other row never matches, and two stacks of one weapon at
            // different damage levels stay separate rows.
            return other != null && other.componentRef != null
                && componentDef.Description.Id == other.componentDef.Description.Id
                && componentRef.DamageLevel == other.componentRef.DamageLevel;
        }

        public override int GetCBillValue()
        {
            // The cost of a single weapon from its description, whatever the quantity.
            return componentDef.Description.Cost;
        }
    }
}
