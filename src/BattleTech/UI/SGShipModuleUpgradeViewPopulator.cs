/*
 * Fills a ship module upgrade detail popup from a SimGameState and a ShipModuleUpgrade, and raises
 * OnClose or OnConfirmSelected when the player dismisses it or confirms the purchase. Populate
 * stores the sim, data manager and upgrade, because the requirement and effect builders and
 * ConfirmClicked read them later. Populate wires the buttons, works out whether purchase is
 * allowed, writes every text list and starts image loads. It keeps the canvas transparent until
 * LateLayout has refreshed the layout over two frames. OnPooled clears the portrait and
 * illustration sprites when the instance is returned for reuse.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using BattleTech.UI.TMProWrapper;
using BattleTech.Data;
using Localize;
using SVGImporter;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Text = Localize.Text;

namespace BattleTech.UI
{
    public class SGShipModuleUpgradeViewPopulator : UIModule
    {
        /// <summary>
        /// Each serialized field is a list, so SetTextField writes the same value into every widget
        /// in it, and an empty list simply receives nothing.
        /// </summary>
        [Tooltip("===== TextMeshPro fields =====")]

        [SerializeField] private List<LocalizableText> NameFields = new List<LocalizableText>();
        [SerializeField] private List<LocalizableText> LocationFields = new List<LocalizableText>();
        [SerializeField] private List<LocalizableText> CategoryFields = new List<LocalizableText>();
        [SerializeField] private List<LocalizableText> DetailsFields = new List<LocalizableText>();
        [SerializeField] private List<LocalizableText> PurchaseCostFields = new List<LocalizableText>();
        [SerializeField] private List<LocalizableText> TechCostFields = new List<LocalizableText>();
        [SerializeField] private List<LocalizableText> RequirementList = new List<LocalizableText>();
        [SerializeField] private List<LocalizableText> EffectsList = new List<LocalizableText>();
        [SerializeField] private List<LocalizableText> AdditionalCostFields = new List<LocalizableText>();
        [SerializeField] private List<LocalizableText> AssignedCastDescription = new List<LocalizableText>();
        [SerializeField] private List<LocalizableText> UpgradeState = new List<LocalizableText>();
        [SerializeField] private List<GameObject> UpgradeInProgressElements = new List<GameObject>();
        [SerializeField] private GameObject RequirementsLayout;

        [Tooltip("===== Visual Elements =====")]
        [SerializeField] private List<Image> SpotIllustrations = new List<Image>();
        [SerializeField] private List<SVGImage> IconImages = new List<SVGImage>();
        [SerializeField] private List<Image> AssignedCastImages = new List<Image>();

        [Tooltip("===== Buttons =====")]
        [SerializeField] private List<ZENVORIAButton> CloseButtons = new List<ZENVORIAButton>();
        [SerializeField] private List<ZENVORIAButton> ConfirmButtons = new List<ZENVORIAButton>();

        [Tooltip("===== Others =====")]
        [SerializeField] private List<GameObject> ConfirmDisabledOverlays = new List<GameObject>();
        [SerializeField] private List<ScrollRect> ScrollRectsToReset = new List<ScrollRect>();
        [SerializeField] private CanvasGroup canvasGroup;

        /// <summary>
        /// Raised by Dismiss, which the close buttons, the Escape key and an Enter press with no
        /// confirm buttons all reach.
        /// </summary>
        public UnityEvent OnClose = new UnityEvent();
        /// <summary>
        /// Raised by ConfirmClicked and carries the upgrade stored by the most recent Populate
        /// call.
        /// </summary>
        public ShipModuleUpgradeEvent OnConfirmSelected = new ShipModuleUpgradeEvent();

        /// <summary>
        /// Populate writes the ToString name of a value into the UpgradeState fields, so these
        /// member names are the text that appears on screen.
        /// </summary>
        public enum ShipUpgradeState
        {
            Installed,
            Upgrading,
            Unavailable
        }

        /// <summary>
        /// Set by Populate; BuildRequirementsString, BuildEffectsString and ConfirmClicked all
        /// depend on these three fields.
        /// </summary>
        private SimGameState simState;
        private DataManager dataManager;
        private ShipModuleUpgrade CurrentUpgrade;

        /// <summary>
        /// Rebinds the popup to a new upgrade. Because the handlers are removed before they are
        /// added, calling this again on a reused instance replaces the earlier bindings instead of
        /// adding duplicates.
        /// </summary>
        public void Populate(SimGameState sim, ShipModuleUpgrade upgrade)
        {
            this.CurrentUpgrade = upgrade;
            this.simState = sim;
            this.dataManager = sim.DataManager;

            this.CloseButtons.ForEach((ZENVORIAButton button) => {
                if (button != null) {
                    button.OnClicked.RemoveAllListeners();
                    button.OnClicked.AddListener(Dismiss);
                }
            });

            // Hides the panel while its texts and layout change; LateLayout restores alpha to 1
            // two frames later.
            canvasGroup.alpha = 0;

            // Purchase is allowed only when no upgrade is in progress (CurrentUpgradeEntry is
            // null), every required module is installed and the upgrade's requirements are met. If
            // any of these fails, the confirm buttons are disabled and the overlays are shown.
            bool isPurchaseEnabled = sim.CurrentUpgradeEntry == null &&
                sim.HasShipUpgrade(upgrade.RequiredModules) &&
                sim.MeetsRequirements(upgrade.Requirements);

            this.ConfirmButtons.ForEach((ZENVORIAButton button) =>
            {
                if (button != null)
                {
                    button.OnClicked.RemoveAllListeners();
                    button.OnClicked.AddListener(ConfirmClicked);
                    button.SetState(isPurchaseEnabled ? ButtonState.Enabled : ButtonState.Disabled);
                }
            });

            this.ConfirmDisabledOverlays.ForEach((GameObject overlayObject) =>
            {
                overlayObject.SetActive(!isPurchaseEnabled);
            });

            // These elements are shown whenever any upgrade is in progress, not only when the
            // in-progress upgrade is this one.
            this.UpgradeInProgressElements.ForEach((GameObject inProgressElement) =>
            {
                inProgressElement.SetActive(sim.CurrentUpgradeEntry != null);
            });

            // Scales the additional cost by the modifier for the current expenditure level. For
            // example, an AdditionalCost of 10000 with a modifier of 1.25 gives 12500.
            int additionalCost = Mathf.RoundToInt(upgrade.AdditionalCost * this.simState.GetExpenditureCostModifier(this.simState.ExpenditureLevel));

            Text reqString = BuildRequirementsString();

            SetTextField(NameFields, upgrade.Description.Name);
            // Underscores become spaces, so an enum name such as A_B is shown as "A B".
            SetTextField(LocationFields, upgrade.Location.ToString().Replace("_", " "));
            SetTextField(CategoryFields, upgrade.Category.ToString().Replace("_", " "));
            SetTextField(DetailsFields, "");
            SetTextField(DetailsFields, upgrade.Description.Details);
            SetTextField(PurchaseCostFields, SimGameState.GetCBillString(upgrade.PurchaseCost));
            SetTextField(AdditionalCostFields, SimGameState.GetCBillString(additionalCost));
            // Rounds the build time up to whole days. For example, a TechCost of 250 with a
            // DailyUpgradeValue of 100 gives 2.5, which is shown as 3 Days.
            SetTextField(TechCostFields, new Text("{0} Days", Mathf.CeilToInt((float)upgrade.TechCost / this.simState.DailyUpgradeValue)));
            SetTextField(AssignedCastDescription, upgrade.AssignedCastDescription);
            SetTextField(RequirementList, reqString);
            SetTextField(EffectsList, BuildEffectsString());

            // A normalized position of (0, 1) scrolls each view back to its top-left, so a reused
            // popup does not open partway down.
            this.ScrollRectsToReset.ForEach((ScrollRect rect) =>
            {
                rect.normalizedPosition = new Vector2(0, 1);
            });

            // The requirements layout is activated only when the built string is non-empty;
            // BuildRequirementsString writes "None" when there is nothing to list.
            if (!string.IsNullOrEmpty(reqString.ToString(true)))
                this.RequirementsLayout.SetActive(true);

            // An upgrade that is in progress reports Upgrading even if HasShipUpgrade would also
            // be true; an upgrade that is neither in progress nor installed stays Unavailable.
            ShipUpgradeState curState = ShipUpgradeState.Unavailable;

            if (simState.UpgradeInProgress(upgrade.Description.Id))
                curState = ShipUpgradeState.Upgrading;
            else if (simState.HasShipUpgrade(upgrade.Description.Id))
                curState = ShipUpgradeState.Installed;

            SetTextField(UpgradeState, curState.ToString());

            // Each icon image makes its own request and receives the asset inside the callback, so
            // the image keeps its old graphic until that callback runs.
            if (!string.IsNullOrEmpty(upgrade.Description.Icon))
            {
                this.IconImages.ForEach((SVGImage image) =>
                {
                    this.simState.RequestItem(upgrade.Description.Icon, (SVGAsset asset) =>
                    {
                        image.vectorGraphics = asset;
                    }, BattleTechResourceType.SVGAsset);
                });
            }

            // The cast portrait is set only when the id is non-empty and GetCastDef returns a
            // definition; otherwise the images keep whatever sprite they had, which OnPooled
            // clears.
            if (!string.IsNullOrEmpty(upgrade.AssignedCastDefId) && this.simState.GetCastDef(upgrade.AssignedCastDefId, false) != null)
            {
                this.AssignedCastImages.ForEach((Image image) =>
                {
                    image.sprite = this.simState.GetCastDef(upgrade.AssignedCastDefId, false).defaultEmotePortrait.LoadPortrait(false);
                });
            }

            if(!string.IsNullOrEmpty(upgrade.Illustration))
            {
                this.SpotIllustrations.ForEach((Image image) =>
                {
                    this.simState.RequestItem(upgrade.Illustration, (Sprite asset) =>
                    {
                        image.sprite = asset;
                    }, BattleTechResourceType.Sprite);
                });
            }

            // Runs after every field is written, so the two forced refreshes measure the final
            // text.
            base.StartCoroutine(this.LateLayout());
        }

        /// <summary>
        /// Forces a layout refresh, waits one frame and refreshes again, then waits one more frame
        /// before making the canvas visible, so the panel is not seen while it resizes.
        /// </summary>
        IEnumerator LateLayout()
        {
            this.ForceRefreshImmediate();
            yield return null;
            this.ForceRefreshImmediate();
            yield return null;
            canvasGroup.alpha = 1;
        }

        /// <summary>
        /// Lists the required module names separated by commas and wraps each name that is not yet
        /// installed in a color tag. For example, for [X, Y] with only X installed the result is X
        /// followed by a comma and the tagged Y; an empty list gives "None".
        /// </summary>
        private Text BuildRequirementsString()
        {
            Text requirements = new Text();
            bool displayed = false;

            foreach (string required in CurrentUpgrade.RequiredModules.ToArray())
            {
                // The definition is looked up by id and then dereferenced directly, so every
                // required id must exist in ShipUpgradeDefs.
                ShipModuleUpgrade upgrade = this.dataManager.ShipUpgradeDefs.Get(required);
                
                // The separator goes before every entry except the first, because displayed
                // becomes true after the first name is appended.
                if (displayed)
                    requirements.Append(", ");

                if (!simState.HasShipUpgrade(required))
                {
                    requirements.Append("<color=#F0422880>{0}</color>", upgrade.Description.Name);
                    displayed = true;
                }
                else
                {
                    requirements.Append("{0}", upgrade.Description.Name);
                    displayed = true;
                }
            }

            if (!displayed)
                requirements.Append("None");

            return requirements;
        }

        /// <summary>
        /// Converts the upgrade's stats into infinitive-tense descriptions with a bullet prefix and
        /// adds each entry's text to one Text object; with no stats the result is empty.
        /// </summary>
        private Text BuildEffectsString()
        {
            List<ResultDescriptionEntry> descriptions = simState.BuildSimGameStatsResults(CurrentUpgrade.Stats, simState.Context, SimGameStatDescDef.DescriptionTense.Infinitive, "•");

            Text result = new Text();

            if (descriptions.Count > 0)
            {
                foreach (ResultDescriptionEntry description in descriptions)
                {
                    result.Add(description.Text);
                }
            }

            return result;
        }

        private void Dismiss()
        {
            this.OnClose.Invoke();
        }

        private void ConfirmClicked()
        {
            this.OnConfirmSelected.Invoke(CurrentUpgrade);
        }

        /// <summary>
        /// A null list is skipped, but each element in a non-null list is used without a null
        /// check.
        /// </summary>
        private void SetTextField(List<LocalizableText> fields, string text)
        {
            if (fields != null)
                fields.ForEach((LocalizableText field) => { field.SetText(text); });
        }

        private void SetTextField(List<LocalizableText> fields, Text text)
        {
            if (fields != null)
                fields.ForEach((LocalizableText field) => { field.SetText(text); });
        }

        /// <summary>
        /// The single-field overloads skip a null field; Populate itself calls only the list
        /// overloads.
        /// </summary>
        private void SetTextField(LocalizableText tmp, string text)
        {
            if (tmp != null)
                tmp.SetText(text);
        }

        private void SetTextField(LocalizableText tmp, Text text)
        {
            if (tmp != null)
                tmp.SetText(text);
        }

        /// <summary>
        /// Returns true to report that the key was consumed, which happens only while the popup is
        /// visible.
        /// </summary>
        public override bool HandleEscapeKeypress()
        {
            if (this.Visible)
            {
                Dismiss();
                return true;
            }

            return false;
        }

        /// <summary>
        /// While the popup is visible, Enter presses the first confirm button through
        /// ClickButtonIfVisible, or dismisses the popup when the list is empty; in both cases the
        /// key is reported as handled.
        /// </summary>
        public override bool HandleEnterKeypress()
        {
            if (this.Visible)
            {
                if (ConfirmButtons.Count > 0)
                {
                    ClickButtonIfVisible(ConfirmButtons[0]);
                }
                else
                {
                    Dismiss();
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// Clears the cast portraits and spot illustrations so a pooled instance does not show the
        /// previous upgrade's pictures before the next Populate assigns new ones.
        /// </summary>
        public override void OnPooled()
        {
            base.OnPooled();

            for (int i = 0; i < AssignedCastImages.Count; i++)
            {
                AssignedCastImages[i].sprite = null;
            }

            for (int i = 0; i < SpotIllustrations.Count; i++)
            {
                SpotIllustrations[i].sprite = null;
            }
        }
    }
}
