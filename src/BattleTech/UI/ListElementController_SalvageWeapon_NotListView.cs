/*
 * Fills an inventory widget with one weapon salvage entry and answers list queries about it. Both
 * init methods store the salvage, its component, and the component cast to WeaponDef, which is
 * null for a non-weapon. SetupLook then shows the weapon element group and calls
 * RefreshInfoOnWidget. That refresh writes name, manufacturer, bonus stats, tonnage, slots, icon,
 * color and tooltip, plus combat stats when a weapon is present. The weapon cast decides whether
 * damage, stability and heat are written, whether the tooltip is enabled, and whether
 * GetCBillValue returns a cost.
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
	public class ListElementController_SalvageWeapon_NotListView : ListElementController_BASE_NotListView {
        /// <summary>
        /// Gets a pooled widget and binds it before the data is stored. SetupLook is called last
        /// because its refresh reads salvageDef, componentDef and weaponDef.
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
			weaponDef = componentDef as WeaponDef;
			quantity = theQuantity;

			SetupLook(ItemWidget);
		}

		// 使用实际窗口创建一个列表元素
		public void InitAndFillInSpecificWidget(SalvageDef theSalvageDef, SimGameState theSim, DataManager dm, InventoryItemElement_NotListView theWidget, int theQuantity, bool isStoreItem = false) {
			// Draws only onto the given widget and does not assign ItemWidget, the widget
			// RefreshInfo redraws.
			dataManager = dm;

			salvageDef = theSalvageDef;
			componentDef = theSalvageDef.MechComponentDef;
			weaponDef = componentDef as WeaponDef;
			quantity = theQuantity;

			if (theWidget != null) {
				SetupLook(theWidget);
			}
		}

		public override void SetupLook(InventoryItemElement_NotListView theWidget) {
			theWidget.ItemType = MechLabDraggableItemType.SalvageWeapon;

			if (theWidget != null) {
				// Hides all element groups, then shows only the weapon group.
				foreach (GameObject listElement in theWidget.masterListOfElements) {
					listElement.SetActive(false);
				}

				foreach (GameObject listElement in theWidget.weaponSalvageElements) {
					listElement.SetActive(true);
				}
				RefreshInfoOnWidget(theWidget);
			}
		}

		public override void RefreshInfo() {
			RefreshInfoOnWidget(ItemWidget);
		}

		// 将其显示在列表中
		public override void RefreshInfoOnWidget(InventoryItemElement_NotListView theWidget) {
			theWidget.itemName.SetText("{0}", salvageDef.Description.UIName);
			theWidget.manufacturerName.SetText("{0}", salvageDef.Description.Manufacturer);


			// Bonus text fills from the first slot. When A is set, A and B go in order; a lone B
			// moves up into the first slot. For example, empty A with B set shows B as stat 1 and
			// leaves stat 2 untouched.
			if (!string.IsNullOrEmpty(componentDef.BonusValueA)) {
				theWidget.bonusStat1.SetText(componentDef.BonusValueA);
				if (!string.IsNullOrEmpty(componentDef.BonusValueB)) {
					theWidget.bonusStat2.SetText(componentDef.BonusValueB);
				}
			} else if (!string.IsNullOrEmpty(componentDef.BonusValueB) && string.IsNullOrEmpty(componentDef.BonusValueA)) {
				theWidget.bonusStat1.SetText(componentDef.BonusValueB);
			}

			if (weaponDef != null) {
				// Multi-shot weapons show the per-shot value times the shot count; for example, 5
				// damage over 4 shots reads "5x4". Stability uses the same form.
				if (weaponDef.ShotsWhenFired > 1) {
					theWidget.damageValue.SetText("{0}x{1}", weaponDef.Damage, weaponDef.ShotsWhenFired);
				} else {
					theWidget.damageValue.SetText("{0}", weaponDef.Damage);
				}
				theWidget.damageValueColor.SetUIColor(UIColor.White);

				if (weaponDef.ShotsWhenFired > 1) {
					theWidget.stabilityValue.SetText("{0}x{1}", weaponDef.Instability, weaponDef.ShotsWhenFired);
				} else {
					theWidget.stabilityValue.SetText("{0}", weaponDef.Instability);
				}
				theWidget.stabilityValueColor.SetUIColor(UIColor.White);

				theWidget.heatValue.SetText("{0}", weaponDef.HeatGenerated);
				theWidget.heatValueColor.SetUIColor(UIColor.White);
			}




			// Tonnage and slots come from the component and are written for every entry, weapon or
			// not.
			theWidget.tonnageValue.SetText("{0}", componentDef.Tonnage);
			theWidget.tonnageValueColor.SetUIColor(UIColor.White);

			theWidget.slotsValue.SetText("{0}", componentDef.InventorySize);
			theWidget.slotsValueColor.SetUIColor(UIColor.White);


			theWidget.SetIconNotImageActive(true);
			// When the salvage description has an icon, the component description's icon key is
			// loaded from the SVG cache. Otherwise the component type's default icon is used.
			if (!string.IsNullOrEmpty(salvageDef.Description.Icon)) {
				theWidget.icon.vectorGraphics = dataManager.SVGCache.GetAsset(componentDef.Description.Icon);
			} else {
				theWidget.icon.vectorGraphics = MechComponentDef.GetComponentTypeIconAsset(componentDef);
			}


			RefreshItemColor(theWidget);
			RefreshQuantity(theWidget);

			// The status icon and highlight frame are always hidden for these rows.
			theWidget.statusIcon.SetActive(false);
			theWidget.highlightFrame.SetActive(false);
			// A fresh tooltip state shows the weapon when the component is a WeaponDef and is
			// disabled otherwise. It replaces the widget's default tooltip state.
			ZENVORIATooltipStateData newTooltipState = new ZENVORIATooltipStateData();
			if (componentDef is WeaponDef) {
				newTooltipState.SetObject(weaponDef);
			}
			else {
				newTooltipState.SetDisabled();
			}
			theWidget.tooltip.SetDefaultStateData(newTooltipState);

		}

		public override void RefreshItemColor(InventoryItemElement_NotListView theWidget) {
			// Color is derived from the component itself rather than chosen by salvage type.
			UIColor color = MechComponentDef.GetUIColor(componentDef);

			foreach (UIColorRefTracker bgColor in theWidget.iconBGColors) {
				bgColor.SetUIColor(color);
			}
		}

		public override void RefreshQuantity(InventoryItemElement_NotListView theWidget) {
			// The quantity element is always hidden for weapon entries.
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
		/// Returns false when the other controller has no salvage. Weapon entries match only other
		/// widgets tagged SalvageWeapon.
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
			// Value is the weapon's full description cost; a non-weapon component yields 0.
			if (weaponDef != null) {
				return weaponDef.Description.Cost;
			}
			return 0;
		}
	}
}
