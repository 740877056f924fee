/*
 * Shows a salvaged component as an inventory row. Either Init method stores the salvage entry and
 * its component definition, and refreshes ammo data when the component is an ammunition box. It
 * then calls SetupLook, which switches the widget to the gear element set and runs
 * RefreshInfoOnWidget. That method writes name, manufacturer, icon and bonus texts, and
 * RefreshItemColor then tints icon backgrounds by component type. Both Init methods set
 * ItemWidget, and no simulation state is kept.
 */
using BattleTech.Data;
using ZENVORIA;
using UnityEngine;

namespace BattleTech.UI
{
    public class InventoryDataObject_SalvageGear : InventoryDataObject_BASE
    {
        public void InitAndCreate(SalvageDef theSalvageDef, SimGameState theSim, DataManager dm, IMechLabDropTarget dropParent, int theQuantity, bool isStoreItem = false)
        {
            dataManager = dm;
            GameObject widgetObject = dataManager.PooledInstantiate(INVENTORY_ELEMENT_PREFAB, BattleTechResourceType.UIModulePrefabs);
            if (widgetObject != null)
            {
                ItemWidget = widgetObject.GetComponent<InventoryItemElement>();
            }
            // The widget is bound to this object before salvageDef is assigned; the look is drawn
            // only by SetupLook at the end.
            ItemWidget.SetData(this, dropParent, theQuantity);
            salvageDef = theSalvageDef;
            componentDef = theSalvageDef.MechComponentDef;
            // A null component skips the cast and the ammo refresh, leaving ammoBoxDef as it was;
            // the refresh runs before SetupLook, whose colour step reads ammoBoxDef.Ammo.
            if (componentDef != null)
            {
                // The as-cast yields null for any component that is not an AmmunitionBoxDef, and
                // RefreshItemColor checks for that.
                ammoBoxDef = componentDef as AmmunitionBoxDef;
                if (ammoBoxDef != null)
                {
                    ammoBoxDef.refreshAmmo(dm);
                }
            }
            quantity = theQuantity;
            SetupLook(ItemWidget);
        }

        public void InitAndFillInSpecificWidget(SalvageDef theSalvageDef, SimGameState theSim, DataManager dm, InventoryItemElement theWidget, int theQuantity, bool isStoreItem = false)
        {
            dataManager = dm;
            // Because ItemWidget is assigned here, later RefreshInfo and ClearAllEverything act on
            // this supplied widget; a null widget is still stored, but nothing is drawn.
            ItemWidget = theWidget;
            salvageDef = theSalvageDef;
            componentDef = theSalvageDef.MechComponentDef;
            if (componentDef != null)
            {
                ammoBoxDef = componentDef as AmmunitionBoxDef;
                if (ammoBoxDef != null)
                {
                    ammoBoxDef.refreshAmmo(dm);
                }
            }
            quantity = theQuantity;
            if (theWidget != null)
            {
                SetupLook(theWidget);
            }
        }

        public override void SetupLook(InventoryItemElement theWidget)
        {
            // Hides every master-list element, then shows only the gear salvage subset before
            // filling in text.
            theWidget.ItemType = MechLabDraggableItemType.SalvageGear;
            if (theWidget != null)
            {
                foreach (var element in theWidget.masterListOfElements)
                {
                    element.SetActive(false);
                }
                foreach (var element in theWidget.gearSalvageElements)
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
            // Gear always uses the vector icon; when the salvage has no icon name, the widget
            // keeps whatever vector graphic it already had.
            theWidget.SetIconNotImageActive(true);
            if (!string.IsNullOrEmpty(salvageDef.Description.Icon))
            {
                theWidget.icon.vectorGraphics = dataManager.SVGCache.GetAsset(salvageDef.Description.Icon);
            }
            // Both bonus labels are written unconditionally, so empty bonus values give empty
            // labels; componentDef must be non-null at this point.
            theWidget.gearBonusText.SetText(componentDef.BonusValueA);
            theWidget.gearBonusTextB.SetText(componentDef.BonusValueB);
            RefreshItemColor(theWidget);
            RefreshQuantity(theWidget);
            // Tooltip data is built from componentDef, with null passed as the second argument
            // instead of the widget.
            SetComponentTooltipData(componentDef, null);
        }

        public override void RefreshItemColor(InventoryItemElement theWidget)
        {
            // The Equipment colour is the default, so jump jets and any unlisted type keep it;
            // upgrades and heat sinks get their own colours, and ammo boxes take their ammo
            // category colour only when ammoBoxDef was resolved.
            UIColor uIColor = LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.Equipment.UIColor;
            switch (salvageDef.ComponentType)
            {
                case ComponentType.JumpJet:
                    uIColor = LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.Equipment.UIColor;
                    break;
                case ComponentType.Upgrade:
                    uIColor = LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.Upgrade.UIColor;
                    break;
                case ComponentType.HeatSink:
                    uIColor = LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.HeatSink.UIColor;
                    break;
                case ComponentType.AmmunitionBox:
                    if (ammoBoxDef != null)
                    {
                        uIColor = ammoBoxDef.Ammo.AmmoCategoryValue.GetUIColor();
                    }
                    break;
            }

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
            // match; the other controller needs a salvageDef.
            if (salvageDef.Description.Id == otherController.salvageDef.Description.Id && salvageDef.Damaged == otherController.salvageDef.Damaged && ItemWidget.ItemType == otherController.ItemWidget.ItemType)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Gear is valued at the full salvage cost rather than split per part; without a salvage
        /// entry the value is 0.
        /// </summary>
        public override int GetCBillValue()
        {
            if (salvageDef != null)
            {
                return salvageDef.Description.Cost;
            }
            return 0;
        }
    }
}
