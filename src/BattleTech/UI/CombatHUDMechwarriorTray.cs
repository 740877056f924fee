/*
 * Runs the combat HUD tray for the local player's mechwarriors: the portrait row, the action
 * buttons, the morale bar, a restart or stand-up button, and an indicator for any other team that
 * is acting. Init must run first. It wires portraits and buttons by fixed array index, binds
 * hotkeys, parks the tray down and subscribes the message handlers; OnCombatGameDestroyed removes
 * those subscriptions again. Most handlers end in ResetMechwarriorButtons, which enables or
 * disables each button from the selected actor's round state and then hands the ability slots to
 * ResetAbilityButtons. SetTrayState picks the tray position, and Update slides the tray there
 * frame by frame. ResetCommanderButtons reuses the same button array for the team's command
 * abilities.
 */
using System.Collections.Generic;
using BattleTech.Framework;
using BattleTech.UI.TMProWrapper;
using ZENVORIA;
using ZENVORIA.Extensions;
using ZENVORIA.Logging;
using ZENVORIA.Util;
using SVGImporter;
using UnityEngine;
using UnityEngine.UI;

namespace BattleTech.UI
{
    // Contains control information for displaying the player's active MW details, mostly tied to their actions for the current turn
    public class CombatHUDMechwarriorTray : MonoBehaviour
    {
        /// <summary>
        /// Assigned only in Init. The message handlers and button resets dereference these fields,
        /// so no other entry point may run before Init.
        /// </summary>
        private CombatGameState Combat;
        private CombatHUD HUD;

        

        // summary of the active turn actor's team
        [SerializeField]
        public GameObject otherTurnIndicatorObject;
        /// <summary>
        /// TurnActorActivated hands this indicator the acting team. Its GameObject,
        /// otherTurnIndicatorObject, is shown whenever that team is not the local player.
        /// </summary>
        [SerializeField]
        public CombatHUDMechTrayOtherTeamIndicator otherTurnIndicator;

        
        // PORTRAITS ON LEFT
        private bool wasInterleaved;
        /// <summary>
        /// Paired by index with portraitTweens in Init, so portraitTweens needs at least as many
        /// entries. RefreshTeam puts the team's unit i into slot i.
        /// </summary>
        public GameObject[] PortraitHolders;
        /// <summary>
        /// Filled in Init with the first CombatHUDPortrait under each holder, inactive children
        /// included.
        /// </summary>
        private CombatHUDPortrait[] Portraits;
        /// <summary>
        /// Logger for the UI category at Warning level. It reports the wrong button count,
        /// unsupported targeting types and missing attack sequences.
        /// </summary>
        [System.NonSerialized]
        [fastJSON.JsonIgnore]
        private static readonly ILog uiLogger = ZENVORIA.Logging.Logger.GetLogger("UI", LogLevel.Warning);

       
        
        
        // ACTION BUTTONS
        public CanvasGroup ActionButtonCanvasGroup;
        /// <summary>
        /// Init expects exactly 11 holders in this index layout: 0 fire, 1 move, 2 sprint, 3 jump,
        /// 4-6 pilot abilities, 7-8 morale pushes, 9 done, 10 eject. With fewer holders, the fixed
        /// indices used in Init, up to 10, fall out of range.
        /// </summary>
        public GameObject[] ActionButtonHolders;
        /// <summary>
        /// Entry i is passed to Portraits[i].Init together with that holder's LayoutElement.
        /// </summary>
        public HBSDOTweenToggle[] portraitTweens;

        /// <summary>
        /// Melee and DFA are initialised in Init but are not stored in a field or placed in
        /// ActionButtons, so none of the reset paths here touch them.
        /// </summary>
        public GameObject MeleeButtonHolder;
        public GameObject DFAButtonHolder;
        /// <summary>
        /// When an actor is selected, this slot shows the first command ability of the actor's
        /// team, or a blank button if the team has none.
        /// </summary>
        public GameObject CommandButtonHolder;
        /// <summary>
        /// Has no hotkey. Every reset with a non-null actor disables it.
        /// </summary>
        public GameObject EquipmentButtonHolder;
        /// <summary>
        /// Hidden in Init and whenever the tray goes down. ResetMechwarriorButtons shows it only
        /// for a selected actor that is shut down or prone.
        /// </summary>
        public GameObject RestartButtonHolder;

        public LocalizableText TargetedAbilityText;

        /// <summary>
        /// Both are localPositions. The down position sits 72 units below the up position on the y
        /// axis.
        /// </summary>
        public Vector3 TrayPosUp = new Vector3(0, 0, 0);
        public Vector3 TrayPosDown = new Vector3(0, -72, 0);
        /// <summary>
        /// Length of one slide, in unscaled seconds.
        /// </summary>
        public float TimeToMoveTray = 0.2f;
        /// <summary>
        /// These three values describe the current slide: its start point, its end point and the
        /// unscaled time elapsed. SetTrayState resets them and Update advances them.
        /// </summary>
        private Vector3 targetTrayPos { get; set; }
        private Vector3 lastTrayPos { get; set; }
        /// <summary>
        /// Starts at 0, so for the first 0.2 s after Init, Update lerps between two copies of
        /// TrayPosDown and the tray stays still.
        /// </summary>
        private float timeSinceLastPosChange { get; set; }

        /// <summary>
        /// Set by RefreshTeam. Its units supply the portrait slots.
        /// </summary>
        private Team displayedTeam;
        /// <summary>
        /// Placeholder value, so the first turn-activation message takes the team-changed branch in
        /// TurnActorActivated.
        /// </summary>
        private string prevTeamGUID = "UNSET";

        /// <summary>
        /// True as soon as any one portrait has its status window expanded. With zero portraits the
        /// loop never runs and the result is false.
        /// </summary>
        public bool AnyMWStatusShown
        {
            get
            {
                // Returns on the first expanded portrait, so later portraits are not checked.
                for (int i = 0; i < Portraits.Length; i++)
                    if (Portraits[i].IsStatusWindowExpanded)
                        return true;

                return false;
            }
        }

        /// <summary>
        /// Found among this tray's children in Init, inactive ones included. MoraleResult(bool)
        /// shows or hides its GameObject.
        /// </summary>
        private CombatHUDMoraleBar moraleDisplay { get; set; }
        /// <summary>
        /// Written only by ReserveButtonResult: true after a Supress result, false after a Reset
        /// result.
        /// </summary>
        public bool IsReserveButtonSuppressed { get; private set; }
        /// <summary>
        /// Always the inverse of the activate flag last passed to MoraleResult(bool), so it is true
        /// while the morale bar is hidden.
        /// </summary>
        public bool IsMoraleSuppressed { get; private set; }

        public string targetEnemyAbilityText = "SELECT AN ENEMY TARGET";
        public string targetAlliedAbilityText = "SELECT A FRIENDLY TARGET";
       
        /// <summary>
        /// The fixed-slot properties below hold the same objects as ActionButtons at their indices.
        /// A change through either reference affects the same button.
        /// </summary>
        public CombatHUDActionButton[] ActionButtons { get; private set; }
        public CombatHUDActionButton FireButton { get; private set; }
        public CombatHUDActionButton MoveButton { get; private set; }
        public CombatHUDActionButton SprintButton { get; private set; }
        public CombatHUDActionButton JumpButton { get; private set; }
        public CombatHUDActionButton DoneWithMechButton { get; private set; }
        public CombatHUDActionButton EjectButton { get; private set; }
        public CombatHUDActionButton CommandButton { get; private set; }
        public CombatHUDActionButton EquipmentButton { get; private set; }
        /// <summary>
        /// AbilityButtons aliases ActionButtons[4..6] and MoraleButtons aliases
        /// ActionButtons[7..8]. These two arrays are private views used to address slots by role.
        /// </summary>
        private CombatHUDActionButton[] AbilityButtons { get; set; }
        private CombatHUDActionButton[] MoraleButtons { get; set; }

        public CombatHUDActionButton RestartButton { get; private set; }

        // Use this for initialization
        public void Init(CombatGameState Combat, CombatHUD HUD)
        {
            // These are stored before anything else, because the button and portrait Init calls
            // below and SubscribeMessages all read them.
            this.Combat = Combat;
            this.HUD = HUD;

            // Set up the portraits
            Portraits = new CombatHUDPortrait[PortraitHolders.Length];
            // Each holder must have a CombatHUDPortrait somewhere beneath it. The true argument
            // makes the search include inactive children.
            for (int i = 0; i < PortraitHolders.Length; i++)
            {
                Portraits[i] = PortraitHolders[i].GetComponentInChildren<CombatHUDPortrait>(true);
                // The LayoutElement comes from the holder itself, not from the portrait child.
                Portraits[i].Init(Combat, HUD, PortraitHolders[i].GetComponent<LayoutElement>(), portraitTweens[i]);
            }

            // This only logs. Setup continues with whatever number of holders exists.
            if(ActionButtonHolders.Length != 11)
                uiLogger.LogError("Error: should be exactly 11 action buttons!");
            ActionButtons = new CombatHUDActionButton[ActionButtonHolders.Length];
            for (int i = 0; i < ActionButtonHolders.Length; i++)
            {
                // Takes the first action button under each holder, inactive children included. The
                // fixed-index assignments below depend on the holders being in the layout order
                // described above.
                ActionButtons[i] = ActionButtonHolders[i].GetComponentInChildren<CombatHUDActionButton>(true);

                // Reuses a hover element already under the button, or adds one to the button's own
                // GameObject. Either way, each action button ends up with one initialised with
                // HUD.
                CombatHUDSidePanelHoverElement hoverElem = ActionButtons[i].GetComponentInChildren<CombatHUDSidePanelHoverElement>(true);
                if (hoverElem == null)
                    hoverElem = ActionButtons[i].gameObject.AddComponent<CombatHUDSidePanelHoverElement>();
                hoverElem.Init(HUD);

                // Indices 0-8 take their hotkey from the same index of Combat_Abilities(), so that
                // list must have at least 9 entries. Indices 9 and 10 are skipped here and get
                // their own Init further down.
                if (i < 9)
                    ActionButtons[i].Init(Combat, HUD, BTInput.Instance.Combat_Abilities()[i]);
            }

            // Named aliases into the fixed layout. Their indices must match the holder order in
            // the prefab.
            FireButton = ActionButtons[0];
            MoveButton = ActionButtons[1];
            SprintButton = ActionButtons[2];
            JumpButton = ActionButtons[3];
            DoneWithMechButton = ActionButtons[9];
            EjectButton = ActionButtons[10];

            // These get their own hotkey, and aren't part of the 0-8 ability loadouts
            MeleeButtonHolder.GetComponentInChildren<CombatHUDActionButton>(true)
                .Init(Combat, HUD, BTInput.Instance.Key_Return());
            // DFA receives the same Return key as Melee.
            DFAButtonHolder.GetComponentInChildren<CombatHUDActionButton>(true)
                .Init(Combat, HUD, BTInput.Instance.Key_Return());
            // The command button has its own binding and is not one of the 0-8 ability loadout
            // keys.
            CommandButton = CommandButtonHolder.GetComponentInChildren<CombatHUDActionButton>(true);
            CommandButton.Init(Combat, HUD, BTInput.Instance.Combat_CommandAbility());
            // The equipment button is initialised with no key.
            EquipmentButton = EquipmentButtonHolder.GetComponentInChildren<CombatHUDActionButton>(true);
            EquipmentButton.Init(Combat, HUD, BTInput.Instance.Key_None());

            // Done and Eject were skipped by the loop above because their index is 9 or more, so
            // they are initialised here with their own bindings.
            DoneWithMechButton.Init(Combat, HUD, BTInput.Instance.Combat_DoneWithMech());
            EjectButton.Init(Combat, HUD, BTInput.Instance.Key_None());

            // Must be initialised before TurnActorActivated can set its DisplayedTeam.
            otherTurnIndicator.Init(HUD);

            // NOTE: Indexed from 0
            // Ability 1-3 -> [4] to [6]
            AbilityButtons = new CombatHUDActionButton[3];
            // Copies references, not buttons: AbilityButtons[0..2] are ActionButtons[4..6].
            for (int i = 0; i < 3; ++i)
            {
                AbilityButtons[i] = ActionButtons[i + 4];
            }
            // Morale 1 to 2 -> [7] to [8]
            MoraleButtons = new CombatHUDActionButton[2];
            // MoraleButtons[0] is the offensive push slot (index 7) and MoraleButtons[1] the
            // defensive push slot (index 8), as ResetMechwarriorButtons sets them up.
            for (int i = 0; i < 2; ++i)
            {
                MoraleButtons[i] = ActionButtons[i + 7];
            }

            // The restart button has no ability and no selection mode, and starts with the RESTART
            // label. ResetMechwarriorButtons later switches the label between RESTART and STAND UP
            // and shows the holder when needed.
            RestartButton = RestartButtonHolder.GetComponentInChildren<CombatHUDActionButton>(true);
            RestartButton.Init(Combat, HUD, BTInput.Instance.Key_Return());
            RestartButton.InitButton(SelectionType.None, null, UIManager.Instance.UILookAndColorConstants.RestartButtonIcon,
                "BTN_Restart", UIManager.Instance.UILookAndColorConstants.Tooltip_Restart, null);
            RestartButton.Text.SetText("RESTART");
            RestartButtonHolder.gameObject.SetActive(false);

            // A CombatHUDMoraleBar must exist among this tray's children.
            moraleDisplay = GetComponentInChildren<CombatHUDMoraleBar>(true);
            moraleDisplay.Init(Combat, HUD);


            // Add listeners
            SubscribeMessages(true);

            // Puts the tray down at once and makes both slide endpoints equal, so Update holds it
            // in place. trayState already starts as Down, so a first SetTrayState(Down) returns
            // early.
            transform.localPosition = TrayPosDown;
            targetTrayPos = TrayPosDown;
            lastTrayPos = TrayPosDown;
        }

        /// <summary>
        /// Triggered by the KeyBindingsUpdated message, so a rebinding shows on the buttons without
        /// a restart.
        /// </summary>
        private void OnKeyBindingsUpdated(MessageCenterMessage msg)
        {
            RefreshActionHotKeys();
        }

        /// <summary>
        /// Uses the same 0-8 index mapping as Init. Buttons bound elsewhere in Init (done, eject,
        /// command, melee, DFA, restart) are not touched here.
        /// </summary>
        private void RefreshActionHotKeys()
        {
            // The loop runs over the whole array, but only the first nine buttons receive a key.
            for (int i = 0; i < ActionButtons.Length; i++)
            {
                if (i < 9)
                    ActionButtons[i].SetHotKey(BTInput.Instance.Combat_Abilities()[i]);
            }
        }

        /// <summary>
        /// Counterpart to Init. It removes the same subscriptions before the portraits are told the
        /// game is gone.
        /// </summary>
        public void OnCombatGameDestroyed()
        {
            // Passing false to the same subscription list keeps removal an exact mirror of what
            // Init added.
            SubscribeMessages(subscribe: false);
            for (int i = 0; i < Portraits.Length; i++)
            {
                Portraits[i].OnCombatGameDestroyed();
            }
        }

        // Event Handling
        private void SubscribeMessages(bool subscribe)
        {
            // Subscribe takes a flag that either adds or removes the handler, so this one list
            // serves both Init and OnCombatGameDestroyed. Adding a message here covers both.
            Combat.MessageCenter.Subscribe(MessageCenterMessageType.ActorSelectedMessage, OnActorSelected, subscribe);
            Combat.MessageCenter.Subscribe(MessageCenterMessageType.ActorDeselectedMessage, OnActorDeselected, subscribe);

            Combat.MessageCenter.Subscribe(MessageCenterMessageType.CommandTrayInvoked, OnCommandTrayInvoked, subscribe);
            Combat.MessageCenter.Subscribe(MessageCenterMessageType.CommandTrayDismissed, OnCommandTrayDismissed, subscribe);
            // Move begin goes to the generic OnActorInfoChanged, which redraws the buttons. Move
            // end has its own handler, which can also auto-highlight Done.
            Combat.MessageCenter.Subscribe(MessageCenterMessageType.ActorMoveBegin, OnActorInfoChanged, subscribe);
            Combat.MessageCenter.Subscribe(MessageCenterMessageType.ActorMoveEnd, OnActorMoveEnd, subscribe);

            Combat.MessageCenter.Subscribe(MessageCenterMessageType.OnAttackSequenceBegin, OnAttackBegin, subscribe);
            // Activation and deactivation share one handler, because both only need a redraw for
            // the selected actor.
            Combat.MessageCenter.Subscribe(MessageCenterMessageType.OnAbilityActivated, OnAbilityChanged, subscribe);
            Combat.MessageCenter.Subscribe(MessageCenterMessageType.OnAbilityDeactivated, OnAbilityChanged, subscribe);
            Combat.MessageCenter.Subscribe(MessageCenterMessageType.OnAbilityConfirmed, OnAbilityConfirmed, subscribe);

            Combat.MessageCenter.Subscribe(MessageCenterMessageType.OnRoundBegin, OnRoundBegin, subscribe);
            // Reserve messages only affect the chevrons.
            Combat.MessageCenter.Subscribe(MessageCenterMessageType.ReserveActorInvocation, OnReserve, subscribe);

            Combat.MessageCenter.Subscribe(MessageCenterMessageType.RefreshPortraits, OnRefreshPortraits, subscribe);

            // These messages carry action-button instructions (Reset, Supress, Highlight).
            // OnActionButtonResult handles them.
            Combat.MessageCenter.Subscribe(MessageCenterMessageType.ActionButtonResultMessage, OnActionButtonResult, subscribe);
            Combat.MessageCenter.Subscribe(MessageCenterMessageType.KeyBindingsUpdated, OnKeyBindingsUpdated, subscribe);
            Combat.MessageCenter.Subscribe(MessageCenterMessageType.OnEncounterBegin, OnEncounterBegin, subscribe);
            // Fires on each turn-actor activation. TurnActorActivated separates a change of team
            // from a repeat of the same team.
            Combat.MessageCenter.Subscribe(MessageCenterMessageType.OnTurnActorActivate, TurnActorActivated, subscribe);

        }

        /// <summary>
        /// The message is downcast with as. Only a reserve aimed at the local player's team hides
        /// the chevrons.
        /// </summary>
        private void OnReserve(MessageCenterMessage message)
        {
            ReserveActorInvocation msg = message as ReserveActorInvocation;
            if(msg.targetGUID == Combat.LocalPlayerTeamGuid)
                HideAllChevrons();
        }

        /// <summary>
        /// Passes the same ignore argument to every portrait's ClearMWStatus.
        /// </summary>
        public void ClearAllPortraitStatuses(CombatHUDMWStatus ignore)
        {
            for (int i = 0; i < Portraits.Length; i++)
            {
                Portraits[i].ClearMWStatus(ignore);
            }
        }

        /// <summary>
        /// Time-driven slide between lastTrayPos and targetTrayPos. It uses unscaledDeltaTime, so
        /// the slide proceeds at the same speed even when game time is slowed or paused.
        /// </summary>
        private void Update()
        {
            // After a slide ends, the elapsed time stays at or above TimeToMoveTray, so this block
            // stops running until SetTrayState resets it to 0.
            if (timeSinceLastPosChange < TimeToMoveTray)
            {
                timeSinceLastPosChange += Time.unscaledDeltaTime;
                if (timeSinceLastPosChange < TimeToMoveTray)
                {
                    // SmoothStep eases the fraction in and out. With TimeToMoveTray 0.2: at 0.05 s
                    // the fraction is 0.25 and t = 0.25²·(3−2·0.25) = 0.15625; at 0.1 s the
                    // fraction is 0.5 and t is 0.5.
                    float t = Mathf.SmoothStep(0, 1f, timeSinceLastPosChange / TimeToMoveTray);
                    transform.localPosition = Vector3.Lerp(lastTrayPos, targetTrayPos, t);
                }
                else if(trayIsMoving)
                {
                    // On the frame the elapsed time reaches the duration, the tray snaps to the
                    // exact target. Without this, the last lerp frame would leave it slightly
                    // short of the target.
                    transform.localPosition = targetTrayPos;
                }
            }
        }

        /// <summary>
        /// Set by SetTrayState. It gates the final snap in Update.
        /// </summary>
        private bool trayIsMoving = false;

        /// <summary>
        /// Up shows the tray and makes its buttons interactable. Down moves it to TrayPosDown and
        /// blocks input.
        /// </summary>
        private enum MWTrayState
        {
            Down,
            Up,
        }
        /// <summary>
        /// Starts Down to match the position Init gives the tray.
        /// </summary>
        private MWTrayState trayState = MWTrayState.Down;
        /// <summary>
        /// Changes state and starts a new slide. If the state is unchanged it does nothing, so
        /// repeated selections neither restart the slide nor replay the panel audio.
        /// </summary>
        private void SetTrayState(MWTrayState newState)
        {
            if (trayState == newState)
                return;

            // Resetting the elapsed time to 0 re-arms Update's animation block for a new slide.
            trayState = newState;
            trayIsMoving = true;
            timeSinceLastPosChange = 0f;

            switch (newState)
            {
                case MWTrayState.Down:
                    targetTrayPos = TrayPosDown;
                    // The slide starts from the current position, not from TrayPosUp, so reversing
                    // mid-slide continues smoothly from where the tray is.
                    lastTrayPos = transform.localPosition;
                    // The restart/stand-up holder is hidden as the tray leaves, so it cannot stay
                    // visible over a lowered tray.
                    if (RestartButtonHolder.activeSelf == true)
                        RestartButtonHolder.SetActive(false);

                    HUD.PlayAudioEvent(AudioEventList_ui.ui_panels_down);

                    // turn off any previous auto highlights
                    DoneWithMechButton.isAutoHighlighted = false;

                    // Clears the max-morale auto highlights set in ResetMechwarriorButtons, so
                    // they do not persist into the next selection.
                    MoraleButtons[0].isAutoHighlighted = false;
                    MoraleButtons[1].isAutoHighlighted = false;


                    // Turns off both interaction and raycast blocking on the whole button group,
                    // so the action buttons ignore clicks while the tray is down.
                    ActionButtonCanvasGroup.interactable = false;
                    ActionButtonCanvasGroup.blocksRaycasts = false;
                    break;
                case MWTrayState.Up:
                    targetTrayPos = TrayPosUp;
                    // As for Down, the slide begins at the current localPosition.
                    lastTrayPos = transform.localPosition;

                    HUD.PlayAudioEvent(AudioEventList_ui.ui_panels_up);
                    // Chevrons are hidden whenever the tray comes up.
                    HideAllChevrons();

                    // Turns input back on for the whole button group.
                    ActionButtonCanvasGroup.interactable = true;
                    ActionButtonCanvasGroup.blocksRaycasts = true;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Each portrait decides for itself whether its chevron is available.
        /// </summary>
        public void ShowAvailableChevrons()
        {
            for (int i = 0; i < Portraits.Length; i++)
            {
                Portraits[i].ShowChevronIfAvailable();
            }
        }

        /// <summary>
        /// Called on tray up, on reserve, on actor selection and on a change of turn team.
        /// </summary>
        public void HideAllChevrons()
        {
            for (int i = 0; i < Portraits.Length; i++)
            {
                Portraits[i].HideChevron();
            }
        }

        // Called when a new team becomes the turn actor
        public void RefreshPortraitColors()
        {
            // Each portrait recolours itself for the current phase. This tray passes no team or
            // colour data.
            for (int i = 0; i < Portraits.Length; i++)
            {
                Portraits[i].UpdateColorsForPhase();
            }
        }

        /// <summary>
        /// Refreshes what each portrait displays without reassigning which actor sits in which
        /// slot.
        /// </summary>
        public void OnRoundBegin(MessageCenterMessage message)
        {
            RefreshPortraits();
        }

        /// <summary>
        /// Reassigns the local team's units to slots first, so the refresh that follows draws the
        /// new assignment.
        /// </summary>
        public void OnRefreshPortraits(MessageCenterMessage message)
        {
            RefreshTeam(Combat.LocalPlayerTeam);
            RefreshPortraits();
        }

        /// <summary>
        /// Handles tutorial instructions for the reserve button by setting
        /// IsReserveButtonSuppressed. Reset and Supress set the flag, Highlight only logs an error,
        /// and any other action is ignored.
        /// </summary>
        void ReserveButtonResult(ActionButtonResultMessage msg)
        {
            switch(msg.action)
            {
                case ActionButtonAction.Reset:
                    IsReserveButtonSuppressed = false;
                    break;
                case ActionButtonAction.Supress:
                    IsReserveButtonSuppressed = true;
                    break;
                case ActionButtonAction.Highlight:
                    Debug.LogError("Attempted to highlight Reserve button, which is not implemented yet!");
                    break;
            }
        }

        /// <summary>
        /// Besides hiding or showing the bar, it stores the suppression on the local team.
        /// OnEncounterBegin reads that team flag when a loaded save starts. A Highlight action does
        /// nothing here.
        /// </summary>
        void MoraleResult(ActionButtonResultMessage msg)
        {
            switch(msg.action)
            {
                case ActionButtonAction.Reset:
                    MoraleResult(true);
                    Combat.LocalPlayerTeam.IsMoraleSuppressed = false;
                    break;
                case ActionButtonAction.Supress:
                    MoraleResult(false);
                    Combat.LocalPlayerTeam.IsMoraleSuppressed = true;
                    break;
            }
        }

        /// <summary>
        /// activate true shows the morale bar and clears IsMoraleSuppressed. false hides the bar
        /// and sets the flag.
        /// </summary>
        void MoraleResult(bool activate)
        {
            IsMoraleSuppressed = !activate;
            // Hiding the whole GameObject also hides any children of the bar.
            moraleDisplay.gameObject.SetActive(activate);
        }

        /// <summary>
        /// After loading from a save, this rebuilds the suppressed-morale state from the team flag
        /// that MoraleResult stored. It hides the bar and tutorial-suppresses both morale buttons.
        /// </summary>
        void OnEncounterBegin(MessageCenterMessage message)
        {
            if(Combat.WasFromSave && Combat.LocalPlayerTeam.IsMoraleSuppressed)
            {
                MoraleResult(false);

                // The highlight is cleared together with the suppression, so a suppressed button
                // is not also highlighted.
                MoraleButtons[0].isTutorialHighlighted = false;
                MoraleButtons[0].IsTutorialSuppressed = true;

                MoraleButtons[1].isTutorialHighlighted = false;
                MoraleButtons[1].IsTutorialSuppressed = true;
            }
        }

        /// <summary>
        /// Applies tutorial instructions to action buttons. The message's button identifier chooses
        /// which buttons to change, the action chooses the change, and the selected actor's buttons
        /// are then redrawn so the new flags show.
        /// </summary>
        void OnActionButtonResult(MessageCenterMessage message)
        {
            var result = message as ActionButtonResultMessage;
            // Can stay empty: Reserve, Morale and unknown identifiers add no buttons, so the apply
            // loop below does nothing for them.
            List<CombatHUDActionButton> buttonsToCheck = new List<CombatHUDActionButton>();

            // Reserve is handled here, outside the switch, and never reaches the per-button loop.
            if(result.button == ActionButtonIdentifier.Reserve)
            {
                ReserveButtonResult(result);
            }
            else
            {
                // Find the correct button
                switch (result.button)
                {
                    // Each identifier maps to one fixed slot, except All and Morale.
                    case ActionButtonIdentifier.Ability1:
                        buttonsToCheck.Add(AbilityButtons[0]);
                        break;

                    case ActionButtonIdentifier.Ability2:
                        buttonsToCheck.Add(AbilityButtons[1]);
                        break;
                    
                    case ActionButtonIdentifier.Ability3:
                        buttonsToCheck.Add(AbilityButtons[2]);
                        break;
                    
                    case ActionButtonIdentifier.EndBrace:
                        buttonsToCheck.Add(DoneWithMechButton);
                        break;

                    case ActionButtonIdentifier.Fire:
                        buttonsToCheck.Add(FireButton);
                        break;

                    case ActionButtonIdentifier.Jump:
                        buttonsToCheck.Add(JumpButton);
                        break;

                    case ActionButtonIdentifier.Morale1:
                        buttonsToCheck.Add(MoraleButtons[0]);
                        break;

                    case ActionButtonIdentifier.Morale2:
                        buttonsToCheck.Add(MoraleButtons[1]);
                        break;

                    case ActionButtonIdentifier.Move:
                        buttonsToCheck.Add(MoveButton);
                        break;

                    case ActionButtonIdentifier.Sprint:
                        buttonsToCheck.Add(SprintButton);
                        break;
                    // The Morale identifier only toggles the morale bar through MoraleResult. The
                    // morale push buttons are changed only through Morale1, Morale2 or All.
                    case ActionButtonIdentifier.Morale:
                        MoraleResult(result);
                        break;
                    // All covers the three ability slots, eject, done, fire, jump, both morale
                    // buttons, move and sprint, plus the reserve flag and the morale bar. It does
                    // not include the command, equipment, restart, melee or DFA buttons.
                    case ActionButtonIdentifier.All:
                        buttonsToCheck.Add(AbilityButtons[0]);
                        buttonsToCheck.Add(AbilityButtons[1]);
                        buttonsToCheck.Add(AbilityButtons[2]);
                        buttonsToCheck.Add(EjectButton);
                        buttonsToCheck.Add(DoneWithMechButton);
                        buttonsToCheck.Add(FireButton);
                        buttonsToCheck.Add(JumpButton);
                        buttonsToCheck.Add(MoraleButtons[0]);
                        buttonsToCheck.Add(MoraleButtons[1]);
                        buttonsToCheck.Add(MoveButton);
                        buttonsToCheck.Add(SprintButton);

                        // Reserve and morale are applied here as well, so a single All message can
                        // restore or suppress the whole tray.
                        ReserveButtonResult(result);
                        MoraleResult(result);
                        break;

                    default:
                        break;
                }

                // Apply
                for (int i = 0; i < buttonsToCheck.Count; i++)
                {
                    // The three actions leave highlight and suppression mutually exclusive on each
                    // listed button: Reset clears both, Supress sets only suppression, and
                    // Highlight sets only the highlight.
                    switch (result.action)
                    {
                        // Both flags go back to false, which returns the button to its normal
                        // behaviour.
                        case ActionButtonAction.Reset:
                            // Reset these backups
                            buttonsToCheck[i].isTutorialHighlighted = false;
                            buttonsToCheck[i].IsTutorialSuppressed = false;
                            break;

                        // The highlight is cleared too, so a suppressed button does not stay
                        // highlighted.
                        case ActionButtonAction.Supress:
                            // Set these backups
                            buttonsToCheck[i].isTutorialHighlighted = false;
                            buttonsToCheck[i].IsTutorialSuppressed = true;
                            break;

                        // Highlighting lifts any earlier suppression of the same button.
                        case ActionButtonAction.Highlight:
                            buttonsToCheck[i].isTutorialHighlighted = true;
                            buttonsToCheck[i].IsTutorialSuppressed = false;
                            break;

                        default:
                            break;
                    }
                }
            }

            // Update display
            if (HUD.SelectedActor != null)
            {
                ResetMechwarriorButtons(HUD.SelectedActor);
            }
        }

        /// <summary>
        /// Each portrait redraws from its current DisplayedActor.
        /// </summary>
        public void RefreshPortraits()
        {
            for (int i = 0; i < Portraits.Length; i++)
            {
                Portraits[i].RefreshDisplayedActor();
            }
        }

        // Called when an actor is selected and the buttons need to be reset (when first selected, allowed to be fired, etc.)
        private void InitAbilityButtons(AbstractActor actor)
        {
            // The actor is cast to Mech before its pilot is read, so this expects a Mech. Slots
            // fill in this order: active abilities from slot 0, then passive abilities flagged
            // ShowInMWTRay, then blank slots. Example: one active and one flagged passive ability
            // give a clickable slot 0, a non-clickable slot 1 and a blank slot 2.
            var pilot = (actor as Mech).GetPilot();
            if (pilot != null)
            {
                // Copied into a new list. The loop indexes AbilityButtons directly, so the pilot
                // must have no more active abilities than there are ability slots (three).
                List<Ability> abilities = new List<Ability>(pilot.ActiveAbilities);

                for (int i = 0; i < abilities.Count; ++i)
                {
                    // Unsupported targeting types map to SelectionType.None without a warning,
                    // because false is passed.
                    AbilityButtons[i].InitButton(GetSelectionTypeFromTargeting(
                        abilities[i].Def.Targeting, false), abilities[i],
                        abilities[i].Def.AbilityIcon,
                        abilities[i].Def.Description.Id,
                        abilities[i].Def.Description.Name,
                        actor);
                    AbilityButtons[i].isClickable = true;
                }

                // Get display only abilities.
                var displays = pilot.PassiveAbilities.FindAll(delegate (Ability x)
                {
                    // Only passive abilities flagged for the MechWarrior tray are shown. They are
                    // display-only.
                    return x.Def.DisplayParams == AbilityDef.DisplayParameters.ShowInMWTRay;
                });

                // Starts right after the last active ability, so display-only passives never
                // overwrite active slots.
                for (int i = abilities.Count; i < AbilityButtons.Length; ++i)
                {
                    // Example: 1 active and 2 display abilities. Slot 1 gets displays[0], slot 2
                    // gets displays[1]. A third display ability would find no free slot.
                    if (i < (abilities.Count + displays.Count))
                    {
                        // Maps the slot index back into the displays list.
                        int x = i - abilities.Count;
                        AbilityButtons[i].InitButton(SelectionType.None, displays[x],
                        displays[x].Def.AbilityIcon,
                        displays[x].Def.Description.Id,
                        displays[x].Def.Description.Name,
                        actor);
                        AbilityButtons[i].isClickable = false;
                        AbilityButtons[i].RefreshUIColors();
                    }
                    else
                    {
                        // A blank slot has no selection mode, no ability, no icon, empty id and
                        // name, and no actor.
                        AbilityButtons[i].InitButton(SelectionType.None, null, null, "", "", null);
                        AbilityButtons[i].isClickable = false;
                        AbilityButtons[i].RefreshUIColors();
                    }
                }
            }
            // Runs even when the pilot is null. Only the team's first command ability is shown on
            // this button.
            if(actor.team.CommandAbilities.Count > 0)
            {
                Ability commandAbility = actor.team.CommandAbilities[0];
                CommandButton.InitButton(GetSelectionTypeFromTargeting(commandAbility.Def.Targeting, false), commandAbility,
                    commandAbility.Def.AbilityIcon,
                    commandAbility.Def.Description.Id,
                    commandAbility.Def.Description.Name, actor);
            }
            else
            {
                CommandButton.InitButton(SelectionType.None, null, null, "", "", null);
            }

        }

        /// <summary>
        /// Recomputes each ability slot's enabled state in the same order InitAbilityButtons filled
        /// them (active abilities, then display-only passives), so list entry i lines up with
        /// button i.
        /// </summary>
        private void ResetAbilityButtons(AbstractActor actor)
        {
            Pilot pilot = actor.GetPilot();

            // Computed once for all slots. Any of these conditions disables every ability button
            // that holds an ability: the actor already activated this round, the actor is still
            // moving, or combat is interleaved while a stack order is active.
            bool forceInactive = actor.HasActivatedThisRound || actor.MovingToPosition != null ||
                                 (Combat.StackManager.IsAnyOrderActive && Combat.TurnDirector.IsInterleaved);

            // Without a pilot, neither the ability slots nor the command button are reset here.
            if (pilot != null)
            {
                // Rebuilt from the pilot each call instead of read back from the buttons. This
                // keeps the index order identical to InitAbilityButtons.
                List<Ability> abilities = new List<Ability>(pilot.ActiveAbilities);

                // Add display only passive abilities
                abilities.AddRange(pilot.PassiveAbilities.FindAll(delegate (Ability x)
                {
                    return x.Def.DisplayParams == AbilityDef.DisplayParameters.ShowInMWTRay;
                }));

                for (int i = 0; i < AbilityButtons.Length; i++)
                {
                    // Slots past the end of the list get null, which ResetAbilityButton ignores,
                    // so blank slots stay as InitAbilityButtons left them.
                    if (i < abilities.Count)
                    {
                        ResetAbilityButton(actor, AbilityButtons[i], abilities[i], forceInactive);
                    }
                    else
                    {
                        ResetAbilityButton(actor, AbilityButtons[i], null, false);
                    }
                }
                // The command button gets the same rules as the pilot abilities, using the team's
                // first command ability.
                if (actor.team.CommandAbilities.Count > 0)
                {
                    ResetAbilityButton(actor, CommandButton, actor.team.CommandAbilities[0], forceInactive);
                }
                else
                {
                    ResetAbilityButton(actor, CommandButton, null, false);
                }
            }
        }

        /// <summary>
        /// A chain of rules where the first match wins, so reordering the checks changes the
        /// result. The order is: no ability, forced inactive, already activated, unavailable, actor
        /// can't act, shut down, prone, fired or non-interleaved rules, moved rules, and finally
        /// the normal reset.
        /// </summary>
        private void ResetAbilityButton(AbstractActor actor, CombatHUDActionButton button,
            Ability ability, bool forceInactive)
        {
            // Blank slots are left untouched.
            if (ability == null)
                return;

            // Checked before the already-activated test, so even an activated ability's button is
            // disabled while the actor is busy.
            if (forceInactive == true)
            {
                button.DisableButton();
                return;
            }

            // If we're already activated, reset the button state
            if (button.IsAbilityActivated)
            {
                // An already activated ability keeps its button through the reset path instead of
                // being disabled by the rules below.
                button.ResetButtonIfNotActive(actor);
                return;
            }

            // Unavailable abilities are always disabled
            if (!ability.IsAvailable)
            {
                // The ability itself reports whether it can be used. If not, the button is
                // disabled.
                button.DisableButton();
                return;
            }

            // By default, prone and shutdown disable abilities
            // Would give a TRUE value here if you want to allow abilities to be fired even if you're unabled to do any other action
            bool overrideShutdown = false;
            // With both overrides false, a shut-down or prone actor's ability buttons are
            // disabled.
            bool overrideProne = false;

            // True for abilities consumed by firing. Only the moved-this-round rule reads it.
            bool moveConstraint = ability.Def.ActivationTime == AbilityDef.ActivationTiming.ConsumedByFiring;

            // This case always trumps other situations, dim the button if we ourselves are about to do a thing.
            if (actor.HasActivatedThisRound || !actor.IsAvailableThisPhase || actor.MovingToPosition != null ||
                (Combat.StackManager.IsAnyOrderActive && Combat.TurnDirector.IsInterleaved))
            {
                // Covers the forced-inactive conditions plus an actor that is not available in
                // this phase.
                button.DisableButton();
                return;
            }

            // Shutdown is checked before prone. With the override false, either state disables the
            // button.
            if (actor.IsShutDown)
            {
                if (!overrideShutdown)
                {
                    button.DisableButton();
                    return;
                }

                button.ResetButtonIfNotActive(actor);
                return;
            }


            // As with shutdown, the override is false, so a prone actor's ability buttons are
            // disabled.
            if (actor.IsProne)
            {
                if (!overrideProne)
                {
                    button.DisableButton();
                    return;
                }

                button.ResetButtonIfNotActive(actor);
                return;
            }

            // Abilities consumed by firing are unavailable once the actor has fired
            if (actor.HasFiredThisRound || !Combat.TurnDirector.IsInterleaved)
            {
                // Applies after the actor has fired, or in any non-interleaved phase. Example: a
                // ConsumedByFiring ability is disabled outside interleaved combat even if the
                // actor has not fired.
                if (ability.Def.ActivationTime == AbilityDef.ActivationTiming.ConsumedByFiring)
                {
                    button.DisableButton();
                    return;
                }
            }

            // After moving, only abilities consumed by firing stay usable. Example: in interleaved
            // combat, an actor that moved but hasn't fired keeps its ConsumedByFiring ability
            // enabled, and every other ability is disabled.
            if (actor.HasMovedThisRound)
            {
                // moveConstraint is true only for ConsumedByFiring abilities, so those stay
                // enabled after a move.
                if (moveConstraint)
                {
                    button.ResetButtonIfNotActive(actor);
                }
                else
                {
                    button.DisableButton();
                }

                // Moved actors always stop here, so they never reach the catch-all reset below.
                return;
            }


            // catchall
            button.ResetButtonIfNotActive(actor);
        }

        /// <summary>
        /// A call which will check and potentially confirm any activated abilities of the given timing
        /// </summary>
        /// <param name="timing"></param>
        /// <returns></returns>
        public bool ConfirmAbilities(AbilityDef.ActivationTiming timing)
        {
            // Tries every slot without stopping early, so several abilities can be confirmed at
            // once. The result is true if at least one slot confirmed. The command button is not
            // checked.
            bool result = false;
            for (int i = 0; i < AbilityButtons.Length; i++)
            {
                if (AbilityButtons[i].ConfirmAbility(timing))
                    result = true;
            }

            // False when no slot confirmed an ability of this timing.
            return result;
        }

        /// <summary>
        /// A call which will cancel any activated abilities of the given timing
        /// </summary>
        /// <param name="timing"></param>
        public void CancelAbilities(AbilityDef.ActivationTiming timing)
        {
            // Every ability slot is asked to cancel. Each button decides whether its own ability
            // matches the timing.
            for (int i = 0; i < AbilityButtons.Length; i++)
            {
                AbilityButtons[i].CancelAbility(timing);
            }
        }

        /// <summary>
        /// Maps an ability targeting type to the selection type used by the action buttons
        /// </summary>
        /// <param name="targeting"></param>
        /// <param name="warnAboutUnsupportedTypes"></param>
        /// <returns></returns>
        public static SelectionType GetSelectionTypeFromTargeting(AbilityDef.TargetingType targeting, bool warnAboutUnsupportedTypes = true)
        {
            // Pure mapping with no state. Unknown values fall to SelectionType.None.
            switch (targeting)
            {
                case AbilityDef.TargetingType.ActorSelf:
                    return SelectionType.MWInstant;
                case AbilityDef.TargetingType.ActorTarget:
                    return SelectionType.TargetSingleEnemy;
                case AbilityDef.TargetingType.SensorLock:
                    return SelectionType.TargetDetectedEnemy;
                case AbilityDef.TargetingType.CommandInstant:
                    return SelectionType.CommandInstant;
                case AbilityDef.TargetingType.CommandTargetSingleEnemy:
                    return SelectionType.CommandTargetSingleEnemy;
                case AbilityDef.TargetingType.CommandTargetSinglePoint:
                    return SelectionType.CommandTargetSinglePoint;
                case AbilityDef.TargetingType.CommandTargetTwoPoints:
                    return SelectionType.CommandTargetTwoPoints;
                case AbilityDef.TargetingType.CommandSpawnPosition:
                    return SelectionType.CommandSpawnTarget;
                case AbilityDef.TargetingType.ShadowMove:
                    return SelectionType.ShadowMove;
                case AbilityDef.TargetingType.MultiFire:
                    return SelectionType.FireMulti;
                case AbilityDef.TargetingType.ConfirmCoolantVent:
                    return SelectionType.VentCoolant;
                case AbilityDef.TargetingType.ActiveProbe:
                    return SelectionType.ActiveProbe;
                default:
                    // InitAbilityButtons passes false to silence this warning.
                    // ResetCommanderButtons uses the default, true.
                    if (warnAboutUnsupportedTypes)
                    {
                        uiLogger.LogWarning("error: unsupported targeting type " + targeting);
                    }
                    return SelectionType.None;
            }
        }

        /// <summary>
        /// Called when the command tray is shown or a command ability is confirmed.
        /// </summary>
        public void ResetCommanderButtons()
        {
            // Reuses the whole ActionButtons array, fire and move slots included, for the team's
            // command abilities. Example: with 2 command abilities, buttons 0 and 1 show them and
            // buttons 2-10 become disabled placeholders. A later actor selection re-initialises
            // every slot through InitAbilityButtons and ResetMechwarriorButtons.
            for (int i = 0; i < ActionButtons.Length; i++)
            {
                // Slots beyond the team's command ability count become placeholders.
                if (i >= Combat.LocalPlayerTeam.CommandAbilities.Count)
                {
                    // The placeholder id and name include the slot index, for example
                    // COMMAND_BUTTON_3.
                    ActionButtons[i].InitButton(SelectionType.None, null, null, "COMMAND_BUTTON_" + i, "COMMAND BUTTON " + i, null);
                    ActionButtons[i].DisableButton();
                }
                else
                {
                    // Command ability i goes to button i. No actor is passed, because these belong
                    // to the team.
                    Ability commandAbility = Combat.LocalPlayerTeam.CommandAbilities[i];
                    ActionButtons[i].InitButton(GetSelectionTypeFromTargeting(commandAbility.Def.Targeting),
                        commandAbility, commandAbility.Def.AbilityIcon, commandAbility.Def.Description.Id, commandAbility.Def.Description.Name, null);
                    // Disabled when the ability is not available. Otherwise it goes through the
                    // normal reset with no actor.
                    if (commandAbility.IsAvailable)
                    {
                        ActionButtons[i].ResetButtonIfNotActive(null);
                    }
                    else
                    {
                        ActionButtons[i].DisableButton();
                    }

                }
            }
        }

        /// <summary>
        /// Called when an actor is selected and the buttons need to be reset (when first selected, allowed to be fired, etc.)
        /// </summary>
        public void ResetMechwarriorButtons(AbstractActor actor)
        {
            // With no actor, the fixed buttons, both morale pushes and the ability slots are
            // disabled. Command, equipment and restart are left unchanged.
            if (actor == null)
            {
                FireButton.DisableButton();
                MoveButton.DisableButton();
                SprintButton.DisableButton();
                JumpButton.DisableButton();
                DoneWithMechButton.DisableButton();
                EjectButton.DisableButton();
                MoraleButtons[0].DisableButton();
                MoraleButtons[1].DisableButton();
                for (int i = 0; i < AbilityButtons.Length; i++)
                {
                    AbilityButtons[i].DisableButton();
                }
                return;
            }

            // DISABLED UNTIL ITEM TARGETING PLANNED / FLESHED OUT?
            EquipmentButton.DisableButton();

            // Icons and tooltips for the fixed buttons come from the shared UI constants.
            UILookAndColorConstants colorConstants = UIManager.Instance.UILookAndColorConstants;

            // The fixed buttons are re-initialised on every call. This restores them after
            // ResetCommanderButtons has turned them into command slots.
            FireButton.InitButton(SelectionType.Fire, null,
                        colorConstants.FireButtonIcon, "BTN_Fire", colorConstants.Tooltip_Fire, actor);

            MoveButton.InitButton(SelectionType.Move, null,
                colorConstants.MoveButtonIcon, "BTN_Move", colorConstants.Tooltip_Move, actor);

            SprintButton.InitButton(SelectionType.Sprint, null,
                colorConstants.SprintButtonIcon, "BTN_Sprint", colorConstants.Tooltip_Sprint, actor);

            JumpButton.InitButton(SelectionType.Jump, null,
                colorConstants.JumpButtonIcon, "BTN_Jump", colorConstants.Tooltip_Jump, actor);

            // Bracing requires that the actor has neither sprinted nor fired this round.
            bool canBrace = !actor.HasSprintedThisRound && !actor.HasFiredThisRound;
            // Without brace, the done button reuses the sprint icon and takes the no-brace
            // tooltip.
            SVGAsset doneIcon = canBrace ? colorConstants.DoneWithMechButtonIcon : colorConstants.SprintButtonIcon;
            string doneTooltip = canBrace ? colorConstants.Tooltip_DoneWithMech : colorConstants.Tooltip_DoneWithMechNoBrace;
            DoneWithMechButton.InitButton(SelectionType.DoneWithMech, null,
                doneIcon, "BTN_DoneWithMech", doneTooltip, actor);

            EjectButton.InitButton(SelectionType.ConfirmEject, null,
                colorConstants.EjectButtonIcon, "BTN_Eject", colorConstants.Tooltip_Eject, actor);


            // The active morale definition decides which pushes exist at all. A disabled push gets
            // a blank button.
            MoraleConstantsDef moraleDef = Combat.Constants.GetActiveMoraleDef(Combat);
            if (moraleDef.UseOffensivePush)
            {
                MoraleButtons[0].InitButton(SelectionType.FireMorale, null,
                    colorConstants.MoraleAttackButtonIcon, "BTN_MoraleAttack", Combat.Constants.CombatUIConstants.MoraleAttackDescription.Name, actor);
            }
            else { MoraleButtons[0].InitButton(SelectionType.None, null, null, "", "", null); }

            if (moraleDef.UseDefensivePush)
            {
                MoraleButtons[1].InitButton(SelectionType.ConfirmMorale, null,
                    colorConstants.MoraleDefendButtonIcon, "BTN_MoraleDefend", Combat.Constants.CombatUIConstants.MoraleDefendDescription.Name, actor);
            }
            else { MoraleButtons[1].InitButton(SelectionType.None, null, null, "", "", null); }


            // Available means the push is enabled and team morale is not below the actor's push
            // cost. Example: morale 30 with cost 25 makes it available, morale 20 does not.
            bool isOffensiveAvailable = moraleDef.UseOffensivePush && !(Combat.LocalPlayerTeam.Morale < actor.OffensivePushCost);
            bool isDefensiveAvailable = moraleDef.UseDefensivePush && !(Combat.LocalPlayerTeam.Morale < actor.DefensivePushCost);
            // Both morale slots are marked as morale abilities, even when their push is turned
            // off.
            MoraleButtons[0].isMoraleAbility = true;
            MoraleButtons[1].isMoraleAbility = true;
            
            // An activated ability blocks movement if it consumes movement or activation, and
            // blocks firing if it consumes firing or activation. So an activation-consuming
            // ability blocks both.
            bool usingAMovement = false;
            bool usingAFiring = false;
            // Only slots whose ability is currently activated are inspected.
            for (int i = 0; i < AbilityButtons.Length; i++)
            {
                if (AbilityButtons[i].IsAbilityActivated)
                {
                    if(AbilityButtons[i].Ability.Def.Resource == AbilityDef.ResourceConsumed.ConsumesMovement ||
                        AbilityButtons[i].Ability.Def.Resource == AbilityDef.ResourceConsumed.ConsumesActivation)
                    {
                        usingAMovement = true;
                    }
                    if (AbilityButtons[i].Ability.Def.Resource == AbilityDef.ResourceConsumed.ConsumesFiring ||
                       AbilityButtons[i].Ability.Def.Resource == AbilityDef.ResourceConsumed.ConsumesActivation)
                    {
                        usingAFiring = true;
                    }
                }

            }

            // If the actor cannot act, all movement, fire, done, eject and morale buttons are
            // disabled, and the restart holder is hidden. Ability slots are still handled by
            // ResetAbilityButtons at the end.
            if (actor.HasActivatedThisRound || !actor.IsAvailableThisPhase || (Combat.StackManager.IsAnyOrderActive && Combat.TurnDirector.IsInterleaved))
            {
                FireButton.DisableButton();
                MoveButton.DisableButton();
                SprintButton.DisableButton();
                JumpButton.DisableButton();
                // The restart/stand-up holder is hidden while the actor cannot act.
                if (RestartButtonHolder.activeSelf == true)
                    RestartButtonHolder.SetActive(false);
                DoneWithMechButton.DisableButton();
                EjectButton.DisableButton();
                MoraleButtons[0].DisableButton();
                MoraleButtons[1].DisableButton();
                MoraleButtons[0].isAutoHighlighted = false;
                MoraleButtons[1].isAutoHighlighted = false;
            }
            else
            {
                // Eject is offered whenever the actor can act, including when prone or not
                // operational.
                EjectButton.ResetButtonIfNotActive(actor);

                // A prone or non-operational actor gets only eject, plus restart if shut down or
                // stand up if prone. Shutdown is checked first, so a shut-down prone actor sees
                // RESTART.
                if (actor.IsProne || !actor.IsOperational)
                {
                    DoneWithMechButton.DisableButton();

                    // Prone can't use any abilities except restart/stand
                    if (actor.IsShutDown)
                    {
                        // The same button serves both actions. Only its label and tooltip change.
                        RestartButton.Text.SetText("RESTART");
                        RestartButton.Tooltip.SetText(colorConstants.Tooltip_Restart);
                        RestartButton.ResetButtonIfNotActive(actor);
                        if (RestartButtonHolder.activeSelf == false)
                            RestartButtonHolder.SetActive(true);
                    }
                    else if (actor.IsProne)
                    {
                        // STAND UP reuses the restart button with a different label and tooltip.
                        RestartButton.Text.SetText("STAND UP");
                        RestartButton.Tooltip.SetText(colorConstants.Tooltip_StandUp);
                        RestartButton.ResetButtonIfNotActive(actor);
                        if (RestartButtonHolder.activeSelf == false)
                            RestartButtonHolder.SetActive(true);
                    }

                    // A non-operational actor that is neither shut down nor prone keeps whatever
                    // visibility the restart holder already had. Every other button is still
                    // disabled.
                    FireButton.DisableButton();
                    MoveButton.DisableButton();
                    SprintButton.DisableButton();
                    JumpButton.DisableButton();
                    MoraleButtons[0].DisableButton();
                    MoraleButtons[1].DisableButton();
                    MoraleButtons[0].isAutoHighlighted = false;
                    MoraleButtons[1].isAutoHighlighted = false;
                }
                else
                {
                    // Normal case: done is usable and the restart holder is hidden.
                    DoneWithMechButton.ResetButtonIfNotActive(actor);

                    if (RestartButtonHolder.activeSelf == true)
                        RestartButtonHolder.SetActive(false);

                    // Fire and the offensive push share one condition. Both are disabled once the
                    // actor has fired, while a firing-consuming ability is active, or outside
                    // interleaved combat.
                    if (actor.HasFiredThisRound || usingAFiring || !Combat.TurnDirector.IsInterleaved)
                    {
                        FireButton.DisableButton();
                        MoraleButtons[0].DisableButton();
                        MoraleButtons[0].isAutoHighlighted = false;
                    }
                    else
                    {
                        FireButton.ResetButtonIfNotActive(actor);
                        if (isOffensiveAvailable)
                        {
                            // Auto-highlighted only when team morale equals the maximum exactly.
                            // Any lower value clears the highlight.
                            MoraleButtons[0].ResetButtonIfNotActive(actor);

                            //Special Highlight it when max morale
                            if (Combat.LocalPlayerTeam.Morale == moraleDef.MoraleMax)
                            {
                                MoraleButtons[0].isAutoHighlighted = true;
                            }
                            else
                                MoraleButtons[0].isAutoHighlighted = false;
                        }
                        else
                        {
                            MoraleButtons[0].DisableButton();
                            MoraleButtons[0].isAutoHighlighted = false;
                        }
                    }

                    // The defensive push does not depend on the fire condition, only on morale and
                    // the morale definition.
                    if (isDefensiveAvailable)
                    {
                        MoraleButtons[1].ResetButtonIfNotActive(actor);
                        //Special Highlight it when max morale
                        if (Combat.LocalPlayerTeam.Morale == moraleDef.MoraleMax)
                        {
                            MoraleButtons[1].isAutoHighlighted = true;
                        }
                        else
                            MoraleButtons[1].isAutoHighlighted = false;
                    }
                    else
                    {
                        MoraleButtons[1].DisableButton();
                        MoraleButtons[1].isAutoHighlighted = false;
                    }

                    // After moving, all movement buttons are disabled. With no movement-consuming
                    // ability active, jump needs at least one working jump jet and sprint needs
                    // CanSprint. With one active, only Move stays available.
                    if (actor.HasMovedThisRound)
                    {
                        MoveButton.DisableButton();
                        SprintButton.DisableButton();
                        JumpButton.DisableButton();
                    } else if (!usingAMovement)
                    {
                        // Zero working jump jets disables jump.
                        if(actor.WorkingJumpjets > 0)
                            JumpButton.ResetButtonIfNotActive(actor);
                        else
                            JumpButton.DisableButton();

                        // Sprint follows the actor's CanSprint.
                        if (actor.CanSprint)
                            SprintButton.ResetButtonIfNotActive(actor);
                        else
                            SprintButton.DisableButton();

                        // Plain move stays available whenever the actor has not moved and no
                        // movement ability is active.
                        MoveButton.ResetButtonIfNotActive(actor);
                    }
                    else
                    {
                        // A movement-consuming ability leaves only plain move available.
                        MoveButton.ResetButtonIfNotActive(actor);
                        SprintButton.DisableButton();
                        JumpButton.DisableButton();
                    }
                }
            }
            // Runs in every non-null branch, after the fixed buttons, so the ability slots use the
            // same actor state.
            ResetAbilityButtons(actor);
        }

        /// <summary>
        /// Slot i gets units[i]. Extra slots are cleared to null, and units beyond the portrait
        /// count are not shown.
        /// </summary>
        public void RefreshTeam(Team team)
        {
            // Kept as the team last assigned to the portraits.
            displayedTeam = team;
            for (int i = 0; i < Portraits.Length; i++)
            {
                // unitCount is compared with the slot index. Example: 3 units and 4 slots leave
                // slot 3 empty.
                if (i < displayedTeam.unitCount)
                    Portraits[i].DisplayedActor = displayedTeam.units[i];
                else Portraits[i].DisplayedActor = null;
            }
        }

        /// <summary>
        /// Redraws the buttons only when the selected actor is the one starting the attack.
        /// </summary>
        private void OnAttackBegin(MessageCenterMessage message)
        {
            // Without a selection there are no buttons to redraw, so the message is ignored.
            if (HUD.SelectedActor != null)
            {
                AttackSequenceBeginMessage seqMsg = message as AttackSequenceBeginMessage;
                // The sequence is looked up by the id the message carries. If none is found, a
                // warning is logged and nothing changes.
                AttackDirector.AttackSequence sequence = HUD.Combat.AttackDirector.GetAttackSequence(seqMsg.sequenceId);
                if (sequence == null)
                {
                    uiLogger.LogWarning("Warning: no sequence found from OnAttackBegin message");
                    return;
                }

                // Attacks by other actors leave the tray unchanged.
                if (sequence.attacker == HUD.SelectedActor)
                {
                    ResetMechwarriorButtons(HUD.SelectedActor);
                }
            }
        }

        /// <summary>
        /// Redraws on activation or deactivation of one of the selected actor's active abilities.
        /// </summary>
        private void OnAbilityChanged(MessageCenterMessage message)
        {
            if (HUD.SelectedActor != null)
            {
                AbilityMessage msg = message as AbilityMessage;

                // Messages for other actors are ignored.
                if (msg.actingObjectGuid == HUD.SelectedActor.GUID)
                {
                    // Looks the ability up by Def id among the pilot's active abilities only. Ids
                    // that match only passive abilities, or nothing, find null and skip the
                    // redraw.
                    var ability = HUD.SelectedActor.GetPilot().ActiveAbilities.Find(delegate(Ability x) { return x.Def.Id == msg.abilityID; });
                    // Aura abilities do not trigger a redraw.
                    if (ability != null && ability.Def.specialRules != AbilityDef.SpecialRules.Aura)
                    {
                        ResetMechwarriorButtons(HUD.SelectedActor);
                    }
                }
            }
        }

        /// <summary>
        /// Command abilities are confirmed by the team: with nothing selected, a message from the
        /// local team's GUID refreshes the command layout. With a selection, only the selected
        /// actor's confirmations redraw its buttons.
        /// </summary>
        private void OnAbilityConfirmed(MessageCenterMessage message)
        {
            // Downcast with as. The acting GUID is then compared against the team or the selected
            // actor.
            AbilityMessage msg = message as AbilityMessage;
            // With nothing selected, only the team can have confirmed an ability.
            if (HUD.SelectedActor == null)
            {
                // Only the local team's confirmations refresh the command layout.
                if (msg.actingObjectGuid == HUD.Combat.LocalPlayerTeam.GUID)
                {
                    ResetCommanderButtons();
                    return;
                }
            }
            else
            {
                // With a selection, only that actor's confirmations redraw the buttons.
                if (msg.actingObjectGuid == HUD.SelectedActor.GUID)
                {
                    ResetMechwarriorButtons(HUD.SelectedActor);
                }
            }
        }

        /// <summary>
        /// Only actors shown in the portraits count, so selecting an actor from another team leaves
        /// the tray as it is. The chevrons are hidden either way.
        /// </summary>
        private void OnActorSelected(MessageCenterMessage message)
        {
            EncounterObjectMessage msg = message as EncounterObjectMessage;
            // Portrait lookup restricts this to the local team's units.
            AbstractActor selected = FindActorInPortraits(msg.affectedObjectGuid);

            if (selected != null)
            {
                // When switching actors, the previous one is deselected first. That cancels its
                // pending abilities and sets the tray Down, so the Up call that follows starts a
                // fresh slide from the current position.
                if (HUD.SelectedActor != null && HUD.SelectedActor.GUID != msg.affectedObjectGuid)
                {
                    OnActorDeselected(HUD.SelectedActor.GUID);
                }
                // The order matters: the tray comes up, then the ability slots are filled, then
                // their enabled state is computed from the filled slots.
                SetTrayState(MWTrayState.Up);
                InitAbilityButtons(selected);
                ResetMechwarriorButtons(selected);
            }
            HideAllChevrons();
        }

        /// <summary>
        /// After the selected actor stops moving, Done is auto-highlighted if no target-based
        /// button can reach any target from the new position. The buttons are then redrawn.
        /// </summary>
        private void OnActorMoveEnd(MessageCenterMessage message)
        {
            // Without a selection there is nothing to redraw.
            if (HUD.SelectedActor == null)
                return;

            // A direct cast, so this handler expects an ActorMoveEndMessage.
            if (((ActorMoveEndMessage)message).affectedObjectGuid == HUD.SelectedActor.GUID)
            {
                // The target scan is skipped for actors that already fired or sprinted, and Done
                // is not auto-highlighted for them.
                if (!HUD.SelectedActor.HasFiredThisRound && !HUD.SelectedActor.HasSprintedThisRound)
                {
                    bool anyTargetsFound = false;

                    // Stops at the first button that finds any target.
                    for (int i = 0; i < ActionButtons.Length; i++)
                    {
                        if (ActionButtons[i] != null)
                        {
                            // Only buttons whose selection state is a SelectionStateTarget can be
                            // scanned for targets.
                            SelectionStateTarget targetablesSelectionState = ActionButtons[i].selectionState as SelectionStateTarget;
                            if (targetablesSelectionState != null)
                            {
                                // Targets are computed from the actor's current position and
                                // rotation, using the HUD's firing preview.
                                List<ICombatant> testTargets = targetablesSelectionState.CalcPossibleTargets(HUD.FiringPreview, HUD.SelectedActor, HUD.SelectedActor.CurrentPosition, HUD.SelectedActor.CurrentRotation);

                                if (testTargets != null && testTargets.Count > 0)
                                {
                                    anyTargetsFound = true;
                                    break;
                                }
                            }
                        }
                    }

                    // The highlight is cleared again when the tray goes down, in SetTrayState.
                    if (!anyTargetsFound)
                    {
                        DoneWithMechButton.isAutoHighlighted = true;
                    }
                }

                ResetMechwarriorButtons(HUD.SelectedActor);
            }
        }

        /// <summary>
        /// Passes the selected actor to each button, which may be null.
        /// </summary>
        public void RefreshAllButtonColors()
        {
            for (int i = 0; i < ActionButtons.Length; i++)
            {
                if (ActionButtons[i] != null)
                {
                    // Null slots are skipped.
                    ActionButtons[i].RefreshColors(HUD.SelectedActor);
                }
            }
        }

        /// <summary>
        /// Registered for ActorMoveBegin. The direct cast expects an EncounterObjectMessage, and
        /// only the selected actor's messages cause a redraw.
        /// </summary>
        private void OnActorInfoChanged(MessageCenterMessage message)
        {
            if (HUD.SelectedActor != null)
            {
                // Other actors' moves do not redraw the tray.
                if (((EncounterObjectMessage)message).affectedObjectGuid == HUD.SelectedActor.GUID)
                {
                    ResetMechwarriorButtons(HUD.SelectedActor);
                }
            }
        }

        // Function to actively kick the HUD when we want the command tray to come up
        private void OnCommandTrayInvoked(MessageCenterMessage message)
        {
            // The tray is raised before the buttons are overwritten with the command layout.
            SetTrayState(MWTrayState.Up);
            ResetCommanderButtons();
        }

        // Function to hide the HUD when the command tray closes
        private void OnCommandTrayDismissed(MessageCenterMessage message)
        {
            // Only lowers the tray. The buttons keep the command layout until the next selection
            // re-initialises them.
            SetTrayState(MWTrayState.Down);
        }

        /// <summary>
        /// Message wrapper around the GUID overload below, which OnActorSelected also calls
        /// directly.
        /// </summary>
        private void OnActorDeselected(MessageCenterMessage message)
        {
            ActorDeselectedMessage msg = message as ActorDeselectedMessage;
            OnActorDeselected(msg.affectedObjectGuid);
        }

        /// <summary>
        /// Acts only for actors shown in the portraits. It proceeds when nothing is selected or the
        /// deselected GUID is the current selection.
        /// </summary>
        private void OnActorDeselected(string GUID)
        {
            // Actors not shown in the portraits are ignored.
            if (FindActorInPortraits(GUID) != null)
            {
                // A deselect for an actor other than the current selection is ignored.
                if (HUD.SelectedActor == null || HUD.SelectedActor.GUID == GUID)
                {
                    // Pending abilities of both timings are cancelled, so nothing activated stays
                    // pending after deselection.
                    CancelAbilities(AbilityDef.ActivationTiming.ConsumedByFiring);
                    CancelAbilities(AbilityDef.ActivationTiming.ConsumedByMovement);

                    // After lowering the tray, the command button and all other buttons are
                    // disabled through the null-actor path.
                    SetTrayState(MWTrayState.Down);
                    CommandButton.DisableButton();
                    ResetMechwarriorButtons(null);
                }
            }
        }

        /// <summary>
        /// Does nothing if no portrait shows an actor with this GUID.
        /// </summary>
        public void ShowMoraleBackground(string GUID, bool show)
        {
            CombatHUDPortrait portrait = FindPortraitForActor(GUID);
            if (portrait != null)
            {
                portrait.ShowMoraleBG(show);
            }
        }

        /// <summary>
        /// Linear scan that returns the first portrait whose displayed actor has this GUID. Empty
        /// slots are skipped, and null is returned when nothing matches.
        /// </summary>
        public CombatHUDPortrait FindPortraitForActor(string GUID)
        {
            // With several portraits for one GUID, the earliest slot wins.
            for (int i = 0; i < Portraits.Length; i++)
            {
                if (Portraits[i].DisplayedActor != null && Portraits[i].DisplayedActor.GUID == GUID)
                {
                    return Portraits[i];
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the actor shown for this GUID, or null. Callers use this to limit handling to
        /// the local portrait actors.
        /// </summary>
        public AbstractActor FindActorInPortraits(string GUID)
        {
            CombatHUDPortrait portrait = FindPortraitForActor(GUID);
            if (portrait != null)
            {
                return portrait.DisplayedActor;
            }
            return null;
        }

        /// <summary>
        /// Needs at least one portrait. It empties the last slot and redraws it.
        /// </summary>
        public void DEBUG_ClearLastPortrait()
        {
            // The last slot is cleared first, so the redraw that follows shows it as empty.
            Portraits[Portraits.Length - 1].DisplayedActor = null;
            Portraits[Portraits.Length - 1].RefreshDisplayedActor();
        }

        /// <summary>
        /// On a change of acting team, this records the team, points the indicator at it, shows the
        /// indicator for any non-local team, recolours portraits and hides chevrons. A repeat
        /// activation of the same team only hides the indicator when that team is the local player.
        /// </summary>
        public void TurnActorActivated(MessageCenterMessage message)
        {
            // Downcast with as. Other message types do nothing.
            var turnMsg = message as TurnActorActivateMessage;

            if (turnMsg != null)
            {

                // The acting team is found by GUID among all combat teams.
                var team = Combat.Teams.Find(delegate (Team x) { return x.GUID == turnMsg.TurnActorGUID; });
                // Compared with the last GUID seen. Example: the local team activating twice in a
                // row runs only the else branch the second time.
                if(turnMsg.TurnActorGUID != prevTeamGUID)
                {
                    prevTeamGUID = turnMsg.TurnActorGUID;
                    otherTurnIndicator.DisplayedTeam = team;

                    // The indicator is hidden for the local player's own team. Friendly, neutral
                    // and all other teams show it.
                    if (team.IsLocalPlayer)
                    {
                        otherTurnIndicatorObject.SetActive(false);
                    }
                    else if (Combat.HostilityMatrix.IsLocalPlayerFriendly(team))
                    {
                        otherTurnIndicatorObject.SetActive(true);
                    }
                    else if (Combat.HostilityMatrix.IsLocalPlayerNeutral(team))
                    {
                        otherTurnIndicatorObject.SetActive(true);
                    }
                    else
                    {
                        otherTurnIndicatorObject.SetActive(true);
                    }

                    // Portraits are recoloured only when the acting team changes.
                    RefreshPortraitColors();

                    HideAllChevrons();
                }
                else
                {
                    // On a repeated activation, the only change is hiding the indicator if the
                    // repeat is the local team.
                    if(turnMsg.TurnActorGUID == Combat.LocalPlayerTeam.GUID)
                    {
                        otherTurnIndicatorObject.SetActive(false);
                    }
                }
            }
        }
    }
}
