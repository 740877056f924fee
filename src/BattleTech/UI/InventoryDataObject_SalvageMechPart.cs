/*
 * Shows salvaged mech parts as an inventory row, with a counter of undamaged parts owned against
 * the configured part maximum. Either Init method stores the salvage entry, the simulation state
 * and the data manager, and looks up a MechDef under the salvage id. It then calls SetupLook,
 * which shows the mech-part element set and runs RefreshInfoOnWidget. The part count is read from
 * the simulation state on every refresh, so RefreshInfo updates the counter after the count
 * changes. InitAndCreate keeps its pooled widget as ItemWidget, while InitAndFillInSpecificWidget
 * only draws onto the supplied one.
 */
using BattleTech.Data;
using ZENVORIA;
using UnityEngine;
using UnityEngine.Events;

namespace BattleTech.UI
{
    public class InventoryDataObject_SalvageMechPart : InventoryDataObject_BASE
    {
        /// <summary>
        /// Supplies the part-name constant, the part maximum and the owned-part count, so the Init
        /// methods must set it before any refresh or value query.
        /// </summary>
        private SimGameState simState;

        public void InitAndCreate(SalvageDef theSalvageDef, SimGameState theSim, DataManager dm, IMechLabDropTarget dropParent, int theQuantity, bool isStoreItem = false)
        {
            dataManager = dm;
            GameObject widgetObject = dataManager.PooledInstantiate(INVENTORY_ELEMENT_PREFAB, BattleTechResourceType.UIModulePrefabs);
            if (widgetObject != null)
            {
                ItemWidget = widgetObject.GetComponent<InventoryItemElement>();
            }
            // SetData binds the pooled widget to this object before any definition is stored;
            // drawing waits for SetupLook.
            ItemWidget.SetData(this, dropParent, theQuantity);
            simState = theSim;
            salvageDef = theSalvageDef;
            componentDef = theSalvageDef.MechComponentDef;
            quantity = theQuantity;
            // The MechDef is looked up under the salvage id; if none exists, mechDef keeps its
            // earlier value and the labels fall back to salvage text.
            if (dm.MechDefs.Exists(salvageDef.Description.Id))
            {
                mechDef = dm.MechDefs.Get(salvageDef.Description.Id);
                chassisDef = mechDef.Chassis;
            }
            SetupLook(ItemWidget);
        }

        /// <summary>
        /// Draws onto the supplied widget without assigning ItemWidget, so RefreshInfo still
        /// targets the earlier ItemWidget; a null widget only stores the data.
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
        /// Master-list elements are all hidden, then the mech-part subset is shown, so no element
        /// from a previous row type stays visible.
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
                foreach (var element in theWidget.mechPartSalvageElements)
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
            // With a chassis, the variant and name labels take the chassis name and variant;
            // otherwise the salvage name goes into mechPartName rather than mechNameText, and the
            // variant label is cleared.
            if (mechDef != null && mechDef.Chassis != null)
            {
                theWidget.mechVariantText.SetText(mechDef.Chassis.Description.UIName);
                theWidget.mechNameText.SetText(mechDef.Chassis.VariantName);
            }
            else
            {
                theWidget.mechPartName.SetText(salvageDef.Description.UIName);
                theWidget.mechVariantText.SetText("");
            }
            // The manufacturer label always shows the configured default mech-part name, whatever
            // the part.
            theWidget.manufacturerName.SetText(simState.Constants.Story.DefaultMechPartName);
            if (mechDef != null && mechDef.Chassis != null)
            {
                theWidget.mechTonText.SetText("{0}T", mechDef.Chassis.Tonnage);
            }
            else
            {
                theWidget.mechTonText.SetText("??");
            }
            string id = salvageDef.Description.Id;
            int defaultMechPartMax = simState.Constants.Story.DefaultMechPartMax;
            // Only undamaged items of this id under the MECHPART type are counted, e.g. 3 owned
            // against a maximum of 5 renders as "3 / 5".
            int itemCount = simState.GetItemCount(id, "MECHPART", SimGameState.ItemCountType.UNDAMAGED_ONLY);
            theWidget.mechPartsNumbersText.SetText("{0} / {1}", itemCount, defaultMechPartMax);
            theWidget.SetIconNotImageActive(true);
            // The vector icon is made active either way, but its graphic is set only when a
            // MechDef exists; otherwise the widget keeps its earlier graphic.
            if (mechDef != null)
            {
                theWidget.icon.vectorGraphics = dataManager.SVGCache.GetAsset("uixSvgIcon_generic_MechPart");
            }
            RefreshItemColor(theWidget);
            RefreshQuantity(theWidget);
            // A new tooltip state is built on each refresh; it carries the MechDef when one was
            // found and is otherwise passed on with no object set.
            Tooltips.ZENVORIATooltipStateData zenvoRiaTooltipStateData = new Tooltips.ZENVORIATooltipStateData();
            if (mechDef != null)
            {
                zenvoRiaTooltipStateData.SetObject(mechDef);
            }
            theWidget.tooltip.SetDefaultStateData(zenvoRiaTooltipStateData);
        }

        public override void RefreshItemColor(InventoryItemElement theWidget)
        {
            // Every mech part uses the single MechPart colour; unlike the full-mech row, no mech
            // background tint is applied.
            UIColor uIColor = LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.MechPart.UIColor;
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
        /// Same per-part value as a full mech: cost divided by DefaultMechPartMax with integer
        /// division, e.g. 900,000 over 4 gives 225,000; a zero maximum throws, and without a
        /// MechDef the value is 0.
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
