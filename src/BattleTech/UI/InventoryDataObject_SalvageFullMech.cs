/*
 * Shows a salvaged whole mech as an inventory row. Either Init method stores the salvage entry,
 * the simulation state and the data manager, and looks up a MechDef under the salvage id. It then
 * calls SetupLook, which switches the widget to its full-mech element set and runs
 * RefreshInfoOnWidget. That method fills name, variant, tonnage, icon, colour and tooltip from the
 * MechDef, or falls back to salvage text when none was found. InitAndCreate keeps a pooled widget
 * as ItemWidget, while InitAndFillInSpecificWidget draws onto a supplied widget without storing
 * it.
 */
using BattleTech.Data;
using ZENVORIA;
using UnityEngine;
using UnityEngine.Events;

namespace BattleTech.UI
{
    public class InventoryDataObject_SalvageFullMech : InventoryDataObject_BASE
    {
        /// <summary>
        /// Read by RefreshInfoOnWidget and GetCBillValue for story constants, so both need one of
        /// the Init methods to have run first.
        /// </summary>
        private SimGameState simState;

        public void InitAndCreate(SalvageDef theSalvageDef, SimGameState theSim, DataManager dm, IMechLabDropTarget dropParent, int theQuantity, bool isStoreItem = false)
        {
            dataManager = dm;
            // The widget comes from the data manager's pool; if the pool returns null, ItemWidget
            // keeps its earlier value and SetData below acts on that.
            GameObject widgetObject = dataManager.PooledInstantiate(INVENTORY_ELEMENT_PREFAB, BattleTechResourceType.UIModulePrefabs);
            if (widgetObject != null)
            {
                ItemWidget = widgetObject.GetComponent<InventoryItemElement>();
            }
            // The widget is bound to this object before salvageDef and mechDef are assigned;
            // nothing is drawn until SetupLook at the end.
            ItemWidget.SetData(this, dropParent, theQuantity);
            simState = theSim;
            salvageDef = theSalvageDef;
            componentDef = theSalvageDef.MechComponentDef;
            quantity = theQuantity;
            // The MechDef is looked up under the salvage id itself; if none exists, mechDef and
            // chassisDef are left as they were and the display uses salvage text.
            if (dm.MechDefs.Exists(salvageDef.Description.Id))
            {
                mechDef = dm.MechDefs.Get(salvageDef.Description.Id);
                chassisDef = mechDef.Chassis;
            }
            SetupLook(ItemWidget);
        }

        /// <summary>
        /// Same setup as InitAndCreate, but draws onto the supplied widget; ItemWidget is not
        /// assigned, so RefreshInfo and ClearAllEverything still act on the earlier ItemWidget, and
        /// a null widget only stores the data.
        /// </summary>
        public void InitAndFillInSpecificWidget(SalvageDef theSalvageDef, SimGameState theSim, DataManager dm, InventoryItemElement theWidget, int theQuantity, bool isStoreItem = false)
        {
            dataManager = dm;
            simState = theSim;
            salvageDef = theSalvageDef;
            componentDef = theSalvageDef.MechComponentDef;
            quantity = theQuantity;
            if (dm.MechDefs.Exists(salvageDef.Description.Id))
            {
                mechDef = dm.MechDefs.Get(salvageDef.Description.Id);
                chassisDef = mechDef.Chassis;
            }
            if (theWidget != null)
            {
                SetupLook(theWidget);
            }
        }

        /// <summary>
        /// Every element in the master list is hidden before only the full-mech salvage subset is
        /// shown, so a reused widget drops its previous look before text is written.
        /// </summary>
        public override void SetupLook(InventoryItemElement theWidget)
        {
            theWidget.ItemType = MechLabDraggableItemType.SalvagePart;
            if (theWidget != null)
            {
                foreach (var element in theWidget.masterListOfElements)
                {
                    element.SetActive(false);
                }
                foreach (var element in theWidget.fullMechSalvageElements)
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
            // With a chassis, the variant label gets the chassis UI name and the name label gets
            // the variant name; otherwise the name label takes the MechDef UI name, or the salvage
            // UI name when no MechDef was found, and the variant label is emptied.
            if (mechDef != null && mechDef.Chassis != null)
            {
                theWidget.mechVariantText.SetText(mechDef.Chassis.Description.UIName);
                theWidget.mechNameText.SetText(mechDef.Chassis.VariantName);
            }
            else
            {
                theWidget.mechNameText.SetText(mechDef != null ? mechDef.Description.UIName : salvageDef.Description.UIName);
                theWidget.mechVariantText.SetText("");
            }
            theWidget.manufacturerName.SetText("{0}", simState.Constants.Story.DefaultFullMechName);
            if (mechDef != null && mechDef.Chassis != null)
            {
                // A 55-ton chassis renders as "55T"; without a chassis the label shows "??".
                theWidget.mechTonText.SetText("{0}T", mechDef.Chassis.Tonnage);
            }
            else
            {
                theWidget.mechTonText.SetText("??");
            }
            // With no MechDef the icon is left untouched; a MechDef with an icon name uses a
            // sprite from the sprite cache, and one without uses the generic mech-part SVG.
            if (mechDef != null)
            {
                if (!string.IsNullOrEmpty(mechDef.Description.Icon))
                {
                    theWidget.SetIconNotImageActive(false);
                    theWidget.iconMech.sprite = dataManager.SpriteCache.GetSprite(mechDef.Description.Icon);
                }
                else
                {
                    theWidget.SetIconNotImageActive(true);
                    theWidget.icon.vectorGraphics = dataManager.SVGCache.GetAsset("uixSvgIcon_generic_MechPart");
                }
            }
            RefreshItemColor(theWidget);
            RefreshQuantity(theWidget);
            SetMechTooltipData(mechDef, theWidget);
        }

        public override void RefreshItemColor(InventoryItemElement theWidget)
        {
            UIColor uIColor = LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.MechPart.UIColor;
            foreach (var item in theWidget.iconBGColors)
            {
                item.SetUIColor(uIColor);
            }
            theWidget.iconMechBackgroundColor.SetUIColor(UIColor.Black);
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

        /// <summary>
        /// Entries are duplicates only when salvage id, damaged flag and widget item type all
        /// match; the other controller needs a salvageDef, and both need an ItemWidget.
        /// </summary>
        public override bool IsDuplicateContent(InventoryDataObject_BASE otherController)
        {
            if (otherController.salvageDef == null)
            {
                return false;
            }
            if (salvageDef.Description.Id == otherController.salvageDef.Description.Id && salvageDef.Damaged == otherController.salvageDef.Damaged && ItemWidget.ItemType == otherController.ItemWidget.ItemType)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Value per part is the mech cost divided by DefaultMechPartMax with integer division,
        /// e.g. 5,000,000 over 5 gives 1,000,000; a remainder is dropped and a zero maximum throws
        /// DivideByZeroException, and without a MechDef the value is 0.
        /// </summary>
        public override int GetCBillValue()
        {
            if (mechDef != null)
            {
                int defaultMechPartMax = simState.Constants.Story.DefaultMechPartMax;
                return mechDef.Description.Cost / defaultMechPartMax;
            }
            return 0;
        }
    }
}
