/*
 * Fills an inventory row for a weapon component. As with the gear row, InitAndCreate draws into a
 * pooled widget bound to this controller, and InitAndFillInSpecificWidget draws into a widget the
 * caller supplies. Both end in SetupLook, which switches to the weapon layout and calls
 * RefreshInfoOnWidget. That method writes the name, bonuses, weapon stat block, tonnage, slots,
 * icon, color and quantity, then picks the damage and repair overlays from the component's damage
 * level and from whether the drop target is in the sim game.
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
    public class ListElementController_InventoryWeapon_NotListView : ListElementController_BASE_NotListView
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
            ItemWidget.SetData(this, dropParent,quantity,false,null);
            componentRef = theComponentRef;
            componentDef = componentRef.Def;
            // weaponDef is null when the definition is not a WeaponDef. In that case the damage,
            // stability and heat fields are left as they were and no tooltip is set.
            weaponDef = componentDef as WeaponDef;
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
            weaponDef = componentDef as WeaponDef;
            quantity = theQuantity;
            // With a null widget, only the controller's data is set.
            if (theWidget != null)
            {
                SetupLook(theWidget);
            }
        }

        public override void SetupLook(InventoryItemElement_NotListView theWidget)
        {
            // Variable fields in the Row

            theWidget.ItemType = MechLabDraggableItemType.InventoryWeapon;
            if (theWidget != null)
            {
                // Hiding every optional element before showing the weapon set keeps gear-only
                // elements from an earlier use of the widget from staying visible.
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
        }

        public override void RefreshInfo()
        {
            this.RefreshInfoOnWidget(ItemWidget);
        }

        public override void RefreshInfoOnWidget(InventoryItemElement_NotListView theWidget)
        {
            theWidget.itemName.SetText("{0}", componentRef.Def.Description.UIName);
            theWidget.manufacturerName.SetText("{0}", componentRef.Def.Description.Manufacturer);
            // Bonus A goes in the first bonus slot and B in the second; when only B is present, it
            // moves into the first slot.
            if (!string.IsNullOrEmpty(componentRef.Def.BonusValueA))
            {
                theWidget.bonusStat1.SetText(componentRef.Def.BonusValueA);
                if (!string.IsNullOrEmpty(componentRef.Def.BonusValueB))
                {
                    theWidget.bonusStat2.SetText(componentRef.Def.BonusValueB);
                }
            }
            else if (!string.IsNullOrEmpty(componentRef.Def.BonusValueB) && string.IsNullOrEmpty(componentRef.Def.BonusValueA))
            {
                theWidget.bonusStat1.SetText(componentRef.Def.BonusValueB);
            }
            if (weaponDef != null)
            {
                // Multi-shot weapons show per-shot damage times shot count: Damage 25 with
                // ShotsWhenFired 3 reads "25x3", and a single shot reads just "25". Instability
                // below uses the same format.
                if (weaponDef.ShotsWhenFired > 1)
                {
                    theWidget.damageValue.SetText("{0}x{1}", weaponDef.Damage, weaponDef.ShotsWhenFired);
                }
                else
                {
                    theWidget.damageValue.SetText("{0}", weaponDef.Damage);
                }

                theWidget.damageValueColor.SetUIColor(UIColor.White);

                
                if (weaponDef.ShotsWhenFired > 1)
                {
                    theWidget.stabilityValue.SetText("{0}x{1}", weaponDef.Instability, weaponDef.ShotsWhenFired);
                }
                else
                {
                    theWidget.stabilityValue.SetText("{0}", weaponDef.Instability);
                }
                theWidget.stabilityValueColor.SetUIColor(UIColor.White);

                theWidget.heatValue.SetText("{0}", weaponDef.HeatGenerated);
                theWidget.heatValueColor.SetUIColor(UIColor.White);
            }


            theWidget.tonnageValue.SetText("{0}", componentRef.Def.Tonnage);
            theWidget.tonnageValueColor.SetUIColor(UIColor.White);
            theWidget.slotsValue.SetText("{0}", componentRef.Def.InventorySize);
            theWidget.slotsValueColor.SetUIColor(UIColor.White);

            theWidget.SetIconNotImageActive(true);

            if (string.IsNullOrEmpty(componentRef.Def.Description.Icon))
            {
                theWidget.icon.vectorGraphics = MechComponentRef.GetComponentTypeIconAsset(componentRef);
            }
            else
            {
                theWidget.icon.vectorGraphics = dataManager.SVGCache.GetAsset(componentRef.Def.Description.Icon);
            }

            RefreshItemColor(theWidget);
            //quantity
            RefreshQuantity(theWidget);

            theWidget.statusIcon.SetActive(false);
            theWidget.highlightFrame.SetActive(false);
            // Any damage level other than Functional or Installing marks the row as damaged.
            bool shouldShowDamageOverlay = (componentRef.DamageLevel != ComponentDamageLevel.Functional && componentRef.DamageLevel != ComponentDamageLevel.Installing);
            theWidget.damagedOverlay.SetActive(shouldShowDamageOverlay);
            theWidget.damagedUnderlay.SetActive(shouldShowDamageOverlay);
            theWidget.repairOverlay.SetActive(false);
            // In the sim game, InstallingNonFunctional shows the repair overlay and hides the
            // damaged overlay, and the underlay is always off. For example, an
            // InstallingNonFunctional weapon outside the sim game shows the damaged overlay and
            // underlay, but in the sim game it shows only the repair overlay. This reads
            // DropParent, so the widget needs a drop target set.
            if (theWidget.DropParent.IsSimGame)
            {
                bool shouldShowRepairOverlay =
                    componentRef.DamageLevel == ComponentDamageLevel.InstallingNonFunctional;
                theWidget.repairOverlay.SetActive(shouldShowRepairOverlay);
                if (shouldShowRepairOverlay)
                {
                    theWidget.damagedOverlay.SetActive(false);
                }

                theWidget.damagedUnderlay.SetActive(false);
            }
            // weaponDef rather than componentDef is passed, so a non-weapon definition gets no
            // tooltip from this call.
            SetComponentTooltipData(weaponDef);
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
        /// As in the gear row, Int32.MinValue hides the quantity element. Any other value is shown,
        /// white above zero and medium gray otherwise.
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
                theWidget.quantityValue.SetText("{0}", quantity);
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
            // Both rows must hold weapon definitions with the same Id and widgets of the same item
            // type. If either row has no weaponDef, they never match.
            if (otherController.weaponDef != null && weaponDef != null)
            {
                if (weaponDef.Description.Id ==
                    otherController.weaponDef.Description.Id &&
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
            // Returns the weapon's cost, or the component definition's cost when the definition is
            // not a weapon.
            if (weaponDef != null)
            {
                return weaponDef.Description.Cost;
            }

            return componentRef.Def.Description.Cost;
        }
    }
}
