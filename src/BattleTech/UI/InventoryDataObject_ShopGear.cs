/*
 * Binds one piece of shop equipment to an inventory list widget on the store screen, in either buy
 * or sell mode. Init or InitAndFillInSpecificWidget stores the definitions, quantity and mode on
 * the object. SetupLook then switches the widget to its gear layout and calls RefreshInfoOnWidget,
 * which fills in the name, icon, price, bonus text, background color, quantity and tooltip. The
 * sell flag set at init decides both the price shown and which cost GetCBillValue returns.
 */
using System;
using BattleTech.Data;
using ZENVORIA.Util;
using UnityEngine;
using UnityEngine.Events;

namespace BattleTech.UI {
	public class InventoryDataObject_ShopGear : InventoryDataObject_SHOP {
		private SimGameState simState;
		/// <summary>
		/// Set by Init. When true, the widget shows the item's sell value in gold instead of the
		/// shop's buy price.
		/// </summary>
		private bool isSelling = false;

		/// <summary>
		/// Only stores the references that the refresh methods read later; the widget itself is not
		/// touched until SetupLook runs.
		/// </summary>
		public void Init(MechComponentDef theComponentDef, ShopDefItem theShopDefItem, Shop theShop, SimGameState theSim, DataManager dm,
						 IMechLabDropTarget dropParent, int theQuantity, 
						 bool isInSellMode = false, UnityAction<InventoryItemElement> callback = null) {
			this.dataManager = dm;
			this.simState = theSim;
			this.shop = theShop;
			this.componentDef = theComponentDef;
			this.shopDefItem = theShopDefItem;
			this.isSelling = isInSellMode;
			this.dropTarget = dropParent;
			this.clickCallback = callback;
			
			if (componentDef != null) {
				this.ammoBoxDef = componentDef as AmmunitionBoxDef;
				// Ammo boxes are refreshed with the data manager so that their Ammo data is ready
				// when RefreshItemColor reads the ammo category.
				if (this.ammoBoxDef != null) {
					ammoBoxDef.refreshAmmo(dm);
				}
			}
			
			this.quantity = theQuantity;
			this.draggableItemType = MechLabDraggableItemType.StoreGear;

			ResetVisibilityTags();
		}

		/// <summary>
		/// Sets the component and quantity, and fills the widget at once through SetupLook when one
		/// is given. Shop, shop item, sim state and sell mode are not assigned here.
		/// </summary>
		public void InitAndFillInSpecificWidget(MechComponentDef theDef, SimGameState theSim, DataManager dm, InventoryItemElement theWidget, int theQuantity, bool isStoreItem = false) {
			this.dataManager = dm;
			this.componentDef = theDef;
			
			this.weaponDef = componentDef as WeaponDef;
			if (componentDef != null) {
				this.ammoBoxDef = componentDef as AmmunitionBoxDef;
				if (this.ammoBoxDef != null) {
					ammoBoxDef.refreshAmmo(dm);
				}
			}
			
			this.quantity = theQuantity;
			ResetVisibilityTags();
			this.draggableItemType = MechLabDraggableItemType.StoreGear;
			if (theWidget != null) {
				SetupLook(theWidget);
			}
		}

		/// <summary>
		/// Every shared list element is hidden before the gear-store elements are shown, so the
		/// widget ends up with only the gear layout whatever it displayed before.
		/// </summary>
		public override void SetupLook(InventoryItemElement theWidget) {
			theWidget.ItemType = MechLabDraggableItemType.StoreGear;
			theWidget.SetData(this, dropTarget, quantity, true, clickCallback);
			if (theWidget != null) {
				foreach (GameObject masterListOfElement in theWidget.masterListOfElements) {
					masterListOfElement.SetActive(false);
				}
				foreach (GameObject gearStoreElement in theWidget.gearStoreElements) {
					gearStoreElement.SetActive(true);
				}
				this.RefreshInfoOnWidget(theWidget);
			}
		}

		public override void RefreshInfo() {
		}

		public override void RefreshInfoOnWidget(InventoryItemElement theWidget) {
			theWidget.itemName.SetText(this.componentDef.Description.UIName);
            theWidget.manufacturerName.SetText(this.componentDef.Description.Manufacturer);
			
			theWidget.SetIconNotImageActive(true);
			if (!string.IsNullOrEmpty(this.componentDef.Description.Icon)) {
				theWidget.icon.vectorGraphics = dataManager.SVGCache.GetAsset(this.componentDef.Description.Icon);
			}

			RefreshPriceOnWidget(isSelling, theWidget);

			theWidget.gearBonusText.SetText(componentDef.BonusValueA);
			theWidget.gearBonusTextB.SetText(componentDef.BonusValueB);
			
			this.RefreshItemColor(theWidget);
			this.RefreshQuantity(theWidget);
			this.SetComponentTooltipData(this.componentDef, theWidget);
		}

		public override void RefreshItemColor(InventoryItemElement theWidget) {
			// Equipment color is the default, so component types missing from the switch keep it.
			// Ammo boxes keep it too when no ammo box definition was cast.
			UIColor uicolor = UIManager.Instance.UILookAndColorConstants.Equipment.UIColor;
			// The color follows the shop item's type, mapped to a component type, rather than the
			// component definition itself.
			ComponentType componentType = Shop.ShopItemTypeToComponentType(shopDefItem.Type);
			switch (componentType) {
				case ComponentType.JumpJet:
					uicolor = UIManager.Instance.UILookAndColorConstants.Equipment.UIColor;
					break;
				case ComponentType.Upgrade:
					uicolor = UIManager.Instance.UILookAndColorConstants.Upgrade.UIColor;
					break;
				case ComponentType.HeatSink:
					uicolor = UIManager.Instance.UILookAndColorConstants.HeatSink.UIColor;
					break;
				case ComponentType.AmmunitionBox:
					if (ammoBoxDef != null) {
						uicolor = ammoBoxDef.Ammo.AmmoCategoryValue.GetUIColor();
					}
					break;
			}

			foreach (UIColorRefTracker colorRefTracker in theWidget.iconBGColors) {
				colorRefTracker.SetUIColor(uicolor);
			}
		}

		/// <summary>
		/// Infinite shop items show "Unlimited" in gray. Otherwise the count is white when it is
		/// above zero or equal to int.MinValue and red in every other case, so 3 shows white and 0
		/// shows red. The out-of-stock overlay is cleared on every path.
		/// </summary>
		public override void RefreshQuantity(InventoryItemElement theWidget) {

			if (shopDefItem != null) {
				if (shopDefItem.IsInfinite) {
					theWidget.qtyElement.SetActive(true);
					theWidget.quantityValue.SetText(string.Format("Unlimited"));
					theWidget.quantityValueColor.SetUIColor(UIColor.MedGray);
				} else {
					theWidget.qtyElement.SetActive(true);
					theWidget.quantityValue.SetText(string.Format("{0}", this.quantity));
					theWidget.quantityValueColor.SetUIColor(this.quantity > 0 || this.quantity == int.MinValue
						? UIColor.White
						: UIColor.Red);
				}
			} else {
			
				theWidget.qtyElement.SetActive(true);
				theWidget.quantityValue.SetText(string.Format("{0}", this.quantity));
				theWidget.quantityValueColor.SetUIColor(this.quantity > 0 || this.quantity == int.MinValue
					? UIColor.White
					: UIColor.Red);
			}

			theWidget.SetOutOfStockOverlay(false);
		}

		public override void RefreshPrice(bool isSelling) {
		}

		/// <summary>
		/// The isSelling parameter picks the branch, but GetCBillValue checks the field. The shop
		/// item's SellCost therefore appears only when the field is also true and a shop item
		/// exists; otherwise the definition's Cost is shown.
		/// </summary>
		public void RefreshPriceOnWidget(bool isSelling, InventoryItemElement theWidget) {
			int sellCBillValue = this.GetCBillValue();
			int priceForWidget;
			
			if (isSelling) {
				priceForWidget = sellCBillValue;
				
				theWidget.storeValueText.SetText(SimGameState.GetCBillString(priceForWidget));
				
				theWidget.SetSellTextColor(UIColor.Gold);
			} else {
				// The shop's normal price is compared with current funds. A price equal to funds,
				// for example 50000 against 50000, stays white; only a higher price turns red.
				int price = shop.GetPrice(shopDefItem, Shop.PurchaseType.Normal, shop.ThisShopType);
				if (price > simState.Funds) {
					theWidget.SetSellTextColor(UIColor.Red);
				} else {
					theWidget.SetSellTextColor(UIColor.White);
				}
				theWidget.storeValueText.SetText(SimGameState.GetCBillString(price));
				
			}
		}

		public override void CleanUp() {
		}

		public void ClearAllEverything() {
		}

		public override string GetName() {
			return componentDef.Description.UIName;
		}

		public override string GetId() {
			return componentDef.Description.Id;
		}

		/// <summary>
		/// Two entries match when they share the definition Id, their shop items' damaged flag and
		/// the draggable type. A damaged and an intact copy of the same component therefore stay
		/// separate.
		/// </summary>
		public override bool IsDuplicateContent(InventoryDataObject_BASE otherController) {
			if (otherController.componentDef != null) {
				if (this.componentDef.Description.Id == otherController.componentDef.Description.Id && shopDefItem.IsDamaged == otherController.shopDefItem.IsDamaged) {
					if (this.draggableItemType == otherController.draggableItemType) {
						return true;
					}
				}
			}

			return false;
		}

		/// <summary>
		/// Returns 0 without a component. In sell mode with a shop item it returns that item's
		/// SellCost; otherwise it returns the definition's Cost.
		/// </summary>
		public override int GetCBillValue() {
			if (componentDef != null) {
				if (isSelling && shopDefItem != null) {
					return shopDefItem.SellCost;
				}
				return this.componentDef.Description.Cost;
			}
			return 0;
		}
	}
}
