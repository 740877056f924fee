/*
 * Shows the end-of-campaign screen for running out of funds or for victory, with an illustration,
 * title, description and up to three buttons. Init pauses simulation time, shows the loading state
 * and starts a two-step load: first both description defs, then, in OnDescriptionsLoaded, the icon
 * sprites they name. After that, OnSpriteRequestComplete switches to OUT_OF_FUNDS. SetMode holds
 * all per-mode setup and clears each button's listeners before adding one, so repeated calls don't
 * stack handlers. OnPooled undoes the canvas-group fade that SetMode applies.
 */
using System;
using BattleTech.Data;
using BattleTech.Save;
using BattleTech.UI.Tooltips;
using BattleTech.UI.TMProWrapper;
using ZENVORIA;
using ZENVORIA.Util;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace BattleTech.UI
{
    [UIModule.PrefabNameAttr("uixPrfScrn_campaignOutcome-Screen")]
    public class SGCampaignOutcomeScreen : UIModule
    {
        private const string DESCRIPTION_DEF_OUT_OF_FUNDS = "CampaignResultsOutOfFunds";
        private const string DESCRIPTION_DEF_VICTORY = "CampaignResultsVictory";
        [SerializeField]
        private Image Illustration;
        [SerializeField]
        private LocalizableText titleField;
        [SerializeField]
        private LocalizableText descriptionField;
        [SerializeField]
        private GameObject additionalMessaging;
        [SerializeField]
        private LocalizableText additionalMessagingField;
        [SerializeField]
        private GameObject LoadingNotificationObject;
        [SerializeField]
        private ZENVORIAButton btnPrimary;
        [SerializeField]
        private ZENVORIAButton btnSecondary;
        [SerializeField]
        private ZENVORIAButton btnTertiary;
        /// <summary>
        /// Last mode passed to SetMode; the View Score check after the switch reads it.
        /// </summary>
        private SGCampaignOutcomeScreen.ScreenMode currentMode;
        /// <summary>
        /// Cached in Init; the save-count, Ironman, career and load-screen checks read it.
        /// </summary>
        private SimGameState simState;

        [SerializeField]
        private ZENVORIATooltipZENVORIAButton loadGameTooltip;

        public override void Init()
        {
            base.Init();
            // The two description defs must be loaded before their icons can be requested, because
            // the icon ids come from the defs.
            LoadRequest loadRequest = this.uiManager.dataManager.CreateLoadRequest(new Action<LoadRequest>(this.OnDescriptionsLoaded));
            loadRequest.AddBlindLoadRequest(BattleTechResourceType.BaseDescriptionDef, "CampaignResultsOutOfFunds");
            loadRequest.AddBlindLoadRequest(BattleTechResourceType.BaseDescriptionDef, "CampaignResultsVictory");
            loadRequest.ProcessRequests();
            this.simState = LazySingletonBehavior<UnityGameInstance>.Instance.Game.Simulation;
            // Pauses the simulation's time before anything is shown.
            this.simState.SetTimeMoving(false, false);
            // Shows the loading notification until the sprite load chain finishes.
            this.SetMode(SGCampaignOutcomeScreen.ScreenMode.LOADING);
        }

        private void OnDescriptionsLoaded(LoadRequest request)
        {
            LoadRequest loadRequest = this.uiManager.dataManager.CreateLoadRequest(new Action<LoadRequest>(this.OnSpriteRequestComplete));
            // Unlike TryGet in SetMode, Get expects both defs to be present; the icon ids they
            // carry name the sprites to load.
            loadRequest.AddBlindLoadRequest(BattleTechResourceType.Sprite, this.uiManager.dataManager.BaseDescriptionDefs.Get("CampaignResultsOutOfFunds").Icon);
            loadRequest.AddBlindLoadRequest(BattleTechResourceType.Sprite, this.uiManager.dataManager.BaseDescriptionDefs.Get("CampaignResultsVictory").Icon);
            loadRequest.ProcessRequests();
        }

        private void OnSpriteRequestComplete(LoadRequest request)
        {
            // OUT_OF_FUNDS is where the load chain ends; VICTORY is entered only by a direct
            // SetMode call.
            this.SetMode(SGCampaignOutcomeScreen.ScreenMode.OUT_OF_FUNDS);
        }

        public void SetTitle(string text)
        {
            this.titleField.SetText(text);
        }

        public void SetDescription(string text)
        {
            this.descriptionField.SetText(text);
        }

        public void SetAdditionalMessaging(string text)
        {
            // Null or empty text hides the whole extra-message object, and the field's text is
            // then left as it was.
            bool hasMessage = !string.IsNullOrEmpty(text);
            this.additionalMessaging.SetActive(hasMessage);
            if (hasMessage)
                this.additionalMessagingField.SetText(text);
        }

        public void SetMode(SGCampaignOutcomeScreen.ScreenMode mode)
        {
            this.currentMode = mode;
            switch (this.currentMode)
            {
                // Hides the screen, resets the popup fader and pools the screen, then returns
                // early, so none of the shared button and fade setup below runs.
                case SGCampaignOutcomeScreen.ScreenMode.DISABLED:
                    this.Visible = false;
                    this.uiManager.ResetFader(UIManagerRootType.PopupRoot);
                    this.Pool(false);
                    return;
                // Only swaps the illustration for the notification, then falls through to the
                // shared button and fade setup after the switch.
                case SGCampaignOutcomeScreen.ScreenMode.LOADING:
                    this.LoadingNotificationObject.SetActive(true);
                    this.Illustration.gameObject.SetActive(false);
                    break;
                case SGCampaignOutcomeScreen.ScreenMode.OUT_OF_FUNDS:
                    BaseDescriptionDef baseDescriptionDef;
                    // A missing def leaves the title, description and sprite as they were, but the
                    // buttons are still set up.
                    if (this.uiManager.dataManager.BaseDescriptionDefs.TryGet("CampaignResultsOutOfFunds", out baseDescriptionDef))
                    {
                        if (this.uiManager.dataManager.SpriteCache.GetSprite(baseDescriptionDef.Icon) == null)
                        {
                            this.SetMode(SGCampaignOutcomeScreen.ScreenMode.LOADING);
                        }
                        else
                        {
                            this.Illustration.sprite = this.uiManager.dataManager.SpriteCache.GetSprite(baseDescriptionDef.Icon);
                            this.LoadingNotificationObject.SetActive(false);
                            this.Illustration.gameObject.SetActive(true);
                        }
                        this.titleField.SetText(baseDescriptionDef.Name);
                        this.descriptionField.SetText(baseDescriptionDef.Details);
                        this.SetAdditionalMessaging(null);
                    }
                    this.btnPrimary.SetText("Load Save");
                    // Cleared first, so earlier visits to this mode or to VICTORY leave no stale
                    // handler.
                    this.btnPrimary.OnClicked.RemoveAllListeners();
                    var saves = LazySingletonBehavior<UnityGameInstance>.Instance.Game.SaveManager.GameInstanceSaves;
                    // Career games count career slots and all others count campaign slots, so
                    // saves from the other game type do not enable loading.
                    var saveCount = (this.simState.IsCareerMode() ? saves.GetAllCareerSlots() : saves.GetAllCampaignSlots()).Count;


                    // Ironman takes precedence over the save count: the button is disabled even
                    // when saves exist.
                    if (UnityGameInstance.BattleTechGame.Simulation != null && UnityGameInstance.BattleTechGame.Simulation.IsIronmanCampaign)
                    {
                        this.btnPrimary.SetState(ButtonState.Disabled);
                        // Unity's bool conversion is false for an unassigned or destroyed tooltip,
                        // so the tooltip text is optional.
                        if ((bool)this.loadGameTooltip)
                        {
                            BaseDescriptionDef data = new BaseDescriptionDef("IRNOOFF", "Unable to load saves", "Cannot load save files while in Ironman Mode", "");
                            this.loadGameTooltip.SetStateDataForButtonState(ButtonState.Disabled, Tooltips.TooltipUtilities.GetStateDataFromObject(data));
                        }
                    }
                    else if (saveCount < 1)
                    {
                        this.btnPrimary.SetState(ButtonState.Disabled);
                        if ((bool)this.loadGameTooltip)
                        {
                            BaseDescriptionDef noSavesTooltip = new BaseDescriptionDef("NOCAMPAIGNSAVES", "Unable to load saves", "There are no campaign saves to load", "");
                            this.loadGameTooltip.SetStateDataForButtonState(ButtonState.Disabled, Tooltips.TooltipUtilities.GetStateDataFromObject(noSavesTooltip));
                        }
                    }
                    else
                    {
                        // Only this branch gives the button a click handler; both disabled
                        // branches leave it without one.
                        this.btnPrimary.OnClicked.AddListener(new UnityEngine.Events.UnityAction(this.OnLoadSave));
                    }
                    this.LoadingNotificationObject.SetActive(false);
                    this.Illustration.gameObject.SetActive(true);
                    break;
                case SGCampaignOutcomeScreen.ScreenMode.VICTORY:
                    BaseDescriptionDef victoryDescription;
                    if (this.uiManager.dataManager.BaseDescriptionDefs.TryGet("CampaignResultsVictory", out victoryDescription))
                    {
                        this.Illustration.sprite = this.uiManager.dataManager.SpriteCache.GetSprite(victoryDescription.Icon);
                        this.titleField.SetText(victoryDescription.Name);
                        this.descriptionField.SetText(victoryDescription.Details);
                        this.SetAdditionalMessaging(null);
                    }
                    this.btnPrimary.SetText("Continue");
                    // Out of funds may have disabled it, when there was no save to load.
                    this.btnPrimary.SetState(ButtonState.Enabled);
                    this.btnPrimary.OnClicked.RemoveAllListeners();
                    this.btnPrimary.OnClicked.AddListener(new UnityEngine.Events.UnityAction(this.OnContinue));
                    this.LoadingNotificationObject.SetActive(false);
                    this.Illustration.gameObject.SetActive(true);
                    break;
            }

            // View Score appears only for a career game that ran out of funds; every other case
            // hides the tertiary button.
            if (this.currentMode == ScreenMode.OUT_OF_FUNDS &&
                this.simState.SimGameMode == SimGameState.SimGameType.CAREER)
            {
                this.btnTertiary.gameObject.SetActive(true);
                this.btnTertiary.SetText("View Score");
                this.btnTertiary.OnClicked.RemoveAllListeners();
                this.btnTertiary.OnClicked.AddListener(new UnityEngine.Events.UnityAction(this.OnViewScore));
            }
            else
            {
                this.btnTertiary.gameObject.SetActive(false);
            }
            // Main Menu is set up for every mode except DISABLED, which returned earlier.
            this.btnSecondary.SetText("Main Menu");
            this.btnSecondary.OnClicked.RemoveAllListeners();
            this.btnSecondary.OnClicked.AddListener(new UnityEngine.Events.UnityAction(this.OnMainMenu));
            // Called with 0 here and with 1 in OnContinue and OnPooled, so the fade applied here
            // is reversed on leaving.
            this.uiManager.FadeUICanvasGroup(0.0f, 0.4f);
            this.uiManager.SetFaderColor(this.uiManager.UILookAndColorConstants.FadeToHalfBlack, UIManagerFader.FadePosition.FadeInBack, UIManagerRootType.PopupRoot, true);
            this.Visible = true;
        }

        private void SetTooltipLockData()
        {
        }

        private void OnContinue()
        {
            this.SetMode(SGCampaignOutcomeScreen.ScreenMode.DISABLED);
            this.uiManager.FadeUICanvasGroup(1f, 0.4f);
        }

        /// <summary>
        /// Opens the load-game popup that matches the game type. If the simulation is missing, or
        /// the game is neither career nor campaign, nothing opens and this screen stays visible.
        /// </summary>
        private void OnLoadSave()
        {
            SGLoadSavedGameScreen localModule = null;
            if (this.simState != null)
            {
                if (this.simState.IsCareerMode())
                    localModule = LazySingletonBehavior<UIManager>.Instance.GetOrCreatePopupModule<SGLoadSavedCareerScreen>();
                else if (this.simState.IsCampaign)
                    localModule = LazySingletonBehavior<UIManager>.Instance.GetOrCreatePopupModule<SGLoadSavedGameScreen>();
            }
            if (localModule == null)
                return;
            // Being the last sibling draws the popup over this screen, and its exitAction is set
            // to show this screen again.
            localModule.transform.SetAsLastSibling();
            localModule.exitAction = () => this.Visible = true;
            this.Visible = false;
        }

        private void OnMainMenu()
        {
            LazySingletonBehavior<LoadTransitioning>.Instance.GoToMainMenu();
        }

        private void OnViewScore()
        {
            LazySingletonBehavior<UIManager>.Instance.GetOrCreatePopupModule<SG_CareerModeEndScoreDisplay>().SetData(this.simState, null);
        }

        public override void OnPooled()
        {
            this.uiManager.FadeUICanvasGroup(1f, 0.4f);
            base.OnPooled();
            // Drops the sprite reference, so a reused instance shows no stale illustration before
            // SetMode assigns a new one.
            this.Illustration.sprite = null;
        }

        /// <summary>
        /// LOADING is a transient look, OUT_OF_FUNDS and VICTORY are the two outcomes, and DISABLED
        /// tears the screen down.
        /// </summary>
        public enum ScreenMode
        {
            DISABLED,
            OUT_OF_FUNDS,
            VICTORY,
            LOADING,
        }
    }
}
