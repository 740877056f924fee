/*
 * Runs the combat HUD's phase track: a row of initiative phase bars that each hold icons for the
 * units acting in that phase, plus turn-event bars, a round counter, turn indicators and, in
 * network games, a phase timer. Init pairs each bar with its icon holder, creates icon trackers
 * for eligible actors and subscribes to message-center events. Those handlers then add, move,
 * recolor or hide trackers and restyle the bars as rounds, phases and activations go by. All
 * trackers share one list, and each remembers the phase column it is shown in; every path that
 * moves a tracker to a new column then calls RefreshAllIconHolders so the columns lay out again.
 * Update runs each frame to ease the bar spacing and to keep the track shown or hidden as
 * targeting changes, and OnCombatGameDestroyed removes the subscriptions and returns trackers to
 * the pool.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using BattleTech.Framework;
using BattleTech.Network.Models;
using BattleTech.Save;
using BattleTech.Save.Test;
using BattleTech.UI.TMProWrapper;
using Harmony;
using ZENVORIA.Logging;
using Localize;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;
using Logger = ZENVORIA.Logging.Logger;

namespace BattleTech.UI
{
    /// <summary>
    /// The attribute names the prefab that is loaded for this module.
    /// </summary>
    [UIModule.PrefabNameAttr("uixPrfPanl_phaseTrack")]
    public class CombatHUDPhaseTrack : UIModule, IUIRefreshable
    {
        /// <summary>
        /// Set in Init before any message is subscribed, so every handler below can read it.
        /// </summary>
        private CombatGameState Combat { get; set; }

        private CombatHUD HUD { get; set; }

        /// <summary>
        /// Used to choose bar colors, turn text and indicators by how the local player relates to
        /// the team whose turn it is.
        /// </summary>
        private HostilityMatrix HostilityMatrix
        {
            get
            {
                return this.Combat.HostilityMatrix;
            }
        }

        /// <summary>
        /// The setter always runs a full tracker refresh, even when the value is unchanged. This
        /// moves the local player's icons to or back from their preview phase, as worked out in
        /// GetPreviewPhase.
        /// </summary>
        public bool ShowingReservePreview
        {
            get
            {
                return this.showingReservePreview;
            }
            set
            {
                this.showingReservePreview = value;
                this.RefreshAllIconTrackers();
            }
        }

        /// <summary>
        /// Order matters here. The bars and icon holders must exist before any tracker is added,
        /// because SetTrackerPhase indexes PhaseIcons, and SetPhaseTexts needs phaseBars to be
        /// filled.
        /// </summary>
        public void Init(CombatGameState combat, CombatHUD HUD)
        {
            this.Combat = combat;
            this.HUD = HUD;

            this.phaseBars = new CombatHUDPhaseBar[this.phaseBarHolders.Length];
            for (int i = 0; i < this.phaseBarHolders.Length; i++)
            {
                this.phaseBars[i] = this.phaseBarHolders[i].GetComponentInChildren<CombatHUDPhaseBar>(true);
                // PhaseIcons is filled in holder order, so PhaseIcons[i] lines up with
                // phaseBars[i] and stands for phase i+1, as SetTrackerPhase expects.
                this.PhaseIcons.Add(this.phaseBars[i].GetComponentInChildren<CombatHUDPhaseIcons>(true));
                this.PhaseIcons[i].Init(combat);
            }

            // turn events
            this.turnEventIcons = new CombatHUDPhaseIcons[this.turnEventBarHolders.Length];
            for (int i = 0; i < this.turnEventBarHolders.Length; i++)
            {
                // Turn-event holders are set up for turn events instead of combat, and they are
                // indexed as phase-1 by SetTrackerTurnEventPhase.
                this.turnEventIcons[i] = this.turnEventBarHolders[i].GetComponentInChildren<CombatHUDPhaseIcons>(true);
                this.turnEventIcons[i].InitForTurnEvents();
            }

            this.SetPhaseTexts();
            // The track's starting visibility follows the turn director's interleave state.
            this.SetInterleaved(this.Combat.TurnDirector.IsInterleaved);

            // currentPhase is still 0 at this point, so in interleaved play no bar is before or
            // equal to the current phase, and every bar from 1 up gets the friendly future style.
            this.RefreshPhaseColors(true, Hostility.FRIENDLY);
            List<AbstractActor> allActors = combat.AllActors;
            for (int i = 0; i < allActors.Count; i++)
            {
                AbstractActor abstractActor = allActors[i];
                // Trackers are made for actors with no lance, for player-controlled actors, and
                // for actors whose lance is alerted; members of unalerted lances wait for
                // OnLanceDetected.
                if (abstractActor.lance == null || abstractActor.team.PlayerControlsTeam || abstractActor.lance.IsAlerted)
                {
                    this.AddIconTracker(allActors[i]);
                }
            }

            // Subscribing only after the initial trackers exist means later spawn or detection
            // messages add to that set. AddIconTracker's IsPhaseTracked flag stops duplicates.
            this.SubscribeMessages(true);
            // A fresh game keeps the track hidden until OnRoundBegin shows it; a game loaded from
            // a save keeps its current visibility.
            if (!combat.IsLoadingFromSave)
            {
                this.Visible = false;
            }
            // Puts each initial tracker into the column for its initiative.
            this.RefreshAllIconTrackers();
            this.reserveButton.gameObject.SetActive(false);

            // init retreat button
            this.retreatButton.Init(this.Combat, this.HUD, InputManagerExtended.Combat_Retreat(BTInput.Instance), false);
            // The retreat button is bound to the combat retreat input and uses the look constants'
            // retreat icon.
            this.retreatButton.InitButton(SelectionType.None, null, this.uiManager.UILookAndColorConstants.RetreatButtonIcon, "ButtonRetreat", "", null);

            if (this.phaseTimeClock != null)
            {
                this.phaseTimeClock.Init(this.HUD);
            }

            // In a network game the timer length comes from the session settings. A length of zero
            // or less turns the clock off, and ShowInfiniteTime runs either way until a turn
            // starts the timer in OnTurnActorActivate.
            if (combat.NetworkGameInstance.IsNetworkGameActive())
            {
                NetworkGameSession session = combat.NetworkGameInstance.ActiveSession;
                if (this.phaseTimeClock != null)
                {
                    this.phaseTimeClock.turnSecondsLength = session.Settings.PhaseLength;
                    if (session.Settings.PhaseLength > 0)
                    {
                        this.phaseTimeClock.gameObject.SetActive(true);
                        this.phaseTimeClock.SetTeamDisplay(this.HUD, null);
                    }
                    else
                    {
                        this.phaseTimeClock.gameObject.SetActive(false);
                    }
                    this.phaseTimeClock.ShowInfiniteTime();
                }

                this.waitingForOtherPlayerTurnIndicator.SetState(ButtonState.Enabled, true);
            }
            else
            {
                // Outside network play the waiting indicator is made unavailable and the clock is
                // turned off.
                this.waitingForOtherPlayerTurnIndicator.SetState(ButtonState.Unavailable, true);
                if (this.phaseTimeClock != null)
                {
                  this.phaseTimeClock.gameObject.SetActive(false);
                }
            }

            // This only makes sure the indicator's object is active; whether it appears is then
            // set through SetState in the turn handlers.
            if (!this.enemyThinkingIndicator.gameObject.activeSelf)
            {
              this.enemyThinkingIndicator.gameObject.SetActive(true);
            }

            if (this.phaseTimeClock != null)
            {
                // When the timer runs out, the selection handler applies the timeout penalty
                // through OnTimerExpired.
                this.phaseTimeClock.TimerExpired.AddListener(OnTimerExpired);
            }
        }

        /// <summary>
        /// Restores the round counter after a load. The next OnRoundBegin or OnPhaseBegin writes
        /// over it.
        /// </summary>
        public void SetRoundFromLoad(int LoadedRound)
        {
            this.roundCounterText.SetText(LoadedRound.ToString());
        }

        /// <summary>
        /// The same list both subscribes (true) and unsubscribes (false), so a handler added here
        /// is removed again by OnCombatGameDestroyed. Destroyed and despawned share one handler, as
        /// do single and multi-target messages.
        /// </summary>
        private void SubscribeMessages(bool subscribe)
        {
            this.Combat.MessageCenter.Subscribe(MessageCenterMessageType.OnUnitSpawned, new ReceiveMessageCenterMessage(this.OnUnitSpawned), subscribe);
            this.Combat.MessageCenter.Subscribe(MessageCenterMessageType.OnRoundBegin, new ReceiveMessageCenterMessage(this.OnRoundBegin), subscribe);
            this.Combat.MessageCenter.Subscribe(MessageCenterMessageType.OnPhaseBegin, new ReceiveMessageCenterMessage(this.OnPhaseBegin), subscribe);
            this.Combat.MessageCenter.Subscribe(MessageCenterMessageType.OnPhaseEnd, new ReceiveMessageCenterMessage(this.OnPhaseEnd), subscribe);
            this.Combat.MessageCenter.Subscribe(MessageCenterMessageType.OnTurnActorActivate, new ReceiveMessageCenterMessage(this.OnTurnActorActivate), subscribe);
            this.Combat.MessageCenter.Subscribe(MessageCenterMessageType.OnTurnActorActivateComplete, new ReceiveMessageCenterMessage(this.OnTurnActorActivateComplete), subscribe);
            this.Combat.MessageCenter.Subscribe(MessageCenterMessageType.OnActorDestroyed, new ReceiveMessageCenterMessage(this.OnActorDestroyedOrDespawned), subscribe);
            this.Combat.MessageCenter.Subscribe(MessageCenterMessageType.OnActorDespawned, new ReceiveMessageCenterMessage(this.OnActorDestroyedOrDespawned), subscribe);
            this.Combat.MessageCenter.Subscribe(MessageCenterMessageType.PlayerVisibilityChanged, new ReceiveMessageCenterMessage(this.OnPlayerVisChanged), subscribe);
            this.Combat.MessageCenter.Subscribe(MessageCenterMessageType.OnInterleaveChanged, new ReceiveMessageCenterMessage(this.OnInterleaveChanged), subscribe);
            this.Combat.MessageCenter.Subscribe(MessageCenterMessageType.ActorTargetedMessage, new ReceiveMessageCenterMessage(this.OnActorTargetedMessage), subscribe);
            this.Combat.MessageCenter.Subscribe(MessageCenterMessageType.ActorMultiTargetedMessage, new ReceiveMessageCenterMessage(this.OnActorTargetedMessage), subscribe);
            this.Combat.MessageCenter.Subscribe(MessageCenterMessageType.ActorMultiTargetClearedMessage, new ReceiveMessageCenterMessage(this.OnMultiTargetClearedMessage), subscribe);
            this.Combat.MessageCenter.Subscribe(MessageCenterMessageType.TargetClearedMessage, new ReceiveMessageCenterMessage(this.OnTargetClearedMessage), subscribe);

            // turn events
            this.Combat.MessageCenter.Subscribe(MessageCenterMessageType.TurnEventAdded, new ReceiveMessageCenterMessage(this.OnTurnEventAdded), subscribe);
            this.Combat.MessageCenter.Subscribe(MessageCenterMessageType.TurnEventCompleted, new ReceiveMessageCenterMessage(this.OnTurnEventCompleted), subscribe);

            // others
            this.Combat.MessageCenter.Subscribe(MessageCenterMessageType.ActorMoveBegin, new ReceiveMessageCenterMessage(this.OnActionBegin), subscribe);
            this.Combat.MessageCenter.Subscribe(MessageCenterMessageType.OnAttackSequenceBegin, new ReceiveMessageCenterMessage(this.OnActionBegin), subscribe);
            this.Combat.MessageCenter.Subscribe(MessageCenterMessageType.OnActorPhaseInfoChanged, new ReceiveMessageCenterMessage(this.OnActorPhaseInfoChanged), subscribe);
            this.Combat.MessageCenter.Subscribe(MessageCenterMessageType.OnLanceDetected, new ReceiveMessageCenterMessage(this.OnLanceDetected), subscribe);
            this.Combat.MessageCenter.Subscribe(MessageCenterMessageType.NetSynchronizeMessageRequest, new ReceiveMessageCenterMessage(this.OnNetSnchronizeMessageRequest), subscribe);
        }

      /// <summary>
      /// Fired by the phase clock when its time runs out, as wired in Init.
      /// </summary>
      private void OnTimerExpired()
      {
        this.HUD.SelectionHandler.ApplyTimeoutPenalty();
      }

        /// <summary>
        /// Unsubscribing first stops message handlers from touching trackers once they have been
        /// handed back to the pool.
        /// </summary>
        public void OnCombatGameDestroyed()
        {
            this.SubscribeMessages(false);
            this.phaseTimeClock.TimerExpired.RemoveAllListeners();
            for (int i = 0; i < this.IconTrackers.Count; i++)
            {
                this.IconTrackers[i].Pool(false);
            }
        }

        /// <summary>
        /// Moves the layout spacing 30% of the way to the target on each call. For example, spacing
        /// 8 with target -132 becomes -34, then -63.4, and so on, until Mathf.Approximately counts
        /// them as equal. The easing speed follows the frame rate.
        /// </summary>
        private void UpdateSpacing(float target)
        {
            float current = LayoutGroup.spacing;
            if (Mathf.Approximately(current, target))
            {
                // difference is negligible, just return
                return;
            }

            // spacing is different enough to bother with lerp
            const float lerpPercent = 0.3f;

            float newSpacing = Mathf.Lerp(current, target, lerpPercent);
            this.LayoutGroup.spacing = newSpacing;
        }

        /// <summary>
        /// Each frame eases the spacing toward the interleaved or non-interleaved value. The track
        /// is forced hidden while the targeting computer is showing or sequence UI is off, and
        /// otherwise follows interleave; SetInterleaved returns early when the track already
        /// matches.
        /// </summary>
        protected override void Update()
        {
            base.Update();

            if (this.Combat.TurnDirector.IsInterleaved)
                this.UpdateSpacing(SpacingInterleaved);
            else
                this.UpdateSpacing(SpacingNonInterleaved);

            if (this.HUD.TargetingComputerShowing || !this.HUD.ShowUIForSequences)
            {
                this.SetInterleaved(false);
            }
            else
            {
                this.SetInterleaved(this.Combat.TurnDirector.IsInterleaved);
            }

            // The reserve button refreshes only while it is shown.
            if (this.reserveButton.gameObject.activeSelf)
            {
                this.reserveButton.RefreshDeferrable();
            }
        }

        /// <summary>
        /// A linear search that returns the first tracker whose OwnerGUID matches, or null. Actor
        /// and turn-event trackers share the list, so the GUID may belong to either.
        /// </summary>
        private CombatHUDIconTracker GetTrackerFromGUID(string GUID)
        {
            return this.IconTrackers.Find((CombatHUDIconTracker x) => x.OwnerGUID == GUID);
        }

        /// <summary>
        /// Rebuilds every phase column, then shows each turn-event bar only while its holder has at
        /// least one icon and hides it when empty. SetActive is called only when the state really
        /// changes.
        /// </summary>
        private void RefreshAllIconHolders()
        {
            for (int i = 0; i < this.PhaseIcons.Count; i++)
            {
                this.PhaseIcons[i].RefreshIconColumns();
            }

            ////// turn events
            for (int i = 0; i < this.turnEventIcons.Length; i++)
            {
                this.turnEventIcons[i].RefreshIconColumns();
                if (this.turnEventIcons[i].TotalIconsShown > 0)
                {
                    if (!this.turnEventBarHolders[i].activeSelf)
                    {
                        this.turnEventBarHolders[i].SetActive(true);
                    }
                }
                else if (this.turnEventBarHolders[i].activeSelf)
                {
                    this.turnEventBarHolders[i].SetActive(false);
                }
            }
        }

        /// <summary>
        /// Returns the actor's real Initiative unless all of these hold: preview is on, the local
        /// team is active, the actor belongs to it, the current phase is not the last, and the
        /// actor acts in the current phase. Only then is TurnDirector.PhaseIncrement added. For
        /// example, an actor with initiative 3 in phase 3 shows at 3 + PhaseIncrement.
        /// </summary>
        private int GetPreviewPhase(AbstractActor actor)
        {
            if (this.showingReservePreview && this.Combat.LocalPlayerTeam.IsActive && actor.team == this.Combat.LocalPlayerTeam && this.Combat.TurnDirector.CurrentPhase != this.Combat.TurnDirector.LastPhase && actor.Initiative == this.Combat.TurnDirector.CurrentPhase)
            {
                return actor.Initiative + this.Combat.TurnDirector.PhaseIncrement;
            }

            return actor.Initiative;
        }

        /// <summary>
        /// Recolors every tracker and moves each shown tracker that has an actor into its preview
        /// column. Trackers without an actor are only recolored. The columns are laid out once at
        /// the end, and only if some tracker moved.
        /// </summary>
        private void RefreshAllIconTrackers()
        {
            bool anyPhaseChanged = false;
            for (int i = 0; i < this.IconTrackers.Count; i++)
            {
                this.IconTrackers[i].RefreshColor();
                if (this.IconTrackers[i].ShouldShow && this.IconTrackers[i].Actor != null)
                {
                    int previewPhase = this.GetPreviewPhase(this.IconTrackers[i].Actor);
                    if (this.IconTrackers[i].CurrentlyDisplayedPhase != previewPhase)
                    {
                        anyPhaseChanged = true;
                        this.SetTrackerPhase(this.IconTrackers[i], previewPhase);
                    }
                }
            }

            if (anyPhaseChanged)
            {
                this.RefreshAllIconHolders();
            }
        }

        /// <summary>
        /// Handles a single tracker and uses the actor's real Initiative, ignoring the reserve
        /// preview. A tracker that should not show is hidden, and layout runs only when the tracker
        /// changes column.
        /// </summary>
        private void RefreshIconTracker(CombatHUDIconTracker tracker)
        {
            if (tracker != null && tracker.Actor != null)
            {
                if (tracker.ShouldShow)
                {
                    tracker.RefreshColor();
                    if (tracker.CurrentlyDisplayedPhase != tracker.Actor.Initiative)
                    {
                        this.SetTrackerPhase(tracker, tracker.Actor.Initiative);
                        this.RefreshAllIconHolders();
                        return;
                    }
                }
                else
                {
                    tracker.Hide();
                }
            }
        }

        /// <summary>
        /// phase counts from 1, so phase 1 goes into PhaseIcons[0]. It must be between 1 and
        /// PhaseIcons.Count. The caller then lays out the columns again.
        /// </summary>
        private void SetTrackerPhase(CombatHUDIconTracker tracker, int phase)
        {
            this.PhaseIcons[phase - 1].AddIconTrackerToPhase(tracker);
            tracker.CurrentlyDisplayedPhase = phase;
        }

        /// <summary>
        /// The same 1-based mapping as SetTrackerPhase, but into the turn-event holders.
        /// </summary>
        private void SetTrackerTurnEventPhase(CombatHUDIconTracker tracker, int phase)
        {
            this.turnEventIcons[phase - 1].AddTurnEventTrackerToPhase(tracker);
            tracker.CurrentlyDisplayedPhase = phase;
        }

        /// <summary>
        /// The first round makes the track visible. Trackers are shown only when play is
        /// interleaved and the targeting computer is hidden.
        /// </summary>
        public void OnRoundBegin(MessageCenterMessage message)
        {
            if (!this.Visible)
            {
                this.Visible = true;
            }

            for (int i = 0; i < this.IconTrackers.Count; i++)
            {
                if (this.Combat.TurnDirector.IsInterleaved && !this.HUD.TargetingComputerShowing)
                {
                    this.IconTrackers[i].Visible = true;
                }
                else
                {
                    this.IconTrackers[i].Visible = false;
                }
            }

            RoundBeginMessage roundBeginMessage = message as RoundBeginMessage;
            if (roundBeginMessage != null)
            {
                // The round number comes from the message. The counter button is enabled only in
                // network games.
                this.roundCounterText.SetText(string.Format("{0}", roundBeginMessage.Round));
                if (this.Combat.NetworkGameInstance.IsNetworkGameActive())
                {
                    this.roundCounterButton.SetState(ButtonState.Enabled, false);
                }
                else
                {
                    this.roundCounterButton.SetState(ButtonState.Unavailable, false);
                }
            }
        }

        /// <summary>
        /// Stores the phase for RefreshPhaseColors without recoloring the bars. The bars are
        /// restyled when the next turn actor activates.
        /// </summary>
        public void OnPhaseBegin(MessageCenterMessage message)
        {
            PhaseBeginMessage phaseBeginMessage = message as PhaseBeginMessage;
            this.currentPhase = phaseBeginMessage.Phase;
            this.roundCounterText.SetText(phaseBeginMessage.Round.ToString());
            if (this.Combat.TurnDirector.IsInterleaved)
            {
                this.HUD.PlayAudioEvent(AudioEventList_ui.ui_phase_1);
            }
        }

        /// <summary>
        /// Passes the phase end on to every tracker, including hidden ones.
        /// </summary>
        public void OnPhaseEnd(MessageCenterMessage message)
        {
            for (int i = 0; i < this.IconTrackers.Count; i++)
            {
                this.IconTrackers[i].OnPhaseEnd();
            }
        }

        /// <summary>
        /// The trackers are refreshed first, then the bars are recolored for the activating team.
        /// The turn text and color go by hostility: local player, friendly, neutral, and otherwise
        /// only the enemy indicator is turned on and the text is left as it was.
        /// </summary>
        public void OnTurnActorActivate(MessageCenterMessage message)
        {
            var msg = message as TurnActorActivateMessage;
            this.RefreshAllIconTrackers();
            this.RefreshPhaseColors(msg.TurnActorGUID == this.Combat.LocalPlayerTeamGuid, this.HostilityMatrix.GetHostilityOfLocalPlayer(msg.TurnActorGUID));
            if (this.waitingForOtherPlayerTurnIndicator != null)
            {
                this.waitingForOtherPlayerTurnIndicator.SetState(ButtonState.Unavailable, true);
            }

            if (msg.TurnActorGUID == this.Combat.LocalPlayerTeamGuid)
            {
                this.enemyTurnIndicator.SetState(ButtonState.Unavailable, true);
                this.yourTurnText.SetText(this.Combat.Constants.CombatUIConstants.YourTurnText);
                this.yourTurnGraphic.color = this.uiManager.UILookAndColorConstants.FriendlyUI.color;
            }
            else
            {
                switch (this.HostilityMatrix.GetHostility(this.Combat.LocalPlayerTeamGuid, msg.TurnActorGUID))
                {
                    case Hostility.FRIENDLY:
                        this.enemyTurnIndicator.SetState(ButtonState.Unavailable, true);
                        this.yourTurnText.SetText(this.Combat.Constants.CombatUIConstants.AlliedTurnText);
                        this.yourTurnGraphic.color = this.uiManager.UILookAndColorConstants.AlliedUI.color;
                        break;
                    case Hostility.NEUTRAL:
                        this.enemyTurnIndicator.SetState(ButtonState.Unavailable, true);
                        this.yourTurnText.SetText(this.Combat.Constants.CombatUIConstants.NeutralTurnText);
                        this.yourTurnGraphic.color = this.uiManager.UILookAndColorConstants.NeutralUI.color;
                        break;
                    default:
                        this.enemyTurnIndicator.SetState(ButtonState.Enabled, true);
                        break;
                }
            }

            // This is null when no team has the GUID. Outside network play that turns the thinking
            // indicator off, because null is not an AITeam.
            Team turnActor = this.Combat.Teams.Find((Team x) => x.GUID == msg.TurnActorGUID);

            if (this.Combat.NetworkGameInstance.IsNetworkGameActive())
            {
                this.enemyThinkingIndicator.SetState(ButtonState.Unavailable, false);
                // The clock restarts for the new team only when the session set a positive phase
                // length.
                if (this.phaseTimeClock.turnSecondsLength > 0)
                {
                    this.phaseTimeClock.ResetTimer();
                    this.phaseTimeClock.StartTimer();
                    this.phaseTimeClock.SetTeamDisplay(this.HUD, turnActor);
                }
            }
            else
            {
                if (turnActor is AITeam)
                {
                    this.enemyThinkingIndicator.SetState(ButtonState.Enabled, false);
                }
                else
                {
                    this.enemyThinkingIndicator.SetState(ButtonState.Unavailable, false);
                }
            }
        }

        /// <summary>
        /// A shared logger for this class's errors; the attributes keep it out of serialization.
        /// </summary>
        [NonSerialized]
        [fastJSON.JsonIgnore]
        private static readonly ILog uiLogger = Logger.GetLogger("UI", LogLevel.Warning);

        /// <summary>
        /// Acts only on synchronized turn-actor-activate requests. It stops the clock, clears its
        /// team display and shows the waiting indicators until the next OnTurnActorActivate turns
        /// the waiting indicator off.
        /// </summary>
        private void OnNetSnchronizeMessageRequest(MessageCenterMessage message)
        {
            var synchronizeMessageRequest =  message as NetSynchronizeMessageRequest;
            if (synchronizeMessageRequest == null)
            {
                uiLogger.LogError("unexpected message");
                return;
            }

            MessageCenterMessage actorActivateMessage = synchronizeMessageRequest.MessageToSynchronize;
            if (actorActivateMessage == null)
            {
                uiLogger.LogError("unable to get MessageToSynchronize");
                return;
            }

            if (actorActivateMessage.MessageType != MessageCenterMessageType.SynchronizedTurnDirectorTurnActorActivateMessage)
            {
                return;
            }         

            uiLogger.LogDebug("Received SynchronizedTurnDirectorTurnActorActivateMessage");

            this.phaseTimeClock.StopTimer();
            this.phaseTimeClock.SetTeamDisplay(this.HUD, null);
            this.enemyThinkingIndicator.SetState(ButtonState.Enabled, false);
            this.waitingForOtherPlayerTurnIndicator.SetState(ButtonState.Enabled, true);
        }

        /// <summary>
        /// After an actor finishes activating, its icon moves to its current initiative column, or
        /// is hidden if it should no longer show.
        /// </summary>
        public void OnTurnActorActivateComplete(MessageCenterMessage message)
        {
            TurnActorActivateCompleteMessage turnActorActivateCompleteMessage = message as TurnActorActivateCompleteMessage;
            CombatHUDIconTracker trackerFromGUID = this.GetTrackerFromGUID(turnActorActivateCompleteMessage.ActorGUID);
            if (trackerFromGUID != null)
            {
                this.RefreshIconTracker(trackerFromGUID);
            }
        }

        /// <summary>
        /// A change in visibility can reveal or hide the tracker through ShouldShow.
        /// </summary>
        public void OnPlayerVisChanged(MessageCenterMessage message)
        {
            PlayerVisibilityChangedMessage playerVisibilityChangedMessage = message as PlayerVisibilityChangedMessage;
            CombatHUDIconTracker trackerFromGUID = this.GetTrackerFromGUID(playerVisibilityChangedMessage.VisibilityChangedGuid);
            if (trackerFromGUID != null)
            {
                this.RefreshIconTracker(trackerFromGUID);
            }
        }

        /// <summary>
        /// The first move or attack hides the thinking indicator. The check stops the state from
        /// being set again when it is already unavailable.
        /// </summary>
        private void OnActionBegin(MessageCenterMessage message)
        {
            if (this.enemyThinkingIndicator.BaseState == ButtonState.Enabled)
            {
                this.enemyThinkingIndicator.SetState(ButtonState.Unavailable, true);
            }
        }

        /// <summary>
        /// Initiative changes can move any actor, so all trackers are refreshed.
        /// </summary>
        private void OnActorPhaseInfoChanged(MessageCenterMessage message)
        {
            this.RefreshAllIconTrackers();
        }

        /// <summary>
        /// Adds trackers for members of a newly detected lance that do not have one yet. Unknown
        /// messages or lance GUIDs are ignored.
        /// </summary>
        private void OnLanceDetected(MessageCenterMessage message)
        {
            LanceDetectedMessage msg = message as LanceDetectedMessage;
            if (msg == null)
            {
                return;
            }

            Lance lance = this.Combat.ItemRegistry.GetItemByGUID<Lance>(msg.affectedObjectGuid);
            if (lance == null)
            {
                return;
            }

            for (int i = 0; i < lance.unitGuids.Count; i++)
            {
                string mechGUID = lance.unitGuids[i];
                CombatHUDIconTracker trackerFromGUID = this.GetTrackerFromGUID(mechGUID);
                // This uses Unity's overloaded null check, so a tracker that has already been
                // destroyed also counts as missing.
                if (!(trackerFromGUID != null))
                {
                    AbstractActor abstractActor = this.Combat.FindActorByGUID(mechGUID);
                    if (abstractActor == null)
                    {
                        uiLogger.LogError("couldn't find mech by ID " + mechGUID);
                    }
                    else
                    {
                        // Unlike Init and OnUnitSpawned, there is no player-control check here; a
                        // member is added only if it has no lance or its lance is alerted.
                        if (abstractActor.lance == null || abstractActor.lance.IsAlerted)
                        {
                            trackerFromGUID = this.AddIconTracker(abstractActor);
                            // AddIconTracker returns null for an actor already tracked, and
                            // RefreshIconTracker ignores null.
                            this.RefreshIconTracker(trackerFromGUID);
                        }

                    }
                }
            }
        }

        /// <summary>
        /// The tracker is hidden but stays in IconTrackers, and the columns are laid out again
        /// without it.
        /// </summary>
        public void OnActorDestroyedOrDespawned(MessageCenterMessage message)
        {
            EncounterObjectMessage encounterObjectMessage = message as EncounterObjectMessage;
            CombatHUDIconTracker trackerFromGUID = this.GetTrackerFromGUID(encounterObjectMessage.affectedObjectGuid);
            if (trackerFromGUID != null)
            {
                trackerFromGUID.Hide();
                this.RefreshAllIconHolders();
            }
        }

        /// <summary>
        /// Bar i is labelled with the initiative string for phase i+1.
        /// </summary>
        private void SetPhaseTexts()
        {
            for (int i = 0; i < 5; i++)
            {
                this.phaseBars[i].Text.SetText(AbstractActor.InitiativeToString(i + 1));
            }
        }

        private void OnInterleaveChanged(MessageCenterMessage message)
        {
            this.RefreshInterleave();
        }

        public void RefreshInterleave()
        {
            this.SetInterleaved(this.Combat.TurnDirector.IsInterleaved);
        }

        /// <summary>
        /// Returns at once when phaseTrack already matches the request. The track is shown only
        /// when interleaved and the contract type ID is not 17, or when the debug flag is set, and
        /// tracker visibility follows the track.
        /// </summary>
        public void SetInterleaved(bool newInterleaveState)
        {
            if (newInterleaveState == this.phaseTrack.activeSelf)
            {
                return;
            }

            if ((newInterleaveState && this.Combat.ActiveContract.ContractTypeValue.ID != 17) || DEBUG_ShowNonInterleavedPhases)
            {
                this.phaseTrack.SetActive(true);
                for (int i = 0; i < this.IconTrackers.Count; i++)
                {
                    this.IconTrackers[i].Visible = true;
                }
            }
            else
            {
                this.phaseTrack.SetActive(false);
                for (int i = 0; i < this.IconTrackers.Count; i++)
                {
                    this.IconTrackers[i].Visible = false;
                }
            }
        }

        /// <summary>
        /// While the targeted GUID resolves to an actor or other combatant, the track is hidden.
        /// Only an unresolved GUID lets it follow interleave.
        /// </summary>
        public void OnActorTargetedMessage(MessageCenterMessage message)
        {
            EncounterObjectMessage encounterObjectMessage = message as EncounterObjectMessage;
            ICombatant combatant = this.Combat.FindActorByGUID(encounterObjectMessage.affectedObjectGuid);
            if (combatant == null)
            {
                combatant = this.Combat.FindCombatantByGUID(encounterObjectMessage.affectedObjectGuid, false);
            }

            bool newInterleaveState = combatant == null && this.Combat.TurnDirector.IsInterleaved;

            this.SetInterleaved(newInterleaveState);
        }

        /// <summary>
        /// Brings the track back only once no targets remain in the active selection state.
        /// </summary>
        public void OnMultiTargetClearedMessage(MessageCenterMessage message)
        {
            if (this.HUD.SelectionHandler.ActiveState.AllTargetedCombatants.Count == 0)
            {
                this.SetInterleaved(this.Combat.TurnDirector.IsInterleaved);
            }
        }

        /// <summary>
        /// The coroutine belongs to this component, so the delayed refresh depends on it staying
        /// active.
        /// </summary>
        public void OnTargetClearedMessage(MessageCenterMessage message)
        {
            this.StartCoroutine(this.DelayTargetCleared());
        }

        private IEnumerator DelayTargetCleared()
        {
            // a bit hacky, but OnTargetClearedMessage occurs in the middle of processing an attack,
            // and we'd prefer to not change the interleaving state until it's done
            yield return new WaitForSeconds(1f);
            // The one-second wait uses scaled game time.
            this.SetInterleaved(this.Combat.TurnDirector.IsInterleaved);

            yield break;
        }

        /// <summary>
        /// Example: with currentPhase 3, bars 1 and 2 are shown as past, bar 3 as current, and bars
        /// 4 and 5 as future, colored by isPlayer and hostility. Nothing changes unless play is
        /// interleaved or the debug flag is set.
        /// </summary>
        private void RefreshPhaseColors(bool isPlayer, Hostility hostility)
        {
            int phase = this.currentPhase;
            if (this.Combat.TurnDirector.IsInterleaved || DEBUG_ShowNonInterleavedPhases)
            {
                for (int i = 0; i < 5; i++)
                {
                    int barPhase = i + 1;
                    if (barPhase < phase)
                    {
                        this.phaseBars[i].IndicatePastPhase();
                    }
                    else if (barPhase == phase)
                    {
                        this.phaseBars[i].IndicateCurrentPhase(isPlayer, hostility);
                    }
                    else
                    {
                        this.phaseBars[i].IndicateFuturePhase(isPlayer, hostility);
                    }
                }
            }
        }

        /// <summary>
        /// Reads the turn director's current phase, not the cached currentPhase. In non-interleaved
        /// play every phase counts as Current, and None is never returned.
        /// </summary>
        public static CombatHUDPhaseTrack.Temporality GetTemporalityForPhase(CombatGameState Combat, int phase)
        {
            if (Combat.TurnDirector.IsInterleaved)
            {
                if (phase < Combat.TurnDirector.CurrentPhase)
                {
                    return CombatHUDPhaseTrack.Temporality.Past;
                }

                if (phase == Combat.TurnDirector.CurrentPhase)
                {
                    return CombatHUDPhaseTrack.Temporality.Current;
                }

                return CombatHUDPhaseTrack.Temporality.Future;
            }
            else
            {
                return CombatHUDPhaseTrack.Temporality.Current;
            }
        }

        /// <summary>
        /// Uses the same eligibility rule as Init. An unknown GUID is logged and no tracker is
        /// made.
        /// </summary>
        public void OnUnitSpawned(MessageCenterMessage message)
        {
            UnitSpawnedMessage unitSpawnedMessage = message as UnitSpawnedMessage;
            AbstractActor abstractActor = this.Combat.FindActorByGUID(unitSpawnedMessage.affectedObjectGuid);
            if (abstractActor == null)
            {
                uiLogger.LogError("couldn't find mech by ID " + unitSpawnedMessage.affectedObjectGuid);
            }
            else
            {
                if (abstractActor.lance == null || abstractActor.team.PlayerControlsTeam || abstractActor.lance.IsAlerted)
                {
                    CombatHUDIconTracker tracker = this.AddIconTracker(abstractActor);
                    this.RefreshIconTracker(tracker);
                }
            }
        }

        /// <summary>
        /// A turn-event tracker is placed in the turn-event column for the current phase, which
        /// must be between 1 and the number of turn-event holders. Events with ShowInPhaseTrack off
        /// get no tracker.
        /// </summary>
        private void OnTurnEventAdded(MessageCenterMessage message)
        {
            var msg = message as TurnEventAddedMessage;
            TurnEvent tEvent = this.Combat.TurnDirector.FindTurnEvent(msg.affectedObjectGuid);
            if (tEvent == null)
            {
                uiLogger.LogError($"Couldn't find turn event by GUID {msg.affectedObjectGuid}");
            }
            else
            {
                if (tEvent.ShowInPhaseTrack)
                {
                    CombatHUDIconTracker tracker = AddTurnEventTracker(tEvent);
                    if (tracker.CurrentlyDisplayedPhase != Combat.TurnDirector.CurrentPhase)
                    {
                        SetTrackerTurnEventPhase(tracker, Combat.TurnDirector.CurrentPhase);
                        RefreshAllIconHolders();
                    }
                }
            }
        }

        private void OnTurnEventCompleted(MessageCenterMessage message)
        {
            var msg = message as TurnEventCompletedMessage;
            CombatHUDIconTracker tracker = GetTrackerFromGUID(msg.affectedObjectGuid);
            if (tracker != null)
            {
                // need to reparent TargetPositionObject because it lives under `ComponentRef`s GameObject,
                // which is about to get destroyed when the turn event is removed..
                tracker.TargetPositionObject.transform.SetParent(tracker.transform);
                // The tracker is deactivated, not pooled, and stays in IconTrackers;
                // RefreshAllIconHolders then hides the bar if it is empty.
                tracker.gameObject.SetActive(false);
                RefreshAllIconHolders();
            }
        }

        /// <summary>
        /// The actor's IsPhaseTracked flag guards against duplicates across Init, OnUnitSpawned and
        /// OnLanceDetected, and returns null for an actor already tracked. A new tracker comes from
        /// the pool, is registered with the UI manager and starts hidden unless play is
        /// interleaved.
        /// </summary>
        private CombatHUDIconTracker AddIconTracker(AbstractActor actor)
        {
            if (actor.IsPhaseTracked)
            {
                return null;
            }
            actor.IsPhaseTracked = true;
            CombatHUDIconTracker tracker = this.Combat.DataManager.PooledInstantiate(UIModule.GetPrefabName<CombatHUDIconTracker>(), BattleTechResourceType.UIModulePrefabs, null, null, null).GetComponent<CombatHUDIconTracker>();
            tracker.Init(this.HUD, actor);
            this.IconTrackers.Add(tracker);
            this.uiManager.AddUIModule(tracker, -1, true);
            if (this.Combat.TurnDirector == null || !this.Combat.TurnDirector.IsInterleaved)
            {
                tracker.Visible = false;
            }

            return tracker;
        }

        /// <summary>
        /// Unlike AddIconTracker, this has no duplicate guard. It uses the same pooled prefab,
        /// registration and starting visibility.
        /// </summary>
        private CombatHUDIconTracker AddTurnEventTracker(TurnEvent turnEvent)
        {
            CombatHUDIconTracker tracker = this.Combat.DataManager.PooledInstantiate(UIModule.GetPrefabName<CombatHUDIconTracker>(), BattleTechResourceType.UIModulePrefabs, null, null, null).GetComponent<CombatHUDIconTracker>();
            tracker.Init(this.HUD, turnEvent);
            this.IconTrackers.Add(tracker);
            this.uiManager.AddUIModule(tracker, -1, true);
            if (this.Combat.TurnDirector == null || !this.Combat.TurnDirector.IsInterleaved)
            {
                tracker.Visible = false;
            }

            return tracker;
        }

        /// <summary>
        /// Recolors the bars only when the active turn actor is a team; any other kind of turn
        /// actor leaves the colors as they are.
        /// </summary>
        public void RefreshUIColors()
        {
            Team team = this.Combat.TurnDirector.ActiveTurnActor as Team;
            if (team != null)
            {
                this.RefreshPhaseColors(team == this.Combat.LocalPlayerTeam, this.HostilityMatrix.GetHostilityOfLocalPlayer(team));
            }
        }

        /// <summary>
        /// Past, Current and Future are returned by GetTemporalityForPhase; None is not.
        /// </summary>
        public enum Temporality
        {
            None,
            Past,
            Current,
            Future
        }

        /// <summary>
        /// These are the target spacings for UpdateSpacing. A negative value pulls the bars of the
        /// horizontal layout together so they overlap.
        /// </summary>
        public float SpacingInterleaved = 8f;
        public float SpacingNonInterleaved = -132f;
      /// <summary>
      /// May be null; Init checks for that before each use.
      /// </summary>
      [SerializeField]
        public CombatHUDPhaseTimeClock phaseTimeClock;

        [SerializeField] private LocalizableText roundCounterText;

        [SerializeField] private HBSDOTweenButton roundCounterButton;

        /// <summary>
        /// Its active state doubles as the shown-or-hidden state that SetInterleaved compares
        /// against.
        /// </summary>
        public GameObject phaseTrack;

        /// <summary>
        /// Ordered by phase: index 0 holds phase 1.
        /// </summary>
        public GameObject[] phaseBarHolders;

        private CombatHUDPhaseBar[] phaseBars;

        /// <summary>
        /// Ordered like the phase bars. RefreshAllIconHolders turns each one on or off by whether
        /// its holder has icons.
        /// </summary>
        public GameObject[] turnEventBarHolders;

        private CombatHUDPhaseIcons[] turnEventIcons;

        private List<CombatHUDPhaseIcons> PhaseIcons = new List<CombatHUDPhaseIcons>();

        public UnityEngine.UI.HorizontalLayoutGroup LayoutGroup;

        /// <summary>
        /// The last phase from OnPhaseBegin; it stays 0 until the first phase begins.
        /// </summary>
        private int currentPhase;

        public CombatHUDActionButton retreatButton;

        public CombatHUDReserveButton reserveButton;

        public HBSDOTweenButton enemyTurnIndicator;

        public LocalizableText yourTurnText;

        public Graphic yourTurnGraphic;

        public HBSDOTweenButton enemyThinkingIndicator;

        [SerializeField]
        private HBSDOTweenButton waitingForOtherPlayerTurnIndicator;

        [SerializeField]
        private LocalizableText waitingForOtherPlayerTurnText;

        /// <summary>
        /// The backing field for ShowingReservePreview, read by GetPreviewPhase.
        /// </summary>
        private bool showingReservePreview;

        /// <summary>
        /// Holds both actor and turn-event trackers. Hidden or deactivated trackers stay in the
        /// list until OnCombatGameDestroyed pools them.
        /// </summary>
        private List<CombatHUDIconTracker> IconTrackers = new List<CombatHUDIconTracker>();

        /// <summary>
        /// Forces the track and the bar colors to show even when play is not interleaved.
        /// </summary>
        public bool DEBUG_ShowNonInterleavedPhases = false;
    }
}
