/*
 * Shows three linked contract-negotiation sliders for C-Bill reward, salvage and reputation, kept
 * so their fractions sum to at most 1. Initialize stores the maxima and callbacks, shows or hides
 * the reputation row, and calls SetSliders to reset to full price and no salvage or reputation.
 * Moving price or salvage lowers the other when the sum passes 1, and with adjustReputation,
 * reputation takes the remainder. SetPercentage then redraws both the percentages and the absolute
 * amounts. GetValues returns the three fractions.
 */
using BattleTech.UI.TMProWrapper;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace BattleTech.UI {
    [PrefabNameAttr("uixPrfPanl_SIM_NegotiationPanel")]
    public class SGNegotiationWidget : UIModule {

        [SerializeField] private Slider priceSlider;
        [SerializeField] private LocalizableText priceLabel;
        [SerializeField] private LocalizableText priceValue;
        [SerializeField] private LocalizableText pricePercent;

        [SerializeField] private Slider salvageSlider;
        [SerializeField] private LocalizableText salvageLabel;
        [SerializeField] private LocalizableText salvageValue;
        [SerializeField] private LocalizableText salvagePercent;

        [SerializeField] private Slider reputationSlider;
        [SerializeField] private LocalizableText reputationLabel;
        [SerializeField] private LocalizableText reputationValue;
        [SerializeField] private LocalizableText reputationPercent;

        [SerializeField] private HBSDOTweenButton acceptBtn;
        [SerializeField] private LocalizableText acceptTxt;

        [SerializeField] private HBSDOTweenButton cancelBtn;
        [SerializeField] private LocalizableText cancelTxt;

        /// <summary>
        /// Set while a handler writes to the other slider, so the onValueChanged fired by that
        /// write returns at once instead of rebalancing back.
        /// </summary>
        bool inUpdate;
        bool adjustReputation;

        /// <summary>
        /// Full amounts that the 0 to 1 slider fractions scale; priceAdjustment is added after
        /// price scaling.
        /// </summary>
        float maxPrice;
        float priceAdjustment;
        float maxSalvage;
        float maxReputation;

        UnityAction onAcceptCB;
        UnityAction onCancelCB;

        /// <summary>
        /// Listeners are removed before the values are reset, so the resets do not run the
        /// balancing handlers; they are added back afterwards. The reputation slider gets no
        /// listener.
        /// </summary>
        void SetSliders() {

        // Reputation's value in the negotiation has been
        // intentionally deactivated, in favor of the power
        // gained from giving up salvage, or lowering C-Bill reward.
            reputationSlider.interactable = false;

            priceSlider.onValueChanged.RemoveAllListeners();
            salvageSlider.onValueChanged.RemoveAllListeners();

            priceSlider.value = 1;
            salvageSlider.value = 0;
            reputationSlider.value = 0;

            priceSlider.onValueChanged.AddListener(OnPriceSlider);
            salvageSlider.onValueChanged.AddListener(OnSalvageSlider);

            // No handler ran during the reset, so the labels are drawn here once.
            SetPercentage();
        }

        /// <summary>
        /// With adjustReputation false, the reputation controls are hidden and reputation stays
        /// at 0.
        /// </summary>
        public void Initialize(float maxPrice, float priceAdjustment, float maxSalvage, float maxReputation, bool adjustReputation, UnityAction onAcceptCB , UnityAction onCancelCB) {
            this.maxPrice = maxPrice;
            this.priceAdjustment = priceAdjustment;
            this.maxSalvage = maxSalvage;
            this.maxReputation = maxReputation;
            this.onAcceptCB = onAcceptCB;
            this.onCancelCB = onCancelCB;
            this.adjustReputation = adjustReputation;

            reputationLabel.gameObject.SetActive(adjustReputation);
            reputationValue.gameObject.SetActive(adjustReputation);
            reputationPercent.gameObject.SetActive(adjustReputation);
            reputationSlider.gameObject.SetActive(adjustReputation);

            SetSliders();
        }

        public override void OnAddedToHierarchy() {
            acceptTxt.SetText("Accept");
            cancelTxt.SetText("Cancel");
            priceLabel.SetText("C-Bill Reward:");
            salvageLabel.SetText("Salvage %: ");
            reputationLabel.SetText("Reputation Gain:");
        }

        /// <summary>
        /// Only the exact strings Accept and Cancel reach the callbacks, and a null callback is
        /// skipped.
        /// </summary>
        public override void ReceiveButtonPress(string button) {
            base.ReceiveButtonPress(button);

            if (button == "Accept") {
                if (onAcceptCB != null)
                    onAcceptCB();
            } else if (button == "Cancel") {
                if (onCancelCB != null)
                    onCancelCB();
            }

        }

        private float TotalValue() {
            return priceSlider.value + salvageSlider.value + reputationSlider.value;
        }

        private void OnPriceSlider(float val) {
            if (inUpdate)
                return;

            // With adjustReputation, reputation takes whatever price and salvage leave. If they
            // exceed 1, reputation drops to 0 and salvage is cut. For example, with salvage at 0.3
            // and price raised to 0.9, salvage becomes 0.1.
            if (adjustReputation)
                SetReputation();
            if (TotalValue() > 1) {
                inUpdate = true;
                float newsalvageamt = Mathf.Max(0f, 1 - (priceSlider.value + reputationSlider.value));
                salvageSlider.value = newsalvageamt;
                SetPercentage();
                inUpdate = false;
            } else {
                SetPercentage();
            }
        }

        private void OnSalvageSlider(float val) {
            if (inUpdate)
                return;

            // With adjustReputation, reputation takes whatever price and salvage leave. Without it,
            // reputation stays at 0, so price gives way only to salvage: with price 0.8, raising
            // salvage to 0.5 pushes price down to 0.5.
            if (adjustReputation)
                SetReputation();
            if (TotalValue() > 1) {
                inUpdate = true;
                float newpriceamt = Mathf.Max(0f, 1 - (salvageSlider.value + reputationSlider.value));
                priceSlider.value = newpriceamt;
                SetPercentage();
                inUpdate = false;
            } else {
                SetPercentage();
            }
        }

        /// <summary>
        /// Reputation takes what price and salvage leave, never below 0: price 0.6 and salvage 0.3
        /// give 0.1.
        /// </summary>
        private void SetReputation() {
            float calcpercentage = Mathf.Max(0f, 1 - (priceSlider.value + salvageSlider.value));
            reputationSlider.value = calcpercentage;
        }

        /// <summary>
        /// The P format shows a fraction as a culture-formatted percentage, so 0.25 shows as 25.00
        /// with a percent sign.
        /// </summary>
        private void SetPercentage() {
            pricePercent.SetText(string.Format("{0:P}", priceSlider.value));
            salvagePercent.SetText(string.Format("{0:P}", salvageSlider.value));
            reputationPercent.SetText(string.Format("{0:P}", reputationSlider.value));

            // Price amount is fraction times maxPrice plus priceAdjustment, floored at 0 and
            // rounded, with thousands grouping: 0.5 of 1,000,000 with -600,000 gives 0.
            float valueprice = priceSlider.value * maxPrice;
            valueprice = Mathf.Max(valueprice + priceAdjustment, 0);
            priceValue.SetText(string.Format("{0:n0}", Mathf.RoundToInt(valueprice)));

            // Salvage is floored, and the bracketed figure is that count divided by 4 and floored:
            // 0.5 of 14 gives "7 (1)".
            int valuesalvage = Mathf.FloorToInt(salvageSlider.value * maxSalvage);
            int guarseers = Mathf.FloorToInt(valuesalvage / 4.0f);
            salvageValue.SetText(string.Format("{0} ({1})", valuesalvage, guarseers));

            double valuerep = (reputationSlider.value * maxReputation);
            reputationValue.SetText(Mathf.RoundToInt((float)valuerep).ToString());
        }

        /// <summary>
        /// Returns the raw slider fractions, not the scaled amounts shown in the labels.
        /// </summary>
        public void GetValues(out float price, out float salvage, out float reputation) {
            price = priceSlider.value;
            salvage = salvageSlider.value;
            reputation = reputationSlider.value;
        }
    }
}
