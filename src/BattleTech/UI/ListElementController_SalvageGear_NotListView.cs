/*
 * Fills an inventory widget with one gear salvage entry and answers list queries about it. Both
 * init methods store the salvage and its component. When the component is an ammo box they keep it
 * as one and call refreshAmmo on it. They then run SetupLook, which shows the gear element group
 * and refreshes name, manufacturer, icon, bonus values, color and tooltip. The ammo step comes
 * before SetupLook because RefreshItemColor reads the ammo box's Ammo category to pick its color.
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
	public class ListElementController_SalvageGear_NotListView : ListElementController_BASE_NotListView {

		/// <summary>
		/// Takes a widget from the UI prefab pool and binds it before the data is stored. SetupLook
		/// is called last since its refresh reads salvageDef and componentDef.
		/// </summary>
		public void InitAndCreate(SalvageDef theSalvageDef, SimGameState theSim, DataManager dm, IMechLabDropTarget dropParent, int theQuantity, bool isStoreItem = false) {
			dataManager = dm;

			GameObject displayObject = dataManager.PooledInstantiate(INVENTORY_ELEMENT_PREFAB_NotListView, BattleTechResourceType.UIModulePrefabs, null, null, null);
			if (displayObject != null) {
				ItemWidget = displayObject.GetComponent<InventoryItemElement_NotListView>();
			}

			ItemWidget.SetData(this, dropParent, theQuantity, false);

			salvageDef = theSalvageDef;
			componentDef = theSalvageDef.MechComponentDef;

			if (componentDef != null) {
				// The as-cast leaves ammoBoxDef null for any other component, and RefreshItemColor
				// uses the ammo color only when the cast succeeded.
				ammoBoxDef = componentDef as AmmunitionBoxDef;

				if (ammoBoxDef != null) {
					ammoBoxDef.refreshAmmo(dm);
				}
			}

			quantity = theQuantity;

			SetupLook(ItemWidget);
		}

		// 使用实际窗口创建一个列表元素
		public void InitAndFillInSpecificWidget(SalvageDef theSalvageDef, SimGameState theSim, DataManager dm, InventoryItemElement_NotListView theWidget, int theQuantity, bool isStoreItem = false) {
			dataManager = dm;
			// Here the passed widget also becomes ItemWidget, so later RefreshInfo calls redraw
			// this same widget.
			ItemWidget = theWidget;

			salvageDef = theSalvageDef;
			componentDef = theSalvageDef.MechComponentDef;

			if (componentDef != null) {
				ammoBoxDef = componentDef as AmmunitionBoxDef;

				if (ammoBoxDef != null) {
					ammoBoxDef.refreshAmmo(dm);
				}
			}

			quantity = theQuantity;

			if (theWidget != null) {
				SetupLook(theWidget);
			}
		}

		public override void SetupLook(InventoryItemElement_NotListView theWidget) {
			theWidget.ItemType = MechLabDraggableItemType.SalvageGear;

			if (theWidget != null) {
				// Hides all element groups, then shows just the gear group.
				foreach (GameObject listElement in theWidget.masterListOfElements) {
					listElement.SetActive(false);
				}

				foreach (GameObject listElement in theWidget.gearSalvageElements) {
					listElement.SetActive(true);
				}
				RefreshInfoOnWidget(theWidget);
			}
		}

		// 调用这个方法，将实际库存信息更新到列表元素上
		public override void RefreshInfo() {
			RefreshInfoOnWidget(ItemWidget);
		}

		public override void RefreshInfoOnWidget(InventoryItemElement_NotListView theWidget) {

			theWidget.itemName.SetText("{0}", salvageDef.Description.UIName);
			theWidget.manufacturerName.SetText("{0}", salvageDef.Description.Manufacturer);
			

			theWidget.SetIconNotImageActive(true);
			// When the salvage has no icon key, the vector icon keeps whatever graphic it already
			// held.
			if (!string.IsNullOrEmpty(salvageDef.Description.Icon)) {
				theWidget.icon.vectorGraphics = dataManager.SVGCache.GetAsset(salvageDef.Description.Icon);
			}


			// Both bonus values are written as given, including empty ones, unlike the weapon
			// entry, which shifts a lone B into the first slot.
			theWidget.gearBonusText.SetText("{0}", componentDef.BonusValueA);
			theWidget.gearBonusTextB.SetText("{0}", componentDef.BonusValueB);


			RefreshItemColor(theWidget);
			RefreshQuantity(theWidget);



			SetComponentTooltipData(componentDef);
		}

		public override void RefreshItemColor(InventoryItemElement_NotListView theWidget) {
			UIColor color = LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.Equipment.UIColor;

			// Starts from the equipment color. Jump jets keep it, upgrades and heat sinks get
			// their own colors, and an ammo box takes its ammo category color. Any other type
			// stays at the equipment color.
			switch (salvageDef.ComponentType) {
				case ComponentType.JumpJet:
					color = LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.Equipment.UIColor;
					break;
				case ComponentType.Upgrade:
					color = LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.Upgrade.UIColor;
					break;
				case ComponentType.HeatSink:
					color = LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.HeatSink.UIColor;
					break;
				case ComponentType.AmmunitionBox:
					if (ammoBoxDef != null) {
						color = ammoBoxDef.Ammo.AmmoCategoryValue.GetUIColor();
					}
					break;
			}

			foreach (UIColorRefTracker bgColor in theWidget.iconBGColors) {
				bgColor.SetUIColor(color);
			}
		}

		public override void RefreshQuantity(InventoryItemElement_NotListView theWidget) {
			// The quantity element is always hidden for gear entries.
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
		/// Also returns false when the other controller's salvage is null.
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

		public override int GetCBillValue() {
			// Gear value is the full salvage description cost, with no per-part division. It is 0
			// when no salvage is set.
			if (salvageDef != null) {
				return salvageDef.Description.Cost;
			}
			return 0;
		}
	}
}
