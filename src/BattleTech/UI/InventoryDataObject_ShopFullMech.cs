/*
 * Shows a whole mech that a shop offers, or that is being sold to it, as an inventory row with
 * price and stock. Init only stores the mech, shop entry, shop, simulation state, drop target,
 * click callback and selling flag. Nothing is drawn until SetupLook binds a widget to this object
 * and runs RefreshInfoOnWidget. That method fills labels and icon, then RefreshPriceOnWidget
 * writes either the sell value or the shop's buy price, and RefreshQuantity shows the stock.
 * RefreshInfo and RefreshPrice have empty bodies, so redraws go through SetupLook or
 * RefreshInfoOnWidget.
 */
using BattleTech.UI.Tooltips;
using ZENVORIA;
using UnityEngine.Events;

namespace BattleTech.UI
{
    public class InventoryDataObject_ShopFullMech : InventoryDataObject_SHOP
    {
        /// <summary>
        /// Supplies the mech-lab-store check, story constants and current funds, so Init must run
        /// before SetupLook.
        /// </summary>
        private SimGameState simState;

        /// <summary>
        /// Set in Init; it decides whether GetCBillValue and RefreshPriceOnWidget report the sell
        /// value or the buy price.
        /// </summary>
        private bool isSelling;

        public void Init(MechDef theMechDef, ShopDefItem theShopDefItem, Shop theShop, SimGameState theSim, Data.DataManager dm, IMechLabDropTarget dropParent, int theQuantity, bool isSellingMode = false, UnityAction<InventoryItemElement> callback = null)
        {
            dataManager = dm;
            simState = theSim;
            shop = theShop;
            quantity = theQuantity;
            dropTarget = dropParent;
            clickCallback = callback;
            mechDef = theMechDef;
            // mechDef must be non-null here, since its Chassis is read at once.
            chassisDef = mechDef.Chassis;
            shopDefItem = theShopDefItem;
            isSelling = isSellingMode;
            // IsDuplicateContent compares this value, so other rows must carry the same type for
            // them to count as duplicates.
            draggableItemType = MechLabDraggableItemType.SalvagePart;
        }

        public override void SetupLook(InventoryItemElement theWidget)
        {
            theWidget.ItemType = MechLabDraggableItemType.SalvagePart;
            // SetData runs with the stored drop target and click callback each time a widget is
            // set up, so this data object can be drawn onto whichever widget it is given.
            theWidget.SetData(this, dropTarget, quantity, true, clickCallback);
            // The cannot-purchase overlay is on inside the mech lab store and off anywhere else,
            // so a reused widget is reset either way.
            if (simState.InMechLabStore())
            {
                theWidget.SetCannotPurchaseInStoreOverlay(true);
            }
            else
            {
                theWidget.SetCannotPurchaseInStoreOverlay(false);
            }
            if (theWidget != null)
            {
                foreach (var element in theWidget.masterListOfElements)
                {
                    element.SetActive(false);
                }
                foreach (var element in theWidget.fullMechStoreElements)
                {
                    element.SetActive(true);
                }
                RefreshInfoOnWidget(theWidget);
            }
        }

        public override void RefreshInfo()
        {
        }

        public override void RefreshInfoOnWidget(InventoryItemElement theWidget)
        {
            // With a chassis, the variant and name labels take the chassis name and variant;
            // otherwise the name label takes the MechDef UI name and the variant label is emptied.
            if (mechDef.Chassis != null)
            {
                theWidget.mechVariantText.SetText("{0}", mechDef.Chassis.Description.UIName);
                theWidget.mechNameText.SetText("{0}", mechDef.Chassis.VariantName);
            }
            else
            {
                theWidget.mechNameText.SetText("{0}", mechDef.Description.UIName);
                theWidget.mechVariantText.SetText("");
            }
            theWidget.manufacturerName.SetText("{0}", simState.Constants.Story.DefaultFullMechName);
            if (mechDef != null && mechDef.Chassis != null)
            {
                theWidget.mechTonText.SetText("{0}T", mechDef.Chassis.Tonnage);
            }
            else
            {
                theWidget.mechTonText.SetText("??");
            }
            // The price shown follows the isSelling value chosen in Init, not a per-call argument.
            RefreshPriceOnWidget(isSelling, theWidget);
            if (mechDef != null)
            {
                // A MechDef with an icon name uses a sprite from the sprite cache; one without
                // uses the generic mech-part SVG.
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
            // Infinite shop entries show "Unlimited" in grey; otherwise, and when there is no shop
            // entry, the count is white if it is positive or int.MinValue and red otherwise, e.g.
            // 0 renders red.
            if (shopDefItem != null)
            {
                if (shopDefItem.IsInfinite)
                {
                    theWidget.qtyElement.SetActive(true);
                    theWidget.quantityValue.SetText("Unlimited");
                    theWidget.quantityValueColor.SetUIColor(UIColor.MedGray);
                }
                else
                {
                    theWidget.qtyElement.SetActive(true);
                    theWidget.quantityValue.SetText("{0}", quantity);
                    theWidget.quantityValueColor.SetUIColor((quantity > 0 || quantity == int.MinValue) ? UIColor.White : UIColor.Red);
                }
            }
            else
            {
                theWidget.qtyElement.SetActive(true);
                theWidget.quantityValue.SetText("{0}", quantity);
                theWidget.quantityValueColor.SetUIColor((quantity > 0 || quantity == int.MinValue) ? UIColor.White : UIColor.Red);
            }
            // The out-of-stock overlay is cleared on every quantity refresh, whatever the count.
            theWidget.SetOutOfStockOverlay(false);
        }

        public override void RefreshPrice(bool isSelling)
        {
        }

        /// <summary>
        /// Selling shows GetCBillValue in gold; buying asks the shop for the normal price of this
        /// entry under its own shop type and turns it red only when it exceeds funds, e.g.
        /// 3,000,000 against 2,500,000 funds is red, while equal funds stay white.
        /// </summary>
        public void RefreshPriceOnWidget(bool isSelling, InventoryItemElement theWidget)
        {
            int cBillValue = GetCBillValue();
            if (isSelling)
            {
                theWidget.storeValueText.SetText(SimGameState.GetCBillString(cBillValue));
                theWidget.SetSellTextColor(UIColor.Gold);
                return;
            }
            int price = shop.GetPrice(shopDefItem, Shop.PurchaseType.Normal, shop.ThisShopType);
            UIColor textColor = UIColor.White;
            if (price > simState.Funds)
            {
                textColor = UIColor.Red;
            }
            theWidget.SetSellTextColor(textColor);
            theWidget.storeValueText.SetText(SimGameState.GetCBillString(price));
        }

        public override void CleanUp()
        {
        }

        public void ClearAllEverything()
        {
        }

        public override string GetName()
        {
            return mechDef.Description.UIName;
        }

        public override string GetId()
        {
            return mechDef.Description.Id;
        }

        /// <summary>
        /// Shop mechs are duplicates only when the mech id and draggable item type both match;
        /// damage state is not compared, and the other controller needs a MechDef.
        /// </summary>
        public override bool IsDuplicateContent(InventoryDataObject_BASE otherController)
        {
            if (otherController.mechDef == null)
            {
                return false;
            }
            if (mechDef.Description.Id == otherController.mechDef.Description.Id && draggableItemType == otherController.draggableItemType)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// When selling and a shop entry exists, the value is that entry's SellCost; otherwise it
        /// is the mech's full cost, and 0 without a MechDef.
        /// </summary>
        public override int GetCBillValue()
        {
            if (mechDef != null)
            {
                if (isSelling && shopDefItem != null)
                {
                    return shopDefItem.SellCost;
                }
                return mechDef.Description.Cost;
            }
            return 0;
        }
    }
}
