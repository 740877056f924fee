/*
 * Fills a pooled inventory widget with one full-mech salvage entry and answers list queries about
 * it. Both init methods store the salvage and its component. When DataManager has a MechDef under
 * the salvage ID, they also store that mech and its chassis. SetupLook then switches the widget to
 * its full-mech element group and calls RefreshInfoOnWidget, which writes names, tonnage, owned
 * count, icon, colors and tooltip. The stored SimGameState is read during that refresh and in
 * GetCBillValue, so it must be set before SetupLook runs.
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
	public class ListElementController_SalvageFullMech_NotListView : ListElementController_BASE_NotListView {
		// 真实模拟
		SimGameState simState;

		/// <summary>
		/// Pulls a widget from the UI prefab pool and binds it to this controller and the drop
		/// target, then records the data. SetupLook comes last because the refresh it triggers
		/// reads salvageDef, mechDef and simState.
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

			// A salvage ID with no matching MechDef leaves mechDef and chassisDef unset, so the
			// refresh falls back to the salvage description and shows "??" for tonnage.
			if (dm.MechDefs.Exists(salvageDef.Description.Id)) {
				mechDef = dm.MechDefs.Get(salvageDef.Description.Id);
				chassisDef = mechDef.Chassis;
			}

			SetupLook(ItemWidget);
		}

		// 使用实际窗口创建一个列表元素
		public void InitAndFillInSpecificWidget(SalvageDef theSalvageDef, SimGameState theSim, DataManager dm, InventoryItemElement_NotListView theWidget, int theQuantity, bool isStoreItem = false) {
			// Unlike InitAndCreate, this does not assign ItemWidget and draws only onto the widget
			// passed in; RefreshInfo still targets ItemWidget.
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
				// Turns off every element group first, then turns on only the full-mech group, so
				// no other item type's fields stay visible.
				foreach (GameObject listElement in theWidget.masterListOfElements) {
					listElement.SetActive(false);
				}

				foreach (GameObject listElement in theWidget.fullMechSalvageElements) {
					listElement.SetActive(true);
				}
				RefreshInfoOnWidget(theWidget);
			}
		}

		public override void RefreshInfo() {
			RefreshInfoOnWidget(ItemWidget);
		}

		public override void RefreshInfoOnWidget(InventoryItemElement_NotListView theWidget) {

			// With a chassis, the chassis UI name goes in the variant field and the variant name
			// in the name field. Without one, the mech's UI name (or else the salvage's) is shown
			// and the variant is blanked.
			if (mechDef != null && mechDef.Chassis != null) {
				theWidget.mechVariantText.SetText(mechDef.Chassis.Description.UIName);
				theWidget.mechNameText.SetText(mechDef.Chassis.VariantName);
			} else {
				theWidget.mechNameText.SetText(mechDef != null ? mechDef.Description.UIName : salvageDef.Description.UIName);
				theWidget.mechVariantText.SetText("");
			}
			theWidget.manufacturerName.SetText(simState.Constants.Story.DefaultFullMechName);
			if (mechDef != null && mechDef.Chassis != null) {
				theWidget.mechTonText.SetText("{0}T", mechDef.Chassis.Tonnage);
			} else {
				theWidget.mechTonText.SetText("??");
			}


			string theID = salvageDef.Description.Id;

			// 当前部队数量
			int activeCount = 0;
			// Owned count is the mechs in ActiveMechs and ReadyingMechs whose ID equals the
			// salvage ID, plus undamaged stored items under the chassis ID. For example, 1 active,
			// 1 readying and 2 stored show "4".
			foreach (MechDef mech in simState.ActiveMechs.Values) {
				if (mech.Description.Id == theID) {
					activeCount += 1;
				}
			}
			// 机甲实验室及草图数量
			foreach (MechDef mech in simState.ReadyingMechs.Values) {
				if (mech.Description.Id == theID) {
					activeCount += 1;
				}
			}


			// With no mechDef the stored count is 0, so only matching active and readying mechs
			// are counted.
			int itemCount = mechDef != null ? simState.GetItemCount(mechDef.ChassisID, "MechDef", SimGameState.ItemCountType.UNDAMAGED_ONLY) : 0;

			theWidget.mechPartsNumbersText.SetText("{0}", activeCount + itemCount);


			if (mechDef != null) {
				// A sprite icon is used when the mech has one; otherwise the vector icon is turned
				// on with the generic mech part graphic. Without a mechDef the icon is left as it
				// was.
				if (!string.IsNullOrEmpty(mechDef.Description.Icon)) {
					theWidget.SetIconNotImageActive(false);
					theWidget.iconMech.sprite = dataManager.SpriteCache.GetSprite(mechDef.Description.Icon);
				} else {
					theWidget.SetIconNotImageActive(true);
					theWidget.icon.vectorGraphics = dataManager.SVGCache.GetAsset("uixSvgIcon_generic_MechPart");
				}
			}

			RefreshItemColor(theWidget);
			RefreshQuantity(theWidget);

			SetMechTooltipData(mechDef);
		}

		/// <summary>
		/// Paints all icon backgrounds in the mech part color and sets the mech icon backdrop to
		/// black.
		/// </summary>
		public override void RefreshItemColor(InventoryItemElement_NotListView theWidget) {
			UIColor color = LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.MechPart.UIColor;

			foreach (UIColorRefTracker bgColor in theWidget.iconBGColors) {
				bgColor.SetUIColor(color);
			}
			theWidget.iconMechBackgroundColor.SetUIColor(UIColor.Black);
		}

		public override void RefreshQuantity(InventoryItemElement_NotListView theWidget) {
			// The quantity element is always hidden, so the stored quantity is never drawn for
			// this entry.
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
		/// Full-mech and mech-part controllers both tag their widgets SalvagePart, so between those
		/// two only ID and Damaged tell entries apart. Returns false when the other controller has
		/// no salvage.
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
		/// Value is the mech cost divided by DefaultMechPartMax using integer division; for
		/// example, cost 1,000,001 with max 5 gives 200,000. The max must be nonzero. Without a
		/// mechDef the value is 0.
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
