/*
 * Drives the mission loading screen: Init sets up the backdrop, the loading camera, the objectives
 * and the contract panel, and subscribes to message-center events. Control then moves through
 * loadingState. The level-load handler marks the level as loaded, Update sends the contract
 * initialization request once map metadata is loaded, and the completion handler marks the screen
 * complete and readies the start button. BeginPlaying runs only after that: it publishes the
 * encounter start, restores the rendering and input state that Init changed, and pools the module.
 * In network games, disconnect events and a timer fill a shared error message, which
 * HandleNetworkFailure turns into an error popup with an exit path to the main menu.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Localize;
using BattleTech.Data;
using BattleTech.Save.SaveGameStructure;
using BattleTech.Network;
using BattleTech.Network.Client;
using BattleTech.Rendering;
using BattleTech.Rendering.UI;
using BattleTech.Rendering.Mood;
using BattleTech.Rendering.UrbanWarfare;
using DG.Tweening;
using ZENVORIA;
using UnityEngine;
using UnityEngine.UI;
using InControl;

namespace BattleTech.UI
{

    [UIModule.PrefabNameAttr("uixPrfPanl_missionLoadScreen")]
    public class Briefing : UIModule
    {
        [SerializeField]
        private RawImage BackdropImage;

        [SerializeField]
        private Image BackdropImageTutorial;


        /// <summary>
        /// Replaced in Init by the loading camera's render texture when a loading camera with a
        /// Camera component exists; otherwise the serialized texture is what the non-tutorial
        /// backdrop shows.
        /// </summary>
        [SerializeField]
        private Texture BackdropLeopard;

        [SerializeField]
        private Sprite BackdropTutorial;

        /// <summary>
        /// Root object of the loading camera scene; BeginPlaying destroys it and clears this field
        /// so it is destroyed only once.
        /// </summary>
        private GameObject loadingCameraGo;
        private LoadingCamera loadCam;


        [SerializeField]
        private GameObject startButtonHolder;
        private HBSDOTweenButton startButton;
        private TMProWrapper.LocalizableText startText;
        private CombatHUDObjectivesList objectivesList;


        [SerializeField]
        private GameObject InformationPanel;

        [SerializeField]
        private LoadingSpinnerAndTip_Widget spinnerGameTip;

        [SerializeField]
        private GameObject ContractInfo;

        [SerializeField]
        private GameObject ContractBackground;

        [SerializeField]
        private GameObject ObjectivesBackground;

        [SerializeField]
        private TMProWrapper.LocalizableText contractTitleField;

        [SerializeField]
        private TMProWrapper.LocalizableText contractTypeField;

        [SerializeField]
        private SGDifficultyIndicatorWidget contractDifficultyIndicator;

        [SerializeField]
        private TMProWrapper.LocalizableText contractPayField;

        [SerializeField]
        private TMProWrapper.LocalizableText contractSalvageField;

        [SerializeField]
        private TMProWrapper.LocalizableText contractShortDescription;

        [SerializeField]
        private TMProWrapper.LocalizableText contractLongDescription;

        [SerializeField]
        private Image TeamLeaderIcon;

        [SerializeField]
        private Image EmployerFactionIcon;

        [SerializeField]
        private SGReputationRatingIcon EmployerFactionReputationWidget;

        /// <summary>
        /// Contract type IDs for which Init hides InformationPanel. The first two also appear in
        /// TutorialContracts, which switch the backdrop to the static tutorial sprite and hide
        /// ContractInfo.
        /// </summary>
        private List<long> ContractTypesShouldHidePanel = new List<long>() { 17, 18, 19 };
        private List<long> TutorialContracts = new List<long>() { 17, 18 };

        private GameInstance battleTechGame;

        /// <summary>
        /// Stages of the screen, advanced in the order LoadingLevel, LevelLoaded,
        /// IntializingContract, Complete. NetworkError stops all further progress, and None is set
        /// when the module is pooled.
        /// </summary>
        private enum LoadingState
        {
            None,
            LoadingLevel,
            LevelLoaded,
            IntializingContract,
            NetworkError,
            Complete
        }

        private LoadingState loadingState;
        /// <summary>
        /// Seconds of summed frame time that FinalNetworkTimeout waits before it reports a timeout.
        /// </summary>
        private static readonly float NETWORK_FINAL_TIMEOUT = 15f;
        private static string NETWORK_FAILED = Strings.T("Connection Failed");
        private static string NETWORK_SUDDEN_DISCONNECT = Strings.T("Connection Lost");
        private static string NETWORK_DISCONNECTED = Strings.T("Disconnected from Game");
        private static string NETWORK_DROPPED = Strings.T("Connection Dropped");
        private static string NETWORK_TIMED_OUT = Strings.T("Connection Tmed Out");
        private static string PLAYER_LOCAL_DISCONNECT = Strings.T("Connection with the server has been lost");

        /// <summary>
        /// Guards Update so the contract initialization request is published only once per Init.
        /// </summary>
        private bool initializeContractMessageSent;
        private bool isNetworkGame;
        /// <summary>
        /// Filled by the network event handlers or by HandleNetworkFailure; any non-empty value
        /// makes the next HandleNetworkFailure call show the error popup.
        /// </summary>
        private string networkErrorMessage;
        /// <summary>
        /// Timer started on the first network check; Init and OnPooled dispose and clear it so a
        /// reused module does not keep an old timer.
        /// </summary>
        private GraphCoroutines.GraphCoroutine networkTimeout;

        public override void Init()
        {
            base.Init();

            // The search includes inactive children, so the button and its label are found even
            // while the holder is hidden.
            startButton = startButtonHolder.GetComponentInChildren<HBSDOTweenButton>(true);
            startText = startButtonHolder.GetComponentInChildren<TMProWrapper.LocalizableText>(true);
            startText.SetText("PREPPING FOR COMBAT");
            startButton.OnClicked.AddListener(GenerateCloseEvent);
            // Start stays disabled until InitializeContractComplete enables it in non-network
            // games, or until the save-failed popup closes.
            SetStartButtonActive(false);

            // dem is the game's message center. OnPooled removes the network and disconnect
            // subscriptions, while LevelLoaded removes the level-load subscription itself.
            dem = UnityGameInstance.BattleTechGame.MessageCenter;
            dem.AddSubscriber(MessageCenterMessageType.LevelLoadComplete,   LevelLoaded);
            dem.AddSubscriber(MessageCenterMessageType.NetworkEvent,        OnNetworkEvent);
            dem.AddSubscriber(MessageCenterMessageType.PlayerDisconnected,  OnUserDisconnected);

            battleTechGame = LazySingletonBehavior<UnityGameInstance>.Instance.Game;
            // Cached once; when this is false, HandleNetworkFailure returns false at once, so
            // single-player loads never see network errors.
            isNetworkGame = battleTechGame.NetworkGameInstance.IsNetworkGameActive();

            networkErrorMessage = null;
            networkTimeout?.Dispose();
            networkTimeout = null;

            // Set after subscribing, so the next LevelLoadComplete message moves the state on to
            // LevelLoaded.
            loadingState = LoadingState.LoadingLevel;
            initializeContractMessageSent = false;

            // The lambda lets the widget check visibility as it rotates tips, so the rotation can
            // stop once the module is hidden.
            spinnerGameTip.AutoUpdateGameTip(12, () => Visible);

            var combat = battleTechGame.Combat;
            Contract contract = combat.ActiveContract;

            // The loading camera is optional; without it the backdrop keeps its serialized texture
            // and no rotation starts later.
            loadCam = UnityEngine.Object.FindObjectOfType<LoadingCamera>();
            if (loadCam != null)
            {
                loadingCameraGo = loadCam.loadingRoot;
                Camera loadingCamera = loadCam.gameObject.GetComponent<Camera>();
                if (loadingCamera != null)
                {
                    loadingCamera.enabled = true;
                    // Routes the camera's render texture into the backdrop; the non-tutorial
                    // branch below assigns BackdropLeopard to BackdropImage.texture.
                    BackdropLeopard = loadCam.loadingRT;
                    loadCam.rawImage = BackdropImage;
                }
                StarSystem starSystem = null;
                if (contract.GameContext.HasObject(GameContextObjectTagEnum.TargetStarSystem))
                {
                    starSystem = (contract.GameContext.GetObject(GameContextObjectTagEnum.TargetStarSystem) as StarSystem);
                }

                // A few specific contract type IDs override the backdrop: 24 hides the leopard,
                // and 20, 22 and 26 pick a planet biome instead of the target star system.
                int contractValue = contract.ContractTypeValue.ID;
                if (contractValue == 24)
                {
                    loadCam.SetLeopard(false);
                }
                // Without a target star system, the contract's own biome is used.
                if (starSystem != null)
                {
                    if (contractValue == 20)
                    {
                        loadCam.SetPlanet(contract.ContractBiome, true);
                    }
                    else if (contractValue == 22)
                    {
                        loadCam.SetPlanet(Biome.BIOMESKIN.martianVacuum, true);
                    }
                    else if (contractValue == 26)
                    {
                        loadCam.SetPlanet(Biome.BIOMESKIN.polarFrozen, true);
                    }
                    else
                    {
                        loadCam.SetSystem(starSystem);
                        loadCam.SetPlanet(starSystem.Def, true);
                    }
                }
                else
                {
                    loadCam.SetPlanet(contract.ContractBiome, true);
                }

                if (battleTechGame.Simulation != null)
                {
                    var heraldry = battleTechGame.Simulation.Player1sMercUnitHeraldryDef;
                    // Heraldry with any mech color unset is refreshed before the leopard
                    // customizer receives it.
                    if (heraldry.PrimaryMechColor == null ||
                        heraldry.SecondaryMechColor == null ||
                        heraldry.TertiaryMechColor == null)
                    {
                        heraldry.Refresh();
                    }

                    if (loadCam.leopardCustomizer != null)
                    {
                        loadCam.leopardCustomizer.heraldry = heraldry;
                    }
                }
                else
                {
                    // Outside the simulation, network hosts use player 1's heraldry and clients
                    // use player 2's, while local games use player 1's. A null result leaves the
                    // customizer's heraldry unchanged.
                    var heraldry = battleTechGame.NetworkGameInstance.IsNetworkGameActive()
                        ? battleTechGame.NetworkGameInstance.ActiveSession.IsHost
                            ? Team.GetPlayer1sMercUnitHeraldryDef()
                            : Team.GetPlayer2sMercUnitHeraldryDef()
                        : Team.GetPlayer1sMercUnitHeraldryDef();

                    if (loadCam.leopardCustomizer != null && heraldry != null)
                    {
                        loadCam.leopardCustomizer.heraldry = heraldry;
                    }
                }
            }


            // Tutorial contract types show the static tutorial sprite and hide ContractInfo. Other
            // types show the loading-camera backdrop with ContractInfo turned on, which
            // SetContractInfo may still turn off.
            if (TutorialContracts.Contains(contract.ContractTypeValue.ID))
            {
                //Tutorial
                BackdropImage.gameObject.SetActive(false);
                BackdropImageTutorial.gameObject.SetActive(true);
                BackdropImageTutorial.sprite = BackdropTutorial;
                ContractInfo.gameObject.SetActive(false);
            }
            else
            {
                //NonTutorial
                BackdropImage.gameObject.SetActive(true);
                BackdropImage.texture = BackdropLeopard;
                BackdropImageTutorial.gameObject.SetActive(false);
                ContractInfo.gameObject.SetActive(true);
            }




            // A missing objectives list only logs an error; loading continues without it.
            objectivesList = GetComponentInChildren<CombatHUDObjectivesList>(true);
            if (objectivesList == null)
            {
                Debug.LogError("Error finding objectives list for loading screen");
            }
            else
            {
                objectivesList.Init(contract.Override);
            }

            // Contract details are filled only when the panel is visible, so hidden-panel contract
            // types never reach SetContractInfo.
            bool isVisible = !ContractTypesShouldHidePanel.Contains(contract.ContractTypeValue.ID);
            InformationPanel.SetActive(isVisible);

            if (isVisible)
            {
                SetContractInfo(contract, battleTechGame.Simulation);
            }

            if (UICameraRenderer.HasInstance)
            {
                // Turned back on in BeginPlaying.
                UICameraRenderer.Instance.DisableRenderTexture();
            }

            // Re-enabled in OnPooled.
            BTInput.Instance.DynamicActions.Enabled = false;

            uiManager.FlushPooledUIModules();
        }

        /// <summary>
        /// Fills the contract panel from the simulation state. Without a simulation, or for
        /// skirmish contracts, only the objectives background is shown and no field is filled.
        /// </summary>
        private void SetContractInfo(Contract contract, SimGameState Sim)
        {
            if (Sim == null || contract.ContractTypeValue.IsSkirmish)
            {
                ContractInfo.SetActive(false);
                ContractBackground.SetActive(false);
                ObjectivesBackground.SetActive(true);
                return;
            }
            ContractInfo.SetActive(true);
            ContractBackground.SetActive(true);
            ObjectivesBackground.SetActive(false);

            string type = contract.GetContractTypeString(Sim);

            // Passes the base contract value, and that value times the contract's percentage, to
            // the simulation, which scales them into the displayed C-Bill pay.
            int value = Sim.GetScaledCBillValue(contract.InitialContractValue, contract.InitialContractValue * contract.PercentageContractValue);

            // Salvage is shown as "min / max". A positive potential is recomputed from the
            // override: with an override potential of 10, a percentage of 0.5 and a floor bonus of
            // 2, max = floor(5) + 2 = 7 and min = floor(7 / 4) = 1, shown as "1 / 7". A potential
            // of 0 or less is kept as is, so 0 shows "0 / 0".
            int maxSalv = contract.SalvagePotential;
            if (maxSalv > 0)
            {
                maxSalv = Mathf.FloorToInt(contract.Override.salvagePotential *  contract.PercentageContractSalvage);
                maxSalv += Sim.Constants.Finances.ContractFloorSalvageBonus;
            }

            int minSalv = Mathf.FloorToInt(maxSalv / 4f);

            int diff = contract.Override != null ? contract.Override.GetUIDifficulty() : 0;  // 0 is unspecified
            // The employer faction is looked up by the name of a fixed team. When no faction def
            // is found, the icon is hidden and the reputation widget is left as it was.
            FactionDef faction = Sim.GetFactionDef(contract.GetTeamFaction("ecc8d4f2-74b4-465d-adf6-84445e5dfc230").Name);

            if (faction != null)
            {
                EmployerFactionReputationWidget.InitData(faction.FactionValue, Sim, true);
                EmployerFactionIcon.sprite = faction.GetSprite();
                EmployerFactionIcon.enabled = true;
            }
            else
            {
                EmployerFactionIcon.enabled = false;
            }

            // The team leader portrait always comes from one fixed cast definition.
            var leadAuthority = Sim.GetCastDef("castDef_DariusDefault", false);
            TeamLeaderIcon.sprite = leadAuthority.defaultEmotePortrait.LoadPortrait(false);

            // The title uses the override's contract name when an override exists, and the
            // contract's own name otherwise.
            contractTitleField.SetText("{0}", contract.Override == null ? contract.Name : contract.Override.contractName);
            contractTypeField.SetText(type);
            contractDifficultyIndicator.SetDifficulty(diff);
            contractPayField.SetText(SimGameState.GetCBillString(value));
            contractSalvageField.SetText("{0} / {1}", minSalv, maxSalv);
            contractShortDescription.SetText(contract.ShortDescription);
            contractLongDescription.SetText(contract.LongDescription);
        }


        /// <summary>
        /// Raised by the start button; "Close" is the name ReceiveButtonPress matches to call
        /// BeginPlaying.
        /// </summary>
        private void GenerateCloseEvent()
        {
            GenerateButtonEvent("Close");
        }

        protected override void Update()
        {
            base.Update();

            ButtonState hoverState = startButton.State;

            // Contract initialization waits for the level-loaded state, an unsent request, no
            // network failure and loaded map metadata. Because && short-circuits, the network
            // check runs only once the first two hold, which is also when the timeout timer first
            // starts.
            if (loadingState == LoadingState.LevelLoaded &&
                !initializeContractMessageSent &&
                !HandleNetworkFailure() &&
                battleTechGame.Combat != null &&
                battleTechGame.Combat.MapMetaData != null &&
                battleTechGame.Combat.MapMetaData.Loaded)
            {
                InitializeContract();
                initializeContractMessageSent = true;
            }

        }

        /// <summary>
        /// Unsubscribes on the first LevelLoadCompleteMessage, so later level loads do not change
        /// the state.
        /// </summary>
        private void LevelLoaded(MessageCenterMessage message)
        {
            LevelLoadCompleteMessage levelLoadCompleteMessage = message as LevelLoadCompleteMessage;
            if (levelLoadCompleteMessage != null)
            {
                dem.RemoveSubscriber(MessageCenterMessageType.LevelLoadComplete, LevelLoaded);
                loadingState = LoadingState.LevelLoaded;
            }
        }


        /// <summary>
        /// Maps network events to error text for the user. Debug and error messages, and any
        /// unlisted type, leave an existing message untouched. The message is acted on only when
        /// HandleNetworkFailure next runs.
        /// </summary>
        private void OnNetworkEvent(MessageCenterMessage message)
        {
            NetworkEventMessage networkEventMessage = message as NetworkEventMessage;
            if (networkEventMessage == null)
            {
                return;
            }

            switch (networkEventMessage.EventType)
            {
                case NetworkEventType.DebugMessage:
                case NetworkEventType.ErrorMessage:
                    // Do nothing
                    break;
                case NetworkEventType.ConnectionFailed:
                    networkErrorMessage = NETWORK_FAILED;
                    break;
                case NetworkEventType.SuddenDisconnect:
                    networkErrorMessage = NETWORK_SUDDEN_DISCONNECT;
                    break;
                case NetworkEventType.Disconnected:
                case NetworkEventType.ClientDisconnected:
                    networkErrorMessage = NETWORK_DISCONNECTED;
                    break;
                default:
                    break;
            }
        }

        private void OnUserDisconnected(MessageCenterMessage message)
        {
            PlayerDisconnectedMessage playerDisconnectedMessage = message as PlayerDisconnectedMessage;
            if (playerDisconnectedMessage == null)
            {
                return;
            }

            // A local disconnection gets a fixed message. A remote one uses the reason the message
            // carries; an empty reason causes no popup.
            if (playerDisconnectedMessage.LocalDisconnection)
            {
                networkErrorMessage = PLAYER_LOCAL_DISCONNECT;
                return;
            }

            networkErrorMessage = playerDisconnectedMessage.DisconnectReason;
        }

        /// <summary>
        /// Returns true when progress must stop, and always returns false for non-network games.
        /// Once in NetworkError, it returns true without repeating the popup. A lost connection or
        /// a pending error message switches the state to NetworkError, ends the interstitial and
        /// shows an error popup. That popup's Exit button resets the session, stops servers, shuts
        /// down combat and loads the main menu behind the loading curtain. Otherwise it starts the
        /// timeout timer on the first call and returns false.
        /// </summary>
        private bool HandleNetworkFailure()
        {
            if (!isNetworkGame)
            {
                return false;
            }

            if (loadingState == LoadingState.NetworkError)
            {
                return true;
            }

            if (!battleTechGame.NetworkGameInstance.ConnectionController.IsConnected())
            {
                networkErrorMessage = NETWORK_DROPPED;
            }

            if (!string.IsNullOrEmpty(networkErrorMessage))
            {
                loadingState = LoadingState.NetworkError;
                LevelLoader.SetInterstitialComplete();

                GenericPopupBuilder.Create(GenericPopupType.Error, networkErrorMessage)
                    .AddButton(Localize.Strings.T("Exit"), () =>
                    {
                        NetworkGameInstance networkGameInstance = battleTechGame.NetworkGameInstance;
                        networkGameInstance.Reset();
                        networkGameInstance.GameInstance.NetworkServerManager.StopAllServers();
                        CombatGameState.ShutdownCombatState(true);
                        LoadingCurtain.ExecuteWhenVisible(() => LevelLoader.LoadScene("MainMenu"));
                        // The curtain stays up until a MainMenu module exists, hiding the scene
                        // swap.
                        LoadingCurtain.ShowUntil(() => LazySingletonBehavior<UIManager>.Instance.GetFirstModule<MainMenu>() != null);
                    })
                    .AddFader(LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.PopupBackfill)
                    .Render();

                return true;
            }

            // Started once; later calls leave the running timer in place.
            if (networkTimeout == null)
            {
                networkTimeout = new GraphCoroutines.GraphCoroutine(FinalNetworkTimeout());
            }

            return false;
        }

        /// <summary>
        /// Checks for network failure every frame while summing Time.deltaTime; at 60 fps the
        /// 15-second limit is about 900 frames. If no failure appears first, it sets the timed-out
        /// message and reports it. The timer is disposed only in Init and OnPooled, so it keeps
        /// running after initialization completes while the module is still shown.
        /// </summary>
        private IEnumerable<GraphCoroutines.Instruction> FinalNetworkTimeout()
        {
            for (float timeout = 0.0f; timeout < NETWORK_FINAL_TIMEOUT; timeout += Time.deltaTime)
            {
                yield return null;

                if (HandleNetworkFailure())
                {
                    yield break;
                }
            }

            networkErrorMessage = NETWORK_TIMED_OUT;
            HandleNetworkFailure();
        }

        /// <summary>
        /// Subscribing before publishing means a completion sent during the publish call is still
        /// received.
        /// </summary>
        private void InitializeContract()
        {
            loadingState = LoadingState.IntializingContract;
            dem.AddSubscriber(MessageCenterMessageType.OnInitializeContractComplete, InitializeContractComplete);
            dem.PublishMessage(new InitializeContractMessage(UnityGameInstance.BattleTechGame.Combat));
        }

        /// <summary>
        /// Marks loading as complete so BeginPlaying will run, and removes its own subscription.
        /// </summary>
        private void InitializeContractComplete(MessageCenterMessage message)
        {
            loadingState = LoadingState.Complete;
            dem.RemoveSubscriber(MessageCenterMessageType.OnInitializeContractComplete, InitializeContractComplete);
            GameInstance battleTechGame = UnityGameInstance.BattleTechGame;
            // In network games the start button stays disabled, the label reads as waiting, and
            // the spinner is left running.
            if (battleTechGame.NetworkGameInstance.IsNetworkGameActive())
            {
                LazySingletonBehavior<UIManager>.Instance.SetReferenceResolution(BTCanvasScale.MIN);

                startText.SetText("WAITING FOR OTHER PLAYER");
            }
            else
            {
                // If the failed save notification isn't visible then ensure the start button is visible,
                // otherwise the start button will be visible after the failed save notification is closed
                SaveGameStructure saves = battleTechGame.SaveManager.GameInstanceSaves;
                // While a save-failed popup is open, the button is enabled only when that popup
                // closes.
                if (saves.SaveFailedPopupVisible)
                {
                    saves.OnSaveFailedPopupClosed += SaveFailedPopupClosed;
                }
                else
                {
                    SetStartButtonActive(true);
                }

                if (battleTechGame.Combat.IsLoadingFromSave)
                {
                    startText.SetText("CONTINUE MISSION");
                }
                else
                {
                    startText.SetText("BEGIN MISSION");

                }

                spinnerGameTip.SetSpinnerState(UISpinner.SpinnerState.Disabled);
            }

            // The map's mood is applied by name when the contract names one; otherwise the current
            // mood is reapplied. On platforms other than Linux, a second delayed apply follows
            // after 2 seconds.
            if (MoodController.HasInstance)
            {
                string moodSetterName = null;
                if (battleTechGame.Combat != null && battleTechGame.Combat.ActiveContract != null)
                {
                    moodSetterName = battleTechGame.Combat.ActiveContract.mapMood;
                }

                if (!string.IsNullOrEmpty(moodSetterName))
                {
                    MoodController.Instance.SetMoodByName(moodSetterName, true);
                }
                else
                {
                    MoodController.Instance.ApplyMood(true, false);
                }

                if (Application.platform != RuntimePlatform.LinuxPlayer)
                {
                    MoodController.Instance.ApplyMoodDelay(false, false, 2f);
                }
            }

            // The loading backdrop starts rotating only once the contract is ready.
            if (loadCam != null)
            {
                loadCam.StartRotation();
            }
        }

        private void SaveFailedPopupClosed()
        {
            SetStartButtonActive(true);
        }

        /// <summary>
        /// Only "Close" has an effect here; null and empty names are ignored.
        /// </summary>
        public override void ReceiveButtonPress(string button)
        {
            base.ReceiveButtonPress(button);
            if (!string.IsNullOrEmpty(button))
            {
                if (button == "Close")
                {
                    BeginPlaying();
                }
            }
        }

        /// <summary>
        /// Undoes Init so the module can be reused. It clears sprites, re-enables dynamic input
        /// actions, stops the timeout timer and drops the network subscriptions; both removals
        /// reach the same message center that dem holds from Init. It then resets the loading state
        /// and the request flag.
        /// </summary>
        public override void OnPooled()
        {
            base.OnPooled();
            Visible = false;
            EmployerFactionIcon.sprite = null;
            TeamLeaderIcon.sprite = null;
            BackdropImageTutorial.sprite = null;

            BTInput.Instance.DynamicActions.Enabled = true;

            networkTimeout?.Dispose();
            networkTimeout = null;
            UnityGameInstance.BattleTechGame.MessageCenter.RemoveSubscriber(MessageCenterMessageType.NetworkEvent, OnNetworkEvent);
            dem.RemoveSubscriber(MessageCenterMessageType.PlayerDisconnected, OnUserDisconnected);
            loadingState = LoadingState.None;
            initializeContractMessageSent = false;
        }

        /// <summary>
        /// Does nothing until loadingState is Complete, so Enter or a click before contract
        /// initialization finishes is ignored.
        /// </summary>
        public void BeginPlaying()
        {
            if (loadingState != LoadingState.Complete)
            {
                return;
            }

            LevelLoader.SetInterstitialComplete();
            dem.PublishMessage(new EncounterBeginMessage());

            WwiseManager.PostEvent(AudioEventList_ui.ui_generic_confirm,
                WwiseManager.GlobalAudioObject, null, null);




            // Destroys the loading camera scene and clears the field so the reference is not
            // reused.
            if (loadingCameraGo != null)
            {
                UnityEngine.Object.Destroy(loadingCameraGo);
                loadingCameraGo = null;
            }

            CombatGameState combat = UnityGameInstance.BattleTechGame.Combat;


            if (combat != null && combat.ActiveContract != null)
            {
                combat.ActiveContract.StartProgress();
            }

            if (UICameraRenderer.HasInstance)
            {
                // Restores the UI render texture that Init disabled.
                UICameraRenderer.Instance.EnableRenderTexture();
            }

            if (CameraFadeManager.HasInstance)
            {
                CameraFadeManager.Instance.RefreshCamera();
            }

            if (LazySingletonBehavior<VFXCullingController>.HasInstance)
            {
                LazySingletonBehavior<VFXCullingController>.Instance.RefreshCamera();
            }

            // Games loaded from a save restore their audio state after progress starts.
            if (combat != null && combat.WasFromSave)
            {
                combat.SetAudioFromSaveState();
            }

            // Returns the module to the pool as the last step, after all game-start work.
            this.Pool(false);

        }
        private void SetStartButtonActive(bool isActive)
        {
            if (isActive)
            {
                startButton.SetState(ButtonState.Enabled);
            }
            else
            {
                startButton.SetState(ButtonState.Disabled);
            }
        }

        /// <summary>
        /// Enter acts on the start button through ClickButtonIfVisible, and the result is returned
        /// as whether the key was handled.
        /// </summary>
        public override bool HandleEnterKeypress()
        {
            return ClickButtonIfVisible(startButton);
        }

    }
}
