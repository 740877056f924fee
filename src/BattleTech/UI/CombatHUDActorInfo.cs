/*
 * Drives a Unity HUD panel that shows one combatant at a time, which may be an actor, a Mech or a
 * building. Init finds and initialises the child display components once, then subscribes to the
 * combat message center. Assigning DisplayedCombatant passes the new target to each child that
 * needs it and redraws the whole panel. The message handlers match a message's GUID against the
 * displayed combatant and redraw only the children that message affects. UpdateItemVisibility
 * turns child GameObjects on or off from the local player's visibility of the target, and
 * OnCombatGameDestroyed removes the subscriptions that Init added.
 */
using System;
using BattleTech;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace BattleTech.UI
{
    public class CombatHUDActorInfo : MonoBehaviour
    {
        /// <summary>
        /// Typed views of displayedCombatant, refreshed together in the DisplayedCombatant setter.
        /// Each is null when the combatant is not of that type, so a Mech fills both displayedActor
        /// and displayedMech, and a building fills only displayedBuilding.
        /// </summary>
        private AbstractActor displayedActor;
        private Mech displayedMech;
        private Building displayedBuilding;
        private ICombatant displayedCombatant;
        /// <summary>
        /// Records whether the last ActorSelectedMessage that passed the filter in OnActorSelected
        /// named the displayed actor. A later selection of some other actor can then redraw this
        /// panel as no longer selected.
        /// </summary>
        private bool DisplayedActorWasSelected;

        public CombatGameState Combat { get; private set; }
        public CombatHUD HUD { get; private set; }

        /// <summary>
        /// The setter runs only when the reference changes, so assigning the current combatant
        /// again does not refresh anything. Each child gets the view it needs: the name display and
        /// multi-target display get the combatant, the actor displays get displayedActor (null for
        /// a building), and the explosive display gets displayedBuilding. The children are rebound
        /// before RefreshAllInfo so that the refresh reads the new target.
        /// </summary>
        public ICombatant DisplayedCombatant
        {
            get { return this.displayedCombatant; }
            set
            {
                if (this.displayedCombatant != value)
                {
                    this.displayedCombatant = value;
                    this.displayedActor = value as AbstractActor;
                    this.displayedMech = value as Mech;
                    this.displayedBuilding = value as Building;
                    if (this.NameDisplay != null)
                    {
                        this.NameDisplay.DisplayedCombatant = value;
                    }
                    if (this.LogoDisplay != null)
                    {
                        // Routed through UpdateLogoDisplay because the logo binds to the
                        // combatant's team rather than to the combatant itself.
                        this.UpdateLogoDisplay();
                    }
                    if (this.DetailsDisplay != null)
                    {
                        this.DetailsDisplay.DisplayedActor = this.displayedActor;
                    }
                    if (this.ExplosiveDisplay != null)
                    {
                        this.ExplosiveDisplay.DisplayedBuilding = this.displayedBuilding;
                    }
                    if (this.PhaseDisplay != null)
                    {
                        this.PhaseDisplay.DisplayedActor = this.displayedActor;
                    }
                    if (this.InspiredDisplay != null)
                    {
                        this.InspiredDisplay.DisplayedActor = this.displayedActor;
                    }
                    if (this.StabilityDisplay != null)
                    {
                        this.StabilityDisplay.DisplayedActor = this.displayedActor;
                    }
                    if (this.HeatDisplay != null)
                    {
                        this.HeatDisplay.DisplayedActor = this.displayedActor;
                    }
                    if (this.MarkDisplay != null)
                    {
                        this.MarkDisplay.DisplayedActor = this.displayedActor;
                    }
                    if (this.StateStack != null)
                    {
                        this.StateStack.DisplayedActor = this.displayedActor;
                    }
                    if (this.MultiTargetDisplay != null)
                    {
                        this.MultiTargetDisplay.DisplayedCombatant = this.displayedCombatant;
                    }
                    this.RefreshAllInfo();
                }
            }
        }

        public CombatHUDStructureBarPips StructureBar { get; private set; }
        public CombatHUDArmorBarPips ArmorBar { get; private set; }
        public CombatHUDActorNameDisplay NameDisplay { get; private set; }
        public CombatHUDTeamLogoDisplay LogoDisplay { get; private set; }
        public CombatHUDActorDetailsDisplay DetailsDisplay { get; private set; }
        public CombatHUDExplosiveDetailsDisplay ExplosiveDisplay { get; private set; }
        public CombatHUDPhaseDisplay PhaseDisplay { get; private set; }
        public CombatHUDInspiredDisplay InspiredDisplay { get; private set; }
        public CombatHUDStabilityDisplay StabilityDisplay { get; private set; }
        public CombatHUDEvasiveBarPips EvasiveDisplay { get; private set; }
        public CombatHUDStealthBarPips StealthDisplay { get; private set; }
        public CombatHUDHeatDisplay HeatDisplay { get; private set; }
        public CombatHUDMarkDisplay MarkDisplay { get; private set; }
        /// <summary>
        /// Unlike the other children these are private. Outside code reaches the state stack only
        /// through the Set…Bypass and Set…Active methods at the end.
        /// </summary>
        private CombatHUDStateStack StateStack { get; set; }
        private CombatHUDMultiTargetDisplay MultiTargetDisplay { get; set; }

        /// <summary>
        /// Call this once before the panel receives messages, because SubscribeToMessages uses
        /// Combat.MessageCenter. Each GetComponentInChildren call passes true so inactive children
        /// are found too, which matters because UpdateItemVisibility deactivates them. A child that
        /// isn't present stays null, and almost every later use checks for that. The phase,
        /// inspired, stability, heat and mark displays also receive the CombatGameState.
        /// </summary>
        public void Init(CombatGameState Combat, CombatHUD HUD)
        {
            this.Combat = Combat;
            this.HUD = HUD;

            this.ArmorBar = base.GetComponentInChildren<CombatHUDArmorBarPips>(true);
            if (this.ArmorBar != null)
            {
                this.ArmorBar.Init(HUD);
            }
            this.StructureBar = base.GetComponentInChildren<CombatHUDStructureBarPips>(true);
            if (this.StructureBar != null)
            {
                this.StructureBar.Init(HUD);
            }
            this.NameDisplay = base.GetComponentInChildren<CombatHUDActorNameDisplay>(true);
            if (this.NameDisplay != null)
            {
                this.NameDisplay.Init(HUD);
            }
            this.LogoDisplay = base.GetComponentInChildren<CombatHUDTeamLogoDisplay>(true);
            if (this.LogoDisplay != null)
            {
                this.LogoDisplay.Init(HUD);
            }
            this.DetailsDisplay = base.GetComponentInChildren<CombatHUDActorDetailsDisplay>(true);
            if (this.DetailsDisplay != null)
            {
                this.DetailsDisplay.Init(HUD);
            }
            this.ExplosiveDisplay = base.GetComponentInChildren<CombatHUDExplosiveDetailsDisplay>(true);
            if (this.ExplosiveDisplay != null)
            {
                this.ExplosiveDisplay.Init(HUD);
            }
            this.PhaseDisplay = base.GetComponentInChildren<CombatHUDPhaseDisplay>(true);
            if (this.PhaseDisplay != null)
            {
                this.PhaseDisplay.Init(Combat, HUD);
            }
            this.InspiredDisplay = base.GetComponentInChildren<CombatHUDInspiredDisplay>(true);
            if (this.InspiredDisplay != null)
            {
                this.InspiredDisplay.Init(Combat, HUD);
            }
            this.StabilityDisplay = base.GetComponentInChildren<CombatHUDStabilityDisplay>(true);
            if (this.StabilityDisplay != null)
            {
                this.StabilityDisplay.Init(Combat, HUD);
            }
            this.EvasiveDisplay = base.GetComponentInChildren<CombatHUDEvasiveBarPips>(true);
            if (this.EvasiveDisplay != null)
            {
                this.EvasiveDisplay.Init(HUD);
            }
            this.StealthDisplay = base.GetComponentInChildren<CombatHUDStealthBarPips>(true);
            if (this.StealthDisplay != null)
            {
                this.StealthDisplay.Init(HUD);
            }
            this.HeatDisplay = base.GetComponentInChildren<CombatHUDHeatDisplay>(true);
            if (this.HeatDisplay != null)
            {
                this.HeatDisplay.Init(Combat, HUD);
            }
            this.MarkDisplay = base.GetComponentInChildren<CombatHUDMarkDisplay>(true);
            if (this.MarkDisplay != null)
            {
                this.MarkDisplay.Init(Combat, HUD);
            }
            this.StateStack = base.GetComponentInChildren<CombatHUDStateStack>(true);
            if (this.StateStack != null)
            {
                this.StateStack.Init(HUD);
            }
            this.MultiTargetDisplay = base.GetComponentInChildren<CombatHUDMultiTargetDisplay>(true);
            if (this.MultiTargetDisplay != null)
            {
                this.MultiTargetDisplay.Init(HUD);
            }
            // Subscription comes last, so no handler runs before every child reference has been
            // looked up.
            this.SubscribeToMessages(true);
        }
        /// <summary>
        /// Pairs with Init. It removes the same handlers, so Combat must still be the instance that
        /// Init was given.
        /// </summary>
        public void OnCombatGameDestroyed()
        {
            this.SubscribeToMessages(false);
        }
        /// <summary>
        /// A single routine both adds and removes (shouldAdd), which keeps the subscribe and
        /// unsubscribe lists from drifting apart. The four target-related message types share
        /// OnTargetChange, which tells them apart by MessageType.
        /// </summary>
        protected virtual void SubscribeToMessages(bool shouldAdd)
        {
            this.Combat.MessageCenter.Subscribe(MessageCenterMessageType.OnTurnActorActivateComplete, new ReceiveMessageCenterMessage(this.OnTurnActorActivateComplete), shouldAdd);
            this.Combat.MessageCenter.Subscribe(MessageCenterMessageType.PlayerVisibilityChanged, new ReceiveMessageCenterMessage(this.OnVisibilityChanged), shouldAdd);
            this.Combat.MessageCenter.Subscribe(MessageCenterMessageType.FloatieMessage, new ReceiveMessageCenterMessage(this.OnFloatie), shouldAdd);
            this.Combat.MessageCenter.Subscribe(MessageCenterMessageType.OnStabilityChanged, new ReceiveMessageCenterMessage(this.OnStabilityChanged), shouldAdd);
            this.Combat.MessageCenter.Subscribe(MessageCenterMessageType.OnHeatChanged, new ReceiveMessageCenterMessage(this.OnHeatChanged), shouldAdd);
            this.Combat.MessageCenter.Subscribe(MessageCenterMessageType.OnPhaseBegin, new ReceiveMessageCenterMessage(this.OnPhaseBegin), shouldAdd);
            this.Combat.MessageCenter.Subscribe(MessageCenterMessageType.OnActorPhaseInfoChanged, new ReceiveMessageCenterMessage(this.OnActorPhaseInfoChanged), shouldAdd);
            this.Combat.MessageCenter.Subscribe(MessageCenterMessageType.ActorSelectedMessage, new ReceiveMessageCenterMessage(this.OnActorSelected), shouldAdd);
            this.Combat.MessageCenter.Subscribe(MessageCenterMessageType.ActorDeselectedMessage, new ReceiveMessageCenterMessage(this.OnActorDeselected), shouldAdd);
            this.Combat.MessageCenter.Subscribe(MessageCenterMessageType.OnAbilityConfirmed, new ReceiveMessageCenterMessage(this.OnAbilityConfirmed), shouldAdd);
            // The two multi-target messages reach the final else branch of OnTargetChange and get
            // a plain evasive refresh.
            this.Combat.MessageCenter.Subscribe(MessageCenterMessageType.ActorMultiTargetedMessage, new ReceiveMessageCenterMessage(this.OnTargetChange), shouldAdd);
            this.Combat.MessageCenter.Subscribe(MessageCenterMessageType.ActorMultiTargetClearedMessage, new ReceiveMessageCenterMessage(this.OnTargetChange), shouldAdd);
            this.Combat.MessageCenter.Subscribe(MessageCenterMessageType.ActorTargetedMessage, new ReceiveMessageCenterMessage(this.OnTargetChange), shouldAdd);
            this.Combat.MessageCenter.Subscribe(MessageCenterMessageType.TargetClearedMessage, new ReceiveMessageCenterMessage(this.OnTargetChange), shouldAdd);
            this.Combat.MessageCenter.Subscribe(MessageCenterMessageType.OnTakeDamage, new ReceiveMessageCenterMessage(this.OnTakeDamage), shouldAdd);
            this.Combat.MessageCenter.Subscribe(MessageCenterMessageType.OnAttackComplete, new ReceiveMessageCenterMessage(this.OnAttackComplete), shouldAdd);
            this.Combat.MessageCenter.Subscribe(MessageCenterMessageType.OnRoundBegin, new ReceiveMessageCenterMessage(this.OnRoundBegin), shouldAdd);
            this.Combat.MessageCenter.Subscribe(MessageCenterMessageType.OnEvasiveChanged, new ReceiveMessageCenterMessage(this.OnEvasiveChanged), shouldAdd);
            this.Combat.MessageCenter.Subscribe(MessageCenterMessageType.OnStealthChanged, new ReceiveMessageCenterMessage(this.OnStealthChanged), shouldAdd);
            this.Combat.MessageCenter.Subscribe(MessageCenterMessageType.OnUnsteadyChanged, new ReceiveMessageCenterMessage(this.OnUnsteadyChanged), shouldAdd);
            this.Combat.MessageCenter.Subscribe(MessageCenterMessageType.OnCombatantSwitchedTeams, new ReceiveMessageCenterMessage(this.OnCombatantSwitchedTeams), shouldAdd);
        }
        /// <summary>
        /// Redraws every child from the current combatant. Armor and structure use ShowNewSummary
        /// with both current and max values, which fits a panel that may just have switched to a
        /// combatant with different maxima. Ends with UpdateItemVisibility, so show and hide
        /// decisions always follow the freshest data.
        /// </summary>
        protected void RefreshAllInfo()
        {
            if (this.ArmorBar != null && this.displayedCombatant != null)
            {
                this.ArmorBar.ShowNewSummary(this.displayedCombatant.SummaryArmorCurrent, this.displayedCombatant.SummaryArmorMax, false);
            }
            if (this.StructureBar != null && this.displayedCombatant != null)
            {
                this.StructureBar.ShowNewSummary(this.displayedCombatant.SummaryStructureCurrent, this.displayedCombatant.SummaryStructureMax, this.displayedCombatant.IsAnyStructureExposed);
            }
            if (this.NameDisplay != null)
            {
                this.NameDisplay.RefreshInfo();
            }
            if (this.LogoDisplay != null)
            {
                this.LogoDisplay.RefreshInfo();
            }
            if (this.DetailsDisplay != null)
            {
                this.DetailsDisplay.RefreshInfo();
            }
            if (this.ExplosiveDisplay != null)
            {
                this.ExplosiveDisplay.RefreshInfo();
            }
            if (this.PhaseDisplay != null)
            {
                this.PhaseDisplay.RefreshInfo();
            }
            if (this.InspiredDisplay != null)
            {
                this.InspiredDisplay.RefreshInfo();
            }
            if (this.StabilityDisplay != null)
            {
                this.StabilityDisplay.RefreshInfo();
            }
            if (this.EvasiveDisplay != null)
            {
                // Evasive and stealth pips only exist for actors. For a building or for no
                // combatant, the bars are reset to empty placeholders instead of being left
                // showing the previous actor.
                if (this.displayedActor != null)
                {
                    RefreshEvasiveDisplay();
                }
                else
                {
                    // For example, a building shows 0 of 1 evasive pips, so the bar is empty.
                    this.EvasiveDisplay.ShowNewActorEvasive(0f, 1f);
                }
            }
            if (this.StealthDisplay != null)
            {
                if (this.displayedActor != null)
                {
                    this.StealthDisplay.ShowNewActorStealth(this.displayedActor.StealthPipsCurrent, this.displayedActor.StealthPipsTotal);
                }
                else
                {
                    // Keeps the stealth bar's own pip count as the total, so the empty bar keeps
                    // its size.
                    this.StealthDisplay.ShowNewActorStealth(0f, this.StealthDisplay.PipCount);
                }
            }
            if (this.HeatDisplay != null)
            {
                this.HeatDisplay.RefreshInfo();
            }
            if (this.MarkDisplay != null)
            {
                this.MarkDisplay.RefreshInfo();
            }
            if (this.MultiTargetDisplay != null)
            {
                this.MultiTargetDisplay.RefreshInfo();
            }
            this.UpdateItemVisibility();
        }
        /// <summary>
        /// Calls HeatDisplay directly with no null check, so it relies on Init having found a heat
        /// display child. The same holds for the stability version below.
        /// </summary>
        public void RefreshPredictedHeatInfo()
        {
            this.HeatDisplay.RefreshPredictedInfo();
        }
        public void RefreshPredictedStabilityInfo()
        {
            this.StabilityDisplay.RefreshPredictedInfo();
        }
        /// <summary>
        /// First works out a VisibilityLevel: None when there is no combatant, LOSFull when forced
        /// visible or for actors on a team the local player is friendly with, and otherwise the
        /// local player team's visibility to the building or actor. That level then picks one of
        /// three layouts: full, partial or hidden.
        /// </summary>
        private void UpdateItemVisibility()
        {
            VisibilityLevel visibilityLevel = VisibilityLevel.None;
            if (this.displayedCombatant != null)
            {
                if (this.displayedCombatant.IsForcedVisible)
                {
                    visibilityLevel = VisibilityLevel.LOSFull;
                }
                else if (this.displayedBuilding != null)
                {
                    visibilityLevel = this.Combat.LocalPlayerTeam.VisibilityToTarget(this.displayedBuilding);
                }
                else if (this.displayedActor != null)
                {
                    if (this.Combat.HostilityMatrix.IsLocalPlayerFriendly(this.displayedActor.team))
                    {
                        visibilityLevel = VisibilityLevel.LOSFull;
                    }
                    else
                    {
                        visibilityLevel = this.Combat.LocalPlayerTeam.VisibilityToTarget(this.displayedActor);
                    }
                }
            }
            // Full layout. For example, an actor that is not a Mech, seen at LOSFull, shows name,
            // logo, bars, details, phase, inspired, mark and state stack, but stability and heat
            // stay off because those are shown only for Mechs.
            if (visibilityLevel == VisibilityLevel.LOSFull || visibilityLevel == VisibilityLevel.BlipGhost)
            {
                this.SetGOActive(this.NameDisplay, true);
                this.SetGOActive(this.LogoDisplay, true);
                this.SetGOActive(this.ArmorBar, true);
                this.SetGOActive(this.StructureBar, true);
                if (this.displayedActor != null)
                {
                    this.SetGOActive(this.DetailsDisplay, true);
                    this.SetGOActive(this.PhaseDisplay, true);
                    this.SetGOActive(this.InspiredDisplay, true);
                    if (this.displayedMech != null)
                    {
                        this.SetGOActive(this.StabilityDisplay, true);
                        this.SetGOActive(this.HeatDisplay, true);
                    }
                    else
                    {
                        this.SetGOActive(this.StabilityDisplay, false);
                        this.SetGOActive(this.HeatDisplay, false);
                    }
                    this.SetGOActive(this.MarkDisplay, true);
                    this.SetGOActive(this.StateStack, true);
                }
                else
                {
                    this.SetGOActive(this.DetailsDisplay, false);
                    this.SetGOActive(this.PhaseDisplay, false);
                    this.SetGOActive(this.InspiredDisplay, false);
                    this.SetGOActive(this.StabilityDisplay, false);
                    this.SetGOActive(this.HeatDisplay, false);
                    this.SetGOActive(this.MarkDisplay, false);
                    this.SetGOActive(this.StateStack, false);
                }
                if (this.displayedBuilding != null)
                {
                    // The explosive details show only for buildings that report
                    // IsExplodingBuilding. Each layout branch returns straight after its last
                    // toggle.
                    this.SetGOActive(this.ExplosiveDisplay, this.displayedBuilding.IsExplodingBuilding());
                    return;
                }
                this.SetGOActive(this.ExplosiveDisplay, false);
                return;
            }
            else if (visibilityLevel > VisibilityLevel.None)
            {
                this.SetGOActive(this.NameDisplay, true);
                if (this.displayedBuilding != null)
                {
                    this.SetGOActive(this.ArmorBar, true);
                    this.SetGOActive(this.StructureBar, true);
                }
                else
                {
                    this.SetGOActive(this.ArmorBar, false);
                    this.SetGOActive(this.StructureBar, false);
                }
                if (this.displayedActor != null)
                {
                    this.SetGOActive(this.PhaseDisplay, true);
                }
                else
                {
                    this.SetGOActive(this.PhaseDisplay, false);
                }
                this.SetGOActive(this.DetailsDisplay, false);
                this.SetGOActive(this.InspiredDisplay, false);
                this.SetGOActive(this.StabilityDisplay, false);
                this.SetGOActive(this.HeatDisplay, false);
                this.SetGOActive(this.MarkDisplay, false);
                this.SetGOActive(this.StateStack, false);
                if (this.displayedBuilding != null)
                {
                    this.SetGOActive(this.ExplosiveDisplay, this.displayedBuilding.IsExplodingBuilding());
                    return;
                }
                this.SetGOActive(this.ExplosiveDisplay, false);
                return;
            }
            else
            {
                // With no visibility at all, buildings still show name, logo, bars and explosive
                // status. Actors, or no combatant, hide everything.
                if (this.displayedBuilding != null)
                {
                    this.SetGOActive(this.NameDisplay, true);
                    this.SetGOActive(this.LogoDisplay, true);
                    this.SetGOActive(this.ArmorBar, true);
                    this.SetGOActive(this.StructureBar, true);
                    this.SetGOActive(this.ExplosiveDisplay, this.displayedBuilding.IsExplodingBuilding());
                }
                else
                {
                    this.SetGOActive(this.NameDisplay, false);
                    this.SetGOActive(this.LogoDisplay, false);
                    this.SetGOActive(this.ArmorBar, false);
                    this.SetGOActive(this.StructureBar, false);
                    this.SetGOActive(this.ExplosiveDisplay, false);
                }
                this.SetGOActive(this.DetailsDisplay, false);
                this.SetGOActive(this.PhaseDisplay, false);
                this.SetGOActive(this.InspiredDisplay, false);
                this.SetGOActive(this.StabilityDisplay, false);
                this.SetGOActive(this.HeatDisplay, false);
                this.SetGOActive(this.MarkDisplay, false);
                this.SetGOActive(this.StateStack, false);
                return;
            }
        }
        /// <summary>
        /// Tolerates a missing child and calls SetActive only when the requested state differs from
        /// activeSelf, so repeated visibility passes cost nothing when nothing changes.
        /// </summary>
        private void SetGOActive(MonoBehaviour target, bool active)
        {
            if (target != null && target.gameObject.activeSelf != active)
            {
                target.gameObject.SetActive(active);
            }
        }
        /// <summary>
        /// The GUID is compared only when the message says it has an acting object.
        /// </summary>
        public void OnActorPhaseInfoChanged(MessageCenterMessage message)
        {
            ActorPhaseInfoChanged actorPhaseInfoChanged = message as ActorPhaseInfoChanged;
            if (this.displayedActor != null && actorPhaseInfoChanged.HasActingObject && actorPhaseInfoChanged.actingObjectGuid == this.displayedActor.GUID && this.PhaseDisplay != null)
            {
                this.PhaseDisplay.RefreshInfo();
            }
        }
        /// <summary>
        /// When the displayed actor finishes activating, the phase, inspired and mark indicators
        /// are redrawn, since those are the parts tied to its turn.
        /// </summary>
        public void OnTurnActorActivateComplete(MessageCenterMessage message)
        {
            TurnActorActivateCompleteMessage turnActorActivateCompleteMessage = message as TurnActorActivateCompleteMessage;
            if (this.displayedActor != null && turnActorActivateCompleteMessage.ActorGUID == this.displayedActor.GUID)
            {
                if (this.PhaseDisplay != null)
                {
                    this.PhaseDisplay.RefreshInfo();
                }
                if (this.InspiredDisplay != null)
                {
                    this.InspiredDisplay.RefreshInfo();
                }
                if (this.MarkDisplay != null)
                {
                    this.MarkDisplay.RefreshInfo();
                }
            }
        }
        /// <summary>
        /// No GUID filter here. Every round start redraws the mark display of whichever actor is
        /// shown.
        /// </summary>
        public void OnRoundBegin(MessageCenterMessage message)
        {
            if (this.displayedActor != null && this.MarkDisplay != null)
            {
                this.MarkDisplay.RefreshInfo();
            }
        }
        /// <summary>
        /// Visibility is recomputed first so that the name, logo and phase displays are active in
        /// the right layout before they redraw.
        /// </summary>
        private void OnVisibilityChanged(MessageCenterMessage message)
        {
            PlayerVisibilityChangedMessage playerVisibilityChangedMessage = message as PlayerVisibilityChangedMessage;
            if (this.displayedCombatant != null && playerVisibilityChangedMessage.affectedObjectGuid == this.displayedCombatant.GUID)
            {
                this.UpdateItemVisibility();
                if (this.NameDisplay != null)
                {
                    this.NameDisplay.RefreshInfo();
                }
                if (this.LogoDisplay != null)
                {
                    this.LogoDisplay.RefreshInfo();
                }
                if (this.PhaseDisplay != null)
                {
                    this.PhaseDisplay.RefreshInfo();
                }
            }
        }
        /// <summary>
        /// Maps the floatie kind to the one child it affects: armor damage to the armor bar,
        /// structure damage or a critical hit to the structure bar, inspiration to the inspired
        /// display, and a debuff to the mark display. The bars use UpdateSummary with the current
        /// value only, because damage leaves the maxima set by RefreshAllInfo unchanged.
        /// </summary>
        private void OnFloatie(MessageCenterMessage message)
        {
            FloatieMessage floatieMessage = message as FloatieMessage;
            if (this.displayedCombatant != null && floatieMessage.affectedObjectGuid == this.displayedCombatant.GUID)
            {
                if (this.ArmorBar != null && floatieMessage.nature == FloatieMessage.MessageNature.ArmorDamage)
                {
                    this.ArmorBar.UpdateSummary(this.displayedCombatant.SummaryArmorCurrent, false);
                }
                if (this.StructureBar != null && (floatieMessage.nature == FloatieMessage.MessageNature.StructureDamage || floatieMessage.nature == FloatieMessage.MessageNature.CriticalHit))
                {
                    this.StructureBar.UpdateSummary(this.displayedCombatant.SummaryStructureCurrent, this.displayedCombatant.IsAnyStructureExposed);
                }
                if (this.InspiredDisplay != null && floatieMessage.nature == FloatieMessage.MessageNature.Inspiration)
                {
                    this.InspiredDisplay.RefreshInfo();
                }
                if (this.MarkDisplay != null && floatieMessage.nature == FloatieMessage.MessageNature.Debuff)
                {
                    this.MarkDisplay.RefreshInfo();
                }
            }
        }
        /// <summary>
        /// Confirming an ability on the displayed actor can change its marks, so only the mark
        /// display is redrawn.
        /// </summary>
        private void OnAbilityConfirmed(MessageCenterMessage message)
        {
            AbilityMessage abilityMessage = message as AbilityMessage;
            if (this.displayedActor != null && abilityMessage.affectedObjectGuid == this.displayedActor.GUID && this.MarkDisplay != null)
            {
                this.MarkDisplay.RefreshInfo();
            }
        }
        private void OnStabilityChanged(MessageCenterMessage message)
        {
            StabilityChangedMessage stabilityChangedMessage = message as StabilityChangedMessage;
            if (this.displayedActor != null && stabilityChangedMessage.affectedObjectGuid == this.displayedActor.GUID && this.StabilityDisplay != null)
            {
                this.StabilityDisplay.RefreshInfo();
            }
        }
        /// <summary>
        /// Shows either the actor's real evasive pips or a predicted count for a planned move.
        /// isSelected overrides the HUD.SelectedActor check when given. The targeted flag passed to
        /// CacheActorData is true when the displayed combatant is HUD.SelectedTarget with a GUID
        /// other than oldGUID, or when its GUID equals overrideGUID. The &amp;&amp; is evaluated
        /// before the ||.
        /// </summary>
        public void RefreshEvasiveDisplay(string overrideGUID = null, string oldGUID = null, bool? isSelected = default(bool?), bool fromActorTargetedMessage = false)
        {
            if (this.EvasiveDisplay == null || this.displayedActor == null)
            {
                return;
            }
            // Selection messages pass isSelected explicitly because at that moment the HUD's
            // selected actor may not describe the change being handled.
            bool selected = isSelected == null ? this.HUD.SelectedActor == this.displayedActor : (bool)isSelected;
            this.EvasiveDisplay.CacheActorData(this.displayedActor, (this.HUD.SelectedTarget == this.displayedCombatant && this.HUD.SelectedTarget.GUID != oldGUID || this.displayedCombatant.GUID == overrideGUID), selected);

            // A prediction is shown only when all three conditions hold: the displayed actor is
            // selected, the active selection state is Move or Jump, and the call comes from an
            // ActorTargetedMessage. Every other path shows the actor's current pips.
            if (selected && this.HUD.SelectionHandler.ActiveState != null &&
                (this.HUD.SelectionHandler.ActiveState.SelectionType == SelectionType.Move || this.HUD.SelectionHandler.ActiveState.SelectionType == SelectionType.Jump) &&
                fromActorTargetedMessage)
            {
                int predictedEvasionPips;
                if (this.HUD.SelectionHandler.ActiveState.SelectionType == SelectionType.Move)
                {
                    // For a walk, the predicted distance is the length of the waypoint list
                    // extracted from the current pathing result, starting at the actor's current
                    // position, so it follows the route rather than the straight line.
                    float predictedDistance = WayPoint.GetDistFromWaypointList(this.displayedActor.CurrentPosition, ActorMovementSequence.ExtractWaypointsFromPath(this.displayedActor, this.displayedActor.Pathing.CurrentPath, this.displayedActor.Pathing.ResultDestination, null, this.displayedActor.Pathing.MoveType));
                    predictedEvasionPips = this.displayedActor.GetEvasivePipsResult(predictedDistance, false, false, true);
                } 
                else
                {
                    // For a jump, the distance is the straight line from the current position to
                    // the jump destination. The two paths also pass different flag combinations to
                    // GetEvasivePipsResult.
                    float predictedDistance = Vector3.Distance(this.displayedActor.CurrentPosition, this.displayedActor.JumpPathing.ResultDestination);
                    predictedEvasionPips = this.displayedActor.GetEvasivePipsResult(predictedDistance, true, false, false);
                }
                // The predicted count is passed as both current and total. For example, a
                // prediction of 3 draws 3 of 3 pips.
                this.EvasiveDisplay.ShowNewActorEvasive(predictedEvasionPips, predictedEvasionPips);
            }
            else 
            {
                this.EvasiveDisplay.ShowNewActorEvasive(this.displayedActor.EvasivePipsCurrent, this.displayedActor.EvasivePipsTotal);

            }

        }
        /// <summary>
        /// Uses the default arguments, so selection comes from HUD.SelectedActor and no prediction
        /// is shown.
        /// </summary>
        private void OnEvasiveChanged(MessageCenterMessage message)
        {
            EvasiveChangedMessage evasiveChangedMessage = message as EvasiveChangedMessage;
            if (this.displayedActor != null && evasiveChangedMessage.affectedObjectGuid == this.displayedActor.GUID && this.EvasiveDisplay != null)
            {
                this.RefreshEvasiveDisplay();
            }
        }
        private void OnStealthChanged(MessageCenterMessage message)
        {
            StealthChangedMessage stealthChangedMessage = message as StealthChangedMessage;
            if (this.displayedActor != null && stealthChangedMessage.affectedObjectGuid == this.displayedActor.GUID && this.StealthDisplay != null)
            {
                // When the total pip count has changed, compared with Mathf.Approximately because
                // the totals are floats, the bar is rebuilt with ShowNewActorStealth. The return
                // stops the incremental update below from running after a rebuild.
                if (!Mathf.Approximately(this.StealthDisplay.TotalPips, this.displayedActor.StealthPipsTotal))
                {
                    this.StealthDisplay.ShowNewActorStealth(this.displayedActor.StealthPipsCurrent, this.displayedActor.StealthPipsTotal);
                    return;
                }
                this.StealthDisplay.UpdateStealth(this.displayedActor.StealthPipsCurrent, this.displayedActor.StealthPipsCurrent, false);
            }
        }
        /// <summary>
        /// Unsteady status is drawn by the stability display, so it gets the same refresh as a
        /// stability change.
        /// </summary>
        private void OnUnsteadyChanged(MessageCenterMessage message)
        {
            UnsteadyChangedMessage unsteadyChangedMessage = message as UnsteadyChangedMessage;
            if (this.displayedActor != null && unsteadyChangedMessage.affectedObjectGuid == this.displayedActor.GUID && this.StabilityDisplay != null)
            {
                this.StabilityDisplay.RefreshInfo();
            }
        }
        private void OnHeatChanged(MessageCenterMessage message)
        {
            HeatChangedMessage heatChangedMessage = message as HeatChangedMessage;
            if (this.displayedActor != null && heatChangedMessage.affectedObjectGuid == this.displayedActor.GUID && this.HeatDisplay != null)
            {
                this.HeatDisplay.RefreshInfo();
            }
        }
        /// <summary>
        /// No filter. Every phase start redraws the phase display for whatever is shown.
        /// </summary>
        public void OnPhaseBegin(MessageCenterMessage message)
        {
            if (this.PhaseDisplay != null)
            {
                this.PhaseDisplay.RefreshInfo();
            }
        }
        /// <summary>
        /// Runs when the message names the displayed actor, or when the displayed actor was the
        /// previously selected one. For example, with panel showing A: A is selected, so the flag
        /// becomes true; then B is selected, the GUIDs differ but the flag lets the handler run,
        /// the evasive bar redraws with isSelected false, and the flag resets to false.
        /// </summary>
        public void OnActorSelected(MessageCenterMessage message)
        {
            ActorSelectedMessage actorSelectedMessage = message as ActorSelectedMessage;
            if (this.displayedActor != null && (actorSelectedMessage.affectedObjectGuid == this.displayedActor.GUID || this.DisplayedActorWasSelected))
            {
                if (this.EvasiveDisplay != null)
                {
                    // Passes the selection state from the message rather than reading it from the
                    // HUD.
                    this.RefreshEvasiveDisplay(null, null, actorSelectedMessage.affectedObjectGuid == this.displayedActor.GUID);
                }

                this.DisplayedActorWasSelected = actorSelectedMessage.affectedObjectGuid == this.displayedActor.GUID;
            }
        }
        /// <summary>
        /// Mirrors the selection path: the phase, inspired and evasive displays redraw as
        /// unselected, and the flag is cleared so a later selection of another actor doesn't redraw
        /// this panel again.
        /// </summary>
        public void OnActorDeselected(MessageCenterMessage message)
        {
            ActorDeselectedMessage actorDeselectedMessage = message as ActorDeselectedMessage;
            if (this.displayedActor != null && actorDeselectedMessage.affectedObjectGuid == this.displayedActor.GUID)
            {
                if (this.PhaseDisplay != null)
                {
                    this.PhaseDisplay.RefreshInfo();
                }
                if (this.InspiredDisplay != null)
                {
                    this.InspiredDisplay.RefreshInfo();
                }
                if (this.EvasiveDisplay != null)
                {
                    this.RefreshEvasiveDisplay(null, null, false);
                }

                this.DisplayedActorWasSelected = false;
            }
        }
        /// <summary>
        /// Casts directly to EncounterObjectMessage. All four subscribed target messages refresh
        /// the multi-target display first, whatever is being shown.
        /// </summary>
        public void OnTargetChange(MessageCenterMessage message)
        {
            EncounterObjectMessage encounterObjectMessage = (EncounterObjectMessage)message;
            if (this.MultiTargetDisplay != null)
            {
                this.MultiTargetDisplay.RefreshInfo();
            }
            if (this.displayedActor != null)
            {
                if (message.MessageType == MessageCenterMessageType.ActorTargetedMessage)
                {
                    // Passes the newly targeted GUID as overrideGUID and the HUD's current target
                    // GUID as oldGUID. This sets the targeted flag for the new target and turns on
                    // the move or jump prediction through fromActorTargetedMessage.
                    this.RefreshEvasiveDisplay(encounterObjectMessage.affectedObjectGuid, HUD.SelectedTarget == null ? null : HUD.SelectedTarget.GUID, null, true);
                    return;
                }
                else if (message.MessageType == MessageCenterMessageType.TargetClearedMessage)
                {
                    // With no override, and oldGUID set to the current target, the targeted test
                    // fails even if this actor is the current target, and isSelected is forced to
                    // false.
                    this.RefreshEvasiveDisplay(null, this.HUD.SelectedTarget == null ? null : this.HUD.SelectedTarget.GUID, false);
                    return;
                }
                else
                {
                    this.RefreshEvasiveDisplay();
                }
            }
        }
        /// <summary>
        /// Uses as with a null check, and requires HasAffectedObject, before comparing GUIDs.
        /// </summary>
        public void OnTakeDamage(MessageCenterMessage message)
        {
            if (this.displayedCombatant != null)
            {
                TakeDamageMessage takeDamageMessage = message as TakeDamageMessage;
                if (takeDamageMessage != null && takeDamageMessage.HasAffectedObject && takeDamageMessage.affectedObjectGuid == this.displayedCombatant.GUID)
                {
                    this.UpdateForDamage();
                }
            }
        }
        /// <summary>
        /// The damage update runs only when this combatant was the attack's chosen target, compared
        /// by reference. The evasive refresh runs after any attack while something is displayed,
        /// and RefreshEvasiveDisplay returns early for non-actors.
        /// </summary>
        private void OnAttackComplete(MessageCenterMessage message)
        {
            if (this.displayedCombatant != null)
            {
                AttackCompleteMessage attackCompleteMessage = message as AttackCompleteMessage;
                if (attackCompleteMessage != null && attackCompleteMessage.attackSequence != null && attackCompleteMessage.attackSequence.chosenTarget == this.displayedCombatant)
                {
                    this.UpdateForDamage();
                }

                this.RefreshEvasiveDisplay();
            }
        }

        /// <summary>
        /// A team switch only changes the logo, so only the logo is rebound.
        /// </summary>
        private void OnCombatantSwitchedTeams(MessageCenterMessage message)
        {
            CombatantSwitchedTeams combatantSwitchedMessage = message as CombatantSwitchedTeams;

            if (this.DisplayedCombatant != null && this.DisplayedCombatant.GUID == combatantSwitchedMessage.CombatantGuid)
            {
                if (this.LogoDisplay != null)
                {
                    this.UpdateLogoDisplay();
                }
            }
        }

        /// <summary>
        /// Writes to LogoDisplay without a null check, so every caller checks it first. A null
        /// combatant clears the team.
        /// </summary>
        private void UpdateLogoDisplay()
        {
            if (this.displayedCombatant != null)
            {
                this.LogoDisplay.DisplayedTeam = this.displayedCombatant.team;
            }
            else
            {
                this.LogoDisplay.DisplayedTeam = null;
            }
        }

        /// <summary>
        /// Shared by OnTakeDamage and OnAttackComplete. It updates current armor and structure
        /// only, and refreshes details only for actors, since DetailsDisplay is bound to
        /// displayedActor.
        /// </summary>
        private void UpdateForDamage()
        {
            if (this.ArmorBar != null)
            {
                this.ArmorBar.UpdateSummary(this.displayedCombatant.SummaryArmorCurrent, false);
            }
            if (this.StructureBar != null)
            {
                this.StructureBar.UpdateSummary(this.displayedCombatant.SummaryStructureCurrent, this.displayedCombatant.IsAnyStructureExposed);
            }
            if (this.DetailsDisplay != null && this.displayedActor != null)
            {
                this.DetailsDisplay.RefreshInfo();
            }
        }

        /// <summary>
        /// These four setters put the guarded/cover or evasive icon of the state stack into the
        /// Bypassed or Active state. Each does nothing when no state stack child was found.
        /// </summary>
        public void SetGuardedBypass()
        {
            if (this.StateStack != null)
            {
                this.StateStack.GuardedAndCoverState = CombatHUDStateStack.StackIconState.Bypassed;
            }
        }

        /// <summary>
        /// Same pattern as SetGuardedBypass, applied to the evasive icon.
        /// </summary>
        public void SetEvasiveBypass()
        {
            if (this.StateStack != null)
            {
                this.StateStack.EvasiveState = CombatHUDStateStack.StackIconState.Bypassed;
            }
        }

        /// <summary>
        /// Sets the guarded/cover icon to Active, the counterpart of SetGuardedBypass.
        /// </summary>
        public void SetGuardedActive()
        {
            if (this.StateStack != null)
            {
                this.StateStack.GuardedAndCoverState = CombatHUDStateStack.StackIconState.Active;
            }
        }

        /// <summary>
        /// Sets the evasive icon to Active, the counterpart of SetEvasiveBypass.
        /// </summary>
        public void SetEvasiveActive()
        {
            if (this.StateStack != null)
            {
                this.StateStack.EvasiveState = CombatHUDStateStack.StackIconState.Active;
            }
        }
    }
}
