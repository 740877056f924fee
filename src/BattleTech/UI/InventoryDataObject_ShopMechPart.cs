/*
 * Binds one mech part offered in a store to an inventory list widget, in either buy or sell mode.
 * Init stores the mech definition, its chassis, the shop item and the quantity. SetupLook switches
 * the widget to its mech-part layout, sets the cannot-purchase overlay from the sim state, and
 * calls RefreshInfoOnWidget to fill in the names, tonnage, price, icon, color, quantity and
 * tooltip. The sell flag from Init decides both the price shown and the value GetCBillValue
 * returns.
 */
using BattleTech.Data;
using ZENVORIA.Util;
using UnityEngine;
using UnityEngine.Events;

namespace BattleTech.UI {
	public class InventoryDataObject_ShopMechPart : InventoryDataObject_SHOP {
		private SimGameState simState;
		private bool isSelling = false;

		/// <summary>
		/// theMechDef must be non-null, because its Chassis is read immediately.
		/// </summary>
		public void Init(MechDef theMechDef, ShopDefItem theShopDefItem, 
						 Shop theShop, SimGameState theSim, DataManager dm, 
						 IMechLabDropTarget dropParent, int theQuantity, bool isSellingMode  = false, UnityAction<InventoryItemElement> callback = null) {
			this.dataManager = dm;

			dataManager = dm;
			simState = theSim;
			shop = theShop;
			quantity = theQuantity;
			dropTarget = dropParent;
			clickCallback = callback;
			
			this.mechDef = theMechDef;
			this.chassisDef = mechDef.Chassis;
			this.shopDefItem = theShopDefItem;
			this.isSelling = isSellingMode;
			
			ResetVisibilityTags();
			this.draggableItemType = MechLabDraggableItemType.StorePart;
		}

		public override void SetupLook(InventoryItemElement theWidget) {
			theWidget.ItemType = MechLabDraggableItemType.StorePart;
			theWidget.SetData(this, dropTarget, quantity, true, clickCallback);
			// The cannot-purchase overlay is on exactly when the sim reports being in the mech lab
			// store.
			if (simState.InMechLabStore()) {
				theWidget.SetCannotPurchaseInStoreOverlay(true);
			} else {
				theWidget.SetCannotPurchaseInStoreOverlay(false);
			}

			if (theWidget != null) {
				foreach (GameObject masterListOfElement in theWidget.masterListOfElements) {
					masterListOfElement.SetActive(false);
				}
				foreach (GameObject mechPartStoreElement in theWidget.mechPartStoreElements) {
					mechPartStoreElement.SetActive(true);
				}
				this.RefreshInfoOnWidget(theWidget);
			}
		}

		public override void RefreshInfo() {
		}

		public override void RefreshInfoOnWidget(InventoryItemElement theWidget) {
			// With a chassis, the variant and name fields show the chassis UI name and variant
			// name. Without one, the part-name field gets the mech's own UI name and the variant
			// text is blanked.
			if (this.mechDef.Chassis != null) {
				theWidget.mechVariantText.SetText(this.mechDef.Chassis.Description.UIName);
				theWidget.mechNameText.SetText(this.mechDef.Chassis.VariantName);
			} else {
				theWidget.mechPartName.SetText(this.mechDef.Description.UIName);
				theWidget.mechVariantText.SetText("");
			}
			// The manufacturer line always shows the story constant for the default mech part
			// name, not anything taken from the mech.
			theWidget.manufacturerName.SetText(this.simState.Constants.Story.DefaultMechPartName);
			if (this.mechDef != null && this.mechDef.Chassis != null) {
				// Tonnage gets a trailing T, so a 55-ton chassis reads "55T"; without a chassis
				// the field shows "??".
				theWidget.mechTonText.SetText("{0}T", new object[]{mechDef.Chassis.Tonnage});
			} else {
				theWidget.mechTonText.SetText("??");
			}
			
			RefreshPriceOnWidget(isSelling, theWidget);

			theWidget.SetIconNotImageActive(true);
			// Every mech part uses the same generic part icon, regardless of its definition.
			if (this.mechDef != null)
				theWidget.icon.vectorGraphics = dataManager.SVGCache.GetAsset("uixSvgIcon_generic_MechPart");

			this.RefreshItemColor(theWidget);
			this.RefreshQuantity(theWidget);
			this.SetMechTooltipData(this.mechDef, theWidget);
		}

		public override void RefreshItemColor(InventoryItemElement theWidget) {
			// All mech parts share one background color taken from the look-and-color constants.
			UIColor uicolor = UIManager.Instance.UILookAndColorConstants.MechPart.UIColor;
			foreach (UIColorRefTracker colorRefTracker in theWidget.iconBGColors) {
				colorRefTracker.SetUIColor(uicolor);
			}
		}

		/// <summary>
		/// Infinite items read "Unlimited" in gray. Otherwise counts above zero, or exactly
		/// int.MinValue, are white and any other count is red, so 0 is red. The out-of-stock
		/// overlay is always cleared.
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
		/// Sell mode shows GetCBillValue in gold. Buy mode shows the shop's normal price, in red
		/// only when it exceeds current funds; a price equal to funds stays white.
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
			return mechDef.Description.UIName;
		}

		public override string GetId() {
			return mechDef.Description.Id;
		}

		/// <summary>
		/// Matches on mech Id and draggable type only; the shop item's damaged flag is not compared
		/// here.
		/// </summary>
		public override bool IsDuplicateContent(InventoryDataObject_BASE otherController) {
			if (otherController.mechDef != null) {
				if (this.mechDef.Description.Id == otherController.mechDef.Description.Id) {
					if (this.draggableItemType == otherController.draggableItemType) {
						return true;
					}
				}
			}

			return false;
		}

		/// <summary>
		/// Returns 0 without a mech. In sell mode with a shop item it returns that item's SellCost;
		/// otherwise it returns the mech's part cost.
		/// </summary>
		public override int GetCBillValue() {
			if (mechDef != null) {
				if (isSelling && shopDefItem != null) {
					return shopDefItem.SellCost;
				}
				return this.mechDef.SimGameMechPartCost;
			} 
			return 0;
		}


	}
}
