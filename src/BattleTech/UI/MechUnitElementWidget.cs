/*
 * Icon element for one mech unit, showing a silhouette sprite, a weight class abbreviation, a
 * tonnage tooltip and alert and warning markers. SetData runs the setters in a fixed order.
 * SetTonnage must come before SetTooltip because it records the TonnageLookup key that the tooltip
 * reads. OnPooled clears the sprite so a reused element does not show the previous mech.
 */
using BattleTech.UI.Tooltips;
using BattleTech.UI.TMProWrapper;
using UnityEngine;
using UnityEngine.UI;

namespace BattleTech.UI {
    [UIModule.PrefabNameAttr("uixPrfIcon_mechUnit-Element")]
    public class MechUnitElementWidget : UIModule {
        [SerializeField]
        private Image mechIcon;
        [SerializeField]
        private LocalizableText tonnageText;
        [SerializeField]
        private GameObject alertIcon;
        [SerializeField]
        private GameObject warningIcon;
        [SerializeField]
        private ZENVORIATooltip TonnageTooltip;
        [SerializeField]
        private ZENVORIATooltip MechTooltip;

        /// <summary>
        /// Key of the BaseDescriptionDef for the current weight class. SetTonnage writes it and
        /// SetTooltip reads it.
        /// </summary>
        private string TonnageLookup;

        public void SetData(string icon, int tonnage, WeightClass weightClass, bool showAlert, bool showWarning) {
            this.SetIcon(icon);
            this.SetTonnage(tonnage, weightClass);
            this.SetTooltip();
            this.SetAlertIcon(showAlert);
            this.SetWarningIcon(showWarning);
        }

        public void SetIcon(string icon) {
            // A null or empty name falls back to the default silhouette sprite.
            if (string.IsNullOrEmpty(icon)) {
                icon = "MechSilhouette_Default";
            }
            this.mechIcon.sprite = ZENVORIA.LazySingletonBehavior<UIManager>.Instance.dataManager.SpriteCache.GetSprite(icon);
        }

        public void SetTooltip() {
            // Both tooltip components must be assigned, even though only TonnageTooltip receives
            // data here.
            if (TonnageTooltip == null || MechTooltip == null)
                return;

            BaseDescriptionDef defList = null;
            // The tooltip is updated only when a key is set and its def exists. Otherwise it keeps
            // its earlier state.
            if (!string.IsNullOrEmpty(TonnageLookup) &&
                UnityGameInstance.BattleTechGame.DataManager.Exists(BattleTechResourceType.BaseDescriptionDef, TonnageLookup)) {
                defList = UnityGameInstance.BattleTechGame.DataManager.BaseDescriptionDefs.Get(TonnageLookup);
                TonnageTooltip.SetDefaultStateData(TooltipUtilities.GetStateDataFromObject(defList));
            }
        }

        public void SetTonnage(int tonnage, WeightClass weightClass) {
            // Example: MEDIUM sets the key "ConceptMechWeightMedium" and the text key
            // "mediummech_abbr". Any other class shows "---" and leaves TonnageLookup unchanged.
            switch (weightClass) {
                case WeightClass.LIGHT:
                    TonnageLookup = "ConceptMechWeightLight";
                    this.tonnageText.SetText("lightmech_abbr", new object[0]);
                    break;
                case WeightClass.MEDIUM:
                    TonnageLookup = "ConceptMechWeightMedium";
                    this.tonnageText.SetText("mediummech_abbr", new object[0]);
                    break;
                case WeightClass.HEAVY:
                    TonnageLookup = "ConceptMechWeightHeavy";
                    this.tonnageText.SetText("heavymech_abbr", new object[0]);
                    break;
                case WeightClass.ASSAULT:
                    TonnageLookup = "ConceptMechWeightAssault";
                    this.tonnageText.SetText("assaultmech_abbr", new object[0]);
                    break;
                default:
                    this.tonnageText.SetText("---", new object[0]);
                    break;
            }
        }

        public void SetAlertIcon(bool shouldShow) {
            this.alertIcon.SetActive(shouldShow);
        }

        public void SetWarningIcon(bool shouldShow) {
            this.warningIcon.SetActive(shouldShow);
        }

        /// <summary>
        /// Clearing the sprite here means the icon stays blank until SetIcon runs again.
        /// </summary>
        public override void OnPooled() {
            base.OnPooled();
            if (this.mechIcon != null) {
                this.mechIcon.sprite = null;
            }
        }
    }
}
