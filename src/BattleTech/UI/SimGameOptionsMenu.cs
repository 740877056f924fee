/*
 * Runs the options menu opened during simulation or combat. It enables or disables the save, load,
 * quit and restart buttons from the current game state, attaches tooltips that explain why a
 * button is disabled, and turns button presses into the settings, save, load, restart and quit
 * flows. EnableLoadSaveButtonsIfWeCan sets the shared fields isMultiplayer, isIronmanCampaign and
 * reason; it runs when the module is added and again when a load screen exits, and Update
 * re-checks CanSave every frame from those fields. A save goes from ManualSave's name prompt to
 * ManualSavePopup_Confirm and then, when a follow-up action is given, to ManualSaveComplete once
 * the BlockSaved message arrives. Quitting in an Ironman campaign, and Save & Quit, run the quit
 * action through that same save path.
 */
using System.Collections.Generic;
using TMPro;
using Localize;
using ZENVORIA;
using UnityEngine.UI;
using UnityEngine;
using InControl;
using System;
using BattleTech.Save;
using BattleTech.Save.SaveGameStructure;
using DG.Tweening;
using BattleTech.UI.Tooltips;
using UnityEngine.Events;

namespace BattleTech.UI
{
    /// <summary>
    /// The button fields are assigned in the prefab; saveTooltip and loadTooltip may be left
    /// unassigned, since their setters return early on null.
    /// </summary>
    [UIModule.PrefabNameAttr("uixPrfPanl_gameOptionsMenu")]
    public class SimGameOptionsMenu : UIModule
    {
        [UnityEngine.SerializeField]
        private HBSDOTweenButton settings;
        [UnityEngine.SerializeField]
        private HBSDOTweenButton saveGame;
        [UnityEngine.SerializeField]
        private HBSDOTweenButton quitToMain;
        [UnityEngine.SerializeField]
        private HBSDOTweenButton quitapp;
        [UnityEngine.SerializeField]
        private HBSDOTweenButton loadGame;
        [UnityEngine.SerializeField]
        private HBSDOTweenButton cancel;
        [UnityEngine.SerializeField]
        private HBSDOTweenButton restartMission;

        [UnityEngine.SerializeField]
        private ZENVORIATooltipZENVORIAButton saveTooltip;
        [UnityEngine.SerializeField]
        private ZENVORIATooltipZENVORIAButton loadTooltip;
        [UnityEngine.SerializeField]
        private ZENVORIATooltipZENVORIAButton mainMenuTooltip;
        [UnityEngine.SerializeField]
        private ZENVORIATooltipZENVORIAButton quitTooltip;
        [UnityEngine.SerializeField]
        private ZENVORIATooltipZENVORIAButton restartTooltip;

        /// <summary>
        /// Set once SetIronmanTooltips has filled the disabled-state tooltips, so
        /// UpdateQuitButtonIronman does not rebuild them every frame.
        /// </summary>
        private bool ironmanTooltipsSet;

        /// <summary>
        /// Character cap passed to the save-name input field in ManualSave.
        /// </summary>
        private const int MAX_MANUAL_SAVE_NAME_MAX_CHARACTERS = 24;

        /// <summary>
        /// Save reason passed to every CanSave call; EnableLoadSaveButtonsIfWeCan switches it to
        /// the Ironman auto-save reason for Ironman campaigns.
        /// </summary>
        private SaveReason reason = SaveReason.MANUAL;

        /// <summary>
        /// Cached module, filled on first access through Instance.
        /// </summary>
        private static SimGameOptionsMenu instance = null;

        /// <summary>
        /// True only when a menu module exists and is visible.
        /// </summary>
        public static bool isUp
        {
            get { return (Instance != null && Instance.Visible); }
        }

        /// <summary>
        /// Both flags stay false until EnableLoadSaveButtonsIfWeCan runs; the per-frame checks and
        /// the quit popup read them.
        /// </summary>
        private bool isMultiplayer = false;
        private bool isIronmanCampaign = false;

        private static SimGameOptionsMenu Instance
        {
            get
            {
                // The Unity bool conversion treats a destroyed module as false, so a stale cache
                // is re-queried from UIManager.
                if (!instance) instance = LazySingletonBehavior<UIManager>.Instance.GetFirstModule<SimGameOptionsMenu>();
                return instance;
            }
        }

        public override void OnAddedToHierarchy()
        {
            base.OnAddedToHierarchy();
            this.Persistent = false;
            // Computes the mode fields and the first button states before the first Update.
            this.EnableLoadSaveButtonsIfWeCan();
        }

        protected override void Update()
        {
            base.Update();
            GameInstance gameInstance = UnityGameInstance.BattleTechGame;

            // Re-evaluated every frame because CanSave can change while the menu stays open;
            // SetState is called only on a switch between Disabled and not Disabled, so another
            // non-Disabled state is left alone when saving is allowed.
            bool shouldBeEnabled = !isMultiplayer && CanSave(gameInstance, reason, true, false);
            if ((shouldBeEnabled && saveGame.State == ButtonState.Disabled) ||
                    (!shouldBeEnabled && saveGame.State != ButtonState.Disabled))
            {
                if (shouldBeEnabled)
                {
                    saveGame.SetState(ButtonState.Enabled, false);
                }
                else
                {
                    saveGame.SetState(ButtonState.Disabled, false);
                }
            }

            // Tooltip refreshes run after the save button is settled because SetSaveTooltip reads
            // saveGame.State.
            UpdateQuitButtonIronman();
            SetSaveTooltip();
            SetLoadTooltip();
        }

        private void UpdateQuitButtonIronman()
        {
            if (!isIronmanCampaign)
                return;

            if (!ironmanTooltipsSet)
                SetIronmanTooltips();

            // Passes false for ironmanPreventsSave, so under Ironman this asks whether the game
            // check and the lance-configuration rule allow the current reason, not whether a
            // manual save is allowed.
            bool canSave = CanSave(UnityGameInstance.BattleTechGame, reason, false, false);

            // The two quit buttons are toggled together, and only when both are in the opposite
            // state; a button in any state other than Enabled or Disabled blocks the change until
            // it settles.
            if (!canSave && quitapp.State == ButtonState.Enabled && quitToMain.State == ButtonState.Enabled)
            {
                quitapp.SetState(ButtonState.Disabled, false);
                quitToMain.SetState(ButtonState.Disabled, false);
            }
            else if (canSave && quitapp.State == ButtonState.Disabled && quitToMain.State == ButtonState.Disabled)
            {
                quitapp.SetState(ButtonState.Enabled, false);
                quitToMain.SetState(ButtonState.Enabled, false);
            }
        }

        private void SetIronmanTooltips()
        {
            if (!isIronmanCampaign)
                return;

            // The main-menu and quit tooltips share one reason text, and all three tooltips are
            // bound only to the Disabled state, so they appear only while their button is
            // disabled.
            string mminReason = Strings.T("Cannot quit when actions are being taken in combat during Ironman mode");
            string mtitle = Strings.T("Unable to return to Main Menu");
            BaseDescriptionDef mmdesc = new BaseDescriptionDef("MMTip", mtitle, mminReason, null);
            mainMenuTooltip.SetStateDataForButtonState(ButtonState.Disabled, TooltipUtilities.GetStateDataFromObject(mmdesc));

            string qtitle = Strings.T("Unable to Quit Game");
            BaseDescriptionDef qdesc = new BaseDescriptionDef("QTip", qtitle, mminReason, null);
            quitTooltip.SetStateDataForButtonState(ButtonState.Disabled, TooltipUtilities.GetStateDataFromObject(qdesc));

            string rtitle = Strings.T("Unable to Restart Game");
            string rinReason = Strings.T("Cannot restart a mission during an Ironman mode");
            BaseDescriptionDef rdesc = new BaseDescriptionDef("RTip", rtitle, rinReason, null);
            restartTooltip.SetStateDataForButtonState(ButtonState.Disabled, TooltipUtilities.GetStateDataFromObject(rdesc));

            ironmanTooltipsSet = true;
        }

        private void SetSaveTooltip()
        {
            if (saveTooltip == null)
                return;

            GameInstance gameInstance = UnityGameInstance.BattleTechGame;
            CombatGameState cgs = gameInstance.Combat;
            // A tooltip is attached only when saving is refused and the button also shows
            // Disabled; otherwise the tooltip's objects are cleared, so an enabled button shows
            // none.
            if (!CanSave(gameInstance, reason, true, false) && saveGame.State == ButtonState.Disabled)
            {
                string reason;
                // Reasons are checked in priority order: multiplayer, Ironman, tutorial contract,
                // then the general turn and event rule as the fallback.
                if (isMultiplayer)
                {
                    reason = Strings.T("Cannot save multiplayer combat game");
                }
                else if (isIronmanCampaign)
                {
                    reason = Strings.T("Cannot manually save in Ironman mode");
                }
                else if (cgs != null && cgs.ActiveContract.IsTutorial)
                {
                    reason = Strings.T("Cannot save during the Tutorial Mission");
                }
                else
                {
                    reason = Strings.T("Can only save at the beginning of a 'Mech's turn and when no Events are occurring");
                }

                string title = "Unable to Save";
                BaseDescriptionDef desc = new BaseDescriptionDef("SGMTipData", title, reason, null);
                saveTooltip.SetStateDataForButtonState(ButtonState.Disabled, TooltipUtilities.GetStateDataFromObject(desc));
            }
            else
            {
                saveTooltip.ClearObjects();
            }
        }

        private void SetLoadTooltip()
        {
            if (loadTooltip == null)
                return;

            // Follows the state EnableLoadSaveButtonsIfWeCan set; with neither mode flag set, the
            // button is disabled there only when no save slots exist, which the fallback text
            // reports.
            if (loadGame.State == ButtonState.Disabled)
            {
                string reason;
                if (isMultiplayer)
                {
                    reason = Strings.T("Cannot Load during Multiplayer games");
                }
                else if (isIronmanCampaign)
                {
                    reason = Strings.T("Cannot Load during Ironman mode");
                }
                else
                {
                    reason = Strings.T("No Save Files are available at this time");
                }

                string title = "Unable to Load";
                BaseDescriptionDef desc = new BaseDescriptionDef("LGMTipData", title, reason, null);
                loadTooltip.SetStateDataForButtonState(ButtonState.Disabled, TooltipUtilities.GetStateDataFromObject(desc));
            }
            else
            {
                loadTooltip.ClearObjects();
            }
        }

        /// <summary>
        /// Ids that match no case get only the base handling.
        /// </summary>
        public override void ReceiveButtonPress(string button)
        {
            base.ReceiveButtonPress(button);
            switch (button)
            {
                case "Settings":
                    UIManager manager = LazySingletonBehavior<UIManager>.Instance;
                    SettingsMenu settings = manager.GetOrCreatePopupModule<SettingsMenu>("", true);
                    // Last sibling draws on top in Unity UI, so the settings popup appears above
                    // this menu.
                    settings.transform.SetAsLastSibling();
                    break;

                case "Save":
                    // A null completion action makes ManualSavePopup_Confirm save without the
                    // loading curtain or a wait for completion.
                    ManualSave(null);
                    break;

                case "Main_Menu":
                    // The menu closes before the main-menu transition starts; in Ironman or Save &
                    // Quit this lambda runs only after the save completes.
                    QuitPopup(() =>
                     {
                         GameInstance gameInstance = UnityGameInstance.BattleTechGame;
                         Close();
                         ZENVORIA.LazySingletonBehavior<BattleTech.Save.LoadTransitioning>.Instance.GoToMainMenu();
                     });
                    break;
                case "Load_Campaign":
                    this.LoadButtonPress();
                    break;
                case "RestartCombat":
                    this.HandleRestartPress();
                    break;
                case "Cancel":
                    {
                        Close();
                    }
                    break;
                case "Quit":
                    QuitPopup(() =>
                    {
                        LazySingletonBehavior<UnityGameInstance>.Instance.ShutdownGame();
                    });
                    break;
            }
        }

        private void LoadButtonPress()
        {
            GameInstance game = UnityGameInstance.BattleTechGame;
            SaveGameStructure saves = game.SaveManager.GameInstanceSaves;
            // While a save is still being written, opening the load screen is deferred until that
            // save completes.
            if (saves.Saving)
            {
                OpenLoadScreenAfterSave(saves);
            }
            else
            {
                OpenLoadScreen();
            }
        }
        /// <summary>
        /// Shows a wait popup and subscribes to the save-complete message, whose handler only pools
        /// the popup. The popup's pooled action then unsubscribes and opens the load screen, unless
        /// a save is still in progress. If the popup closes some other way while saving continues,
        /// that check means nothing opens.
        /// </summary>
        private void OpenLoadScreenAfterSave(SaveGameStructure saveGameStructure)
        {
            string title = Strings.T("OPENING SAVE GAMES");
            string message = Strings.T("PLEASE WAIT. SAVE IN PROGRESS.");
            string cancel = Strings.T("CANCEL");

            GenericPopup savingPopup = GenericPopupBuilder.Create(title, message)
                .AddButton(cancel, null, true)
                .CancelOnEscape()
                .Render();

            ReceiveMessageCenterMessageAutoDelete saveCompleteFunc = (MessageCenterMessage saveMessage) =>
            {
                savingPopup.Pool(false);
                return true;
            };

            Action onSavingPopupClosed = () =>
            {
                this.dem.RemoveFiniteSubscriber(MessageCenterMessageType.SaveGameStructure_StructureSaveComplete, saveCompleteFunc);
                if (saveGameStructure.Saving)
                {
                    return;
                }
                this.OpenLoadScreen();
            };

            savingPopup.AddOnPooledAction(onSavingPopupClosed);
            this.dem.AddFiniteSubscriber(MessageCenterMessageType.SaveGameStructure_StructureSaveComplete, saveCompleteFunc);
        }

        private void OpenLoadScreen()
        {
            // Subscribes so that this menu closes itself when a load starts from the screen opened
            // below.
            this.dem.AddFiniteSubscriber(MessageCenterMessageType.GameInstanceLoadStart, this.OnGameInstanceLoadStart);

            SGLoadSavedGameScreen sgload = null;
            // The screen follows the session: no simulation means skirmish, a career-mode
            // simulation means career, and anything else gets the campaign list.
            if (this.isSkirmish)
            {
                sgload = LazySingletonBehavior<UIManager>.Instance.GetOrCreatePopupModule<SGLoadSavedSkirmishScreen>("", true);
            }
            else if (this.isCareer)
            {
                sgload = LazySingletonBehavior<UIManager>.Instance.GetOrCreatePopupModule<SGLoadSavedCareerScreen>("", true);
            }
            else
            {
                sgload = LazySingletonBehavior<UIManager>.Instance.GetOrCreatePopupModule<SGLoadSavedGameScreen>("", true);
            }

            // Button states are recomputed when the load screen exits, since the set of saves may
            // have changed.
            sgload.exitAction = new System.Action(this.EnableLoadSaveButtonsIfWeCan);
            sgload.Visible = true;
        }

        private void HandleRestartPress()
        {
            string title = "RESTART MISSION";
            string body = "ALL PROGRESS SINCE LAST SAVE WILL BE LOST";

            // CONFIRM closes this menu and then reloads the active combat contract; SetOnClose
            // makes this menu visible again when the popup closes.
            GenericPopupBuilder
                .Create(title, body)
                .AddButton("CANCEL", null, true)
                .AddButton("CONFIRM", () =>
                {
                    this.Close();
                    this.ReloadCombatMission();
                }, true)
                .CancelOnEscape()
                .SetOnClose(() => this.Visible = true)
                .AddFader(null, 0, true)
                .Render();
        }

        private void ManualSave(System.Action saveCompleteAction)
        {
            GameInstance gameInstance = UnityGameInstance.BattleTechGame;
            SaveGameStructure saveGameStructure = gameInstance.SaveManager.GameInstanceSaves;

            CombatGameState combat = gameInstance.Combat;
            SimGameState simStateObj = gameInstance.Simulation;
            // Default name pre-filled into the input, built from the combat and simulation state.
            string saveName = SlotModel.GetManualSaveName(combat, simStateObj);

            string gameSaveTitle = Strings.T("MANUAL SAVE");
            string enterName = Strings.T("Enter the name of your save game.");
            string cancel = Strings.T("CANCEL");
            string nameInputPlaceholder = Strings.T("");

            // The input's confirm callback carries saveCompleteAction through to
            // ManualSavePopup_Confirm; the typed name is capped at 24 characters.
            GenericPopupBuilder
                .Create(gameSaveTitle, enterName)
                .CancelOnEscape()
                .AddFader(null, 0, true)
                .AddButton(cancel, null, true)
                .AddInput(nameInputPlaceholder, (inputValue) => this.ManualSavePopup_Confirm(gameInstance, inputValue, saveCompleteAction), saveName)
                .SetInputCharacterLimit(MAX_MANUAL_SAVE_NAME_MAX_CHARACTERS)
                .SetOnClose(() => Visible = true)
                .Render();
        }

        private void ManualSavePopup_Confirm(GameInstance gameInstance, string saveNameOverride, Action saveCompleteAction)
        {
            string saveName = saveNameOverride;
            // Surrounding whitespace is removed, so an input of "  Base  " saves as "Base".
            saveName = saveName.Trim();

            this.Close();

            // Without a completion action, the save runs with false as its second argument and
            // nothing waits for it. With one, a loading curtain shows and the BlockSaved
            // subscriber is registered before ManualSave is called with true, so a message sent
            // during that call is not missed.
            if (saveCompleteAction == null)
            {
                gameInstance.ManualSave(saveName, false);
            }
            else
            {
                LoadingCurtain.ShowPopup("Saving");

                dem.AddFiniteSubscriber(MessageCenterMessageType.BlockSaved, (MessageCenterMessage message) =>
                {
                    BlockSavedMessage bsm = message as BlockSavedMessage;
                    ManualSaveComplete(gameInstance, bsm, saveCompleteAction);
                    return true;
                });
                gameInstance.ManualSave(saveName, true);
            }
        }

        /// <summary>
        /// Hides the curtain, then runs the completion action directly on an OK result, or hands it
        /// to the save-failed popup on any other result; an exception thrown by the action is
        /// logged, not rethrown.
        /// </summary>
        private void ManualSaveComplete(GameInstance gameInstance, BlockSavedMessage message, Action saveCompleteAction)
        {
            LoadingCurtain.Hide(true);
            Action onSaveComplete = () =>
            {
                try
                {
                    saveCompleteAction();
                }
                catch (Exception e)
                {
                    Debug.LogError("onSave threw an exception");
                    Debug.LogError(e);
                }
            };

            if (message.Result != BattleTech.Save.Core.SaveManagerResult.OK)
            {
                gameInstance.SaveManager.GameInstanceSaves.ShowSaveFailedPopupQuit(onSaveComplete);
            }
            else
            {
                onSaveComplete();
            }
        }

        private void EnableLoadSaveButtonsIfWeCan()
        {
            GameInstance instance = UnityGameInstance.BattleTechGame;
            CombatGameState cgs = instance.Combat;
            SimGameState sgs = instance.Simulation;
            // Multiplayer here means a combat with no simulation state; Ironman requires a
            // simulation flagged as an Ironman campaign.
            this.isMultiplayer = instance.IsMultiplayer && sgs == null && cgs != null;
            this.isIronmanCampaign = sgs != null && sgs.IsIronmanCampaign;
            // An Ironman career's only save is its auto save (a quit writes one).
            this.reason = this.isIronmanCampaign ? SaveReason.SIM_GAME_IRONMAN_AUTO_SAVE : SaveReason.MANUAL;

            // Load starts enabled only outside multiplayer and Ironman, then also needs at least
            // one slot of the session's kind; a null list counts as empty.
            bool enableLoadButton = !isMultiplayer && !isIronmanCampaign;
            // logDetails is true here, unlike the per-frame CanSave calls.
            bool enableSaveButton = !isMultiplayer && CanSave(instance, reason, true, true);

            if (enableLoadButton)
            {
                List<SlotModel> saveModels = null;
                SaveGameStructure saves = instance.SaveManager.GameInstanceSaves;
                // Career is tested before skirmish here, the reverse of OpenLoadScreen; both
                // cannot hold, because career needs a simulation and skirmish needs none.
                if (isCareer)
                {
                    saveModels = saves.GetAllCareerSlots();
                }
                else if (isSkirmish)
                {
                    saveModels = saves.GetAllSkirmishSlots();
                }
                else
                {
                    saveModels = saves.GetAllCampaignSlots();
                }
                enableLoadButton = (saveModels != null && saveModels.Count > 0);
            }

            this.loadGame.SetState(enableLoadButton ? ButtonState.Enabled : ButtonState.Disabled, true);
            this.saveGame.SetState(enableSaveButton ? ButtonState.Enabled : ButtonState.Disabled, true);

            // Restart shows only in single-player combat; in Ironman it stays visible but
            // Disabled, the state that SetIronmanTooltips binds the restart tooltip to.
            if (this.restartMission != null)
            {
                if (cgs != null && !isMultiplayer)
                {
                    this.restartMission.gameObject.SetActive(true);
                    this.restartMission.SetState(this.isIronmanCampaign ? ButtonState.Disabled : ButtonState.Enabled, true);
                }
                else
                {
                    this.restartMission.gameObject.SetActive(false);
                }
            }

            // The tooltip setters run last so they read the button states just set.
            UpdateQuitButtonIronman();
            SetIronmanTooltips();
            SetLoadTooltip();
            SetSaveTooltip();
        }

        /// <summary>
        /// Adds two local rules to the game's own check, in order: refuse when ironmanPreventsSave
        /// is set in an Ironman campaign, then refuse while the lance configuration module is
        /// shown. For example, in Ironman, Update passes true and always gets false, while the quit
        /// checks pass false and can get true.
        /// </summary>
        private bool CanSave(GameInstance gameInstance, SaveReason saveReason, bool ironmanPreventsSave, bool logDetails)
        {
            bool retVal = gameInstance.CanSave(saveReason, logDetails);

            if (!retVal)
                return retVal; //if they can't save already, don't go any further

            if (ironmanPreventsSave && this.isIronmanCampaign)
                return false;

            if (retVal)
            {
                // don't allow saving between the briefing and combat if we're in the 'Mech Bay
                SGCmdCenterLanceConfigBG cmdCenterLanceConfig = LazySingletonBehavior<UIManager>.Instance.GetFirstModule<SGCmdCenterLanceConfigBG>();
                bool mechBayOpen = false;
                // All three must hold to block saving: the module exists, it is active in the
                // hierarchy, and it is Visible.
                if (cmdCenterLanceConfig != null && cmdCenterLanceConfig.gameObject.activeInHierarchy && cmdCenterLanceConfig.Visible)
                    mechBayOpen = true;

                retVal = retVal && !mechBayOpen;
            }

            return retVal;
        }

        /// <summary>
        /// Inferred only from the missing simulation state, so any combat without a simulation,
        /// multiplayer included, counts here.
        /// </summary>
        private bool isSkirmish
        {
            get { return LazySingletonBehavior<UnityGameInstance>.Instance.Game.Simulation == null; }
        }

        private bool isCareer
        {
            get { return (UnityGameInstance.BattleTechGame.Simulation != null && UnityGameInstance.BattleTechGame.Simulation.IsCareerMode()); }
        }

        /// <summary>
        /// Builds the quit confirmation, with its text and buttons chosen by mode. canSave ignores
        /// the Ironman manual-save ban, so under Ironman it reports whether the auto save for the
        /// current reason can be written now.
        /// </summary>
        private void QuitPopup(Action quitAction)
        {
            string quitTitle = Strings.T("Are you sure you want to quit?");
            string quitText = Strings.T("You will lose all unsaved progress since your last manual save or autosave");

            string ironmanTitle = Strings.T("Are you sure you want to quit?");

            string multiplayerTitle = quitTitle;
            string multiplayerText = Strings.T("You will forfeit the match if you quit");

            GameInstance gameInstance = UnityGameInstance.BattleTechGame;

            bool canSave = CanSave(gameInstance, reason, false, true);

            GenericPopupBuilder builder = null;
            if (isMultiplayer)
            {
                builder = GenericPopupBuilder.Create(multiplayerTitle, multiplayerText);
            }
            else if (isIronmanCampaign)
            {
                string ironmanText = null;
                if (canSave)
                {
                    ironmanText = Strings.T("Quitting will generate an Ironman auto save that overwrites the previous save");
                }
                else
                {
                    ironmanText = Strings.T("Unable to create a new Ironman auto save at this time. If you quit now, you will lose all progress since the last Ironman auto save.");
                }

                builder = GenericPopupBuilder.Create(ironmanTitle, ironmanText);
            }
            else
            {
                builder = GenericPopupBuilder.Create(quitTitle, quitText);
            }

            // In Ironman with saving possible, Quit first runs ManualSave with quitAction as its
            // completion action, so the quit follows the save; otherwise Quit runs quitAction
            // directly.
            if (canSave && isIronmanCampaign)
            {
                builder.AddButton("Cancel", null, true)
                    .AddButton("Quit", () =>
                    {
                        ManualSave(quitAction);
                    }, true)
                    .CancelOnEscape();
            }
            else
            {
                builder.AddButton("Cancel", null, true)
                    .AddButton("Quit", quitAction, true)
                    .CancelOnEscape();
            }

            // Save & Quit is offered only in single-player, non-Ironman sessions that can save
            // right now.
            if (!isMultiplayer && !isIronmanCampaign && canSave)
            {
                builder.AddButton("Save & Quit", () =>
                {
                    ManualSave(quitAction);
                }, true);
            }

            builder.IsNestedPopupWithBuiltInFader().Render();

        }


        /// <summary>
        /// Escape closes the menu and reports the key as handled.
        /// </summary>
        public override bool HandleEscapeKeypress()
        {
            this.Close();
            return true;
        }

        /// <summary>
        /// Enter is reported as handled without any other action.
        /// </summary>
        public override bool HandleEnterKeypress()
        {
            return true;
        }

        private void Close(bool turnOffFade = true)
        {
            this.Pool(false);
        }

        /// <summary>
        /// Subscribed in OpenLoadScreen; closes the menu once a load begins.
        /// </summary>
        private bool OnGameInstanceLoadStart(MessageCenterMessage message)
        {
            this.Close(false);
            return true;
        }

        public override void OnPooled()
        {
            base.OnPooled();
        }

        private void FadeTheFader(bool on)
        {
            UIColorRef fadeColor = on ? LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.PopupBackfill : LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.FadeToClear;
            LazySingletonBehavior<UIManager>.Instance.FaderController.SetFaderColor(
                fadeColor,
                UIManagerFader.FadePosition.FadeInBack,
                UIManagerRootType.PopupRoot,
                on);
        }

        /// <summary>
        /// Reads the active combat contract, so a combat must be running; the restart button is
        /// activated only when one exists.
        /// </summary>
        private void ReloadCombatMission()
        {
            Contract contract = UnityGameInstance.BattleTechGame.Combat.ActiveContract;
            LazySingletonBehavior<LoadTransitioning>.Instance.ReloadCombatMission(contract);
        }

    }
}
