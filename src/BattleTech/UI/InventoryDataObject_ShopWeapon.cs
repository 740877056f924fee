/*
 * Binds one weapon offered in a store to an inventory list widget, in either buy or sell mode.
 * Init or InitAndFillInSpecificWidget stores the weapon definition, quantity and mode. SetupLook
 * switches the widget to its weapon layout and calls RefreshInfoOnWidget, which fills in the name,
 * icon, price, color, quantity and tooltip, and hides the status and highlight parts. Every
 * display read goes through weaponDef, and the sell flag from Init decides both the price shown
 * and the value GetCBillValue returns.
 */
using BattleTech.Data;
using ZENVORIA.Util;
using UnityEngine;
using UnityEngine.Events;

namespace BattleTech.UI {
	public class InventoryDataObject_ShopWeapon : InventoryDataObject_SHOP {
		private SimGameState simState;
		private bool isSelling = false;

		/// <summary>
		/// Assigns weaponDef but not componentDef; the display, identity and cost methods all read
		/// weaponDef.
		/// </summary>
		public void Init(WeaponDef theWeaponDef,  ShopDefItem theShopDefItem, Shop theShop,
						 SimGameState theSim, DataManager dm, IMechLabDropTarget dropParent, int theQuantity, 
						 bool isInSellMode = false, UnityAction<InventoryItemElement> callback = null) {
			
			dataManager = dm;
			simState = theSim;
			shopDefItem = theShopDefItem;
			shop = theShop;

			weaponDef = theWeaponDef;

			quantity = theQuantity;
			dropTarget = dropParent;
			clickCallback = callback;
			this.isSelling = isInSellMode;
			clickCallback = callback;

			ResetVisibilityTags();
			draggableItemType = MechLabDraggableItemType.StoreWeapon;
		}

		/// <summary>
		/// weaponDef is the "as" cast of the given definition, so it is null for any definition
		/// that is not a WeaponDef. Shop, shop item, sim state and sell mode are not assigned here.
		/// </summary>
		public void InitAndFillInSpecificWidget(MechComponentDef theDef, SimGameState theSim, DataManager dm, InventoryItemElement theWidget, int theQuantity, bool isStoreItem = false) {
			this.dataManager = dm;
			this.componentDef = theDef;

			this.weaponDef = componentDef as WeaponDef;
			
			quantity = theQuantity;
			ResetVisibilityTags();
			this.draggableItemType = MechLabDraggableItemType.StoreWeapon;
			if (theWidget != null) {
				SetupLook(theWidget);
			}
		}

		/// <summary>
		/// Every shared list element is hidden before the weapon-store elements are shown, so only
		/// the weapon layout remains visible.
		/// </summary>
		public override void SetupLook(InventoryItemElement theWidget) {
			theWidget.ItemType = MechLabDraggableItemType.StoreWeapon;
			theWidget.SetData(this, dropTarget, quantity, true, clickCallback);
			if (theWidget != null) {
				foreach (GameObject masterListOfElement in theWidget.masterListOfElements) {
					masterListOfElement.SetActive(false);
				}
				foreach (GameObject weaponStoreElement in theWidget.weaponStoreElements) {
					weaponStoreElement.SetActive(true);
				}
				this.RefreshInfoOnWidget(theWidget);
			}
		}

		public override void RefreshInfo() {
		}

		public override void RefreshInfoOnWidget(InventoryItemElement theWidget) {
			theWidget.itemName.SetText(this.weaponDef.Description.UIName);
			theWidget.manufacturerName.SetText(this.weaponDef.Description.Manufacturer);
			theWidget.SetIconNotImageActive(true);
			// Without an icon name in the description, the icon falls back to the generic asset
			// for the weapon's component type.
			if (!string.IsNullOrEmpty(this.weaponDef.Description.Icon)) {
				theWidget.icon.vectorGraphics = dataManager.SVGCache.GetAsset(this.weaponDef.Description.Icon);
			} else {
				theWidget.icon.vectorGraphics = MechComponentDef.GetComponentTypeIconAsset(this.weaponDef);
			}

			RefreshPriceOnWidget(isSelling, theWidget);

			this.RefreshItemColor(theWidget);
			this.RefreshQuantity(theWidget);
			// The status icon and highlight frame are turned off on every refresh.
			theWidget.statusIcon.SetActive(false);
			theWidget.highlightFrame.SetActive(false);
			this.SetComponentTooltipData(this.weaponDef, theWidget);
		}

		public override void RefreshItemColor(InventoryItemElement theWidget) {
			// The background color is derived from the weapon definition itself, not from the shop
			// item's type.
			UIColor uicolor = MechComponentDef.GetUIColor(this.weaponDef);
			foreach (UIColorRefTracker colorRefTracker in theWidget.iconBGColors) {
				colorRefTracker.SetUIColor(uicolor);
			}
		}

		/// <summary>
		/// Infinite items read "Unlimited" in gray. Otherwise counts above zero, or exactly
		/// int.MinValue, are white and other counts red, so 0 is red. The out-of-stock overlay is
		/// always cleared.
		/// </summary>
		public override void RefreshQuantity(InventoryItemElement theWidget) {

			if (shopDefItem != null) {
				if (shopDefItem.IsInfinite) {
					theWidget.qtyElement.SetActive(true);
					theWidget.quantityValue.SetText("Unlimited");
					theWidget.quantityValueColor.SetUIColor(UIColor.MedGray);
				} else {
					theWidget.qtyElement.SetActive(true);
					theWidget.quantityValue.SetText("{0}", new object[]{
						this.quantity
					});
					theWidget.quantityValueColor.SetUIColor(this.quantity > 0 || this.quantity == int.MinValue
						? UIColor.White
						: UIColor.Red);
				}
			} else {
			
				theWidget.qtyElement.SetActive(true);
				theWidget.quantityValue.SetText("{0}", new object[]{
					this.quantity
				});
				theWidget.quantityValueColor.SetUIColor(this.quantity > 0 || this.quantity == int.MinValue
					? UIColor.White
					: UIColor.Red);
			}

			theWidget.SetOutOfStockOverlay(false);
		}

		public override void RefreshPrice(bool isSelling) {
		}

		/// <summary>
		/// Sell mode shows GetCBillValue in gold, which uses SellCost only when the sell field is
		/// set and a shop item exists. Buy mode turns the shop's normal price red only when it
		/// exceeds funds.
		/// </summary>
		public void RefreshPriceOnWidget(bool isSelling, InventoryItemElement theWidget) {
			int sellCBillValue = this.GetCBillValue();
			int priceForWidget;

			if (isSelling) {
				priceForWidget = sellCBillValue;
				
				theWidget.storeValueText.SetText(SimGameState.GetCBillString(priceForWidget));

				theWidget.SetSellTextColor(UIColor.Gold);
			} else {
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
			return weaponDef.Description.UIName;
		}

		public override string GetId() {
			return weaponDef.Description.Id;
		}

		/// <summary>
		/// Two entries match on weapon Id and draggable type; the shop item's damaged flag plays no
		/// part.
		/// </summary>
		public override bool IsDuplicateContent(InventoryDataObject_BASE otherController) {
			if (otherController.weaponDef != null) {
				if (this.weaponDef.Description.Id == otherController.weaponDef.Description.Id) {
					if (this.draggableItemType == otherController.draggableItemType) {
						return true;
					}
				}
			}

			return false;
		}

		/// <summary>
		/// Returns 0 without a weapon. In sell mode with a shop item it returns that item's
		/// SellCost; otherwise it returns the weapon's description Cost.
		/// </summary>
		public override int GetCBillValue() {
			if (weaponDef != null) {
				if (isSelling && shopDefItem != null) {
					return shopDefItem.SellCost;
				}
				return this.weaponDef.Description.Cost;
			}
			return 0;
		}
	}
}
