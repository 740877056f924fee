/*
 * Builds and drives the combat heads-up display. Init gathers the child widgets, either from this
 * object's hierarchy or from the UI manager, initializes most of them with the combat state and
 * this HUD, and then subscribes to combat message-center events. Messages about selection,
 * targeting, hovering, attacks, destruction, dialogue, camera focus, tutorials and mission end
 * become widget updates or new sequences published back onto the combat stack. Update runs every
 * frame; once the game has begun it shows or hides the trays, weapon panel and targeting computer
 * according to the sequences that are running. OnCombatGameDestroyed removes the same
 * subscriptions and forwards teardown to the children, so it must come after Init.
 */
using System.Collections;
using System.Collections.Generic;
using BattleTech.Data;
using BattleTech.Framework;
using ZENVORIA;
using ZENVORIA.Logging;
using InControl;
using TMPro;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.Serialization;
using UnityEngine.UI;
using System.Linq;
using BattleTech.Rendering.UrbanWarfare;
using BattleTech.Save;
using BattleTech.StringInterpolation;

namespace BattleTech.UI
{
    /// <summary>
    /// RequireComponent makes Unity add a CombatSelectionHandler to this same GameObject. Init
    /// fetches it with GetComponent and initializes it before any other widget.
    /// </summary>
    [UIModule.PrefabNameAttr("uixPrfPanl_HUD")]
    [RequireComponent(typeof(CombatSelectionHandler))]
    public class CombatHUD : UIModule
    {
        /// <summary>
        /// These static loggers are shared by every HUD instance, and the attributes keep them out
        /// of Unity and fastJSON serialization. uiLogger reports widgets missing during Init and
        /// attack sequences that cannot be found.
        /// </summary>
        [System.NonSerialized]
        [fastJSON.JsonIgnore]
        private static readonly ILog uiLogger = ZENVORIA.Logging.Logger.GetLogger("UI", ZENVORIA.Logging.LogLevel.Warning);
        /// <summary>
        /// Used only for dialogue lookup problems in OnTriggerDialog, at Warning level, so the
        /// default-dialogue warnings and the unknown-dialogue errors both reach it.
        /// </summary>
        [System.NonSerialized]
        [fastJSON.JsonIgnore]
        private static readonly ILog gameLogicLogger = ZENVORIA.Logging.Logger.GetLogger("CombatLog.GameLogic", ZENVORIA.Logging.LogLevel.Warning);
        public bool AllInfoOnHover = false;
        public const string ButtonID_CommandButton = "BTN_CommandButton";
        public const string ButtonID_Fire = "BTN_Fire";
        public const string ButtonID_FireConfirm = "BTN_FireConfirm";
        public const string ButtonID_FireMulti = "BTN_MultiFire";
        public const string ButtonID_Move = "BTN_Move";
        public const string ButtonID_Sprint = "BTN_Sprint";
        public const string ButtonID_Backward = "BTN_Backward";
        public const string ButtonID_Jump = "BTN_Jump";
        public const string ButtonID_Melee = "BTN_Melee";
        public const string ButtonID_DFA = "BTN_DFA";
        public const string ButtonID_Charge = "BTN_Charge";
        public const string ButtonID_MoraleAttack = "BTN_MoraleAttack";
        public const string ButtonID_MoraleDefend = "BTN_MoraleDefend";
        public const string ButtonID_DoneWithMech = "BTN_DoneWithMech";
        public const string ButtonID_Eject = "BTN_Eject";
        public const string ButtonID_Restart = "BTN_Restart";
        public const string ButtonID_Reserve = "BTN_Reserve";
        public const string ButtonID_ReserveAll = "BTN_ReserveAll";
        public const string ButtonID_Retreat = "ButtonRetreat";

        [FormerlySerializedAs("Player1DefaultLogo")]
        public Texture defaultHeraldry;

        #region Controller Properties

        /// <summary>
        /// The backing field is assigned in Init, so this is null before Init runs. It stays null
        /// if the component is absent, a case Init logs as a warning.
        /// </summary>
        public CombatSelectionHandler SelectionHandler { get { return selectionHandler; } }
        private CombatSelectionHandler selectionHandler;
        #endregion

        public CombatChatModule CombatChatModule
        { get; private set; }

        public CombatHUDMechTray MechTray
        { get; private set; }

        public CombatHUDMechwarriorTray MechWarriorTray
        { get; private set; }

        /// <summary>
        /// These shortcuts read through MechWarriorTray on every access, so they need Init to have
        /// found the tray first.
        /// </summary>
        public CombatHUDActionButton FireButton { get { return MechWarriorTray.FireButton; } }
        public CombatHUDActionButton MoveButton { get { return MechWarriorTray.MoveButton; } }
        public CombatHUDActionButton SprintButton { get { return MechWarriorTray.SprintButton; } }
        public CombatHUDActionButton JumpButton { get { return MechWarriorTray.JumpButton; } }

        public CombatHUDPhaseTrack PhaseTrack
        { get; private set; }

        public CombatHUDWeaponPanel WeaponPanel
        { get; private set; }

        public CombatHUDInfoSidePanel SidePanel
        { get; private set; }

        /// <summary>
        /// Holds the actor named by the last selected message. Deselect and destroy messages are
        /// compared against it, so only events for this actor clear it or finish it. SelectedActor,
        /// by contrast, reads the selection handler's live value.
        /// </summary>
        private AbstractActor selectedUnit;
        public AbstractActor SelectedActor { get { return SelectionHandler.SelectedActor; } }

        public ICombatant SelectedTarget { get { return SelectionHandler.SelectedTarget; } }

        private DebugHUD debugHUD
        { get; set; }

        public CombatHUDAttackModeSelector AttackModeSelector
        { get; private set; }
        public CombatGameState Combat { get; private set; }
        public TurnEventNotification TurnEventNotification { get; private set; }
        private CombatHUDMissionEnd MissionEndScreen { get; set; }
        private CombatHUDMultiplayer MultiplayerHUD { get; set; }

        public CombatHUDTargetingComputer TargetingComputer { get; private set; }

        public bool TargetingComputerShowing { get { return TargetingComputer.Visible; } }

        public CombatHUDCalledShotPopUp CalledShotPopUp { get; private set; }

        public CombatHUDObjectivesList ObjectivesList { get; private set; }

        private CombatHUDObjectiveStatusNotify ObjectiveStatusNotify { get; set; }

        public CombatHUDDialogSideStack DialogSideStack { get; private set; }

        public SGDialogWidget DialogWidget { get; private set; }

        public CombatHUDRetreatEscMenu RetreatEscMenu { get; private set; }

        private HostilityMatrix HostilityMatrix { get { return Combat.HostilityMatrix; } }
        public CombatHUDInWorldElementMgr InWorldMgr { get; private set; }
        public bool MissionFailed { get; private set; }
        public bool MissionSucceeded { get; private set; }
        public bool MissionIsComplete { get { return MissionFailed || MissionSucceeded; } }

        [UnityEngine.SerializeField]
        private UnityEngine.RectTransform ChatModuleAnchor;

        private CombatHUDButtonBase hoveredButton;
        /// <summary>
        /// Every assignment, even of the same button, makes the mechwarrior tray recolor all of its
        /// buttons.
        /// </summary>
        public CombatHUDButtonBase HoveredButton
        {
            get
            {
                return hoveredButton;
            }
            set
            {
                hoveredButton = value;

                MechWarriorTray.RefreshAllButtonColors();
            }
        }
        [UnityEngine.HeaderAttribute("------ Debugging ------")]
        public bool logStackInfo = false;


        /// <summary>
        /// In multi-fire selection the count is the size of the active state's targeted-combatant
        /// list; in any other state it is 1 when a single target is selected and 0 when none is.
        /// Example: three combatants picked in multi-fire give 3 even while SelectedTarget is null.
        /// Reading it needs the selection handler and its ActiveState to exist.
        /// </summary>
        public int numTargets
        {
            get
            {
                int numSelectedTargets = 0;
                if (selectionHandler.ActiveState.SelectionType == SelectionType.FireMulti)
                {
                    numSelectedTargets = selectionHandler.ActiveState.AllTargetedCombatants.Count;
                }
                else if (SelectedTarget != null)
                {
                    numSelectedTargets = 1;
                }

                return numSelectedTargets;
            }
        }

        /// <summary>
        /// Set from hover messages and cleared only by an unhover message carrying the same GUID.
        /// </summary>
        public ICombatant HoveredCombatant
        { get; private set; }

        public FiringPreviewManager FiringPreview { get; private set; }

        /// <summary>
        /// The interrupt dialogue sequence currently tracked on the stack. Further blocking
        /// dialogues are appended to it instead of pushing a new one. It is replaced once it
        /// reports IsComplete, and it is forgotten when its own completion message arrives.
        /// </summary>
        private InterruptDialogQueueSequence currentInterruptDialogQueueSequence;

        /// <summary>
        /// Update adds this offset to the UI camera position every frame, and GetInWorldScreenPos
        /// adds it to every point it returns. Both stay in the same shifted space, so changing the
        /// value moves them together.
        /// </summary>
        public Vector3 UIInWorldOffset = new Vector3(0.0f, 9999.9f, 0.0f);

        /// <summary>
        /// Widgets that live under this object are found with GetComponentInChildren, inactive ones
        /// included; the rest are fetched or created through the UI manager. Each widget is
        /// initialized only when found, and a missing one is logged instead of thrown. Order
        /// matters wherever widgets receive each other: ObjectiveStatusNotify must exist before
        /// ObjectivesList, SidePanel before DialogSideStack, and the chat module after everything
        /// else.
        /// </summary>
        public void Init(CombatGameState Combat)
        {
            this.Combat = Combat;

            // A fresh firing preview manager is built on each Init, bound to this combat.
            FiringPreview = new FiringPreviewManager(Combat);

            selectionHandler = GetComponent<CombatSelectionHandler>();
            if (selectionHandler == null)
            {
                uiLogger.LogWarning("Couldn't find Selection Handler.");
            }
            else
            {
                selectionHandler.Init(Combat, this);
            }

            // The true argument includes inactive children, so widgets that are disabled in the
            // prefab are still found.
            MechTray = GetComponentInChildren<CombatHUDMechTray>(true);
            if (MechTray == null)
            {
                uiLogger.LogWarning("Couldn't find MechTray under the CombatHUD.");
            }
            else
            {
                MechTray.Init(Combat.MessageCenter, this);
            }

            MechWarriorTray = GetComponentInChildren<CombatHUDMechwarriorTray>(true);
            if (MechWarriorTray == null)
            {
                uiLogger.LogWarning("Couldn't find MechWarriorTray under the CombatHUD.");
            }
            else
            {
                MechWarriorTray.Init(Combat, this);
                // The tray is filled with the local player's team right after its own Init, before
                // any selection message can arrive.
                MechWarriorTray.RefreshTeam(Combat.LocalPlayerTeam);
            }

            WeaponPanel = GetComponentInChildren<CombatHUDWeaponPanel>(true);
            if (WeaponPanel == null)
            {
                uiLogger.LogWarning("Couldn't find WeaponPanel under the CombatHUD.");
            }
            else
            {
                // Clearing the displayed actor before Init starts the panel with nothing shown.
                // Selection messages later set it through updateHUDElements.
                WeaponPanel.DisplayedActor = null;
                WeaponPanel.Init(Combat, this);
            }

            PhaseTrack = LazySingletonBehavior<UIManager>.Instance.GetOrCreateUIModule<CombatHUDPhaseTrack>();
            if (PhaseTrack == null)
            {
                uiLogger.LogWarning("Error creating PhaseTrack!");
            }
            else
            {
                PhaseTrack.Init(Combat, this);
            }

            TurnEventNotification = LazySingletonBehavior<UIManager>.Instance.GetOrCreateUIModule<TurnEventNotification>();
            if (TurnEventNotification == null)
            {
                uiLogger.LogError("Error creating Turn Event Notification!");
            }
            else
            {
                TurnEventNotification.Init(Combat, this);
            }

            // The multiplayer module is requested only while a network game is active. When
            // MultiplayerHUD stays null, the chat module is skipped below and the
            // disconnect-listening flag is never touched later.
            if (Combat.NetworkGameInstance.IsNetworkGameActive())
            {
                MultiplayerHUD = LazySingletonBehavior<UIManager>.Instance.GetOrCreateUIModule<CombatHUDMultiplayer>();
                if (MultiplayerHUD == null)
                {
                    uiLogger.LogError("Error creating multiplayer UI!");
                }
                else
                {
                    MultiplayerHUD.Init(this);
                }
            }

            TargetingComputer = LazySingletonBehavior<UIManager>.Instance.GetOrCreateUIModule<CombatHUDTargetingComputer>();
            if (TargetingComputer == null)
            {
                uiLogger.LogError("Error creating Targeting Computer!");
            }
            else
            {
                TargetingComputer.Init(this);
            }

            CalledShotPopUp = LazySingletonBehavior<UIManager>.Instance.GetOrCreateUIModule<CombatHUDCalledShotPopUp>();
            if (CalledShotPopUp == null)
            {
                uiLogger.LogError("Error creating Called Shot Popup!");
            }
            else
            {
                CalledShotPopUp.Init(this);
            }

            AttackModeSelector = LazySingletonBehavior<UIManager>.Instance.GetOrCreateUIModule<CombatHUDAttackModeSelector>();
            if (AttackModeSelector == null)
            {
                uiLogger.LogError("Error creating Attack Mode Selector!");
            }
            else
            {
                AttackModeSelector.Init(Combat, this);
                // The selector starts hidden. ShowFireButton makes it visible, and HideFireButton
                // or the check in Update hides it again.
                AttackModeSelector.Visible = false;
            }

            // Unlike the other widgets, the in-world manager is not looked up: Init adds it as a
            // new component on this GameObject.
            InWorldMgr = gameObject.AddComponent<CombatHUDInWorldElementMgr>();
            if (InWorldMgr == null)
            {
                uiLogger.LogError("Error finding InWorldElementMgr!");
            }
            else
            {
                InWorldMgr.Init(Combat, this);
            }

            // This is created before the objectives list because the list receives it in its own
            // Init. It gets no Init of its own here, and the list is handed the reference even
            // when creation failed.
            ObjectiveStatusNotify = LazySingletonBehavior<UIManager>.Instance.GetOrCreateUIModule<CombatHUDObjectiveStatusNotify>();
            if (ObjectiveStatusNotify == null)
            {
                uiLogger.LogError("Error creating Objective Status Notification!");
            }

            ObjectivesList = LazySingletonBehavior<UIManager>.Instance.GetOrCreateUIModule<CombatHUDObjectivesList>();
            if (ObjectivesList == null)
            {
                uiLogger.LogError("Error creating Objective List!");
            }
            else
            {
                ObjectivesList.Init(Combat, this, ObjectiveStatusNotify);
            }

            // The side panel is initialized and hidden before DialogSideStack, which receives it.
            // It also exists before the chat module block, which may bump it up.
            SidePanel = LazySingletonBehavior<UIManager>.Instance.GetOrCreateUIModule<CombatHUDInfoSidePanel>();
            SidePanel.Init();
            SidePanel.Visible = false;

            DialogSideStack = LazySingletonBehavior<UIManager>.Instance.GetOrCreateUIModule<CombatHUDDialogSideStack>();
            if (DialogSideStack == null)
            {
                uiLogger.LogError("Error creating DialogSideStack!");
            }
            else
            {
                DialogSideStack.Init(Combat, this, SidePanel);
            }

            DialogWidget = LazySingletonBehavior<UIManager>.Instance.GetOrCreatePopupModule<SGDialogWidget>();
            if (DialogWidget == null)
            {
                uiLogger.LogError("Error creating DialogWidget!");
            }
            else
            {
                DialogWidget.Init(Combat);
            }

            RetreatEscMenu = LazySingletonBehavior<UIManager>.Instance.GetOrCreateUIModule<CombatHUDRetreatEscMenu>();
            if (RetreatEscMenu == null)
            {
                uiLogger.LogError("Error creating RetreatEscMenu!");
            }
            else
            {
                RetreatEscMenu.Init(Combat, this);
            }

            MissionEndScreen = LazySingletonBehavior<UIManager>.Instance.GetOrCreateUIModule<CombatHUDMissionEnd>();
            if (MissionEndScreen == null)
            {
                uiLogger.LogError("Error creating mission end screen!");
            }
            else
            {
                MissionEndScreen.Init();
            }

            // This needs to be created and initialized AFTER everything else
            // because it references and pulls in data from other widgets
            if (MultiplayerHUD != null)
            {
                CombatChatModule = LazySingletonBehavior<UIManager>.Instance.GetOrCreateUIModule<CombatChatModule>();
                if (CombatChatModule == null)
                {
                    uiLogger.LogError("Error creating combat chat module");
                }
                else
                {
                    CombatChatModule.CombatInit();
                    // The bump happens only when the chat module was created, so outside network
                    // games the side panel keeps its default placement.
                    SidePanel.BumpUp();
                }
            }

            debugHUD = LazySingletonBehavior<UIManager>.Instance.GetOrCreateDebugModule<DebugHUD>("DebugHUD");
            if (debugHUD == null)
            {
                uiLogger.LogError("Error creating combat debug hud");
            }
            else
            {
                debugHUD.CreateCombatDebugHUD(Combat, this);
            }

            // Find any CombatHUDSidePanelHoverElements that are in the scene before this
            // one's init (i.e. the SidePanel and its Sidepanel's children) that would have
            // been mising its hud reference.
            List<CombatHUDSidePanelHoverElement> combatHUDSidePanelHoverElements = new List<CombatHUDSidePanelHoverElement>();
            // This overload fills the supplied list, and the true flag again includes inactive
            // children.
            GetComponentsInChildren<CombatHUDSidePanelHoverElement>(true, combatHUDSidePanelHoverElements);

            for(int i = 0; i < combatHUDSidePanelHoverElements.Count; i++)
            {
                // Elements that already ran their own Init are skipped, so none is initialized
                // twice.
                if(combatHUDSidePanelHoverElements[i].IsInitialized == false)
                {
                    combatHUDSidePanelHoverElements[i].Init(this);
                }
            }

            // this is set false when the hud is created.
            // the final init for each widget (thus far all
            // objective widgets) is responsible for re-enabling
            // it at the appropriate time (it renders an overlay
            // making the combat hud un-interactive)
            uiManager.SetUIRootInteractable(true);

            // The phase track is told the round only when the turn director's round counter is
            // non-zero; at round 0 it keeps its initial state.
            if (Combat.TurnDirector.CurrentRound != 0)
            {
                PhaseTrack.SetRoundFromLoad(Combat.TurnDirector.CurrentRound);
            }

            // Subscribing last means every handler can rely on the widgets assigned above.
            SubscribeToMessages(true);
        }

        /// <summary>
        /// Handlers are added when shouldAdd is true and removed when it is false. Because one list
        /// serves both, subscribe and unsubscribe stay symmetric: Init passes true and
        /// OnCombatGameDestroyed passes false. OnWeaponEvent serves both the pre-fire-complete and
        /// the weapon-complete messages, and OnActorDestroyedOrDespawned serves both destruction
        /// and despawn.
        /// </summary>
        protected void SubscribeToMessages(bool shouldAdd)
        {
            Combat.MessageCenter.Subscribe(MessageCenterMessageType.ActorSelectedMessage, OnActorSelectedMessage, shouldAdd);
            Combat.MessageCenter.Subscribe(MessageCenterMessageType.ActorDeselectedMessage, OnActorDeselectedMessage, shouldAdd);
            Combat.MessageCenter.Subscribe(MessageCenterMessageType.ActorTargetedMessage, OnActorTargetedMessage, shouldAdd);
            Combat.MessageCenter.Subscribe(MessageCenterMessageType.TargetClearedMessage, OnTargetClearedMessage, shouldAdd);
            Combat.MessageCenter.Subscribe(MessageCenterMessageType.OnAttackSequenceBegin, OnAttackBegin, shouldAdd);
            Combat.MessageCenter.Subscribe(MessageCenterMessageType.OnAttackSequenceWeaponPreFireComplete, OnWeaponEvent, shouldAdd);
            Combat.MessageCenter.Subscribe(MessageCenterMessageType.OnAttackSequenceWeaponComplete, OnWeaponEvent, shouldAdd);
            Combat.MessageCenter.Subscribe(MessageCenterMessageType.OnAttackSequenceEnd, OnAttackEnd, shouldAdd);
            Combat.MessageCenter.Subscribe(MessageCenterMessageType.OnActorDestroyed, OnActorDestroyedOrDespawned, shouldAdd);
            Combat.MessageCenter.Subscribe(MessageCenterMessageType.OnActorDespawned, OnActorDestroyedOrDespawned, shouldAdd);
            Combat.MessageCenter.Subscribe(MessageCenterMessageType.ActorHoveredMessage, OnActorHovered, shouldAdd);
            Combat.MessageCenter.Subscribe(MessageCenterMessageType.ActorUnHoveredMessage, OnActorUnHovered, shouldAdd);
            Combat.MessageCenter.Subscribe(MessageCenterMessageType.OnTriggerDialog, OnTriggerDialog, shouldAdd);
            Combat.MessageCenter.Subscribe(MessageCenterMessageType.OnDisplayDialog, OnDisplayDialog, shouldAdd);
            Combat.MessageCenter.Subscribe(MessageCenterMessageType.OnInterruptDialogueSequenceComplete, OnInterruptDialogueSequenceComplete, shouldAdd);
            Combat.MessageCenter.Subscribe(MessageCenterMessageType.OnTriggerCameraFocus, OnTriggerCameraFocus, shouldAdd);
            Combat.MessageCenter.Subscribe(MessageCenterMessageType.TutorialPromptMessage, OnTutorialPrompt, shouldAdd);
            Combat.MessageCenter.Subscribe(MessageCenterMessageType.OnMissionEnding, OnMissionEnding, shouldAdd);
            Combat.MessageCenter.Subscribe(MessageCenterMessageType.ActionButtonResultMessage, OnActionButtonResult, shouldAdd);
            Combat.MessageCenter.Subscribe(MessageCenterMessageType.SpecialTutorialMessage, OnSpecialTutorialResult, shouldAdd);
            Combat.MessageCenter.Subscribe(MessageCenterMessageType.OnMissionFailed, OnMissionFailed, shouldAdd);
        }

        private void OnTutorialPrompt(MessageCenterMessage message)
        {
            // The message is cast to the tutorial prompt type, and its prompt goes to the static
            // tutorial panel together with this combat.
            TutorialPromptResultMessage promptMessage = message as TutorialPromptResultMessage;
            CombatHUDTutorialPanel.ShowTutorial(Combat, promptMessage.prompt);
        }

        /// <summary>
        /// The PilotInjuries and BonusHeatSinks identifiers each switch one effect: on with
        /// Supress, off with Reset. The All identifier passes both checks, so it applies the same
        /// action to both effects in turn. Any other action value is logged as an error and leaves
        /// that effect unchanged.
        /// </summary>
        private void OnActionButtonResult(MessageCenterMessage message)
        {
            ActionButtonResultMessage actionMessage = message as ActionButtonResultMessage;
            if (actionMessage.button == Framework.ActionButtonIdentifier.PilotInjuries
                || actionMessage.button == Framework.ActionButtonIdentifier.All)
            {
                switch (actionMessage.action)
                {
                    case Framework.ActionButtonAction.Supress:
                        // The flag is exposed through PilotInjuriesSuppressed.
                        PilotInjuriesSuppressed = true;
                        break;
                    case Framework.ActionButtonAction.Reset:
                        PilotInjuriesSuppressed = false;
                        break;
                    default:
                        Debug.LogError("Attempted to use an unusable setting with Pilot Injury Suppression.");
                        break;

                }
            }
            if (actionMessage.button == Framework.ActionButtonIdentifier.BonusHeatSinks
                || actionMessage.button == Framework.ActionButtonIdentifier.All)
            {
                switch (actionMessage.action)
                {
                    case Framework.ActionButtonAction.Supress:
                        GrantBonusHeatSinksAndUnhittable(true);
                        break;
                    case Framework.ActionButtonAction.Reset:
                        GrantBonusHeatSinksAndUnhittable(false);
                        break;
                    default:
                        Debug.LogError("Attempted to use an unusable setting with Force Half Heat Multiplier.");
                        break;
                }
            }
        }

        /// <summary>
        /// For each unit on the local player's team, GuaranteeUnhittable is set to forced. Mechs
        /// also get HeatSinkCapacity: when forced, the weapons' total heat truncated to an int,
        /// minus 45, clamped at zero; when not forced, 0. Example: 62.7 heat truncates to 62 and
        /// gives 17, while 30 heat gives -15, which is clamped to 0.
        /// </summary>
        private void GrantBonusHeatSinksAndUnhittable(bool forced)
        {
            for (int i = 0; i < Combat.LocalPlayerTeam.units.Count; i++)
            {
                Mech mech = Combat.LocalPlayerTeam.units[i] as Mech;
                if (mech != null)
                {
                    int burnabledHeat = (int)mech.TotalHeatProducedByWeapons - 45;
                    burnabledHeat = Mathf.Max(burnabledHeat, 0); //Avoid negative heat.
                    mech.StatCollection.Set<int>("HeatSinkCapacity", forced ? burnabledHeat : 0);
                }
                // This runs for every unit, mech or not, so non-mech units get only the unhittable
                // flag, and a Reset sets it back to false.
                Combat.LocalPlayerTeam.units[i].StatCollection.Set<bool>("GuaranteeUnhittable", forced);
            }
        }

        /// <summary>
        /// Sets ForceMeleeMovesOnly on every unit of the local player's team. It receives true on
        /// Activate and false on Deactivate of the force-melee special tutorial message.
        /// </summary>
        private void ForceMeleeActions(bool forced)
        {
            for (int i = 0; i < Combat.LocalPlayerTeam.units.Count; i++)
            {
                Combat.LocalPlayerTeam.units[i].ForceMeleeMovesOnly = forced;
            }
        }

        /// <summary>
        /// Only the ForceMeleeAttacks identifier is acted on; other identifiers are ignored without
        /// logging.
        /// </summary>
        private void OnSpecialTutorialResult(MessageCenterMessage message)
        {
            TutorialSpecialResultMessage specialMessage = message as TutorialSpecialResultMessage;
            if (specialMessage.id == Framework.SpecialTutorialIdentifier.ForceMeleeAttacks)
            {
                switch (specialMessage.action)
                {
                    case Framework.SpecialTutorialAction.Activate:
                        ForceMeleeActions(true);
                        break;
                    case Framework.SpecialTutorialAction.Deactivate:
                        ForceMeleeActions(false);
                        break;
                    default:
                        Debug.LogError("Attempted to use an unusable setting with Force Melee Attacks.");
                        break;
                }
            }
        }

        public bool PilotInjuriesSuppressed { get; private set; }

        /// <summary>
        /// Teardown counterpart to Init. Subscriptions are removed first, so no handler here
        /// receives messages afterward. The multiplayer disconnect listener is then stopped, and
        /// the call is forwarded to each child widget in turn.
        /// </summary>
        public void OnCombatGameDestroyed()
        {
            SubscribeToMessages(false);

            if (MultiplayerHUD != null)
            {
                MultiplayerHUD.ListeningForDisconnects = false;
            }

            // child widgets
            SelectionHandler.OnCombatGameDestroyed();
            DialogSideStack.OnCombatGameDestroyed();
            ObjectivesList.OnCombatGameDestroyed();
            InWorldMgr.OnCombatGameDestroyed();
            TargetingComputer.OnCombatGameDestroyed();
            TurnEventNotification.OnCombatGameDestroyed();
            PhaseTrack.OnCombatGameDestroyed();
            WeaponPanel.OnCombatGameDestroyed();
            MechWarriorTray.OnCombatGameDestroyed();
            MechTray.OnCombatGameDestroyed();
            debugHUD.OnCombatGameDestroyed();

            // These are static fields on CombatHUDActionButton, so they outlive this HUD instance.
            // Nulling them here keeps one combat's morale and eject overrides out of the next.
            CombatHUDActionButton.moraleButtonOverrides = null;
            CombatHUDActionButton.ejectButtonOverrides = null;
        }

        /// <summary>
        /// Holds the value Update last computed. Until the game has begun it keeps its previous
        /// value, which starts as false.
        /// </summary>
        public bool ShowUIForSequences { get; private set; }
        /// <summary>
        /// When the showUIDuringAttacks cloud setting is off, the HUD is hidden by any attack or
        /// melee sequence, a top active-probe or mortar sequence, or any order sequence. It is also
        /// hidden by a top movement, jump or non-interleaved multi sequence while the camera is not
        /// player controlled. A top dropship animation hides it regardless of the setting. Example:
        /// with the setting on, a running attack sequence still returns true.
        /// </summary>
        private bool ShouldShowUIForSequences
        {
            get
            {
                if(!ActiveOrDefaultSettings.CloudSettings.showUIDuringAttacks)
                { 
                    // If we are within an attack or attack order, do not show the UI.
                    // Note that there's no sequence for a melee attack order.
                    if (Combat.StackManager.GetAnyAttackSequence() != null)
                    {
                        return false;
                    }

                    if (Combat.StackManager.GetAnyMeleeSequence() != null)
                    {
                        return false;
                    }

                    // These two checks look only at the top of the stack, unlike the attack and
                    // melee checks, which search the whole stack for a match.
                    if (Combat.StackManager.TopSequence is ActiveProbeSequence)
                    {
                        return false;
                    }

                    if (Combat.StackManager.TopSequence is MechMortarSequence)
                    {
                        return false;
                    }

                    // If we are searching or fleeing, do not show the UI
                    if (Combat.StackManager.GetAnyOrderSequence(false) != null)
                    {
                        return false;
                    }

                    // If we are in an actor movement sequence, do not show the UI if the camera is active.
                    if ((Combat.StackManager.TopSequence is ActorMovementSequence
                        || Combat.StackManager.TopSequence is MechJumpSequence 
                        || (!Combat.TurnDirector.IsInterleaved && Combat.StackManager.TopSequence is MultiSequence)))
                    {
                        // With no camera instance the movement cases do not hide the UI.
                        if (CameraControl.Instance != null && CameraControl.Instance.State != CameraControl.CameraState.PlayerControlled)
                        { 
                            return false;
                        }
                    }
                }

                // If a dropship sequence is the top sequence, do not show the UI.
                // The exception is that it shows during the intro when you start movement.
                if (Combat.StackManager.TopSequence is DropshipAnimationSequence)
                {
                    return false;
                }

                // Default to being visible
                return true;
            }
        }

        /// <summary>
        /// Each frame, Update repositions the UI camera and hides the fire button when the local
        /// team can no longer act. Once the game has begun, it also applies
        /// ShouldShowUIForSequences to each HUD piece.
        /// </summary>
        protected override void Update()
        {
            base.Update();

            Camera cam = ZENVORIA.LazySingletonBehavior<UIManager>.Instance.MainUICamera;
            Vector3 pos = cam.transform.position;
            // An orthographic camera placed at half its view width and half its view height has
            // the bottom-left corner of its view at the origin, before the offset; z keeps its
            // current value. Example: orthographicSize 540 on a 1920x1080 screen gives x =
            // 540*1920/1080 = 960 and y = 540, so the view spans 0..1920 by 0..1080 units.
            pos.x = cam.orthographicSize * Screen.width / Screen.height;
            pos.y = cam.orthographicSize;
            cam.transform.position = pos + UIInWorldOffset;

            if (AttackModeSelector != null && AttackModeSelector.Visible)
            {
                // The selector is hidden when the local team is not active or has no unused units
                // left in the current phase.
                if (!Combat.LocalPlayerTeam.IsActive || Combat.LocalPlayerTeam.GetNumUnusedUnitsForCurrentPhase() == 0)
                {
                    HideFireButton();
                }
            }

            // There is a frame or two when the HUD should be hidden.
            if (Combat.TurnDirector.GameHasBegun)
            {
                // The result is cached in ShowUIForSequences, so every check below and every
                // outside reader sees one value per frame.
                ShowUIForSequences = ShouldShowUIForSequences;

                // alpha is 1 when the HUD is shown and 0 when hidden; only the mech tray and
                // weapon panel canvas checks use it.
                float alpha = ShowUIForSequences ? 1.0f : 0.0f;
                ActivateObj(MechWarriorTray.gameObject, ShowUIForSequences);
                ActivateObj(RetreatEscMenu.gameObject, ShowUIForSequences);
                ActivateObj(TargetingComputer.gameObject, ShowUIForSequences);

                // Side panel handles this in an "auto" mode, it'll take over showing and hiding as needed.
                if (!ShowUIForSequences)
                {
                    // Only hiding is forced. When the HUD is shown, the side panel decides on its
                    // own whether to appear.
                    SidePanel.ForceHide();
                }

                // The phase track refreshes its interleave display only while the HUD is shown and
                // the targeting computer is not; in every other case interleaving is switched off.
                if (ShowUIForSequences && !TargetingComputerShowing)
                {
                    PhaseTrack.RefreshInterleave();
                }
                else
                {
                    PhaseTrack.SetInterleaved(false);
                }

                // The mech tray isn't a module, so there's no ForceHide function for it.
                // Instead, check if we need to change it's canvas alpha value, and do so if needed.
                if (Mathf.Abs(alpha - MechTray.Canvas.alpha) > 0.1f)
                {
                    // The canvas is written only when its current alpha is more than 0.1 from the
                    // target, so steady frames skip the assignments. blocksRaycasts follows
                    // visibility, so a hidden canvas does not take pointer input.
                    MechTray.Canvas.alpha = alpha;
                    MechTray.Canvas.blocksRaycasts = ShowUIForSequences;
                }

                if (Mathf.Abs(alpha - WeaponPanel.Canvas.alpha) > 0.1f)
                {
                    WeaponPanel.Canvas.alpha = alpha;
                    WeaponPanel.Canvas.blocksRaycasts = ShowUIForSequences;
                }
            }
        }

        /// <summary>
        /// Only the combat reference is dropped when Unity destroys the component. Message
        /// unsubscription happens separately, in OnCombatGameDestroyed.
        /// </summary>
        private void OnDestroy()
        {
            Combat = null;
        }

        /// <summary>
        /// SetActive is called only when the state differs, so Update's per-frame calls touch only
        /// objects whose state actually changes.
        /// </summary>
        private void ActivateObj(GameObject obj, bool active)
        {
            if (obj.activeSelf != active)
            {
                obj.SetActive(active);
            }
        }

        /// <summary>
        /// The camera control projects the world point to screen pixels. The whole vector is then
        /// scaled by orthographicSize over half the screen height, and UIInWorldOffset is added,
        /// matching the camera placement in Update. Example: orthographicSize 540 on a
        /// 720-pixel-high screen scales by 1.5, so pixel (100, 200) becomes (150, 300) plus the
        /// offset. Returns zero when there is no camera control.
        /// </summary>
        public Vector3 GetInWorldScreenPos(Vector3 worldPos)
        {
            if(CameraControl.Instance == null) return Vector3.zero;
            Vector3 ScreenPos = CameraControl.Instance.WorldToScreenPoint(worldPos);
            return ScreenPos * ZENVORIA.LazySingletonBehavior<UIManager>.Instance.MainUICamera.orthographicSize / (Screen.height * 0.5f) + UIInWorldOffset;
        }

        #region message handlers
        /// <summary>
        /// The selected actor is resolved from the message GUID, and the work is handed to
        /// OnActorSelected.
        /// </summary>
        public void OnActorSelectedMessage(MessageCenterMessage message)
        {
            ActorSelectedMessage actorSelectedMessage = message as ActorSelectedMessage;
            AbstractActor selectedActor = Combat.FindActorByGUID(actorSelectedMessage.affectedObjectGuid);
            OnActorSelected(selectedActor);
        }

        /// <summary>
        /// The actor is recorded as selectedUnit and shown in both the mech tray and the weapon
        /// panel.
        /// </summary>
        private void OnActorSelected(AbstractActor actor)
        {
            selectedUnit = actor;
            updateHUDElements(actor);
        }

        public void OnActorDeselectedMessage(MessageCenterMessage message)
        {
            ActorDeselectedMessage actorDeselectedMessage = message as ActorDeselectedMessage;
            AbstractActor deselectedActor = Combat.FindActorByGUID(actorDeselectedMessage.affectedObjectGuid);
            OnActorDeselected(deselectedActor);
        }

        /// <summary>
        /// The HUD is cleared only when the deselected actor is the one last selected. A deselect
        /// for any other actor leaves the current display alone.
        /// </summary>
        private void OnActorDeselected(AbstractActor actor)
        {
            if (actor == selectedUnit)
            {
                selectedUnit = null;
                updateHUDElements(null);
            }
        }

        /// <summary>
        /// The GUID is looked up as an actor first and then as any combatant. The target is shown
        /// only when the local team has full line-of-sight visibility to it.
        /// </summary>
        public void OnActorTargetedMessage(MessageCenterMessage message)
        {
            ActorTargetedMessage actorTargetedMessage = message as ActorTargetedMessage;
            ICombatant target = Combat.FindActorByGUID(actorTargetedMessage.affectedObjectGuid);
            if (target == null)
            {
                target = Combat.FindCombatantByGUID(actorTargetedMessage.affectedObjectGuid);
            }

            // Only show the target if we can see it.
            if (Combat.LocalPlayerTeam.VisibilityToTarget(target) == VisibilityLevel.LOSFull)
            {
                ShowTarget(target);
            }
        }

        public void OnTargetClearedMessage(MessageCenterMessage message)
        {
            EncounterObjectMessage actorTargetClearedMessage = message as EncounterObjectMessage;
            // The cleared target is looked up only as an actor, then removed from the targeting
            // computer after a delay.
            StartCoroutine(DelayActorUnTargeted(Combat.FindActorByGUID(actorTargetClearedMessage.affectedObjectGuid)));
        }

        /// <summary>
        /// Waits one second, then stops showing the given combatant. StopShowingTarget clears it
        /// only if it is still the displayed one, so a different target shown during the wait stays
        /// up.
        /// </summary>
        IEnumerator DelayActorUnTargeted(ICombatant actor)
        {
            // We need a delay here so that the targeting comp has enough time to switch views to the "reticle" view.
            // otherwise the UI will be flashing back and forth from zero state.
            yield return new WaitForSeconds(1.0f);

            StopShowingTarget(actor);
        }


        /// <summary>
        /// If the attack sequence cannot be found by id, a warning is logged and nothing else
        /// happens. Otherwise the attack direction is drawn in the world, passing the melee type
        /// and weapon count; the target is cast to an actor, so non-actor targets arrive as null.
        /// With showUIDuringAttacks on, the target is shown only for attackers friendly to the
        /// local player; with it off, all targets are cleared.
        /// </summary>
        private void OnAttackBegin(MessageCenterMessage message)
        {
            AttackSequenceBeginMessage attackMessage = message as AttackSequenceBeginMessage;
            AttackDirector.AttackSequence attack = Combat.AttackDirector.GetAttackSequence(attackMessage.sequenceId);
            if (attack == null)
            {
                uiLogger.LogWarning("Sequence not found for OnAttackBegin");
                return;
            }

            // Show the attack direction and depiction in world.
            // We are splitting out melee from ranged attacks, here, so the widget doesn't attempt to figure out what the HUD can do.

            InWorldMgr.ShowAttackDirection(attack.attacker, attack.chosenTarget as AbstractActor, Combat.HitLocation.GetAttackDirection(attack.attacker, attack.chosenTarget), 0.0f, attack.meleeAttackType, attack.allSelectedWeapons.Count);

            // Show the target, but only if it's a friendly attack.
            if (ActiveOrDefaultSettings.CloudSettings.showUIDuringAttacks)
            {
                if (HostilityMatrix.IsLocalPlayerFriendly(attack.attacker.team))
                {
                    ShowTarget(attack.chosenTarget);
                }
            }
            else
            { 
                ClearAllTargets();
            }

        }

        /// <summary>
        /// A missing sequence is tolerated here. The delayed untarget runs only when the attack's
        /// target is the combatant on the targeting computer. Afterwards, every actor's
        /// attack-direction marker is reset to None, not just the ones in this attack.
        /// </summary>
        private void OnAttackEnd(MessageCenterMessage message)
        {
            AttackSequenceEndMessage attackMessage = message as AttackSequenceEndMessage;
            AttackDirector.AttackSequence attack = Combat.AttackDirector.GetAttackSequence(attackMessage.sequenceId);

            if (attack != null)
            {
                if (attack.chosenTarget == TargetingComputer.DisplayedCombatant)
                {
                    StartCoroutine(DelayActorUnTargeted(attack.chosenTarget));
                }
            }

            List<AbstractActor> actors = Combat.AllActors;
            for (int i = 0; i < actors.Count; i++)
            {
                InWorldMgr.ShowAttackDirection(null, actors[i], AttackDirection.None, 0.0f, MeleeAttackType.NotSet, 0);
            }
        }

        /// <summary>
        /// The combatant is put on the targeting computer and the phase track's interleave display
        /// is turned off; a null target is ignored.
        /// </summary>
        private void ShowTarget(ICombatant target)
        {
            if (target == null)
            {
                return;
            }

            TargetingComputer.DisplayedCombatant = target;

            PhaseTrack.SetInterleaved(false);
        }

        /// <summary>
        /// The targeting computer is cleared only when it still shows this combatant. If the
        /// computer ends up empty, including when it was already empty, the phase track's
        /// interleave display is refreshed.
        /// </summary>
        private void StopShowingTarget(ICombatant target)
        {
            if (target == null)
            {
                return;
            }

            if (TargetingComputer.DisplayedCombatant == target)
            {
                TargetingComputer.DisplayedCombatant = null;
            }

            if (TargetingComputer.DisplayedCombatant == null)
            {
                PhaseTrack.RefreshInterleave();
            }
        }

        /// <summary>
        /// Unconditional form of StopShowingTarget, used when attacks should not show targets.
        /// </summary>
        private void ClearAllTargets()
        {
            TargetingComputer.DisplayedCombatant = null;
            PhaseTrack.RefreshInterleave();
        }

        /// <summary>
        /// When the destroyed or despawned object is the HUD's selected unit, that actor is marked
        /// done. The in-world manager is told about the GUID in every case.
        /// </summary>
        private void OnActorDestroyedOrDespawned(MessageCenterMessage message)
        {
            EncounterObjectMessage actorDestroyedMessage = message as EncounterObjectMessage;
            if (selectedUnit != null && selectedUnit.GUID == actorDestroyedMessage.affectedObjectGuid)
            {
                selectedUnit.DoneWithActor();
            }

            InWorldMgr.OnActorDestroyed(actorDestroyedMessage.affectedObjectGuid);
        }

        /// <summary>
        /// The mission end screen receives the failed objective's title. It receives null when the
        /// message has no GUID, when the item is not a contract objective, or when the objective is
        /// hidden, so hidden objectives are never named. Messages of any other type are ignored.
        /// </summary>
        private void OnMissionFailed(MessageCenterMessage message)
        {
            MissionFailedMessage failedMessage = message as MissionFailedMessage;
            if (failedMessage != null)
            {
                string failedObjectiveName = null;
                if (!string.IsNullOrEmpty(failedMessage.failedObjectiveGuid))
                {
                    ContractObjectiveGameLogic failedObjective = Combat.ItemRegistry.GetItemByGUID(failedMessage.failedObjectiveGuid) as ContractObjectiveGameLogic;
                    if (failedObjective != null && !failedObjective.IsHidden)
                    {
                        failedObjectiveName = failedObjective.title;
                    }
                }

                MissionEndScreen.SetFailedObjective(failedObjectiveName);
            }
        }

        /// <summary>
        /// The HUD is hidden first; then a mission end sequence carrying the mission result is
        /// pushed onto the stack.
        /// </summary>
        private void OnMissionEnding(MessageCenterMessage message)
        {
            HandleMissionComplete();

            MissionEndingMessage missionMessage = message as MissionEndingMessage;
            Combat.MessageCenter.PublishMessage(new AddSequenceToStackMessage(new MissionEndSequence(Combat, this, missionMessage.theMissionResult)));
        }
        #endregion

        /// <summary>
        /// Hides the phase track, objectives list, targeting computer, in-world elements, fire
        /// button and this module itself, and stops the multiplayer disconnect listener if there is
        /// one.
        /// </summary>
        private void HandleMissionComplete()
        {
            PhaseTrack.Visible = false;
            ObjectivesList.Visible = false;
            TargetingComputer.Visible = false;
            InWorldMgr.HandleMissionComplete();
            HideFireButton();
            Visible = false;

            if (MultiplayerHUD != null)
            {
                MultiplayerHUD.ListeningForDisconnects = false;
            }
        }

        // called by the mission results widget to actually show the appropriate screen
        public void ShowVictoryScreen()
        {
            MissionEndScreen.ShowSuccess();
        }

        // called by the mission results widget to actually show the appropriate screen
        public void ShowFailureScreen()
        {
            // The failure screen is told whether the active contract is a priority contract.
            MissionEndScreen.ShowFailure(Combat.ActiveContract.IsPriorityContract);
        }

        /// <summary>
        /// An object in the scene is requesting a dialog be played.  
        /// </summary>
        /// <param name="message"></param>
        private void OnTriggerDialog(MessageCenterMessage message)
        {
            // Every path that does not start a dialogue sequence publishes DialogComplete for the
            // id, so listeners waiting on that id still get a completion. Those paths are the five
            // tutorial popup ids, an already-shown once-only dialogue, an unknown id, and a
            // dialogue with no content.
            Debug.Log("CombatHud.OnTriggerDialog");

            TriggerDialog dialogMessage = message as TriggerDialog;
            if (dialogMessage == null)
            { return; }

            // Tutorial ids from the combat constants bypass dialogue logic entirely: a popup opens
            // and completion is published at once, without waiting for the popup to close.
            if (dialogMessage.DialogID == this.Combat.Constants.RavenTutorialDialogID)
            {
                this.ShowRavenTutorialPopup();

                DialogComplete ravenDialoguePlayed = new DialogComplete(dialogMessage.DialogID);
                this.Combat.MessageCenter.PublishMessage(ravenDialoguePlayed);
                return;
            }

            if (dialogMessage.DialogID == this.Combat.Constants.Story2TutorialSlides1ID)
            {
                this.ShowStory2TutorialSlides1Popup();

                DialogComplete ravenDialoguePlayed = new DialogComplete(dialogMessage.DialogID);
                this.Combat.MessageCenter.PublishMessage(ravenDialoguePlayed);
                return;
            }

            if (dialogMessage.DialogID == this.Combat.Constants.Story2TutorialSlides2ID)
            {
                this.ShowStory2TutorialSlides2Popup();

                DialogComplete ravenDialoguePlayed = new DialogComplete(dialogMessage.DialogID);
                this.Combat.MessageCenter.PublishMessage(ravenDialoguePlayed);
                return;
            }

            if (dialogMessage.DialogID == this.Combat.Constants.Story2TutorialSlides3ID)
            {
                this.ShowStory2TutorialSlides3Popup();

                DialogComplete ravenDialoguePlayed = new DialogComplete(dialogMessage.DialogID);
                this.Combat.MessageCenter.PublishMessage(ravenDialoguePlayed);
                return;
            }
            
            if (dialogMessage.DialogID == this.Combat.Constants.Story2TutorialSlides4ID)
            {
                this.ShowStory2TutorialSlides4Popup();

                DialogComplete ravenDialoguePlayed = new DialogComplete(dialogMessage.DialogID);
                this.Combat.MessageCenter.PublishMessage(ravenDialoguePlayed);
                return;
            }

            //find the dilaog
            DialogueGameLogic dialogLogic = this.Combat.ItemRegistry.GetItemByGUID<DialogueGameLogic>(dialogMessage.DialogID);

            //if a actor guid has been provided - override the assumed guid here
            if (dialogLogic != null && !string.IsNullOrEmpty(dialogMessage.actingObjectGuid) && dialogLogic.conversationContent.contents.Length > 0)
            {
                // This overwrites the actor of the first content entry on the registry's dialogue
                // logic object, so the override stays in place for later triggers of the same
                // dialogue.
                dialogLogic.conversationContent.contents[0].actorGuid = dialogMessage.actingObjectGuid;
            }

            //if its been shown - don't show it again
            if (dialogLogic != null && dialogLogic.showOnlyOnce && dialogLogic.dialogueShownStatus == DialogueShownStatus.Shown)
            { 
                // A once-only dialogue that is already marked Shown is skipped but still reported
                // complete.
                DialogComplete skipDialogMessage = new DialogComplete(dialogMessage.DialogID);
                this.Combat.MessageCenter.PublishMessage(skipDialogMessage);
                return;
            }

            if (dialogLogic == null)
            {
                // If one of the three default mission dialogues is missing, only a warning is
                // logged; any other unknown id is logged as an error. Either way, completion is
                // published and the method returns.
                if (dialogMessage.DialogID == DialogueGameLogic.missionStartDialogueGuid)
                {
                    gameLogicLogger.LogWarning(string.Format("Could not find default mission start dialogue by guid({0}). Skipping",DialogueGameLogic.missionStartDialogueGuid));

                }else if (dialogMessage.DialogID == DialogueGameLogic.missionSuccessDialogueGuid)
                {
                    gameLogicLogger.LogWarning(string.Format("Could not find default mission success dialogue by guid[{0}]. Skipping",DialogueGameLogic.missionSuccessDialogueGuid));

                }else if (dialogMessage.DialogID == DialogueGameLogic.missionFailedDialogueGuid)
                {
                    gameLogicLogger.LogWarning(string.Format("Could not find default mission failure dialogue by guid [{0}] Skipping",DialogueGameLogic.missionFailedDialogueGuid));
                }else
                {
                    string errorMessage = string.Format("Could not find dialogue with guid[{0}]. If this is one of the Default Dialogues (missionStart, missionSuccess, missionFailure) - the guids may have been accidentally changed. Talk to Morrow to get them lining back up. Skipping Dialogue.",dialogMessage.DialogID);
                    gameLogicLogger.LogError(errorMessage);
                }
                DialogComplete noLogicFoundMessage = new DialogComplete(dialogMessage.DialogID);
                this.Combat.MessageCenter.PublishMessage(noLogicFoundMessage);
                return;
            }

            if (dialogLogic.conversationContent.contents.Length > 0)
            {
                //Tell the turn director that a dialogue is beginning
                DialogueStartMessage dialogueStart = new DialogueStartMessage(dialogMessage.DialogID);
                // DialogueStartMessage goes out before the sequence is queued, in both async and
                // blocking modes.
                Combat.MessageCenter.PublishMessage(dialogueStart);

                if (dialogMessage.Async)
                {
                    // Async dialogues run as a parallel sequence on the side stack and never touch
                    // the interrupt queue.
                    Combat.MessageCenter.PublishMessage(new AddParallelSequenceToStackMessage(new AsyncDialogSequence(this.Combat, this.DialogSideStack, dialogMessage.DialogID, true)));
                }
                else
                { 
                    // Create an interrupt dialogue sequence and add it to the sequence stack so that we know to trigger the next one when the player selects for it.
                    if (currentInterruptDialogQueueSequence == null || currentInterruptDialogQueueSequence.IsComplete)
                    {
                        // A new interrupt queue is pushed only when none is tracked or the tracked
                        // one has completed; otherwise the dialogue joins the running queue.
                        // Example: two blocking triggers before the first queue completes give one
                        // sequence holding both dialogues.
                        currentInterruptDialogQueueSequence = new InterruptDialogQueueSequence(Combat, DialogWidget, dialogLogic);
                        Combat.MessageCenter.PublishMessage(new AddSequenceToStackMessage(currentInterruptDialogQueueSequence));
                    }
                    else
                    {
                        currentInterruptDialogQueueSequence.AddDialogue(dialogLogic);
                    }
                }
            }
            else
            {
                // A dialogue with no content entries is skipped with a warning and still reported
                // complete.
                gameLogicLogger.LogWarning(string.Format("This dialogue ({0}) has no conversationContent entries. Skipping",dialogMessage.DialogID));
                DialogComplete noContentLogicFoundMessage = new DialogComplete(dialogMessage.DialogID);
                this.Combat.MessageCenter.PublishMessage(noContentLogicFoundMessage);
            }
        }

        /// <summary>
        /// The tracked queue is forgotten only if the completed queue is the same instance, so a
        /// message for an older queue does not drop a newer one.
        /// </summary>
        private void OnInterruptDialogueSequenceComplete(MessageCenterMessage message)
        {
            InterruptDialogQueueSequenceComplete completeMessage = message as InterruptDialogQueueSequenceComplete;
            if (completeMessage.InterruptDialogQueueSequence == currentInterruptDialogQueueSequence)
            {
                currentInterruptDialogQueueSequence = null;
            }
        }

        /// <summary>
        /// Interrupt focus requests push a blocking camera sequence, and all others run as a
        /// parallel async camera sequence. Both get the message's focus GUID, distance, height,
        /// time and radius, and differ only in their two trailing flags.
        /// </summary>
        private void OnTriggerCameraFocus(MessageCenterMessage message)
        {
            TriggerCameraFocus cameraMessage = message as TriggerCameraFocus;
            if (cameraMessage == null)
            { return; }

            if (cameraMessage.IsInterrupt)
            {
                Combat.MessageCenter.PublishMessage(new AddSequenceToStackMessage(new InterruptCameraSequence(Combat, cameraMessage.CameraFocusGuid, cameraMessage.CameraDistance, cameraMessage.CameraHeight, cameraMessage.CameraFocusTime, cameraMessage.CameraFocusRadius, false, false)));
            }
            else
            {
                Combat.MessageCenter.PublishMessage(new AddParallelSequenceToStackMessage(new AsyncCameraSequence(this.Combat, cameraMessage.CameraFocusGuid, cameraMessage.CameraDistance, cameraMessage.CameraHeight, cameraMessage.CameraFocusTime, cameraMessage.CameraFocusRadius, true, true)));
            }

        }
        
        private void OnDisplayDialog(MessageCenterMessage message)
        {
        }

        /// <summary>
        /// Keeps the mech tray and weapon panel on the same actor; null clears both.
        /// </summary>
        private void updateHUDElements(AbstractActor actor)
        {
            MechTray.DisplayedActor = actor;
            WeaponPanel.DisplayedActor = actor;
        }

        /// <summary>
        /// After the base handling, non-empty button ids are queued in the selection handler's
        /// PressedButtons; null or empty ids stop here.
        /// </summary>
        public override void ReceiveButtonPress(string button)
        {
            base.ReceiveButtonPress(button);
            if (string.IsNullOrEmpty(button)) return;

            SelectionHandler.PressedButtons.Add(button);
        }
        #region FireButton

        /// <summary>
        /// The attack mode selector is made visible and receives the fire mode, the extra details
        /// text and the heat-warning flag.
        /// </summary>
        public void ShowFireButton(CombatHUDFireButton.FireMode mode, string additionalDetails, bool showHeatWarnings)
        {
            AttackModeSelector.Visible = true;
            AttackModeSelector.ShowFireButton(mode, additionalDetails, showHeatWarnings);
        }

        /// <summary>
        /// Hiding the selector also turns off the phase track's reserve preview.
        /// </summary>
        public void HideFireButton()
        {
            AttackModeSelector.Visible = false;
            PhaseTrack.ShowingReservePreview = false;
        }

        /// <summary>
        /// The popup's actor and the attack direction from attacker to target are set before the
        /// popup becomes visible.
        /// </summary>
        public void ShowCalledShotPopUp(AbstractActor attacker, AbstractActor target)
        {
            CalledShotPopUp.DisplayedActor = target;
            CalledShotPopUp.ShownAttackDirection =
                Combat.HitLocation.GetAttackDirection(attacker, target);
            CalledShotPopUp.Visible = true;
        }
        /// <summary>
        /// Each tutorial popup helper fetches or creates its popup module from the UI manager and
        /// initializes it with null. OnTriggerDialog calls these helpers for the matching constant
        /// ids.
        /// </summary>
        public void ShowRavenTutorialPopup()
        {
            RavenTutorialPopup popup = ZENVORIA.LazySingletonBehavior<UIManager>.Instance.GetOrCreatePopupModule<RavenTutorialPopup>();
            popup.Initialize(null);
        }

        public void ShowStory2TutorialSlides1Popup()
        {
            Story2TutorialPopup1 popup = ZENVORIA.LazySingletonBehavior<UIManager>.Instance.GetOrCreatePopupModule<Story2TutorialPopup1>();
            popup.Initialize(null);
        }

        public void ShowStory2TutorialSlides2Popup()
        {
            Story2TutorialPopup2 popup = ZENVORIA.LazySingletonBehavior<UIManager>.Instance.GetOrCreatePopupModule<Story2TutorialPopup2>();
            popup.Initialize(null);
        }
        
        public void ShowStory2TutorialSlides3Popup()
        {
            Story2TutorialPopup3 popup = ZENVORIA.LazySingletonBehavior<UIManager>.Instance.GetOrCreatePopupModule<Story2TutorialPopup3>();
            popup.Initialize(null);
        }
        
        public void ShowStory2TutorialSlides4Popup()
        {
            Story2TutorialPopup4 popup = ZENVORIA.LazySingletonBehavior<UIManager>.Instance.GetOrCreatePopupModule<Story2TutorialPopup4>();
            popup.Initialize(null);
        }

        #endregion

        #region Weapon events

        /// <summary>
        /// The message contents are ignored: pre-fire-complete and weapon-complete events both lead
        /// to the same refresh.
        /// </summary>
        public void OnWeaponEvent(MessageCenterMessage message)
        {
            // Pass the same message on to the weapon panel.
            OnWeaponModified();
        }

        /// <summary>
        /// The weapon panel is always refreshed. When a selection state exists and has no pending
        /// orders, its possible targets are also recomputed and the firing arcs redrawn for the
        /// selected actor.
        /// </summary>
        public void OnWeaponModified()
        {
            WeaponPanel.RefreshDisplayedWeapons(false, true);

            if (selectionHandler.ActiveState != null && SelectionHandler.ActiveState.Orders == null)
            {
                selectionHandler.ActiveState.RefreshPossibleTargets();
                WeaponRangeIndicators.Instance.RefreshFiringArcs(SelectedActor);
            }
        }
        #endregion

        /// <summary>
        /// The GUID is resolved as any combatant, which replaces the previous hover.
        /// </summary>
        public void OnActorHovered(MessageCenterMessage message)
        {
            ActorHoveredMessage actorHovered = message as ActorHoveredMessage;

            HoveredCombatant = Combat.FindCombatantByGUID(actorHovered.affectedObjectGuid);
        }

        /// <summary>
        /// The hover is cleared only when the GUID matches the current hovered combatant, so an
        /// unhover arriving after a newer hover leaves that hover in place.
        /// </summary>
        public void OnActorUnHovered(MessageCenterMessage message)
        {
            ActorUnHoveredMessage actorUnHovered = message as ActorUnHoveredMessage;
            if (HoveredCombatant != null && actorUnHovered.affectedObjectGuid == HoveredCombatant.GUID)
            {
                HoveredCombatant = null;
            }
        }
    }
}
