/*
 * Fills an inventory widget with one mech-part salvage entry: the part's mech name, tonnage, and
 * how many matching parts are held out of the part maximum. Both init methods store the salvage
 * and its component. When DataManager has a MechDef under the salvage ID, they also store the mech
 * and its chassis. SetupLook then shows the mech-part element group and calls RefreshInfoOnWidget.
 * SimGameState is read during refresh for the label, the part maximum and the stored count, and
 * again in GetCBillValue.
 */
using ZENVORIA;
using ZENVORIA.Collections;
using Localize;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using BattleTech.Data;
using BattleTech.UI.Tooltips;

namespace BattleTech.UI {
	public class ListElementController_SalvageMechPart_NotListView : ListElementController_BASE_NotListView {
		// 真实模拟
		SimGameState simState;

        /// <summary>
        /// Pulls a pooled widget and binds it first. SetupLook comes last because the refresh reads
        /// salvageDef, mechDef and simState.
        /// </summary>
        public void InitAndCreate(SalvageDef theSalvageDef, SimGameState theSim, DataManager dm, IMechLabDropTarget dropParent, int theQuantity, bool isStoreItem = false) {
			dataManager = dm;

			GameObject displayObject = dataManager.PooledInstantiate(INVENTORY_ELEMENT_PREFAB_NotListView, BattleTechResourceType.UIModulePrefabs, null, null, null);
			if (displayObject != null) {
				ItemWidget = displayObject.GetComponent<InventoryItemElement_NotListView>();
			}

			ItemWidget.SetData(this, dropParent, theQuantity, false);

			simState = theSim;
			salvageDef = theSalvageDef;
			componentDef = theSalvageDef.MechComponentDef;
			quantity = theQuantity;

			if (dm.MechDefs.Exists(salvageDef.Description.Id)) {
				mechDef = dm.MechDefs.Get(salvageDef.Description.Id);
				chassisDef = mechDef.Chassis;
			}

			SetupLook(ItemWidget);
		}

		// 使用实际窗口创建一个列表元素
		public void InitAndFillInSpecificWidget(SalvageDef theSalvageDef, SimGameState theSim, DataManager dm, InventoryItemElement_NotListView theWidget, int theQuantity, bool isStoreItem = false) {
			// Draws only onto the given widget; ItemWidget, which RefreshInfo uses, is not
			// assigned here.
			dataManager = dm;
			simState = theSim;
			salvageDef = theSalvageDef;
			componentDef = theSalvageDef.MechComponentDef;
			quantity = theQuantity;

			if (dm.MechDefs.Exists(salvageDef.Description.Id)) {
				mechDef = dm.MechDefs.Get(salvageDef.Description.Id);
				chassisDef = mechDef.Chassis;
			}

			if (theWidget != null) {
				SetupLook(theWidget);
			}


		}

		public override void SetupLook(InventoryItemElement_NotListView theWidget) {
			theWidget.ItemType = MechLabDraggableItemType.SalvagePart;


			if (theWidget != null) {
				// Turns off all element groups, then turns on only the mech-part group.
				foreach (GameObject listElement in theWidget.masterListOfElements) {
					listElement.SetActive(false);
				}

				foreach (GameObject listElement in theWidget.mechPartSalvageElements) {
					listElement.SetActive(true);
				}
				RefreshInfoOnWidget(theWidget);
			}
		}

		public override void RefreshInfo() {
			RefreshInfoOnWidget(ItemWidget);
		}

		public override void RefreshInfoOnWidget(InventoryItemElement_NotListView theWidget) {

			
            // Without a chassis, the salvage UI name goes into the part name field instead of the
            // mech name field, and the variant text is cleared.
            if (mechDef != null && mechDef.Chassis != null) {
				theWidget.mechVariantText.SetText(mechDef.Chassis.Description.UIName);
				theWidget.mechNameText.SetText(mechDef.Chassis.VariantName);
			} else {
				theWidget.mechPartName.SetText(salvageDef.Description.UIName);
				theWidget.mechVariantText.SetText("");
			}
			theWidget.manufacturerName.SetText(simState.Constants.Story.DefaultMechPartName);
			if (mechDef != null && mechDef.Chassis != null) {
				theWidget.mechTonText.SetText("{0}T", mechDef.Chassis.Tonnage);
			} else {
				theWidget.mechTonText.SetText("??");
			}
			
		

			// The stored count is looked up as a MECHPART item under the mech ID, or under the
			// salvage ID when no mechDef exists, counting undamaged items only. For example, 3
			// held with a max of 5 shows "3 / 5".
			string theID = mechDef != null ? mechDef.Description.Id : salvageDef.Description.Id;
			int max = simState.Constants.Story.DefaultMechPartMax;

            int activeInStore = simState.GetItemCount(theID, "MECHPART", SimGameState.ItemCountType.UNDAMAGED_ONLY);

			theWidget.mechPartsNumbersText.SetText("{0} / {1}", activeInStore, max);


			// The vector icon is enabled for every entry, but the generic mech part graphic is set
			// only when a mechDef was found.
			theWidget.SetIconNotImageActive(true);
			if (mechDef != null) {
				theWidget.icon.vectorGraphics = dataManager.SVGCache.GetAsset("uixSvgIcon_generic_MechPart");
			}

			RefreshItemColor(theWidget);
			RefreshQuantity(theWidget);


			SetMechTooltipData(mechDef);
		}

		/// <summary>
		/// Paints all icon backgrounds in the mech part color. Unlike the full-mech entry, it
		/// leaves the mech icon backdrop unchanged.
		/// </summary>
		public override void RefreshItemColor(InventoryItemElement_NotListView theWidget) {
			UIColor color = LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.MechPart.UIColor;

			foreach (UIColorRefTracker bgColor in theWidget.iconBGColors) {
				bgColor.SetUIColor(color);
			}
		}

		public override void RefreshQuantity(InventoryItemElement_NotListView theWidget) {
			theWidget.qtyElement.SetActive(false);
		}

		public override void CleanUp() {

		}

		public void ClearAllEverything() {
			ItemWidget.ClearEverything();
		}

		public override string GetName() {
			return salvageDef.Description.UIName;
		}

		public override string GetId() {
			return salvageDef.Description.Id;
		}

		/// <summary>
		/// Returns false when the other controller has no salvage. The SalvagePart type is shared
		/// with full-mech entries.
		/// </summary>
		public override bool IsDuplicateContent(ListElementController_BASE_NotListView otherController) {
			// Equal if IDs are the same, and both damaged and not damaged
			if (otherController.salvageDef != null &&
					this.salvageDef.Description.Id == otherController.salvageDef.Description.Id &&
					this.salvageDef.Damaged == otherController.salvageDef.Damaged &&
					this.ItemWidget.ItemType == otherController.ItemWidget.ItemType
				) {
				return true;
			}
			return false;
		}

		/// <summary>
		/// A part is worth the mech cost divided by DefaultMechPartMax using integer division; for
		/// example, 900,000 over 5 gives 180,000 and 7 over 2 gives 3. The max must be nonzero, and
		/// with no mechDef the value is 0.
		/// </summary>
		public override int GetCBillValue() {
			if (mechDef != null) {
				int max = simState.Constants.Story.DefaultMechPartMax;
				return (mechDef.Description.Cost/max) ;
			} else {
				return 0;
			}
		}

	}
}
