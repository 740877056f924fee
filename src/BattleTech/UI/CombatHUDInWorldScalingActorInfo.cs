/*
 * Keeps a screen-space UI element over one combatant in the world and scales it with camera
 * distance. Assigning DisplayedCombatant recomputes the detection and visibility flags in
 * OnActorChanged, which ends in RefreshInfo so subclasses can redraw. Each LateUpdate works out
 * system hover from the callout input or the info target and fires the hover callbacks. It then
 * decides visibility from the selection and attack state and, while the element is visible, moves
 * and rescales it. Init must run before use: it stores Combat and HUD, subscribes to hover and
 * visibility messages, and records the representation's starting local position.
 * OnCombatGameDestroyed unsubscribes.
 */
using BattleTech;
using ZENVORIA;
using InControl;
using UnityEngine;
using UnityEngine.UI;

namespace BattleTech.UI
{
    [UIModule.PrefabNameAttr("ABSTRACT CLASS DO NOT USE")]
    public abstract class CombatHUDInWorldScalingActorInfo : UIModule, IUIRefreshable
    {
        protected CombatGameState Combat { get; set; }
        protected CombatHUD HUD { get; set; }

        /// <summary>
        /// True when any of the three hover sources is set: mouse hover from hover messages, system
        /// hover computed each LateUpdate, or custom hover set by subclasses.
        /// </summary>
        protected bool IsHovered { get { return mouseHover || systemHover || customHover; } }

        public AnchorPosition anchorPosition;
        public enum AnchorPosition
        {
            Head,
            CenterOfMass,
            Feet
        }

        /// <summary>
        /// Recorded once in Init. UpdateScreenPosition always multiplies this baseline and never
        /// the current position, so repeated rescaling does not compound.
        /// </summary>
        private Vector3 repPositionOriginal { get; set; }

        /// <summary>
        /// Added to the anchor only when projecting to the screen, so by default the element sits
        /// 15 units above the anchor. Distance scaling ignores it.
        /// </summary>
        public Vector3 WorldOffset = new Vector3(0.0f, 15.0f, 0.0f);
        public bool AutoUpdateVisibility = true;


        private ICombatant displayedCombatant;
        public ICombatant DisplayedCombatant
        {
            get { return displayedCombatant; }
            // Each cast gives null when the value is not of that type. OnActorChanged then
            // recomputes detection and visibility for the new combatant and redraws.
            set
            {
                this.displayedCombatant = value;
                this.DisplayedActor = value as AbstractActor;
                this.DisplayedMech = value as Mech;
                this.DisplayedBuilding = value as Building;
                this.OnActorChanged();
            }
        }

        /// <summary>
        /// When false, any selected target on the HUD forces the unhovered branch in
        /// UpdateHoverState. When true, this combatant may stay hovered while it is itself the
        /// selected target.
        /// </summary>
        public bool AllowTargetedHoverState;

        public AbstractActor DisplayedActor { get; protected set; }

        public Mech DisplayedMech { get; protected set; }

        public Building DisplayedBuilding { get; protected set; }
        protected bool actorIsDetected { get; private set; }

        protected bool actorIsVisible { get; private set; }

        /// <summary>
        /// When set, ShouldBeVisible hides the element during any attack sequence, except for the
        /// attacker whose orders are complete and for the attack's targets.
        /// </summary>
        public bool hideDuringAttackSequences = false;

        protected bool mouseHover = false;
        protected bool systemHover = false;
        protected bool customHover = false;

        /// <summary>
        /// Grows by deltaTime on each visible frame without hover and resets to 0 on hovered
        /// frames. Its starting value is far above timeToUnHover.
        /// </summary>
        protected float timeSinceHover = 99.9f;
        public float timeToUnHover = 0.1f;
        protected bool previousHoverState = false;

        /// <summary>
        /// Scaling bands: within MinDistance the scale is MaxScale, beyond MaxDistance it is
        /// MinScale, and between the two it falls off linearly, so nearer elements are drawn
        /// larger.
        /// </summary>
        public float MaxDistance = 400.0f;
        public float MinScale = 0.8f;
        public float MinDistance = 35.0f;
        public float MaxScale = 1.2f;
        public float ScaleRepMultiplier = 1.25f;
        public bool ScaleRepPositionWithZoom;

        private HostilityMatrix HostilityMatrix => Combat.HostilityMatrix;

        /// <summary>
        /// Passing false unregisters the same handlers, so overrides call base with the same flag
        /// to keep subscribing and unsubscribing symmetric.
        /// </summary>
        protected virtual void SubscribeMessages(bool subscribe)
        {
            this.Combat.MessageCenter.Subscribe(MessageCenterMessageType.ActorHoveredMessage, new ReceiveMessageCenterMessage(this.OnActorHovered), subscribe);
            this.Combat.MessageCenter.Subscribe(MessageCenterMessageType.ActorUnHoveredMessage, new ReceiveMessageCenterMessage(this.OnActorUnHovered), subscribe);
            this.Combat.MessageCenter.Subscribe(MessageCenterMessageType.PlayerVisibilityChanged, new ReceiveMessageCenterMessage(this.OnVisibilityChanged), subscribe);
        }

        /// <summary>
        /// Combat and HUD are stored before SubscribeMessages because it reads
        /// Combat.MessageCenter.
        /// </summary>
        public virtual void Init(CombatGameState Combat, CombatHUD HUD)
        {
            base.Init();
            this.Combat = Combat;
            this.HUD = HUD;
            this.SubscribeMessages(true);
            repPositionOriginal = representation.transform.localPosition;
        }

        public virtual void OnCombatGameDestroyed()
        {
            this.SubscribeMessages(false);
        }

        protected override void LateUpdate()
        {
            base.LateUpdate();
            this.ChildUpdateAnyVisLevel();
            // Holding the callout toggle, or this combatant being the info target, counts as
            // system hover. The flag is recomputed every frame, so clearing it elsewhere only
            // lasts until the next LateUpdate.
            if (InputManagerExtended.Combat_ToggleCallouts(BTInput.Instance).IsPressed || this.displayedCombatant == this.HUD.SelectionHandler.InfoTarget)
            {
                this.systemHover = true;
            }
            else
            {
                this.systemHover = false;
            }
            // Hover is resolved before visibility, so the hover callbacks also run on frames when
            // the element ends up hidden.
            this.UpdateHoverState();
            this.UpdateVisibility();
            if (!this.Visible)
                return;
            // On hovered frames the timer resets. On unhovered frames UpdateHoverState runs again
            // only after the accumulated time exceeds timeToUnHover.
            if (!this.IsHovered)
            {
                this.timeSinceHover += Time.deltaTime;
                if (this.timeSinceHover > (double)this.timeToUnHover)
                {
                    this.UpdateHoverState();
                }
            }
            else
            {
                this.UpdateHoverState();
                this.timeSinceHover = 0.0f;
            }
            this.UpdateScreenPosition();
            this.ChildUpdateWhenVisible();
        }

        protected abstract void OnHoverEnter();
        protected abstract void OnHoverRemain();
        protected abstract void OnHoverExit();

        protected abstract void ChildUpdateWhenVisible();
        protected abstract void ChildUpdateAnyVisLevel();

        /// <summary>
        /// Clears the flags without calling UpdateHoverState, so the callbacks and
        /// GameRep.IsHovered follow on the next update.
        /// </summary>
        public void ForceClearHoverState()
        {
            mouseHover = false;
            systemHover = false;
            customHover = false;
        }

        private bool IsBehindCamera => CameraControl.Instance.IsBehindCamera(this.displayedCombatant.CurrentPosition);

        /// <summary>
        /// Hidden whenever the turn-event notification shows, the UI toggle is off, a building has
        /// ShouldShowFlags false, the combatant is undetected, or it is behind the camera. After
        /// that, an attack sequence (only with hideDuringAttackSequences) or a targeting selection
        /// state narrows which combatants stay shown. With neither, the element is shown.
        /// </summary>
        private bool ShouldBeVisible
        {
            get
            {
                if (HUD.TurnEventNotification.Visible || !this.uiManager.ToggleUINode || (this.DisplayedBuilding != null && !DisplayedBuilding.ShouldShowFlags))
                    return false;
                if (!this.actorIsDetected || this.IsBehindCamera)
                    return false;

                AttackStackSequence anyAttackSequence = this.Combat.StackManager.GetAnyAttackSequence();
                SelectionStateTarget activeState = this.HUD.SelectionHandler.ActiveState as SelectionStateTarget;
                if (anyAttackSequence != null && this.hideDuringAttackSequences)
                {
                    // Only the attacking actor once its orders are complete, or a combatant in the
                    // attack's target list, stays shown.
                    if (anyAttackSequence.owningActor == this.DisplayedActor && anyAttackSequence.OrdersAreComplete || anyAttackSequence.targets.Contains(this.DisplayedCombatant))
                        return true;
                    return false;
                }
                else if (activeState != null)
                {
                    // While targeting, the element shows when nothing is targeted yet, for the
                    // selected actor, and for the single target or any of the multiple targets.
                    // Every other combatant is hidden.
                    if (!activeState.HasTarget || activeState.SelectedActor == this.DisplayedActor || (activeState.TargetedCombatant == this.DisplayedCombatant || activeState.AllTargetedCombatants.Contains(this.DisplayedCombatant)))
                        return true;
                    return false;
                }
                else return true;
            }
        }

        private void UpdateVisibility()
        {
            if (!this.AutoUpdateVisibility)
                return;
            bool shouldBeVisible = this.ShouldBeVisible;
            if (this.Visible == shouldBeVisible)
                return;
            this.Visible = shouldBeVisible;
        }

        public void OnVisibilityChanged(MessageCenterMessage message)
        {
            // Messages about other combatants are ignored. A match reruns OnActorChanged so
            // detection, visibility and the displayed info catch up.
            if (((PlayerVisibilityChangedMessage)message).VisibilityChangedGuid == this.DisplayedCombatant.GUID)
                this.OnActorChanged();
        }

        /// <summary>
        /// Detection and visibility are tracked by separate flags. Friendly and forced-visible
        /// combatants gain both without a visibility query, and buildings also gain detection that
        /// way. visLevel stays LOSFull when no query runs and otherwise holds the last queried
        /// level, which is what RefreshInfo receives.
        /// </summary>
        protected virtual void OnActorChanged()
        {
            VisibilityLevel visLevel = VisibilityLevel.LOSFull;
            if (this.actorIsDetected)
            {
                if (!this.HostilityMatrix.IsLocalPlayerFriendly(this.DisplayedCombatant.team) && !displayedCombatant.IsForcedVisible)
                {
                    visLevel = this.Combat.LocalPlayerTeam.VisibilityToTarget(this.DisplayedCombatant);
                    // A detected enemy loses detection once its level drops below Blip0Minimum.
                    if (visLevel < VisibilityLevel.Blip0Minimum || this.DisplayedActor != null && visLevel < VisibilityLevel.LOSFull && this.DisplayedActor.IsGhosted && this.DisplayedActor.Combat.Constants.Visibility.GhostStateHidesBlips)
                        this.actorIsDetected = false;
                }
            }
            else if (this.DisplayedBuilding != null || this.HostilityMatrix.IsLocalPlayerFriendly(this.DisplayedCombatant.team) || displayedCombatant.IsForcedVisible)
            {
                this.actorIsDetected = true;
            }
            else
            {
                visLevel = this.Combat.LocalPlayerTeam.VisibilityToTarget(this.DisplayedCombatant);
                // An undetected enemy becomes detected at LOSFull, or at Blip0Minimum or above
                // when ghost state does not hide its blip.
                if (visLevel >= VisibilityLevel.LOSFull || this.DisplayedActor != null && visLevel >= VisibilityLevel.Blip0Minimum && (!this.DisplayedActor.IsGhosted || !this.DisplayedActor.Combat.Constants.Visibility.GhostStateHidesBlips))
                    this.actorIsDetected = true;
            }
            // A visible enemy stays visible until its level falls below BlipGhost. A hidden enemy
            // becomes visible only at exactly LOSFull or BlipGhost.
            if (this.actorIsVisible)
            {
                if (!this.HostilityMatrix.IsLocalPlayerFriendly(this.DisplayedCombatant.team) && !displayedCombatant.IsForcedVisible)
                {
                    visLevel = this.Combat.LocalPlayerTeam.VisibilityToTarget(this.DisplayedCombatant);
                    if (visLevel < VisibilityLevel.BlipGhost)
                        this.actorIsVisible = false;
                }
            }
            else if (this.HostilityMatrix.IsLocalPlayerFriendly(this.DisplayedCombatant.team) || displayedCombatant.IsForcedVisible)
            {
                this.actorIsVisible = true;
            }
            else
            {
                visLevel = this.Combat.LocalPlayerTeam.VisibilityToTarget(this.DisplayedCombatant);
                if (visLevel == VisibilityLevel.LOSFull || visLevel == VisibilityLevel.BlipGhost)
                    this.actorIsVisible = true;
            }
            this.RefreshInfo(visLevel);
        }

        /// <summary>
        /// The base version only handles a missing combatant, by hiding the element and clearing
        /// detection. Overrides call it first.
        /// </summary>
        protected virtual void RefreshInfo(VisibilityLevel visLevel)
        {
            if (this.displayedCombatant != null)
                return;
            this.Visible = false;
            this.actorIsDetected = false;
        }

        /// <summary>
        /// For actors, LOSSourcePositions[0] is the head point and CenterOfMass is the midpoint
        /// between it and the current position; feet at y 0 and head at y 10 give y 5. Buildings
        /// use HeadPosition the same way. Other combatants use CurrentPosition whatever the anchor.
        /// </summary>
        protected Vector3 GetWorldPos()
        {
            Vector3 worldPos = this.displayedCombatant.CurrentPosition;
            if (this.DisplayedActor != null)
            {
                switch (this.anchorPosition)
                {
                    case AnchorPosition.Head:
                        worldPos = this.DisplayedActor.LOSSourcePositions[0];
                        break;
                    case AnchorPosition.CenterOfMass:
                        worldPos = (this.DisplayedActor.CurrentPosition + this.DisplayedActor.LOSSourcePositions[0]) * 0.5f;
                        break;
                    case AnchorPosition.Feet:
                        worldPos = this.DisplayedActor.CurrentPosition;
                        break;
                }
            }
            else if (this.DisplayedBuilding != null)
            {
                switch (this.anchorPosition)
                {
                    case AnchorPosition.Head:
                        worldPos = this.DisplayedBuilding.HeadPosition;
                        break;
                    case AnchorPosition.CenterOfMass:
                        worldPos = (this.DisplayedBuilding.CurrentPosition + this.DisplayedBuilding.HeadPosition) * 0.5f;
                        break;
                    case AnchorPosition.Feet:
                        worldPos = this.DisplayedBuilding.CurrentPosition;
                        break;
                }
            }
            PilotableActorRepresentation representation = displayedCombatant == null ? null : this.displayedCombatant.GameRep as PilotableActorRepresentation;
            // When a blip is displayed, the anchor moves by the blip object's offset from the
            // combatant's position, which keeps the chosen head, center or feet offset.
            if (representation != null && representation.BlipDisplayed)
                worldPos += -this.displayedCombatant.CurrentPosition + representation.BlipObjectIdentified.transform.position;
            return worldPos;
        }

        private void UpdateScreenPosition()
        {
            Vector3 worldPos = this.GetWorldPos();
            this.transform.position = this.HUD.GetInWorldScreenPos(worldPos + this.WorldOffset);
            // Measured to the anchor, without WorldOffset.
            float cameraDistance = Vector3.Distance(CameraControl.Instance.transform.position, worldPos);
            if ((double)cameraDistance > this.MaxDistance)
            {
                this.transform.localScale = Vector3.one * this.MinScale;
                if (!this.ScaleRepPositionWithZoom)
                    return;
                representation.transform.localPosition = repPositionOriginal * this.MinScale * this.ScaleRepMultiplier;
            }
            else if ((double)cameraDistance > this.MinDistance)
            {
                // With the defaults, at 217.5 units (217.5 - 35) / (400 - 35) = 0.5, so the scale
                // is Lerp(1.2, 0.8, 0.5) = 1.0. If ScaleRepPositionWithZoom is set, the
                // representation moves to 1.25 times its original local position.
                float distanceFraction = (cameraDistance - this.MinDistance) / (this.MaxDistance - this.MinDistance);
                float scale = Mathf.Lerp(this.MaxScale, this.MinScale, distanceFraction);
                this.transform.localScale = Vector3.one * scale;
                if (!this.ScaleRepPositionWithZoom)
                    return;
                representation.transform.localPosition = repPositionOriginal * scale * this.ScaleRepMultiplier;
            }
            else
            {
                this.transform.localScale = Vector3.one * this.MaxScale;
                if (!this.ScaleRepPositionWithZoom)
                    return;
                representation.transform.localPosition = repPositionOriginal * this.MaxScale * this.ScaleRepMultiplier;
            }
        }

        /// <summary>
        /// Takes the unhovered branch when nothing is hovering, or when the HUD has a selected
        /// target and either targeted hover is off or that target is another combatant. OnHoverExit
        /// fires only when hover is lost. OnHoverEnter fires on the first hovered call and
        /// OnHoverRemain on later ones. GameRep.IsHovered is written on every call, and nothing
        /// happens without a combatant.
        /// </summary>
        protected void UpdateHoverState()
        {
            if (displayedCombatant != null)
            {
                if (this.HUD.SelectedTarget != null && (!this.AllowTargetedHoverState || this.HUD.SelectedTarget != this.displayedCombatant) || !this.IsHovered)
                {
                    if (this.previousHoverState)
                        this.OnHoverExit();
                    this.displayedCombatant.GameRep.IsHovered = false;
                    this.previousHoverState = false;
                }
                else
                {
                    this.displayedCombatant.GameRep.IsHovered = true;
                    if (this.previousHoverState)
                        this.OnHoverRemain();
                    else
                        this.OnHoverEnter();
                    this.previousHoverState = true;
                }
            }
        }


        public void OnActorHovered(MessageCenterMessage message)
        {
            if (!(((ActorHoveredMessage)message).affectedObjectGuid == this.displayedCombatant.GUID))
                return;
            // Mouse hover applies at once. OnActorUnHovered only clears the flag, and the exit
            // happens on the next LateUpdate.
            this.mouseHover = true;
            this.UpdateHoverState();
        }

        public void OnActorUnHovered(MessageCenterMessage message)
        {
            if (!(((ActorUnHoveredMessage)message).affectedObjectGuid == this.displayedCombatant.GUID))
                return;
            this.mouseHover = false;
        }

        public void RefreshUIColors()
        {
            this.OnActorChanged();
        }
    }
}
