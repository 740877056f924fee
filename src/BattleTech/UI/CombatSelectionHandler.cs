/*
 * Routes combat input and manages which unit is selected and what it is doing, using a stack of
 * SelectionState objects whose top entry is ActiveState. Each frame, Update calls ProcessInput and
 * then RemoveCompletedItems, but only once Init has set Combat and only while the debug console is
 * hidden. Input goes first to queued HUD buttons, then to the menu and escape handling, then to
 * actor cycling, and otherwise to clicks, keys and mouse position, which are forwarded to the top
 * state. Message-center handlers registered in Init record clicked actors, info targets and hover
 * changes, and reselect a unit when the selected actor's activation completes. ChangeList keeps
 * the kinds of change newest-first, so that escape or a short right-click (BackOutOneStep) undoes
 * the most recent one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BattleTech;
using BattleTech.DataObjects;
using BattleTech.UI;
using BattleTech.UI.TMProWrapper;
using BattleTech.Save;
using DG.Tweening;
using FogOfWar;
using ZENVORIA;
using ZENVORIA.Collections;
using ZENVORIA.DebugConsole;
using ZENVORIA.Util;
using InControl;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.Video;


namespace BattleTech.UI {
    public class CombatSelectionHandler : MonoBehaviour {
        /// <summary>
        /// Combatant shown in the info panel, set from right-click messages; timeInfoTargetSet
        /// holds the real time of the last set so that ClearInfoTarget can ignore clears that come
        /// too soon after it.
        /// </summary>
        private ICombatant infoTarget;
        private float timeInfoTargetSet;
        /// <summary>
        /// Seconds after SetInfoTarget during which ClearInfoTarget does nothing: if the target is
        /// set at t=10.00, a clear at t=10.03 is skipped and a clear at t=10.06 goes through.
        /// </summary>
        private const float INFO_TARGET_TIME = 0.05f;

        /// <summary>
        /// A single layer index from LayerMask.NameToLayer, not a bitmask; it is compared by
        /// equality with each hit object's layer. It is static, so every instance shares the value
        /// set by the latest Init.
        /// </summary>
        private static int ignoreMask;

        private CombatGameState Combat { get; set; }
        private CombatHUD HUD { get; set; }
        private GenericPopup genericPopup;

        /// <summary>
        /// Accumulates frame time while the right button is held and is reset to zero on release;
        /// it separates a click from a camera drag.
        /// </summary>
        private float timeRightButtonHeld;

        /// <summary>
        /// A right press released in under 0.15 seconds counts as a click and backs out one step;
        /// longer holds count only as camera control.
        /// </summary>
        private const float timeForButtonHold = 0.15f;

        private bool escapeButtonPressed;
        
        /// <summary>
        /// Non-null while the options menu opened by ShowQuitPopup is up; the pool callback sets it
        /// back to null, and while it is set, both ShowQuitPopup and BackOutOneStep do nothing.
        /// </summary>
        private SimGameOptionsMenu escMenuPopup;

        /// <summary>
        /// Reused every frame by UpdateUIObjectUnderMousePointer instead of building a new event
        /// each time; only its position is updated.
        /// </summary>
        private PointerEventData ped; // Used for checkign what the mouse is hovering over
        private List<RaycastResult> rayCastList = new List<RaycastResult>(); // Raycast results

        private GraphicRaycaster mainUIRaycaster;
        private GraphicRaycaster inworldUIRaycaster;

        /// <summary>
        /// Written by the OnActorClicked message handler and read once by ProcessInput, which
        /// clears it whether or not the click was handled.
        /// </summary>
        private ICombatant clickedActor; // Initialize to null -- clear back to null after processing

        /// <summary>
        /// Names of HUD buttons queued for this frame; ProcessInput handles all of them in order
        /// and then clears the list.
        /// </summary>
        [NonSerialized] public List<string> PressedButtons;


        /// <summary>
        /// Every KeyCode value, gathered once in Init, so each key-down frame can test every key
        /// and publish a KeyPressedMessage for it.
        /// </summary>
        private List<UnityEngine.KeyCode> keyCodes;
        [NonSerialized]
        [fastJSON.JsonIgnore]
        private static readonly ZENVORIA.Logging.ILog logger = ZENVORIA.Logging.Logger.GetLogger("CombatLog.CombatSelectionHandler");


        /// <summary>
        /// The actor comes from the top state, so it is null whenever the stack is empty.
        /// </summary>
        public AbstractActor SelectedActor {
            get {
                if (ActiveState != null) return ActiveState.SelectedActor;
                return null;
            }
        }

        public ICombatant SelectedTarget {
            get {
                if (ActiveState != null) return ActiveState.TargetedCombatant;
                return null;
            }
        }

        /// <summary>
        /// The setter asks the targeting computer to refresh, so HUD must be set before any
        /// assignment.
        /// </summary>
        public ICombatant InfoTarget {
            get => infoTarget;
            private set {
                infoTarget = value;
                HUD.TargetingComputer.RefreshActorInfo();
            }
        }

        /// <summary>
        /// True with an empty stack; otherwise the top state decides whether the current actor may
        /// be swapped out.
        /// </summary>
        public bool IsSelectedActorChangeable => ActiveState == null || ActiveState.CanDeselect;

        public bool IsCommandButtonActive {
            get { return ActiveState != null && ActiveState.SelectionType == SelectionType.CommandBase; }
        }


        /// <summary>
        /// Popping is allowed with no state, while states sit above the base, or when the selected
        /// actor may be changed.
        /// </summary>
        public bool CanActiveStateBePopped {
            get { return ActiveState == null || SelectionStack.Count > 1 || IsSelectedActorChangeable; }
        }

        /// <summary>
        /// The last element is the top (ActiveState) and index 0 is the base state; the Add*State
        /// methods and addNewState push, and RemoveTopState and ClearSelectionStack pop.
        /// </summary>
        private List<SelectionState> SelectionStack { get; set; }

        /// <summary>
        /// Ordered newest first, with each kind at most once, because NotifyChange removes an
        /// existing entry before inserting at index 0.
        /// </summary>
        private List<SelectionChange> ChangeList { get; set; }

        /// <summary>
        /// Returns null for an empty or missing stack, which most callers treat as "no unit
        /// selected".
        /// </summary>
        public SelectionState ActiveState {
            get { return SelectionStack != null && SelectionStack.Count >= 1 ? SelectionStack[SelectionStack.Count - 1] : null; }
        }

        public Vector3 MouseFallBackPosWorld {
            get { return ActiveState != null ? ActiveState.MouseFallBackPosWorld : Vector3.zero; }
        }

        public int ProjectedHeatForState {
            get { return ActiveState != null ? ActiveState.ProjectedHeatForState : 0; }
        }
        public float ProjectedStabilityForState {
            get { return ActiveState != null ? ActiveState.ProjectedStabilityForState : 0; }
        }

        public List<CombatHUDActionButton> ActivatedAbilityButtons { get; private set; }


        public GenericPopup GenericPopup {
            set => genericPopup = value;
        }

        public bool MenuButtonPressed { get; set; }

        /// <summary>
        /// Clearing is always accepted. Setting true is kept only while an actor is selected and
        /// the top can be popped or backed out; otherwise the request is dropped, so ProcessInput
        /// never sees a pointless escape.
        /// </summary>
        public bool EscapeButtonPressed {
            get { return escapeButtonPressed; }
            set {
                // A non-null SelectedActor implies a non-null ActiveState, because the actor is
                // read from it.
                if (!value || (SelectedActor != null && (CanActiveStateBePopped || ActiveState.CanBackOut))) {
                    escapeButtonPressed = value;
                }
            }
        }

        /// <summary>
        /// Sets the two pointer flags that gate clicks in ProcessInput. Any hit on the main UI
        /// canvas means HUD UI. World UI means either a combatant is hovered or the in-world canvas
        /// has a hit on a layer other than the ignore layer.
        /// </summary>
        private void UpdateUIObjectUnderMousePointer() {
            ped.position = Input.mousePosition;
            rayCastList.Clear();
            clickingOnHUDUI = false;
            clickingOnWorldUI = HUD.HoveredCombatant != null;
            mainUIRaycaster.Raycast(ped, rayCastList);
            clickingOnHUDUI = rayCastList.Count > 0;

            // The in-world raycast is skipped when a hovered combatant has already set the flag.
            if (!clickingOnWorldUI) {
                rayCastList.Clear();
                inworldUIRaycaster.Raycast(ped, rayCastList);
                for (int i = 0; i < rayCastList.Count; i++) {
                    if (rayCastList[i].gameObject.layer != ignoreMask) {
                        clickingOnWorldUI = true;
                        break;
                    }
                }
            }

        }

        public bool clickingOnHUDUI { get; private set; }
        public bool clickingOnWorldUI { get; private set; }
        public bool clickingOnAnyUI => clickingOnHUDUI || clickingOnWorldUI;

        /// <summary>
        /// Must run before Update can do anything, since Combat stays null until this point. It
        /// creates the lists, subscribes to messages, finds both raycasters on the UI manager's
        /// roots and builds the shared pointer event.
        /// </summary>
        public void Init(CombatGameState Combat, CombatHUD HUD) {
            this.Combat = Combat;
            this.HUD = HUD;
            PressedButtons = new List<string>();
            SelectionStack = new List<SelectionState>();
            ChangeList = new List<SelectionChange>();
            ActivatedAbilityButtons = new List<CombatHUDActionButton>();
            SubscribeMessages(true);

            ignoreMask = LayerMask.NameToLayer("UI_IgnoreMouseEvents");
            mainUIRaycaster = ZENVORIA.LazySingletonBehavior<UIManager>.Instance.UIRoot.GetComponent<GraphicRaycaster>();
            inworldUIRaycaster = ZENVORIA.LazySingletonBehavior<UIManager>.Instance.InWorldRoot.GetComponent<GraphicRaycaster>();
            ped = new PointerEventData(EventSystem.current);
            ped.pointerId = -1; // Telling the EventSystem that this is a "Mouse" event, not touch

            keyCodes = new List<UnityEngine.KeyCode>();
            // Enum.GetValues returns every declared KeyCode, so the later per-frame scan covers
            // the whole keyboard, mouse and joystick set.
            foreach (UnityEngine.KeyCode keyCode in Enum.GetValues(typeof(UnityEngine.KeyCode))) {
                keyCodes.Add(keyCode);
            }
        }

        /// <summary>
        /// The flag is passed straight to each Subscribe call, so the same list registers the
        /// handlers with true and removes them with false. Ability activation and deactivation
        /// share one handler.
        /// </summary>
        private void SubscribeMessages(bool subcribe) {
            Combat.MessageCenter.Subscribe(MessageCenterMessageType.ActorClickedMessage, OnActorClicked, subcribe);
            Combat.MessageCenter.Subscribe(MessageCenterMessageType.ActorRightClickedMessage, OnActorRightClicked, subcribe);
            Combat.MessageCenter.Subscribe(MessageCenterMessageType.OnTurnActorActivateComplete, OnActivationComplete, subcribe);
            Combat.MessageCenter.Subscribe(MessageCenterMessageType.ActorHoveredMessage, OnCombatantHovered, subcribe);
            Combat.MessageCenter.Subscribe(MessageCenterMessageType.ActorUnHoveredMessage, OnCombatantUnHovered, subcribe);
            Combat.MessageCenter.Subscribe(MessageCenterMessageType.OnReadyToMove, OnReadyToMove, subcribe);
            Combat.MessageCenter.Subscribe(MessageCenterMessageType.OnAbilityActivated, OnAbilityChange, subcribe);
            Combat.MessageCenter.Subscribe(MessageCenterMessageType.OnAbilityDeactivated, OnAbilityChange, subcribe);
            Combat.MessageCenter.Subscribe(MessageCenterMessageType.InvocationStackSequenceCreated, ListenForDoneSequence, subcribe);
            Combat.MessageCenter.Subscribe(MessageCenterMessageType.DesyncDetectedMessage, DesyncDetectedMessage, subcribe);
        }

        /// <summary>
        /// Unsubscribes while Combat is still set, then nulls Combat, which turns Update into a
        /// no-op.
        /// </summary>
        public void OnCombatGameDestroyed() {
            SubscribeMessages(false);
            Combat = null;
            HUD = null;
        }

        /// <summary>
        /// Input is handled before completed states are removed, so a state that finishes this
        /// frame is replaced right after its last input.
        /// </summary>
        private void Update() {
            if (LazySingletonBehavior<DebugConsole>.Instance.IsHidden && Combat != null) {
                ProcessInput();
                RemoveCompletedItems();
            }
        }

        /// <summary>
        /// When the top state reports IsComplete, this picks what follows. A dead actor is
        /// deselected. A finished fire state clears the stack and offers movement only if the actor
        /// may move after shooting and has not moved. A finished move gives a fire state. A
        /// finished prone state gives move or sprint. Any other state is popped, and the one below
        /// resumes, or a new actor is auto-selected if none is left.
        /// </summary>
        private void RemoveCompletedItems() {
            AbstractActor actor = SelectedActor;

            if (ActiveState != null && ActiveState.IsComplete) {
                if (actor.IsDead) {
                    DeselectActor(actor);
                    return;
                }

                if (ActiveState.ConsumesFiring) {
                    ClearSelectionStack();
                    // Example: an actor that can move after shooting and has not moved this round
                    // gets a new move state; one that has already moved is left with an empty
                    // stack.
                    if (actor.CanMoveAfterShooting && !actor.HasMovedThisRound) {
                        AddMoveState(actor);
                        HUD.MechWarriorTray.ResetMechwarriorButtons(SelectedActor);
                    }
                } else if (ActiveState.ConsumesMovement) {
                    ClearSelectionStack();
                    AddFireState(actor);
                    HUD.MechWarriorTray.ResetMechwarriorButtons(SelectedActor);
                } else if (ActiveState is SelectionStateProne) {
                    ClearSelectionStack();
                    // Same rule as in TrySelectActor: interleaved turns, or actors that cannot
                    // sprint, get a plain move state; otherwise they get sprint.
                    if (Combat.TurnDirector.IsInterleaved || !actor.CanSprint) {
                        AddMoveState(actor);
                    }
                    else {
                        AddSprintState(actor);
                    }

                    HUD.MechWarriorTray.ResetMechwarriorButtons(SelectedActor);
                } else {
                    // After Remove, ActiveState re-reads the list and refers to the state below,
                    // or null if the popped state was the base.
                    SelectionStack.Remove(ActiveState);
                    HUD.MechWarriorTray.ResetMechwarriorButtons(SelectedActor);
                    if (ActiveState != null) {
                        ActiveState.OnResume();
                    } else {
                        AutoSelectActor();
                    }
                }
            }
        }

        /// <summary>
        /// Pushes through the unchecked addNewState, bypassing AddNewState's validation, then calls
        /// OnResume so the new top becomes active straight away. AddMoveState, AddJumpState,
        /// AddProneState and AddSprintState follow the same pattern.
        /// </summary>
        public void AddFireState(AbstractActor actor) {
            SelectionStateFire selectionState = new SelectionStateFire(Combat, HUD, HUD.FireButton, actor);
            addNewState(selectionState);
            selectionState.OnResume();
        }

        public void AddMoveState(AbstractActor actor) {
            SelectionStateMove selectionState = new SelectionStateMove(Combat, HUD, HUD.MoveButton, actor);
            addNewState(selectionState);
            selectionState.OnResume();
        }

        public void AddJumpState(AbstractActor actor) {
            SelectionStateJump selectionState = new SelectionStateJump(Combat, HUD, HUD.JumpButton, actor);
            addNewState(selectionState);
            selectionState.OnResume();
        }

        public void AddProneState(AbstractActor actor) {
            // The prone state is given no HUD button.
            SelectionStateProne selectionState = new SelectionStateProne(Combat, HUD, null, actor);
            addNewState(selectionState);
            selectionState.OnResume();
        }
        public void AddSprintState(AbstractActor actor) {
            // The sprint state is assigned to a SelectionStateMove variable, so it is a kind of
            // move state.
            SelectionStateMove selectionState = new SelectionStateSprint(Combat, HUD, HUD.SprintButton, actor);
            addNewState(selectionState);
            selectionState.OnResume();
        }

        /// <summary>
        /// Unlike the single-argument overload, this one does not call OnResume. The target is set
        /// on the new state only if TrySelectTarget accepts it: not on the local team, not dead,
        /// and not already targeted. preferredButton is not read.
        /// </summary>
        public void AddFireState(AbstractActor actor, ICombatant target, CombatHUDAttackModeSelector.SelectedButton preferredButton) {
            SelectionStateFire selectionState = new SelectionStateFire(Combat, HUD, HUD.FireButton, actor);
            addNewState(selectionState);
            if (TrySelectTarget(target)) {
                selectionState.SetTargetedCombatant(target);
            }

        }

        /// <summary>
        /// Moves the change to the front of ChangeList. A new State also drops any StateData entry,
        /// since that data belonged to the previous top. Example: [StateData, Ability] becomes
        /// [State, Ability].
        /// </summary>
        public void NotifyChange(SelectionChange change) {
            ChangeList.Remove(change);
            if (change == SelectionChange.State) {
                ChangeList.Remove(SelectionChange.StateData);
            }

            ChangeList.Insert(0, change);
        }

        /// <summary>
        /// Each frame runs at most one branch of the chain below, in priority order: queued HUD
        /// buttons, menu request, escape, next or previous actor, next melee target, face target,
        /// and finally clicks, keys and mouse movement.
        /// </summary>
        private void ProcessInput() {
            // No input is taken while the UI node is toggled off or while an
            // ArtilleryObjectiveSequence is on top of the sequence stack.
            if (!LazySingletonBehavior<UIManager>.Instance.ToggleUINode || Combat.StackManager.TopSequence is ArtilleryObjectiveSequence) {
                return;
            }

            if (CombatInputBlocked) {
                return;
            }

            // Before the game begins, only tutorial mode gets input, and only right-button camera
            // handling.
            if (!Combat.TurnDirector.GameHasBegun) {
                if (CameraControl.Instance != null && CameraControl.Instance.IsInTutorialMode) {
                    Vector3 mousePositionInWorld = CameraControl.Instance.ScreenToGroundPosition;
                    if (BTInput.Instance.Mouse_RightButton().WasPressed && !clickingOnAnyUI) {
                        ProcessRightClick(mousePositionInWorld);
                    }

                    if (BTInput.Instance.Mouse_RightButton().IsPressed) {
                        ProcessRightHold();
                    }

                    if (BTInput.Instance.Mouse_RightButton().WasReleased) {
                        ProcessRightRelease();
                    }
                }

                return;
            }

            // Pointer-over-UI flags are refreshed before any click is tested, so clicks on UI do
            // not reach the world.
            UpdateUIObjectUnderMousePointer();

            if (PressedButtons.Count > 0) {
                ProcessPressedButtons();
                PressedButtons.Clear();
            } else if (MenuButtonPressed) {
                ShowQuitPopup();
                MenuButtonPressed = false;
            } else if (BTInput.Instance.Key_Escape().WasReleased || EscapeButtonPressed) {
                // The keyboard escape key may open the options menu, but the HUD escape button
                // (EscapeButtonPressed) may not.
                BackOutOneStep(!EscapeButtonPressed);
                EscapeButtonPressed = false;
            } else if (BTInput.Instance.Combat_SelectNext().WasPressed && ProcessSelectNext()) {
            } else if (BTInput.Instance.Combat_SelectPrevious().WasPressed && ProcessSelectPrevious()) {
            } else if (BTInput.Instance.Combat_NextMeleeTarget().WasPressed && ProcessTargetNext()) {
            } else if (BTInput.Instance.Combat_FaceTarget().WasPressed && ProcessFaceTarget()) {
            } else {
                bool clickHandled = false;
                if (clickedActor != null) {
                    clickHandled = ProcessClickedActor();
                    clickedActor = null;
                }

                if (!clickHandled) {
                    if (BTInput.Instance.Combat_Retreat().WasPressed) {
                        ShowQuitPopup();
                    }

                    // Publishes a KeyPressedMessage for every key that went down this frame, named
                    // by its KeyCode string.
                    if (Input.anyKeyDown) {
                        for (int i = 0; i < keyCodes.Count; i++) {
                            if (Input.GetKeyDown(keyCodes[i])) {
                                Combat.MessageCenter.PublishMessage(new KeyPressedMessage(keyCodes[i].ToString()));
                            }
                        }
                    }

                    if (CameraControl.Instance == null) {
                        logger.LogWarning("No camera in active scene - this is probably a loading error");
                    } else {
                        Vector3 worldPos = CameraControl.Instance.ScreenToGroundPosition;
                        // Presses over any UI are ignored, but hold and release are not, so a
                        // right-button hold still updates the camera and the timer.
                        if (BTInput.Instance.Mouse_LeftButton().WasPressed && !clickingOnAnyUI) {
                            ProcessLeftClick(worldPos);
                        }

                        if (BTInput.Instance.Mouse_RightButton().WasPressed && !clickingOnAnyUI) {
                            ProcessRightClick(worldPos);
                        }

                        if (BTInput.Instance.Mouse_RightButton().IsPressed) {
                            ProcessRightHold();
                        }

                        if (BTInput.Instance.Mouse_RightButton().WasReleased) {
                            ProcessRightRelease();
                        }

                        if (BTInput.Instance.Mouse_MiddleButton().WasPressed && !clickingOnAnyUI) {
                            ProcessMiddleClick(worldPos);
                        }

                        // Runs every frame that the camera exists, so the top state always sees
                        // the current ground position under the cursor.
                        ProcessMousePos(worldPos);
                    }
                }
            }
        }

        /// <summary>
        /// The top state handles cycling when there is one; with no state, the next available local
        /// unit is selected as a manual selection.
        /// </summary>
        private bool ProcessSelectNext() {
            return ActiveState != null ? ActiveState.ProcessSelectNext() : SelectNextAvailableActor(true);
        }

        private bool ProcessSelectPrevious() {
            return ActiveState != null ? ActiveState.ProcessSelectPrevious() : SelectPreviousAvailableActor(true);
        }

        private bool ProcessTargetNext() {
            return ActiveState != null && ActiveState.ProcessTargetNext();
        }

        private bool ProcessFaceTarget() {
            return ActiveState != null && ActiveState.ProcessFaceTarget();
        }

        /// <summary>
        /// With no state, the click selects the combatant if it is an AbstractActor. Any other kind
        /// casts to null, and TrySelectActor then returns false.
        /// </summary>
        private bool ProcessClickedActor() {
            return ActiveState != null ? ActiveState.ProcessClickedCombatant(clickedActor) : TrySelectActor(clickedActor as AbstractActor, true);
        }

        /// <summary>
        /// "ButtonRetreat" always opens the quit popup. Other buttons go to the top state only
        /// while the mission is running. The result is true whenever any button was queued, whether
        /// or not a state handled it.
        /// </summary>
        private bool ProcessPressedButtons() {
            bool handled = false;
            for (int i = 0; i < PressedButtons.Count; i++) {
                if (PressedButtons[i] == "ButtonRetreat") {
                    ShowQuitPopup();
                } else if (ActiveState != null && !Combat.TurnDirector.IsMissionOver) {
                    handled |= ActiveState.ProcessPressedButton(PressedButtons[i]);
                }
            }

            return PressedButtons.Count > 0;
        }

        private bool ProcessLeftClick(Vector3 worldPos) {
            return ActiveState != null && ActiveState.ProcessLeftClick(worldPos);
        }

        private void ProcessMiddleClick(Vector3 worldPos) {
            CameraControl.Instance.ProcessMiddleClick(worldPos);
        }

        /// <summary>
        /// A right-click on the world drops the info target, unless it was set within
        /// INFO_TARGET_TIME, and passes the click to the camera.
        /// </summary>
        private void ProcessRightClick(Vector3 worldPos) {
            ClearInfoTarget();
            CameraControl.Instance.ProcessRightClick(worldPos);
        }

        private void ProcessRightHold() {
            CameraControl.Instance.ProcessRightHold();
            // Time.deltaTime makes the hold timer frame-rate independent.
            timeRightButtonHeld += Time.deltaTime;
        }

        /// <summary>
        /// A short right-click with a state present backs out one step, never opening the options
        /// menu. The timer resets on every release.
        /// </summary>
        private void ProcessRightRelease() {
            if (timeRightButtonHeld < timeForButtonHold && ActiveState != null) {
                BackOutOneStep(false);
            }

            timeRightButtonHeld = 0f;
        }

        private void ProcessMousePos(Vector3 worldPos) {
            if (ActiveState != null) ActiveState.ProcessMousePos(worldPos);
        }

        /// <summary>
        /// Only records the combatant; ProcessInput does the actual handling. An unknown GUID
        /// leaves any earlier pending click in place.
        /// </summary>
        public void OnActorClicked(MessageCenterMessage message) {
            ActorClickedMessage clickedMessage = (ActorClickedMessage) message;
            ICombatant combatant = Combat.FindCombatantByGUID(clickedMessage.affectedObjectGuid, false);
            if (combatant != null) {
                clickedActor = combatant;
            }
        }

        private void OnActorRightClicked(MessageCenterMessage message) {
            ActorRightClickedMessage clickedMessage = (ActorRightClickedMessage) message;
            ICombatant combatant = Combat.FindCombatantByGUID(clickedMessage.affectedObjectGuid, false);
            // The info panel opens for own-team units, for friendly teams, and for others only
            // when the local team has at least full line-of-sight visibility of them.
            if (combatant != null && (combatant.team == Combat.LocalPlayerTeam || Combat.HostilityMatrix.IsFriendly(combatant.team.GUID, Combat.LocalPlayerTeamGuid) || Combat.LocalPlayerTeam.VisibilityToTarget(combatant) >= VisibilityLevel.LOSFull)) {
                SetInfoTarget(combatant);
            }
        }

        /// <summary>
        /// Records the set time so that a ClearInfoTarget within INFO_TARGET_TIME is ignored, and
        /// marks the change as the newest one for back-out.
        /// </summary>
        public void SetInfoTarget(ICombatant combatant) {
            InfoTarget = combatant;
            NotifyChange(SelectionChange.InfoTarget);
            timeInfoTargetSet = Time.realtimeSinceStartup;
        }

        /// <summary>
        /// Inside the INFO_TARGET_TIME window this does nothing. Otherwise it drops the target, its
        /// ChangeList entry, the portrait statuses and the top state's facing enemy.
        /// </summary>
        public void ClearInfoTarget() {
            if (Time.realtimeSinceStartup - timeInfoTargetSet > INFO_TARGET_TIME) {
                InfoTarget = null;
                ChangeList.Remove(SelectionChange.InfoTarget);
                HUD.MechWarriorTray.ClearAllPortraitStatuses(null);
                if (ActiveState != null) ActiveState.RefreshFacingEnemy(null);
            }
        }

        /// <summary>
        /// Validated push used by callers outside this class. It needs a base state and an actor
        /// that is not completing activation. On top of NoActionAvailable it only logs and still
        /// pushes. Otherwise it refuses while orders run, and a DoneWithMech request is instead
        /// handled through its button. It also refuses movement states after the actor has moved,
        /// and states the actor cannot use.
        /// </summary>
        public bool AddNewState(SelectionState newState) {
            if (SelectionStack == null || SelectionStack.Count < 1) {
                logger.LogWarning("attempted to add a new selection state without a valid base selection state");
                return false;
            }

            if (SelectedActor.IsCompletingActivation) {
                logger.LogWarning("Actor is completing activation - cannot add new selection state");
                return false;
            }

            if (ActiveState.PriorityLevel == SelectionPriorityLevel.NoActionAvailable) {
                logger.LogWarning("attempted to set a selection state on top of None, which is unexpected");
            }
            else {
                if (ActiveState.Orders != null) {
                    if (newState.SelectionType == SelectionType.DoneWithMech) {
                        // The DoneWithMech state is handed its own button's GUID and processed
                        // directly, yet the method still returns false and the state is never
                        // pushed.
                        newState.ProcessDoneWithMechButton(newState.FromButton.GUID);
                    } else {
                        logger.LogWarning("attempted to add a new selection state while orders are being executed");    
                    }
                    
                    return false;
                }

                if (newState.ConsumesMovement && SelectedActor.HasMovedThisRound) {
                    logger.Log("Actor has already moved this round: " + newState.SelectionType.ToString());
                    return false;
                }

                if (!newState.CanActorUseThisState(SelectedActor)) {
                    logger.Log("Actor cannot use state " + newState.SelectionType.ToString());
                    return false;
                }
            }

            //pass along the actor because the new state doesn't specify it
            newState.SelectedActor = ActiveState.SelectedActor;

            //it's possible for us to try to push a new state onto a stack with a higher priority (e.g. fire on move)
            //pop any such states that will just be overwritten anyway, to make room for the new one
            while (SelectionStack.Count > 1 && ActiveState.PriorityLevel >= newState.PriorityLevel) {
                RemoveTopState();
            }
            
            addNewState(newState);
            logSelectionStack();

            return true;
        }

        /// <summary>
        /// Dumps each state's type and CanBackOut, from bottom to top, only when HUD.logStackInfo
        /// is set.
        /// </summary>
        private void logSelectionStack() {
            if (HUD.logStackInfo) {
                logger.LogWarning("=== SELECTION STACK: ===");
                foreach (SelectionState state in SelectionStack) {
                    logger.Log(state.SelectionType + " :::: canBackOut ? " + state.CanBackOut);
                }

                logger.LogWarning("=== END STACK ===");
            }
        }

        /// <summary>
        /// Pops only when the top state is of the given type and is not the base, and reports
        /// whether it did.
        /// </summary>
        public bool RemoveTopState(SelectionType typeToRemove) {
            if (ActiveState != null && ActiveState.SelectionType == typeToRemove && SelectionStack.Count > 1) {
                RemoveTopState();
                return true;
            }

            return false;
        }


        /// <summary>
        /// The leaving state gets OnInactivate and OnRemoveFromStack first. These callbacks may
        /// change the stack themselves, so the state is removed only if it is still on top.
        /// Whatever is then on top is resumed.
        /// </summary>
        private void RemoveTopState() {
            SelectionState prevState = ActiveState;
            ActiveState.OnInactivate();
            ActiveState.OnRemoveFromStack();

            if (ActiveState == prevState) {
                SelectionStack.Remove(ActiveState);
            }

            if (ActiveState != null) {
                ActiveState.OnResume();
            }
        }

        /// <summary>
        /// Undoes one thing. Nothing happens while a generic popup or the options menu is open.
        /// Then, in order: visible portrait statuses are cleared, or an active chat is dismissed.
        /// With no state or with orders running, the info target is cleared or the options menu is
        /// requested. Otherwise the newest undoable change in ChangeList is reversed.
        /// </summary>
        private void BackOutOneStep(bool allowEscMenu) {
            if (genericPopup != null || escMenuPopup != null) {
                return;
            }

            if (HUD.MechWarriorTray.AnyMWStatusShown) {
                HUD.MechWarriorTray.ClearAllPortraitStatuses(null);
            } else if (HUD != null && HUD.CombatChatModule != null && HUD.CombatChatModule.IsActive) {
                HUD.CombatChatModule.DismissActiveChat();
            }
            else if ((ActiveState == null || ActiveState.Orders != null)) {
                if (InfoTarget != null) {
                    ClearInfoTarget();
                } else if (allowEscMenu) {
                    MenuButtonPressed = true;
                }
            } else {
                bool hadChangeToBackOutOf = false;
                // Entries that have nothing to undo are discarded until one works. Example: with
                // [Ability, State], no active ability buttons and two states, the Ability entry is
                // dropped, then the top state is popped and the loop stops.
                while (ChangeList.Count > 0) {
                    SelectionChange change = ChangeList[0];

                    switch (change) {
                        case SelectionChange.Ability:
                            if (ActivatedAbilityButtons.Count > 0) {
                                ActivatedAbilityButtons[ActivatedAbilityButtons.Count - 1].OnClick();
                                hadChangeToBackOutOf = true;
                            }

                            break;
                        case SelectionChange.StateData:
                            if (ActiveState.CanBackOut) {
                                ActiveState.BackOut();
                                hadChangeToBackOutOf = true;
                            }

                            break;
                        case SelectionChange.State:
                            if (SelectionStack.Count > 1) {
                                RemoveTopState();
                                hadChangeToBackOutOf = true;
                            }

                            break;
                        case SelectionChange.InfoTarget:
                            if (InfoTarget != null) {
                                ClearInfoTarget();
                                hadChangeToBackOutOf = true;
                            }

                            break;
                    }


                    // Checked first because a handler such as ClearInfoTarget may already have
                    // removed the entry.
                    if (ChangeList.Contains(change)) {
                        ChangeList.Remove(change);
                    }

                    if (hadChangeToBackOutOf) {
                        break;
                    }
                }

                // If no recorded change applied, the top state backs out its own data, or else the
                // base state is deleted, which dismisses the command tray or deselects the actor.
                if (!hadChangeToBackOutOf) {
                    if (ActiveState != null && ActiveState.CanBackOut) {
                        ActiveState.BackOut();
                    } else {
                        DeleteBaseState();
                    }
                }
            }

            logSelectionStack();
        }

        /// <summary>
        /// Called when the local team's time runs out; it does nothing unless that team is active.
        /// Outside interleaved turns, the whole team is reserved as DONE. In interleaved turns, a
        /// selected actor that is available this phase is reserved. Otherwise the next available
        /// actor is selected and reserved, or an error is logged if none can be selected.
        /// </summary>
        public void ApplyTimeoutPenalty() {
            if (!Combat.LocalPlayerTeam.IsActive) {
                return;
            }

            if (!Combat.TurnDirector.IsInterleaved) {
                logger.Log("[ApplyTimeoutPenalty] !Combat.TurnDirector.IsInterleaved ReserveActorInvocation");
                ReserveActorInvocation reservePenalty = new ReserveActorInvocation(Combat.LocalPlayerTeam, ReserveActorAction.DONE, Combat.TurnDirector.CurrentRound);
                Combat.MessageCenter.PublishMessage(reservePenalty);
                return;
            }

            if (SelectedActor == null || !SelectedActor.IsAvailableThisPhase) {

                 logger.Log("[ApplyTimeoutPenalty] SelectedActor == null");

                if (SelectNextAvailableActor(false)) {
                     logger.Log("[ApplyTimeoutPenalty] SelectNextAvailableActor(false)");
                    ReserveActorInvocation reservePenalty = new ReserveActorInvocation(SelectedActor, ReserveActorAction.DONE, Combat.TurnDirector.CurrentRound);
                    Combat.MessageCenter.PublishMessage(reservePenalty);
                    return;
                }

                logger.LogError("Timeout Penalty cannot be applied, no actor could be selected!");
                return;
            }

           

            if (ActiveState.Orders == null) {
                logger.Log("[ApplyTimeoutPenalty] ActiveState.Orders == null");
            } else {
                 logger.Log("[ApplyTimeoutPenalty] ActiveState.Orders != null");

                // Only orders that are an OrderSequence consuming activation are left to finish;
                // any other orders still lead to the reserve below.
                OrderSequence orders = ActiveState.Orders as OrderSequence;
                if (orders != null && orders.ConsumesActivation) {
                    logger.Log("[ApplyTimeoutPenalty] ActiveState.Orders are already consuming firing - letting them complete");
                    return;
                }
            }

            logger.Log("[ApplyTimeoutPenalty] ReserveActorInvocation");
            ReserveActorInvocation reserveSelected = new ReserveActorInvocation(SelectedActor, ReserveActorAction.DONE,
                Combat.TurnDirector.CurrentRound);
            Combat.MessageCenter.PublishMessage(reserveSelected);
        }

        /// <summary>
        /// Opens the options menu only when no dialog is visible, the mission is not over, the menu
        /// is not already open and no blocking module is up. The pool callback nulls escMenuPopup
        /// so the menu can be opened again later.
        /// </summary>
        private void ShowQuitPopup() {
            if (!HUD.DialogWidget.Visible
                && !Combat.TurnDirector.IsMissionOver
                && escMenuPopup == null
                && !AnyBlockingModulesUp) {
                    escMenuPopup = LazySingletonBehavior<UIManager>.Instance.GetOrCreatePopupModule<SimGameOptionsMenu>("");
                    escMenuPopup.AddOnPooledAction(() => {
                          escMenuPopup = null;
                    });
            }
        }

        /// <summary>
        /// True while any briefing, load screen, options menu or tutorial popup module is open.
        /// </summary>
        public bool AnyBlockingModulesUp {
            get {
                return LazySingletonBehavior<UIManager>.Instance.GetFirstModule<Briefing>() != null 
                       || LazySingletonBehavior<UIManager>.Instance.GetFirstModule<SGLoadSavedSkirmishScreen>() != null 
                       || LazySingletonBehavior<UIManager>.Instance.GetFirstModule<SGLoadSavedGameScreen>() != null 
                       || LazySingletonBehavior<UIManager>.Instance.GetFirstModule<SimGameOptionsMenu>() 
                       || LazySingletonBehavior<UIManager>.Instance.GetFirstModule<RavenTutorialPopup>() != null;
            }
        }

        /// <summary>
        /// Adds open generic popups to the blocking modules; while true, ProcessInput ignores all
        /// input.
        /// </summary>
        public bool CombatInputBlocked {
            get {
                return AnyBlockingModulesUp 
                       || LazySingletonBehavior<UIManager>.Instance.GetFirstModule<GenericPopup>() != null;
            }
        }

        /// <summary>
        /// Hides the options menu and returns it to its pool, clearing the reference directly
        /// instead of waiting for the pool callback.
        /// </summary>
        private void DismissPopup() {
            if (escMenuPopup != null && escMenuPopup.Visible) {
                escMenuPopup.Visible = false;
                escMenuPopup.Pool();
                escMenuPopup = null;
            }
        }

        /// <summary>
        /// Confirming the desync popup shuts down the combat state and loads the main menu scene
        /// with a cleanup interstitial.
        /// </summary>
        private void ClickedConfirmPopup() {
            genericPopup = null;
            CombatGameState.ShutdownCombatState(true);
            LevelLoader.LoadScene("MainMenu", "Insterstitial_Cleanup");
        }


        /// <summary>
        /// Last resort of BackOutOneStep. An active command tray is dismissed; otherwise the actor
        /// is deselected when allowed. Returns false if neither applies.
        /// </summary>
        private bool DeleteBaseState() {
            if (IsCommandButtonActive) {
                UninvokeCommandTray();
                return true;
            }

            if (IsSelectedActorChangeable) {
                DeselectActor(SelectedActor);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Recording an Ability change lets the next back-out toggle off the most recently added
        /// button.
        /// </summary>
        public void AddActivatedAbilityButton(CombatHUDActionButton button) {
            ActivatedAbilityButtons.Add(button);
            NotifyChange(SelectionChange.Ability);
        }

        /// <summary>
        /// Leaves ChangeList untouched; BackOutOneStep checks the button count before acting on an
        /// Ability entry.
        /// </summary>
        public void RemoveAbilityButton(CombatHUDActionButton button) {
            ActivatedAbilityButtons.Remove(button);
        }

        /// <summary>
        /// ResourceConsumed.None never matches. Otherwise it reports whether any active ability
        /// button uses the given resource.
        /// </summary>
        public bool AnyAbilityConsumingResource(AbilityDef.ResourceConsumed resource) {
            if (resource == AbilityDef.ResourceConsumed.None) {
                return false;
            }

            for (int i = ActivatedAbilityButtons.Count - 1; i >= 0; i--) {
                if (ActivatedAbilityButtons[i].Ability.Def.Resource == resource) {
                    return true;
                }
            }

            return false;
        }

        public void DeactivateAllMWAbilities() {
            // Iterating from the end keeps the indices valid should an OnClick remove its button
            // from the list.
            for (int i = ActivatedAbilityButtons.Count - 1; i >= 0; i--) {
                ActivatedAbilityButtons[i].OnClick();
            }
        }

        /// <summary>
        /// Toggles off buttons whose ability uses this resource, and also those whose activation
        /// timing is consumed by it. Example: ConsumesMovement turns off abilities using movement
        /// and abilities marked ConsumedByMovement. Other resources only match on Resource.
        /// </summary>
        public void DeactivateAbilitiesUsingResource(AbilityDef.ResourceConsumed resource) {
            if (resource == AbilityDef.ResourceConsumed.None) {
                return;
            }

            for (int i = ActivatedAbilityButtons.Count - 1; i >= 0; i--) {
                if (ActivatedAbilityButtons[i].Ability.Def.Resource == resource) {
                    ActivatedAbilityButtons[i].OnClick();
                    continue;
                }

                switch (resource) {
                    case AbilityDef.ResourceConsumed.ConsumesMovement:
                        if (ActivatedAbilityButtons[i].Ability.Def.ActivationTime == AbilityDef.ActivationTiming.ConsumedByMovement) {
                            ActivatedAbilityButtons[i].OnClick();
                        }

                        break;

                    case AbilityDef.ResourceConsumed.ConsumesFiring:
                        if (ActivatedAbilityButtons[i].Ability.Def.ActivationTime == AbilityDef.ActivationTiming.ConsumedByFiring) {
                            ActivatedAbilityButtons[i].OnClick();
                        }

                        break;
                }
            }
        }

        /// <summary>
        /// Hover and unhover messages are forwarded only when a state exists and the GUID resolves
        /// to a combatant.
        /// </summary>
        public void OnCombatantHovered(MessageCenterMessage message) {
            if (ActiveState != null) {
                ActorHoveredMessage hoveredMessage = (ActorHoveredMessage) message;
                ICombatant combatant = Combat.FindCombatantByGUID(hoveredMessage.affectedObjectGuid, false);
                if (combatant != null) {
                    ActiveState.ProcessHoveredCombatant(combatant);
                }
            }
        }

        public void OnCombatantUnHovered(MessageCenterMessage message) {
            if (ActiveState != null) {
                ActorUnHoveredMessage unHoveredMessage = (ActorUnHoveredMessage) message;
                ICombatant combatant = Combat.FindCombatantByGUID(unHoveredMessage.affectedObjectGuid, false);
                if (combatant != null) {
                    ActiveState.ProcessUnHoveredCombatant(combatant);
                }
            }
        }

        /// <summary>
        /// When the selected actor finishes its activation, the stack is cleared and the next unit
        /// is auto-selected; messages about other actors only log the stack.
        /// </summary>
        public void OnActivationComplete(MessageCenterMessage message) {
            TurnActorActivateCompleteMessage activateCompleteMessage = message as TurnActorActivateCompleteMessage;
            if (SelectedActor != null && activateCompleteMessage.ActorGUID == SelectedActor.GUID) {
                ClearSelectionStack();
                AutoSelectActor();
            }

            logSelectionStack();
        }

        /// <summary>
        /// Only the top state gets OnInactivate and OnRemoveFromStack; lower states are dropped
        /// without callbacks. It also clears the actor's facing target and the info target (subject
        /// to INFO_TARGET_TIME), and hides the range and firing-arc indicators.
        /// </summary>
        private void ClearSelectionStack() {
            if (ActiveState != null) {
                if (SelectedActor != null) {
                    SelectedActor.Pathing.CurrentFacingTarget = null;
                }

                ActiveState.OnInactivate();
                ActiveState.OnRemoveFromStack();
            }

            SelectionStack.Clear();
            ClearInfoTarget();
            VisRangeIndicator.Instance.Hide();
            WeaponRangeIndicators.Instance.HideFiringArcs();
        }

        /// <summary>
        /// Unchecked push. It deactivates the old top, appends the new state, records a State
        /// change and calls OnAddToStack. It does not call OnResume; the Add*State helpers do that
        /// themselves.
        /// </summary>
        private void addNewState(SelectionState newState) {
            if (ActiveState != null) {
                ActiveState.OnInactivate();
            }

            SelectionStack.Add(newState);
            NotifyChange(SelectionChange.State);
            newState.OnAddToStack();
        }

        /// <summary>
        /// Auto-selects only when the ready message is for the local team and nothing is selected
        /// yet.
        /// </summary>
        private void OnReadyToMove(MessageCenterMessage msg) {
            ReadyToMoveMessage readyMsg = msg as ReadyToMoveMessage;
            if (readyMsg != null && readyMsg.teamGUID == Combat.LocalPlayerTeam.GUID && SelectedActor == null) {
                AutoSelectActor();
            }
        }

        /// <summary>
        /// Counts local units that are unused this phase and have not begun activation.
        /// </summary>
        public bool HasAvailableUnits {
            get {
                List<AbstractActor> unusedUnits = Combat.LocalPlayerTeam.GetUnusedUnitsForCurrentPhase();
                unusedUnits.RemoveAll(x => x.HasBegunActivation);
                return unusedUnits.Count > 0;
            }
        }

        /// <summary>
        /// Hides the fire button when no unit is available. Outside interleaved turns, or when
        /// interleaved auto-selection is enabled, the next unit is selected. Otherwise the current
        /// actor is deselected, which itself shows the reserve prompt, or the prompt is shown
        /// directly.
        /// </summary>
        public void AutoSelectActor() {
            if (!HasAvailableUnits) {
                HUD.HideFireButton();
                return;
            }

            // Without parentheses this reads as (interleaved AND auto-select constant) OR not
            // interleaved, since && binds tighter than ||.
            if (Combat.TurnDirector.IsInterleaved && Combat.Constants.CombatUIConstants.AutoSelectDuringInterleaved || !Combat.TurnDirector.IsInterleaved) {
                SelectNextAvailableActor(false);
            } else if (SelectedActor != null) {
                DeselectActor(SelectedActor);
            } else {
                ShowReserveOrSelect();
            }
        }

        /// <summary>
        /// In an interleaved turn before the last phase, the fire button offers Reserve unless the
        /// tray suppresses it. Otherwise it offers DoneWithAll when the constant allows. The
        /// available-unit chevrons are shown in both cases.
        /// </summary>
        public void ShowReserveOrSelect() {
            if (!HasAvailableUnits) {
                HUD.HideFireButton();
                return;
            }

            if (Combat.TurnDirector.IsInterleaved && (Combat.TurnDirector.CurrentPhase != Combat.TurnDirector.LastPhase)) {
                if (!HUD.MechWarriorTray.IsReserveButtonSuppressed) {
                    HUD.ShowFireButton(CombatHUDFireButton.FireMode.Reserve, "Select a unit, or RESERVE your units to the next Phase.", false);
                }
            } else {
                if (Combat.Constants.CombatUIConstants.ShowDoneWithAllButton) {
                    HUD.ShowFireButton(CombatHUDFireButton.FireMode.DoneWithAll, "Select a unit, or BRACE all remaining 'Mechs.", false);
                }
            }

            HUD.MechWarriorTray.ShowAvailableChevrons();
        }

        /// <summary>
        /// Only a non-aura ability change on the selected actor refreshes the top state's possible
        /// targets; a non-null SelectedActor guarantees ActiveState exists.
        /// </summary>
        private void OnAbilityChange(MessageCenterMessage msg) {
            if (SelectedActor != null) {
                AbilityMessage message = (AbilityMessage) msg;
                if (message.actingObjectGuid == SelectedActor.GUID) {
                    Ability ability = SelectedActor.GetPilot().ActiveAbilities.Find(x => x.Def.Id == message.abilityID);
                    if (ability != null && ability.Def.specialRules != AbilityDef.SpecialRules.Aura) {
                        ActiveState.RefreshPossibleTargets();
                    }
                }
            }
        }

        /// <summary>
        /// Hands a done sequence for the selected actor to the top state as its orders; while
        /// Orders is set, AddNewState refuses new states and BackOutOneStep stops undoing changes.
        /// </summary>
        private void ListenForDoneSequence(MessageCenterMessage message) {
            if (ActiveState != null) {
                InvocationStackSequenceCreated sequenceMessage = (InvocationStackSequenceCreated) message;
                DoneWithActorSequence doneSequence = sequenceMessage.StackSequence as DoneWithActorSequence;
                if (doneSequence != null && doneSequence.owningActor == SelectedActor) {
                    ActiveState.AssignOrders(sequenceMessage.StackSequence);
                }
            }
        }

        /// <summary>
        /// Both popups' Confirm button leaves combat through ClickedConfirmPopup; only with test
        /// tools enabled is a Continue button offered that does nothing.
        /// </summary>
        private void DesyncDetectedMessage(MessageCenterMessage message) {
            if (DebugBridge.TestToolsEnabled) {
                GenericPopupBuilder
                    .Create("DEBUG ERROR", "A desynchronization has occured.\nDisconnecting from opponent.")
                    .AddButton("Confirm", ClickedConfirmPopup)
                    .AddButton("Continue", null)
                    .Render();
            }
            else {
                GenericPopupBuilder
                    .Create("NETWORK ERROR", "A network error has occured.\nDisconnecting from opponent.")
                    .AddButton("Confirm", ClickedConfirmPopup)
                    .Render();
            }
        }

        /// <summary>
        /// Asks the team for the unit after the current selection; this and
        /// SelectPreviousAvailableActor return false while the local team is inactive.
        /// </summary>
        public bool SelectNextAvailableActor(bool manualSelection) {
            if (Combat.LocalPlayerTeam.IsActive) {
                AbstractActor nextUnit = Combat.LocalPlayerTeam.GetNextAvailableUnit(SelectedActor);
                return TrySelectActor(nextUnit, manualSelection);
            }

            return false;
        }

        public bool SelectPreviousAvailableActor(bool manualSelection) {
            if (Combat.LocalPlayerTeam.IsActive) {
                AbstractActor previousUnit = Combat.LocalPlayerTeam.GetPreviousAvailableUnit(SelectedActor);
                return TrySelectActor(previousUnit, manualSelection);
            }

            return false;
        }

        /// <summary>
        /// Fixed at false, so TryInvokeCommandTray returns false at once.
        /// </summary>
        public bool AreCommanderAbilitiesAvailable => false;

        /// <summary>
        /// Drops any selection and active ability buttons, then pushes a command state with no
        /// actor and announces that the tray is open.
        /// </summary>
        public bool TryInvokeCommandTray() {
            if (!AreCommanderAbilitiesAvailable) {
                return false;
            }

            if (SelectedActor != null) {
                DeselectActor(SelectedActor);
            } else {
                ClearSelectionStack();
            }

            ActivatedAbilityButtons.Clear();

            addNewState(new SelectionStateCommand(Combat, HUD, null));
            Combat.MessageCenter.PublishMessage(new CommandTrayInvokedMessage());

            return true;
        }

        /// <summary>
        /// Announces the dismissal before the command state is cleared from the stack.
        /// </summary>
        public void UninvokeCommandTray() {
            Combat.MessageCenter.PublishMessage(new CommandTrayDismissedMessage());
            ClearSelectionStack();
        }

        /// <summary>
        /// Rejects null actors, an inactive local team and actors that have begun but not finished
        /// activation. A switch also needs the current actor to be changeable, and the new one to
        /// be on the local team and different from it, so re-clicking the selected actor returns
        /// false. The base state is chosen from the actor's condition, tutorial highlights and turn
        /// mode.
        /// </summary>
        public bool TrySelectActor(AbstractActor actor, bool manualSelection) {
            if (actor == null) {
                return false;
            }

            if (!Combat.LocalPlayerTeam.IsActive) {
                return false;
            }

            if (actor.HasBegunActivation && !actor.HasActivatedThisRound) {
                return false;
            }

            if (SelectedActor == null || IsSelectedActorChangeable) {
                if (actor.team == Combat.LocalPlayerTeam && actor != SelectedActor) {
                    if (IsCommandButtonActive) {
                        UninvokeCommandTray();
                    } else {
                        ClearSelectionStack();
                    }

                    ActivatedAbilityButtons.Clear();
                    Combat.MessageCenter.PublishMessage(new ActorSelectedMessage(actor.GUID));
                    // Units not available this phase, or still moving to a position, get a
                    // NoActionAvailable base instead of an action state.
                    if (actor.IsAvailableThisPhase && actor.MovingToPosition == null) {
                        if (actor.IsShutDown || actor.IsProne) {
                            if (actor.IsShutDown) {
                                addNewState(new SelectionStateShutDown(Combat, HUD, null, actor));
                            } else if (actor.IsProne) {
                                addNewState(new SelectionStateProne(Combat, HUD, null, actor));
                            }
                        }
                        else if (HUD.MoveButton.IsTutorialSuppressed) {
                            if (HUD.SprintButton.isTutorialHighlighted) {
                                AddSprintState(actor);
                            }
                            else if (HUD.JumpButton.isTutorialHighlighted) {
                                AddJumpState(actor);
                            }
                            else {
                                AddFireState(actor);
                            }
                        } else {
                            if (Combat.TurnDirector.IsInterleaved || !actor.CanSprint) {
                                AddMoveState(actor);
                            } 
                            else {
                                AddSprintState(actor);
                            }
                        }

                        if (manualSelection) {
                            AudioEventManager.PlayPilotVO(VOEvents.Mech_Chosen, actor);
                        }

                        // Path grids that are not yet complete are queued as a blocking path so
                        // that movement options can be computed for the new selection.
                        if (!actor.Pathing.ArePathGridsComplete && actor.MovingToPosition == null) {
                            Combat.PathingManager.AddNewBlockingPath(actor.Pathing);
                        }
                    } else {
                        addNewState(new SelectionStateNoActionAvailable(Combat, HUD, null, actor));
                    }

                    if (BattleTech.Save.ActiveOrDefaultSettings.CloudSettings.autoCenterOnSelection) {
                        // The camera pans to the unit only when the autoCenterOnSelection cloud
                        // setting is on.
                        CameraControl.Instance.SetMovingToGroundPos(actor.CurrentPosition, 0.95f);
                    }

                    logSelectionStack();
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Accepts a target not on the local team, not dead and not already targeted, and publishes
        /// the targeted message; the caller then sets the target on its state.
        /// </summary>
        public bool TrySelectTarget(ICombatant target) {
            if (target != null && target.team != Combat.LocalPlayerTeam && !target.IsDead && target != SelectedTarget) {
                Combat.MessageCenter.PublishMessage(new ActorTargetedMessage(target.GUID));
                return true;
            }

            return false;
        }

        /// <summary>
        /// Only the current selection on the local team can be deselected. The reserve or done
        /// prompt appears afterwards only while the local team is active.
        /// </summary>
        public void DeselectActor(AbstractActor actor) {
            if (actor != null && actor.team == Combat.LocalPlayerTeam && actor == SelectedActor) {
                Combat.MessageCenter.PublishMessage(new ActorDeselectedMessage(actor.GUID));
                ClearSelectionStack();
                if (Combat.LocalPlayerTeam.IsActive) {
                    ShowReserveOrSelect();
                }
            }
        }

        /// <summary>
        /// Kinds of undoable change recorded in ChangeList; BackOutOneStep reverses State by
        /// popping, StateData by BackOut, Ability by toggling the last button, and InfoTarget by
        /// clearing it.
        /// </summary>
        public enum SelectionChange {
            NotSet,
            State,
            StateData,
            Ability,
            InfoTarget
        }
    }
}
