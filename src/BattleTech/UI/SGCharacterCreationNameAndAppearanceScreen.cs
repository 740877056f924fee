/*
 * Runs the character-creation screen where the player names a pilot and picks or customizes a
 * portrait. When added to the hierarchy, it switches between career and campaign panels and hooks
 * up the name panel's pronoun and blank/non-blank callbacks. It then starts a coroutine that fills
 * the preset list, filters it by gender, picks a random preset and renders it. The "next" and
 * "prev" presses fire the GoForth and GoBack events, which ConfigureNavButtons rebinds. A
 * "customize" press opens a popup seeded with the currently rendered settings and subscribes to
 * that popup's save and cancel messages.
 */
namespace BattleTech.UI {
    using System;
    using System.Collections;
    using BattleTech.Portraits;
    using BattleTech.UI.TMProWrapper;
    using BattleTech.UI.Tooltips;
    using ZENVORIA;
    using Localize;
    using TMPro;
    using UnityEngine;
    using UnityEngine.Events;
    
    [UIModule.PrefabNameAttr("uixPrfScrn_portraitCustomization-ScreenV3")]
    public class SGCharacterCreationNameAndAppearanceScreen : UIModule {
        
        public PortraitRenderPanel portraitRenderPanel;
        
        public UnityEngine.UI.RawImage portrait {
            get {
                return this.portraitRenderPanel.portraitPreviewImage;
            }
        }
        
        private Texture2D smallPortrait {
            get {
                return this.portraitRenderPanel.smallPortrait;
            }
        }
        
        public Texture2D largePortrait {
            get {
                return this.portrait.texture as Texture2D;
            }
        }
        
        public SGCharacterCreationNamePanel Name;
        
        public SGCharacterCreationPortraitSelectionPanel PortraitSelection;
        
        /// <summary>
        /// Returns null while no preset is selected. Customization settings win over the preset
        /// only when they report IsCustom. The setter reads value.ID, so value must not be null.
        /// </summary>
        public PortraitSettings selectedPortrait {
            get {
                if (!this.PortraitSelection.selectedPortrait) {
                    return null;
                }
                if (this.isCustomized) {
                    return this.portraitCustomization.portraitSettings;
                }
                return this.PortraitSelection.selectedPortrait.portraitSettings;
            }
            set {
                this.PortraitSelection.SelectByPortraitSettingsID(value.ID);
            }
        }
        
        public ZENVORIAButton portraitCustomizationButton;
        
        public UnityEngine.Events.UnityEvent GoBack;
        
        public UnityEngine.Events.UnityEvent GoForth;

        public ZENVORIAButton prevButton;

        public ZENVORIAButton nextButton;

        public ZENVORIAButton saveButton;

        public ZENVORIAButton cancelButton;
        
        public UnityEngine.GameObject campaignMenuPanel;
        
        public UnityEngine.GameObject careerMenuPanel;

        public OverlayMenu overlayMenu;

        public ScreenSizeImage background;
        
        [SerializeField]
        private GameObject InvalidNamesMessage;
        
        public UnityAction onPortraitSettingsUpdated;
        
        private SGCharacterCreationPortraitCustomization portraitCustomization;
        
        /// <summary>
        /// Stays false until "customize" has been pressed, because portraitCustomization is only
        /// assigned in ReceiveButtonPress.
        /// </summary>
        public bool isCustomized {
            get {
                return ((this.portraitCustomization != null) 
                            && this.portraitCustomization.portraitSettings.IsCustom());
            }
        }
        
        public PortraitSettings portraitSettings {
            get {
                return this.portraitRenderPanel.RenderedPortraitSettings;
            }
        }
        
        private PortraitManager _portraitManager;
        
        /// <summary>
        /// Fetched from the UI manager's data manager on first access, then cached.
        /// </summary>
        protected PortraitManager portraitManager {
            get {
                if ((null == this._portraitManager)) {
                    this._portraitManager = this.uiManager.dataManager.PortraitManager;
                }
                return this._portraitManager;
            }
        }
        
        private bool initialized;
        
        public bool Initialized {
            get {
                return this.initialized;
            }
        }
        
        /// <summary>
        /// The order matters: the list must be populated before filtering and random selection, and
        /// rendering reads selectedPortrait, so it must follow SelectRandom. Initialized becomes
        /// true only after every step has run.
        /// </summary>
        public IEnumerator PopulatePortraitPresetPanel() {
            yield return this.PortraitSelection.PopulateList();
            this.PortraitSelection.FilterList(this.Name.gender);
            this.PortraitSelection.SelectRandom();
            this.RefreshRenderedPortrait();
            this.PortraitSelection.AddConfirmCB();
            this.initialized = true;
            yield break;
        }
        
        public void RefreshRenderedPortrait() {
            this.portraitRenderPanel.Render(this.selectedPortrait);
        }
        
        private SimGameState _simGameState;
        
        private SimGameState simGameState {
            get {
                if ((this._simGameState == null)) {
                    this._simGameState = LazySingletonBehavior<UnityGameInstance>.Instance.Game.Simulation;
                }
                return this._simGameState;
            }
        }

        public float textScrollUnitWidth = 310f;
        
        /// <summary>
        /// In career mode the background image is swapped for the solid popup backfill colour. In
        /// campaign mode the next button starts disabled until ValidNamesAction enables it.
        /// </summary>
        public override void OnAddedToHierarchy() {
            base.OnAddedToHierarchy();
            bool careerMode = this.simGameState.IsCareerMode();
            if (careerMode)
            {
                this.background.SetImage(null);
                this.background.SetColor(LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.PopupBackfill);
            }else{
                this.nextButton.SetState(ButtonState.Disabled);
            }
            this.campaignMenuPanel.SetActive(!careerMode);
            this.overlayMenu.Visible = !careerMode;
            this.careerMenuPanel.SetActive(careerMode);
            this.saveButton.gameObject.SetActive(careerMode);
            this.Name.LoadOptions();
            // Changing the pronoun re-filters the presets by the new gender.
            this.Name.OnPronounChanged.AddListener(new UnityAction(() => this.PortraitSelection.FilterList(this.Name.gender) ));
            // The handlers are assigned, not added, so any handler set earlier is replaced.
            this.Name.OnNameIsNotBlank = new System.Action(ValidNamesAction);
            this.Name.OnNameIsBlank = new System.Action(InvalidNameAction);
            base.StartCoroutine(this.PopulatePortraitPresetPanel());
        }
        
        /// <summary>
        /// Both events are cleared first, so passing a null action leaves that direction with no
        /// listener and leaves that button's text unchanged.
        /// </summary>
        public void ConfigureNavButtons(string prevBtnTxt, UnityEngine.Events.UnityAction prevBtnAction, string nextBtnTxt, UnityEngine.Events.UnityAction nextBtnAction) {
            this.GoBack.RemoveAllListeners();
            this.GoForth.RemoveAllListeners();
            if ((prevBtnAction != null)) {
                this.GoBack.AddListener(prevBtnAction);
                this.prevButton.SetText(prevBtnTxt);
                this.prevButton.enabled = true;
            }
            if ((nextBtnAction != null)) {
                this.GoForth.AddListener(nextBtnAction);
                this.nextButton.SetText(nextBtnTxt);
                this.nextButton.enabled = true;
            }
        }

        /// <summary>
        /// Enter tries next first and falls back to save, which is only active in career mode. It
        /// always returns true, so the key counts as handled.
        /// </summary>
        public override bool HandleEnterKeypress() {
            if (!ClickButtonIfVisible(this.nextButton)) {
                ClickButtonIfVisible(this.saveButton);
            }
            return true;
        }

        /// <summary>
        /// Escape behaves like the prev button.
        /// </summary>
        public override bool HandleEscapeKeypress() {
            ReceiveButtonPress("prev");
            return true;
        }
        
        /// <summary>
        /// "next" only fires while the next button's state is Enabled, but "prev" is unconditional.
        /// Both clear any tooltip before invoking their event.
        /// </summary>
        public override void ReceiveButtonPress(string button) {
            base.ReceiveButtonPress(button);
            if (((button == "next") 
                        && (this.nextButton.State == ButtonState.Enabled))) {
                LazySingletonBehavior<TooltipManager>.Instance.ClearTooltip();
                this.GoForth.Invoke();
                return;
            }
            if ((button == "prev")) {
                LazySingletonBehavior<TooltipManager>.Instance.ClearTooltip();
                this.GoBack.Invoke();
                return;
            }
            if ((button == "customize")) {
                // Save current settings
                PortraitSettings ps = this.portraitRenderPanel.RenderedPortraitSettings.Copy();
                bool oldDirty = this.PortraitSelection.customized;

                this.portraitCustomization = LazySingletonBehavior<UIManager>.Instance.GetOrCreatePopupModule<SGCharacterCreationPortraitCustomization>("", true);
                // Saved edits render into this screen's own panel, which is what the save handler
                // compares with ps.
                this.portraitCustomization.RenderToOnSave = this.portraitRenderPanel;

                // On save, the preset selection is cleared.
                this.dem.AddFiniteSubscriber(MessageCenterMessageType.CharacterPortraitCustomized, delegate(MessageCenterMessage MessageCenterMessage)
                {
                    this.PortraitSelection.ClearSelection();

                    // Only show as customized if it actually changed during adjustments                    
                    this.PortraitSelection.customized = !ps.Equals(this.portraitRenderPanel.RenderedPortraitSettings);

                    return true;
                });
                // On cancel, the snapshot is rendered again and the earlier customized flag is
                // restored.
                this.dem.AddFiniteSubscriber(MessageCenterMessageType.CharacterPortraitCustomizationCancelled, delegate(MessageCenterMessage MessageCenterMessage)
                {
                    this.portraitRenderPanel.Render(ps);
                    this.PortraitSelection.customized = oldDirty;
                    return true;
                });
                customizedBefore = true;
                this.portraitCustomization.LoadPortraitSettings(ps);
            }
        }

        /// <summary>
        /// Rendered preset portraits are cleared when this screen is returned to the pool.
        /// </summary>
        public override void OnPooled()
        {
            base.OnPooled();
            this.PortraitSelection.ClearRenderedPortraits();
        }

        protected bool customizedBefore;
        
        /// <summary>
        /// The name panel calls this when a name field becomes blank.
        /// </summary>
        public void InvalidNameAction()
        {
            this.InvalidNamesMessage.SetActive(true);
            this.nextButton.SetState(ButtonState.Disabled);
            this.validNames = false;
        }
        
        protected bool validNames;
        
        /// <summary>
        /// Valid names alone are not enough: next is only enabled while the panel is not showing
        /// the default portrait.
        /// </summary>
        public void ValidNamesAction()
        {
            this.InvalidNamesMessage.SetActive(false);
            if (!this.portraitRenderPanel.showingDefaultPortrait)
            {
                this.nextButton.SetState(ButtonState.Enabled);
            }
            this.validNames = true;
        }
    }
}
