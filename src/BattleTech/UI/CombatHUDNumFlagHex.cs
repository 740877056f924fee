/*
 * Draws the in-world flag over a combatant and sets its highlight from selection, targeting and
 * pending orders. Init gathers the child colorized elements, actor info panel, objective display
 * and life-bar pip groups, and runs the base setup that subscribes to messages. Each LateUpdate
 * first runs the base visibility, hover and positioning pass. Then, on throttled frames and only
 * for actors, it refreshes the spotter and stealth indicators while the actor is on screen and
 * recomputes the unhovered state. SetTweenState keeps the main tween and every pip group in the
 * same ButtonState.
 */
using BattleTech;
using BattleTech.Framework;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace BattleTech.UI
{
    [UIModule.PrefabNameAttr("uixPrfIndc_COM_numFlag3")]
    public class CombatHUDNumFlagHex : CombatHUDInWorldScalingActorInfo
    {
        public ZENVORIAButton MainTween;
        public ZENVORIAButton SpotterTween;

        public CombatHUDActorInfo ActorInfo { get; private set; }

        public List<CombatHUDColorizedElementHolder> friendOrFoeElements { get; private set; }

        public CombatHUDObjectiveDisplay ObjectiveDisplay { get; private set; }

        private List<CombatHUDLifeBarPips> pipGroups = new List<CombatHUDLifeBarPips>();

        private HostilityMatrix HostilityMatrix => Combat.HostilityMatrix;

        /// <summary>
        /// True when the active state's firing preview accepts this combatant and that state has no
        /// orders yet.
        /// </summary>
        public bool IsPotentialTarget
        {
            get
            {
                return this.HUD != null && this.HUD.SelectionHandler.ActiveState != null && (this.HUD.SelectionHandler.ActiveState.FiringPreview.IsValidTarget(this.DisplayedCombatant) && this.HUD.SelectionHandler.ActiveState.Orders == null);
            }
        }

        /// <summary>
        /// Only actors on the local player's team that are available this phase qualify. Such an
        /// actor counts when there is no active state, or when the state's selected actor has not
        /// begun activation and the state has no orders.
        /// </summary>
        public bool IsAvailableAlly
        {
            get
            {
                if (this.DisplayedActor != null && this.DisplayedActor.IsAvailableThisPhase && (this.DisplayedActor.team.GUID == this.DisplayedActor.Combat.LocalPlayerTeamGuid && this.HUD != null))
                    return this.HUD.SelectionHandler.ActiveState == null || !this.HUD.SelectionHandler.ActiveState.SelectedActor.HasBegunActivation && this.HUD.SelectionHandler.ActiveState.Orders == null;
                return false;
            }
        }

        /// <summary>
        /// Checks no team or hostility. True while the state has no orders and the combatant is the
        /// targeted one, the info target, one of all targeted combatants, or the selected actor
        /// when nothing is targeted.
        /// </summary>
        public bool IsTargetedEnemy
        {
            get
            {
                if (this.HUD != null && this.HUD.SelectionHandler.ActiveState != null && (this.HUD.SelectionHandler.ActiveState.TargetedCombatant == this.DisplayedCombatant || this.HUD.SelectionHandler.InfoTarget == this.DisplayedCombatant || (this.HUD.SelectionHandler.ActiveState.SelectedActor == this.DisplayedCombatant && this.HUD.SelectionHandler.ActiveState.TargetedCombatant == null || this.HUD.SelectionHandler.ActiveState.AllTargetedCombatants.Contains(this.DisplayedCombatant))))
                    return this.HUD.SelectionHandler.ActiveState.Orders == null;
                return false;
            }
        }

        /// <summary>
        /// Counts the order's owner, a sensor lock's target, and any combatant in an attack stack's
        /// target list. Other order types involve only their owner.
        /// </summary>
        public bool IsInvolvedInOrders(OrderSequence orders)
        {
            if (orders == null)
                return false;
            if (orders.owningActor == this.DisplayedCombatant)
                return true;
            SensorLockSequence sensorLockSequence = orders as SensorLockSequence;
            if (sensorLockSequence != null)
                return sensorLockSequence.Target == this.DisplayedCombatant;
            AttackStackSequence attackStackSequence = orders as AttackStackSequence;
            return attackStackSequence != null && attackStackSequence.targets.Contains(this.DisplayedCombatant);
        }

        /// <summary>
        /// False when another team holds the active turn. Otherwise true, unless the top stack
        /// sequence is an order sequence owned by an actor outside the local player's team.
        /// </summary>
        public bool IsActiveUnitAnAlly
        {
            get
            {
                if (this.Combat.TurnDirector.ActiveTurnActor != null && this.Combat.TurnDirector.ActiveTurnActor.GUID != this.Combat.LocalPlayerTeamGuid)
                    return false;
                OrderSequence orderSequence = this.Combat.StackManager.TopSequence as OrderSequence;
                if (orderSequence != null)
                    return orderSequence.owningActor.team.GUID == orderSequence.owningActor.Combat.LocalPlayerTeamGuid;
                return true;
            }
        }

        /// <summary>
        /// Backed by customHover, so forcing expansion counts as hovering through IsHovered.
        /// </summary>
        public bool ForceExpand
        {
            get => this.customHover;
            set => this.customHover = value;
        }

        /// <summary>
        /// Adds the objective hover messages on top of the base subscriptions, using the same flag
        /// so that unsubscribing removes both sets.
        /// </summary>
        protected override void SubscribeMessages(bool subscribe)
        {
            base.SubscribeMessages(subscribe);
            this.Combat.MessageCenter.Subscribe(MessageCenterMessageType.ObjectiveHoveredMessage, new ReceiveMessageCenterMessage(this.OnObjectiveHovered), subscribe);
            this.Combat.MessageCenter.Subscribe(MessageCenterMessageType.ObjectiveUnHoveredMessage, new ReceiveMessageCenterMessage(this.OnObjectiveUnHovered), subscribe);
        }

        private void OnObjectiveHovered(MessageCenterMessage message)
        {
            // Messages for objectives this flag does not carry are ignored. A match toggles the
            // objective display's highlight.
            if (this.ObjectiveDisplay == null || !this.ObjectiveDisplay.ContainsAnyObjectives)
                return;
            ObjectiveHoveredMessage objectiveHoveredMessage = message as ObjectiveHoveredMessage;
            if (!this.ObjectiveDisplay.Contains(objectiveHoveredMessage.affectedObjectGuid))
                return;
            this.ObjectiveDisplay.IsHovered = true;
        }

        private void OnObjectiveUnHovered(MessageCenterMessage message)
        {
            if (this.ObjectiveDisplay == null || !this.ObjectiveDisplay.ContainsAnyObjectives)
                return;
            ObjectiveUnHoveredMessage objectiveUnHoveredMessage = message as ObjectiveUnHoveredMessage;
            if (!this.ObjectiveDisplay.Contains(objectiveUnHoveredMessage.affectedObjectGuid))
                return;
            this.ObjectiveDisplay.IsHovered = false;
        }

        /// <summary>
        /// The child lists include inactive objects. ActorInfo is found only after base Init, so
        /// DisplayedCombatant should be assigned only after Init, because OnActorChanged writes
        /// through ActorInfo.
        /// </summary>
        public override void Init(CombatGameState Combat,CombatHUD HUD)
        {
            base.Init();
            this.SetUpdateRateValues(3, 9);
            this.friendOrFoeElements = new List<CombatHUDColorizedElementHolder>();
            base.GetComponentsInChildren<CombatHUDColorizedElementHolder>(true, this.friendOrFoeElements);
            base.Init(Combat, HUD);
            this.ActorInfo = this.GetComponentInChildren<CombatHUDActorInfo>(true);
            if (this.ActorInfo != null)
                this.ActorInfo.Init(Combat, HUD);
            this.ObjectiveDisplay = this.GetComponentInChildren<CombatHUDObjectiveDisplay>(true);
            if (this.ObjectiveDisplay != null)
            {
                this.ObjectiveDisplay.Init();
                this.ObjectiveDisplay.ObjectiveTweens.SetState(ButtonState.Unavailable, false);
            }
            base.GetComponentsInChildren<CombatHUDLifeBarPips>(true, this.pipGroups);
        }

        protected override void LateUpdate()
        {
            base.LateUpdate();
            // Later steps run only on frames that OkayToUpdateThisFrame allows and only for
            // actors, so buildings get no spotter, stealth or tween refresh here.
            if (!this.OkayToUpdateThisFrame() || this.DisplayedActor == null)
                return;
            if (this.DisplayedActor.IsActorOnScreen())
            {
                this.UpdateSpotterIcon();
                this.UpdateStealthState();
            }
            this.UpdateNonHovered();
        }

        private void UpdateSpotterIcon()
        {
            // Disabled when the flag is hidden, nothing is selected, this actor is friendly, or
            // the selection is not a move state. A sensor-locked selected unit enables it.
            // Otherwise it is enabled when this actor's visibility of the selected unit at its
            // previewed position and rotation is LOSFull, or BlipGhost with a stealth pip preview
            // of zero or less.
            if (!this.Visible || this.HUD.SelectedActor == null || (this.HostilityMatrix.IsLocalPlayerFriendly(this.DisplayedActor.team) || !(this.HUD.SelectionHandler.ActiveState is SelectionStateMoveBase)))
            {
                this.SpotterTween.SetState(ButtonState.Disabled,false);
            }
            else
            {
                if (this.HUD.SelectedActor.IsSensorLocked)
                {
                    this.SpotterTween.SetState(ButtonState.Enabled, false);
                }
                else
                {
                    VisibilityLevel visibilityToTargetWithPositionsAndRotations = this.Combat.LOS.GetVisibilityToTargetWithPositionsAndRotations(this.DisplayedActor, this.DisplayedActor.CurrentPosition, this.HUD.SelectedActor, this.HUD.SelectionHandler.ActiveState.PreviewPos, this.HUD.SelectionHandler.ActiveState.PreviewRot);
                    int actorMovement = this.HUD.SelectedActor.StealthPipsPreviewFromActorMovement(this.HUD.SelectedActor, this.HUD.SelectionHandler.ActiveState.PreviewPos);
                    if (visibilityToTargetWithPositionsAndRotations == VisibilityLevel.LOSFull || visibilityToTargetWithPositionsAndRotations == VisibilityLevel.BlipGhost && actorMovement <= 0)
                    {
                        this.SpotterTween.SetState(ButtonState.Enabled,false);
                    }
                    else
                        this.SpotterTween.SetState(ButtonState.Disabled, false);
                }
            }
        }

        private void UpdateStealthState()
        {
            if (this.ActorInfo.StealthDisplay == null || !this.Visible)
                return;
            // During another unit's move preview, the display compares current pips with the
            // preview from that unit's movement. Otherwise both values are the current pips. In
            // either case an inactive display is activated.
            if (this.HUD.SelectedActor != null && this.DisplayedActor != this.HUD.SelectedActor && this.HUD.SelectionHandler.ActiveState is SelectionStateMoveBase)
            {
                int actorMovement = this.DisplayedActor.StealthPipsPreviewFromActorMovement(this.HUD.SelectedActor, this.HUD.SelectionHandler.ActiveState.PreviewPos);
                this.ActorInfo.StealthDisplay.UpdateStealth(this.DisplayedActor.StealthPipsCurrent, actorMovement,false);
                if (this.ActorInfo.StealthDisplay.gameObject.activeSelf)
                    return;
                this.ActorInfo.StealthDisplay.gameObject.SetActive(true);
            }
            else
            {
                this.ActorInfo.StealthDisplay.UpdateStealth(this.DisplayedActor.StealthPipsCurrent, this.DisplayedActor.StealthPipsCurrent, false);
                if (this.ActorInfo.StealthDisplay.gameObject.activeSelf)
                    return;
                this.ActorInfo.StealthDisplay.gameObject.SetActive(true);
            }
        }

        protected override void OnActorChanged()
        {
            // The info panel receives the new combatant before the base recomputes detection and
            // calls RefreshInfo.
            this.ActorInfo.DisplayedCombatant = this.DisplayedCombatant;
            base.OnActorChanged();
        }

        /// <summary>
        /// Priority order: with any order sequence on the stack, Enabled if involved and Disabled
        /// if not. Otherwise Enabled when targeted. Otherwise Unavailable for a potential target,
        /// or for an available ally while an ally is active, and Disabled for everything else. For
        /// example, an unselected, available local unit on the local turn with nothing on the stack
        /// shows Unavailable.
        /// </summary>
        private void UpdateNonHovered()
        {
            if (this.IsHovered)
                return;
            OrderSequence anyOrderSequence = this.Combat.StackManager.GetAnyOrderSequence(false);
            if (anyOrderSequence != null)
            {
                if (this.IsInvolvedInOrders(anyOrderSequence))
                    this.SetTweenState(ButtonState.Enabled);
                else
                    this.SetTweenState(ButtonState.Disabled);
            }
            else if (this.IsTargetedEnemy)
                this.SetTweenState(ButtonState.Enabled);
            else if (!this.IsPotentialTarget && (!this.IsAvailableAlly || !this.IsActiveUnitAnAlly))
            {
                this.SetTweenState(ButtonState.Disabled);
            }
            else
            {
                this.SetTweenState(ButtonState.Unavailable);
            }
        }

        /// <summary>
        /// Returning when the main tween already has this state also skips the pip groups, so they
        /// change only together with it.
        /// </summary>
        private void SetTweenState(ButtonState state)
        {
            if (this.MainTween.State == state)
                return;
            this.MainTween.SetState(state,false);
            for (int index = 0; index < this.pipGroups.Count; ++index)
                this.pipGroups[index].SetPipState(state);
        }

        /// <summary>
        /// After the base handling, the local player's own team is colored FriendlyUI. Other teams
        /// get AlliedUI, NeutralUI or EnemyUI by hostility, and any other hostility value keeps
        /// FriendlyUI. The objective marker shows for buildings or for any visibility above None.
        /// </summary>
        protected override void RefreshInfo(VisibilityLevel visLevel)
        {
            base.RefreshInfo(visLevel);
            if (this.DisplayedCombatant != null)
            {
                Color color = this.uiManager.UILookAndColorConstants.FriendlyUI.color;
                if (this.DisplayedCombatant.team.GUID != this.Combat.LocalPlayerTeamGuid)
                {
                    switch (this.HostilityMatrix.GetHostilityOfLocalPlayer(this.DisplayedCombatant.team))
                    {
                        case Hostility.FRIENDLY:
                            color = this.uiManager.UILookAndColorConstants.AlliedUI.color;
                            break;
                        case Hostility.NEUTRAL:
                            color = this.uiManager.UILookAndColorConstants.NeutralUI.color;
                            break;
                        case Hostility.ENEMY:
                            color = this.uiManager.UILookAndColorConstants.EnemyUI.color;
                            break;
                    }
                }
                if (this.friendOrFoeElements != null)
                {
                    for (int index = 0; index < this.friendOrFoeElements.Count; ++index)
                        this.friendOrFoeElements[index].Colorize(color);
                }
            }
            bool showObjectiveMarker = this.DisplayedBuilding != null || visLevel > VisibilityLevel.None;
            if (this.ObjectiveDisplay.gameObject.activeSelf == showObjectiveMarker)
                return;
            this.ObjectiveDisplay.gameObject.SetActive(showObjectiveMarker);
        }

        public void ActivateObjectiveMarker(ObjectiveGameLogic objective)
        {
            this.ObjectiveDisplay.AddObjective(objective);
        }

        public void DeactivateObjectiveMarker(ObjectiveGameLogic objective)
        {
            this.ObjectiveDisplay.RemoveObjective(objective);
        }

        /// <summary>
        /// These state setters forward to the actor info panel and do nothing without one.
        /// </summary>
        public void SetGuardedBypass()
        {
            if (this.ActorInfo != null)
                this.ActorInfo.SetGuardedBypass();
        }

        public void SetEvasiveBypass()
        {
            if (this.ActorInfo != null)
                this.ActorInfo.SetEvasiveBypass();
        }

        public void SetGuardedActive()
        {
            if (this.ActorInfo != null)
                this.ActorInfo.SetGuardedActive();
        }

        public void SetEvasiveActive()
        {
            if (this.ActorInfo != null)
                this.ActorInfo.SetEvasiveActive();
        }

        /// <summary>
        /// The hover sound is skipped whenever systemHover is set, so highlights from callouts or
        /// info targeting stay silent.
        /// </summary>
        protected override void OnHoverEnter()
        {
            this.SetTweenState(ButtonState.Enabled);
            if (this.systemHover)
                return;
            this.HUD.PlayAudioEvent(AudioEventList_ui.ui_mech_choose_hover);
        }

        protected override void OnHoverRemain() => this.SetTweenState(ButtonState.Enabled);

        /// <summary>
        /// Returns to the unhovered rules, but UpdateNonHovered does nothing while IsHovered is
        /// still true.
        /// </summary>
        protected override void OnHoverExit()
        {
            this.UpdateNonHovered();
        }

        /// <summary>
        /// No extra per-frame work beyond LateUpdate.
        /// </summary>
        protected override void ChildUpdateWhenVisible()
        {
        }

        protected override void ChildUpdateAnyVisLevel()
        {
        }
    }
}
