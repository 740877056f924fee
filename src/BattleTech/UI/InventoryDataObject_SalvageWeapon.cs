/*
 * Shows a salvaged weapon as an inventory row with its combat stats. Either Init method stores the
 * salvage entry, its component definition and that definition cast to WeaponDef. It then calls
 * SetupLook, which shows the weapon element set and runs RefreshInfoOnWidget. That method writes
 * bonus texts, damage, stability, heat, tonnage, slots and icon, then sets colour and a weapon
 * tooltip. InitAndFillInSpecificWidget draws onto the supplied widget without storing it as
 * ItemWidget.
 */
using BattleTech.Data;
using BattleTech.UI.Tooltips;
using UnityEngine;

namespace BattleTech.UI
{
    public class InventoryDataObject_SalvageWeapon : InventoryDataObject_BASE
    {
        public void InitAndCreate(SalvageDef theSalvageDef, SimGameState theSim, DataManager dm, IMechLabDropTarget dropParent, int theQuantity, bool isStoreItem = false)
        {
            dataManager = dm;
            GameObject widgetObject = dataManager.PooledInstantiate(INVENTORY_ELEMENT_PREFAB, BattleTechResourceType.UIModulePrefabs);
            if (widgetObject != null)
            {
                ItemWidget = widgetObject.GetComponent<InventoryItemElement>();
            }
            // The widget is bound to this object first; stats are written only once SetupLook runs
            // at the end.
            ItemWidget.SetData(this, dropParent, theQuantity);
            salvageDef = theSalvageDef;
            componentDef = theSalvageDef.MechComponentDef;
            // weaponDef is null when the component is not a WeaponDef; the stat block is then
            // skipped, the tooltip is disabled and the value is 0.
            weaponDef = (componentDef as WeaponDef);
            quantity = theQuantity;
            SetupLook(ItemWidget);
        }
        /// <summary>
        /// Draws onto a supplied widget without assigning ItemWidget, so RefreshInfo keeps acting
        /// on the earlier ItemWidget; a null widget only stores the data.
        /// </summary>
        public void InitAndFillInSpecificWidget(SalvageDef theSalvageDef, SimGameState theSim, DataManager dm, InventoryItemElement theWidget, int theQuantity, bool isStoreItem = false)
        {
            dataManager = dm;
            salvageDef = theSalvageDef;
            componentDef = theSalvageDef.MechComponentDef;
            weaponDef = (componentDef as WeaponDef);
            quantity = theQuantity;
            if (theWidget != null)
            {
                SetupLook(theWidget);
            }
        }

        public override void SetupLook(InventoryItemElement theWidget)
        {
            // Hides all master-list elements, then shows only the weapon salvage subset before
            // filling in stats.
            theWidget.ItemType = MechLabDraggableItemType.SalvageWeapon;
            if (theWidget != null)
            {
                foreach (var element in theWidget.masterListOfElements)
                {
                    element.SetActive(false);
                }
                foreach (var element in theWidget.weaponSalvageElements)
                {
                    element.SetActive(true);
                }
                RefreshInfoOnWidget(theWidget);
            }
        }

        public override void RefreshInfo()
        {
            RefreshInfoOnWidget(ItemWidget);
        }

        public override void RefreshInfoOnWidget(InventoryItemElement theWidget)
        {
            theWidget.itemName.SetText(salvageDef.Description.UIName);
            theWidget.manufacturerName.SetText(salvageDef.Description.Manufacturer);
            // Bonus texts pack to the left: A and B fill both slots, A alone leaves slot two
            // empty, B alone moves into slot one, and neither clears both.
            if (!string.IsNullOrEmpty(componentDef.BonusValueA))
            {
                theWidget.bonusStat1.SetText(componentDef.BonusValueA);
                if (!string.IsNullOrEmpty(componentDef.BonusValueB))
                {
                    theWidget.bonusStat2.SetText(componentDef.BonusValueB);
                }
                else
                {
                    theWidget.bonusStat2.SetText("");
                }
            }
            else if (!string.IsNullOrEmpty(componentDef.BonusValueB) && string.IsNullOrEmpty(componentDef.BonusValueA))
            {
                theWidget.bonusStat1.SetText(componentDef.BonusValueB);
                theWidget.bonusStat2.SetText("");
            }
            else
            {
                theWidget.bonusStat1.SetText("");
                theWidget.bonusStat2.SetText("");
            }
            // Without a WeaponDef the damage, stability and heat labels are not written and keep
            // any earlier text.
            if (weaponDef != null)
            {
                theWidget.damageValue.SetText("{0}", weaponDef.Damage);
                // Multi-shot weapons show per-shot values with a multiplier, e.g. Damage 5 with 4
                // shots renders "5x4"; stability gets the same suffix.
                if (weaponDef.ShotsWhenFired > 1)
                {
                    theWidget.damageValue.AppendTextAndRefresh("x{0}", weaponDef.ShotsWhenFired);
                }
                theWidget.damageValueColor.SetUIColor(UIColor.White);
                theWidget.stabilityValue.SetText("{0}", weaponDef.Instability);
                if (weaponDef.ShotsWhenFired > 1)
                {
                    theWidget.stabilityValue.AppendTextAndRefresh("x{0}", weaponDef.ShotsWhenFired);
                }
                theWidget.stabilityValueColor.SetUIColor(UIColor.White);
                theWidget.heatValue.SetText("{0}", weaponDef.HeatGenerated);
                theWidget.heatValueColor.SetUIColor(UIColor.White);
            }
            // Tonnage and slot count come from componentDef, so they are shown even when the
            // component is not a weapon.
            theWidget.tonnageValue.SetText("{0}", componentDef.Tonnage);
            theWidget.tonnageValueColor.SetUIColor(UIColor.White);
            theWidget.slotsValue.SetText("{0}", componentDef.InventorySize);
            theWidget.slotsValueColor.SetUIColor(UIColor.White);
            theWidget.SetIconNotImageActive(true);
            // When the salvage entry has an icon name, the component's icon is loaded from the SVG
            // cache; otherwise an icon is chosen from the component type.
            if (!string.IsNullOrEmpty(salvageDef.Description.Icon))
            {
                theWidget.icon.vectorGraphics = dataManager.SVGCache.GetAsset(componentDef.Description.Icon);
            }
            else
            {
                theWidget.icon.vectorGraphics = MechComponentDef.GetComponentTypeIconAsset(componentDef);
            }

            RefreshItemColor(theWidget);
            RefreshQuantity(theWidget);
            // The status icon and highlight frame are hidden on every refresh, so a reused widget
            // drops them.
            theWidget.statusIcon.SetActive(false);
            theWidget.highlightFrame.SetActive(false);
            ZENVORIATooltipStateData zenvoRiaTooltipStateData = new ZENVORIATooltipStateData();
            // Weapons get a tooltip built from weaponDef; any other component gets a disabled
            // tooltip state.
            if (componentDef is WeaponDef)
            {
                zenvoRiaTooltipStateData.SetObject(weaponDef);
            }
            else
            {
                zenvoRiaTooltipStateData.SetDisabled();
            }
            theWidget.tooltip.SetDefaultStateData(zenvoRiaTooltipStateData);
        }

        public override void RefreshItemColor(InventoryItemElement theWidget)
        {
            // The icon background colour is derived from the component definition rather than from
            // the salvage component type.
            UIColor uIColor = MechComponentDef.GetUIColor(componentDef);
            foreach (var item in theWidget.iconBGColors)
            {
                item.SetUIColor(uIColor);
            }
        }

        public override void RefreshQuantity(InventoryItemElement theWidget)
        {
            theWidget.qtyElement.SetActive(false);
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
            return salvageDef.Description.UIName;
        }

        public override string GetId()
        {
            return salvageDef.Description.Id;
        }

        public override bool IsDuplicateContent(InventoryDataObject_BASE otherController)
        {
            if (otherController.salvageDef == null)
            {
                return false;
            }
            // Entries are duplicates only when salvage id, damaged flag and widget item type all
            // match.
            if (salvageDef.Description.Id == otherController.salvageDef.Description.Id && salvageDef.Damaged == otherController.salvageDef.Damaged && ItemWidget.ItemType == otherController.ItemWidget.ItemType)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// A weapon is valued at its full cost; a component that did not cast to WeaponDef is
        /// valued at 0.
        /// </summary>
        public override int GetCBillValue()
        {
            if (weaponDef != null)
            {
                return weaponDef.Description.Cost;
            }
            return 0;
        }
    }
}
