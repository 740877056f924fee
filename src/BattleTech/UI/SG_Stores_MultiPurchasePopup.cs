/*
 * A quantity picker popup for selling a stack of an item. SetData stores the item, the stock, the
 * unit price and two callbacks, resets the quantity to 1 and draws the popup. Button presses,
 * Enter and Escape change the quantity or end the popup, and Refresh redraws it after each change.
 * Confirm passes the chosen quantity to the caller's callback. Both Confirm and Cancel hide the
 * fade object and call Pool(false).
 */
using BattleTech.UI.TMProWrapper;
using UnityEngine;
using UnityEngine.Events;

namespace BattleTech.UI
{
    [UIModule.PrefabNameAttr("uixPrfPanl_SellConfirmation-Popup")]
    public class SG_Stores_MultiPurchasePopup : UIModule
    {
        public void SetData(SimGameState sim, ShopDefItem item, string theName, int availableQuantity,
            int costPerUnit, UnityAction<int> OnConfirmCB = null, UnityAction OnCancelCB = null)
        {
            simState = sim;
            maxYouCanSell = availableQuantity;
            // Every new use of the popup starts at a quantity of 1, whatever an earlier use left
            // behind.
            quantityBeingSold = 1;
            currItem = item;
            itemName = theName;
            // The fade object is shown here and hidden again in OnConfirm and OnCancel.
            builtInFadeObj.SetActive(true);
            this.costPerUnit = costPerUnit;
            this.OnConfirmCB = OnConfirmCB;
            this.OnCancelCB = OnCancelCB;
            Refresh();
        }

        public void Refresh()
        {
            // Selling 3 at 250 each shows 750, and with 5 in stock the inventory count shows 5 - 3
            // = 2.
            int totalPrice = costPerUnit * quantityBeingSold;
            int stockLeft = maxYouCanSell - quantityBeingSold;
            TitleText.SetText("SELL: {0}", new object[]
            {
                itemName
            });
            InventoryQuantityText.SetText("{0:n0}", new object[]
            {
                stockLeft
            });
            CurrentQuantityText.SetText("{0:n0}", new object[]
            {
                quantityBeingSold
            });
            DescriptionText.SetText("SELL FOR <color=#F79B26>{0}</color>", new object[]
            {
                SimGameState.GetCBillString(totalPrice)
            });
            // Up and Max are disabled once the whole stock is selected, and Down and Min are
            // disabled at 1. With a stock of 1, all four are disabled.
            if (quantityBeingSold >= maxYouCanSell)
            {
                IncreaseButton.SetState(ButtonState.Disabled, false);
                MaxButton.SetState(ButtonState.Disabled, false);
            }
            else
            {
                IncreaseButton.SetState(ButtonState.Enabled, false);
                MaxButton.SetState(ButtonState.Enabled, false);
            }

            if (quantityBeingSold <= 1)
            {
                DecreaseButton.SetState(ButtonState.Disabled, false);
                MinButton.SetState(ButtonState.Disabled, false);
            }
            else
            {
                DecreaseButton.SetState(ButtonState.Enabled, false);
                MinButton.SetState(ButtonState.Enabled, false);
            }
        }

        public override void ReceiveButtonPress(string button)
        {
            switch (button)
            {
                // Up and Down are clamped to 1..maxYouCanSell, while Max and Min jump straight to
                // those bounds.
                case "Up":
                    if (quantityBeingSold < maxYouCanSell)
                    {
                        quantityBeingSold++;
                    }

                    break;
                case "Down":
                    if (quantityBeingSold > 1)
                    {
                        quantityBeingSold--;
                    }

                    break;
                case "Max":
                    quantityBeingSold = maxYouCanSell;
                    break;
                case "Min":
                    quantityBeingSold = 1;
                    break;
                case "Cancel":
                    OnCancel();
                    break;
                case "Confirm":
                    OnConfirm();
                    break;
            }

            // Refresh runs after every recognised button and after unknown button names, which
            // change nothing else.
            Refresh();
        }

        public void OnConfirm()
        {
            if (OnConfirmCB != null)
            {
                // The callback gets the quantity chosen when Confirm was pressed, and it runs
                // before the fade is hidden and the popup is pooled.
                OnConfirmCB(quantityBeingSold);
            }

            builtInFadeObj.SetActive(false);
            Pool(false);
        }

        public void OnCancel()
        {
            if (OnCancelCB != null)
            {
                OnCancelCB();
            }

            builtInFadeObj.SetActive(false);
            Pool(false);
        }

        public override bool HandleEscapeKeypress()
        {
            // Escape always goes through the cancel path and always returns true.
            OnCancel();
            return true;
        }

        public override bool HandleEnterKeypress()
        {
            // Enter confirms only when the Confirm button is active in the hierarchy, and
            // otherwise cancels.
            if (ConfirmButton.gameObject.activeInHierarchy)
            {
                OnConfirm();
            }
            else
            {
                OnCancel();
            }

            return true;
        }

        [SerializeField] private GameObject builtInFadeObj;

        [SerializeField] private LocalizableText CurrentQuantityText;

        [SerializeField] private LocalizableText InventoryQuantityText;

        [SerializeField] private LocalizableText TitleText;

        [SerializeField] private LocalizableText DescriptionText;

        [SerializeField] private HBSDOTweenButton IncreaseButton;

        [SerializeField] private HBSDOTweenButton DecreaseButton;

        [SerializeField] private HBSDOTweenButton MaxButton;

        [SerializeField] private HBSDOTweenButton MinButton;

        [SerializeField] private HBSDOTweenButton ConfirmButton;

        [SerializeField] private HBSDOTweenButton CancelButton;

        protected SimGameState simState;

        private string itemName = "";

        private UnityAction<int> OnConfirmCB;

        private UnityAction OnCancelCB;

        protected ShopDefItem currItem;

        private int maxYouCanSell;

        private int costPerUnit;

        private int quantityBeingSold;
    }
}
