/*
 * Drives one combat HUD action button that is bound either to an equipment ability or to a
 * selection mode. Each frame, Update polls the bound input action to trigger a click and then
 * refreshes colours, which includes a gold pulse for highlighted buttons. A click goes through
 * ExecuteClick. Buttons without a selection mode toggle their ability between Inactive and Preview
 * and publish invoked or uninvoked messages. Selection buttons flip IsActive, and TryActivate and
 * TryDeactivate push or pop the matching selection state on the HUD's selection handler.
 * ConfirmAbility or CancelAbility later settles a Preview, and the ActivateCommandAbility
 * overloads publish an invoked-then-confirmed message pair and disable the button.
 */
using System.Runtime.CompilerServices;
using BattleTech.UI.Tooltips;
using BattleTech.Rendering.UrbanWarfare;
using DG.Tweening;
using ZENVORIA;
using InControl;
using Localize;
using SVGImporter;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace BattleTech.UI
{
    /// <summary>
    /// Inherits Ability, SelectionType, state, HUD and colour targets from its base button; this
    /// class adds component-damage overlays, usage, cooldown and duration counters, and the ability
    /// message flow.
    /// </summary>
    public class CombatHUDEquipmentSlot : CombatHUDActionButton
    {
        /// <summary>
        /// Shown by DisableButton and hidden when the button returns to Inactive; while it is
        /// active, UpdateColors forces text and icon to the disabled colour every frame.
        /// </summary>
        [SerializeField]
        public GameObject unavailableOverlay;
        /// <summary>
        /// Toggled only in InitButton, according to whether the ability's parent component still
        /// works; a null reference is tolerated there.
        /// </summary>
        [SerializeField]
        public GameObject destroyedComponentOverlay;

        /// <summary>
        /// Component that owns the bound ability; null when the slot has no ability, which also
        /// skips the destroyed-component check.
        /// </summary>
        private MechComponent displayedComponent;

        public override bool IsValidButton
        {
            // Any selection mode makes the button valid even when the base check fails, so pure
            // selection buttons stay clickable without an ability.
            get { return this.SelectionType != SelectionType.None || base.IsValidButton; }
        }

        private void Update()
        {
            // Input is polled only with a HUD, a selected actor and a bound action, but colours
            // update regardless so lerps and pulses keep running with nothing selected.
            if (this.HUD != null && this.HUD.SelectedActor != null && this.ButtonAction != null)
            {
                // Presses are ignored while the selection handler blocks combat input, so the
                // hotkey cannot act during that block.
                if (!this.HUD.SelectionHandler.CombatInputBlocked &&
                    this.ButtonAction.WasPressed)
                    this.OnClick();
            }

            this.UpdateColors();
        }

        protected override void UpdateColors()
        {
            base.UpdateColors();

            // On the frame the lerp finishes, colours and scale snap exactly to their targets,
            // removing what the incremental lerp leaves behind.
            if (this.colorsJustReachedTarget)
            {
                this.Icon.color = this.iconTargetColor;
                if (this.Tooltip != null)
                {
                    // A non-clickable button under the mouse shows the highlighted tooltip colour
                    // instead of its target, so hover feedback still appears on buttons that
                    // cannot act.
                    if (!this.isClickable && this.mouseHover)
                        this.Tooltip.color =
                            LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.ButtonToolTipHighlighted
                                .color;
                    else
                        this.Tooltip.color = this.tooltipTargetColor;
                }

                // Scale snaps to one so that a pulse interrupted by a colour change does not leave
                // the button enlarged.
                this.transform.localScale = Vector3.one;
            }
            else if (this.colorsAreLerping)
            {
                // Each frame lerps from the current colour, not the starting one, so the colour
                // reaches the target sooner than lerpFraction alone would suggest.
                float lerpFraction = this.timeSinceColorsChanged / TIME_TO_LERP_COLORS;
                this.Icon.color = Color.Lerp(this.Icon.color, this.iconTargetColor, lerpFraction);
                if (this.Tooltip != null)
                {
                    if (!this.isClickable && this.mouseHover)
                        this.Tooltip.color = Color.Lerp(this.Tooltip.color,
                            LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.ButtonToolTipHighlighted
                                .color, lerpFraction);
                    else
                        this.Tooltip.color = Color.Lerp(this.Tooltip.color, this.tooltipTargetColor, lerpFraction);
                }

                this.transform.localScale =
                    Vector3.Lerp(this.transform.localScale, new Vector3(1f, 1f, 1f), lerpFraction);
            }

            // The negated condition lists the cases that skip the pulse. It runs only when no lerp
            // is in progress, the button is tutorial- or auto-highlighted, an actor is selected,
            // and the state is neither Disabled nor Unavailable.
            if (!(this.colorsAreLerping || (!this.isTutorialHighlighted && !this.isAutoHighlighted) ||
                  HUD.SelectedActor == null ||
                  (this.state == CombatHUDButtonBase.ButtonState.Disabled ||
                   this.state == CombatHUDButtonBase.ButtonState.Unavailable)))
            {
                // Maps sine into 0..1 with a period of 2π/5, about 1.26 seconds: at t=0 the pulse
                // is 0.5, and at t≈0.314 it peaks at 1, giving full gold.
                float pulse = (float) (((double) Mathf.Sin(Time.realtimeSinceStartup * 5f) + 1.0) / 2.0);
                this.Icon.color = Color.Lerp(this.iconTargetColor,
                    LazySingletonBehavior<UIManager>.Instance.UIColorRefs.gold, pulse);
                // Morale abilities keep their tooltip colour during the pulse, while icon, outline
                // and scale still pulse.
                if (this.Tooltip != null && !this.isMoraleAbility)
                {
                    if (!this.isClickable && this.mouseHover)
                        this.Tooltip.color = Color.Lerp(
                            LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.ButtonToolTipHighlighted
                                .color, LazySingletonBehavior<UIManager>.Instance.UIColorRefs.gold, pulse);
                    else
                        this.Tooltip.color = Color.Lerp(this.tooltipTargetColor,
                            LazySingletonBehavior<UIManager>.Instance.UIColorRefs.gold, pulse);
                }

                // One colour is computed and shared by the main outline and every additional
                // outline so they pulse in step.
                Color color = Color.Lerp(this.outlineTargetColor,
                    LazySingletonBehavior<UIManager>.Instance.UIColorRefs.gold, pulse);
                this.Outline.color = color;
                for (int index = 0; index < this.OutlinesAdditional.Length; ++index)
                    this.OutlinesAdditional[index].color = color;
                // Scale grows by LERP_SCALE_ADDITIVE at pulse 1 and returns to exactly one at
                // pulse 0.
                this.transform.localScale = Vector3.one * (1f + pulse * LERP_SCALE_ADDITIVE);
            }

            // Runs after the snap, lerp and pulse branches, so the disabled colour overrides all
            // of them each frame while the overlay is shown.
            if (this.unavailableOverlay.activeSelf)
            {
                this.Text.color = defaultColors.iconDisabledColor;
                this.Icon.color = defaultColors.iconDisabledColor;
            }
        }

        public override void Init(CombatGameState Combat, CombatHUD HUD, PlayerAction playerAction,
            bool updateText = true)
        {
            base.Init(Combat, HUD, playerAction, updateText);
        }

        /// <summary>
        /// Only buttons that carry an ability set up the hover side panel.
        /// </summary>
        private void InitHoverInfo(SelectionType SelectionType, Ability Ability, AbstractActor actor)
        {
            if (this.hoverSidePanel != null && Ability != null)
                this.hoverSidePanel.InitForAbility(Ability);
        }

        public override void InitButton(SelectionType SelectionType, Ability Ability, SVGAsset Icon, string GUID,
            string Tooltip, AbstractActor actor)
        {
            // Base initialisation runs before the label, component and overlay are set here.
            base.InitButton(SelectionType, Ability, Icon, GUID, Tooltip, actor);
            if (Ability != null)
            {
                // The owning component is remembered so its IsFunctional check below can disable a
                // slot whose equipment is broken.
                this.displayedComponent = Ability.parentComponent;
                this.Text.SetText(Ability.Def.Description.Name);
            }
            else
            {
                this.displayedComponent = null;
                // An empty label marks a slot with no ability.
                this.Text.SetText("");
            }

            this.InitHoverInfo(SelectionType, Ability, actor);
            // A broken parent component disables the button and shows the destroyed overlay. A
            // working component, or none, hides that overlay, so reinitialising the slot for
            // another ability clears a stale one.
            if (this.displayedComponent != null && !this.displayedComponent.IsFunctional)
            {
                this.DisableButton();
                if (this.destroyedComponentOverlay != null)
                    this.destroyedComponentOverlay.SetActive(true);
            }
            else if (this.destroyedComponentOverlay != null)
            {
                this.destroyedComponentOverlay.SetActive(false);
            }
        }

        protected override void ExecuteClick()
        {
            // Rejects the click with the not-available sound when the button is invalid, disabled,
            // has no selected actor, or holds a passive ability; passive abilities cannot be
            // triggered by click.
            if (!this.IsValidButton || this.state == ButtonState.Disabled || this.HUD.SelectedActor == null ||
                this.Ability != null && this.Ability.Def.ActivationTime == AbilityDef.ActivationTiming.Passive)
            {
                WwiseManager.PostEvent(AudioEventList_ui.ui_action_notavailable, WwiseManager.GlobalAudioObject);
            }
            else
            {
                // Any accepted click ends the auto-highlight pulse.
                this.isAutoHighlighted = false;
                // Without a selection mode, the click toggles the ability; with no ability either,
                // it only raises a HUD button event keyed by the GUID.
                if (this.SelectionType == SelectionType.None)
                {
                    if (this.Ability != null)
                    {
                        this.ToggleAbilityState();
                    }
                    else
                    {
                        this.HUD.GenerateButtonEvent(this.GUID.ToString(), AudioEventList_ui.ui_action_generic);
                    }
                }
                else
                {
                    SelectionState activeState = this.HUD.SelectionHandler.ActiveState;
                    if (!this.IsActive)
                    {
                        // Read before IsActive is set. A DoneWithMech button raises its own event
                        // only when the active state has no orders object.
                        bool hasPendingOrders = activeState != null && activeState.Orders != null;
                        this.IsActive = true;
                        if (this.SelectionType == SelectionType.DoneWithMech && !hasPendingOrders)
                            this.HUD.GenerateButtonEvent(this.GUID.ToString(), AudioEventList_ui.ui_action_generic);
                    }
                    else if (activeState != null && activeState.SelectionType == this.SelectionType &&
                             this.HUD.SelectionHandler.CanActiveStateBePopped)
                    {
                        // Reached only when the top selection state has this button's mode and can
                        // be popped; otherwise a click on an already active button does nothing.
                        this.IsActive = false;
                        WwiseManager.PostEvent(AudioEventList_ui.ui_action_generic, WwiseManager.GlobalAudioObject);
                    }
                }
            }
        }


        /// <summary>
        /// Uses the HUD's selected target if any effect of the ability is single-target, else the
        /// selected actor. For example, effects [Self, SingleTarget] give the selected target.
        /// Requires a non-null Ability.
        /// </summary>
        private ICombatant abilityTarget
        {
            get
            {
                for (int index = 0; index < this.Ability.Def.EffectData.Count; ++index)
                {
                    if (this.Ability.Def.EffectData[index].targetingData.effectTargetType ==
                        EffectTargetType.SingleTarget)
                        return this.HUD.SelectedTarget;
                }

                return this.HUD.SelectedActor;
            }
        }

        /// <summary>
        /// Team-wide command ability: the team GUID is both creator and target, and both positions
        /// are zero. Publishes invoked then confirmed, both net-routed, then disables the button so
        /// later clicks are rejected.
        /// </summary>
        public override void ActivateCommandAbility(string teamGUID)
        {
            if (this.Ability != null && this.Ability.Def.ActivationTime == AbilityDef.ActivationTiming.CommandAbility)
            {
                MessageCenterMessage invokedMessage = new AbilityInvokedMessage(teamGUID, teamGUID, this.Ability.Def.Id,
                    Vector3.zero, Vector3.zero);
                invokedMessage.IsNetRouted = true;
                this.Combat.MessageCenter.PublishMessage(invokedMessage);
                MessageCenterMessage confirmedMessage = new AbilityConfirmedMessage(teamGUID, teamGUID, this.Ability.Def.Id,
                    Vector3.zero, Vector3.zero);
                confirmedMessage.IsNetRouted = true;
                this.Combat.MessageCenter.PublishMessage(confirmedMessage);
                this.DisableButton();
            }
        }

        /// <summary>
        /// Same pair as above, addressed to the given combatant's GUID; target must be non-null
        /// because its GUID is read directly.
        /// </summary>
        public override void ActivateCommandAbility(string teamGUID, ICombatant target)
        {
            if (this.Ability != null && this.Ability.Def.ActivationTime == AbilityDef.ActivationTiming.CommandAbility)
            {
                MessageCenterMessage invokedMessage = new AbilityInvokedMessage(teamGUID, target.GUID, this.Ability.Def.Id,
                    Vector3.zero, Vector3.zero);
                invokedMessage.IsNetRouted = true;
                this.Combat.MessageCenter.PublishMessage(invokedMessage);
                MessageCenterMessage confirmedMessage = new AbilityConfirmedMessage(teamGUID, target.GUID, this.Ability.Def.Id,
                    Vector3.zero, Vector3.zero);
                confirmedMessage.IsNetRouted = true;
                this.Combat.MessageCenter.PublishMessage(confirmedMessage);
                this.DisableButton();
            }
        }

        /// <summary>
        /// Positional variant: checks only that an ability exists, not its activation timing, and
        /// carries the target point as the first position with the second left at zero.
        /// </summary>
        public override void ActivateCommandAbility(string creatorGUID, Vector3 targetPosition)
        {
            if (this.Ability != null)
            {
                MessageCenterMessage invokedMessage = new AbilityInvokedMessage(creatorGUID, creatorGUID, this.Ability.Def.Id,
                    targetPosition, Vector3.zero);
                invokedMessage.IsNetRouted = true;
                this.Combat.MessageCenter.PublishMessage(invokedMessage);
                MessageCenterMessage confirmedMessage = new AbilityConfirmedMessage(creatorGUID, creatorGUID, this.Ability.Def.Id,
                    targetPosition, Vector3.zero);
                confirmedMessage.IsNetRouted = true;
                this.Combat.MessageCenter.PublishMessage(confirmedMessage);
                this.DisableButton();
            }
        }

        /// <summary>
        /// Publishes only for CommandTargetTwoPoints or CommandSpawnPosition targeting; any other
        /// targeting sends nothing and leaves the button enabled.
        /// </summary>
        public override void ActivateCommandAbility(string teamGUID, Vector3 positionA, Vector3 positionB)
        {
            if (this.Ability != null && this.Ability.Def.ActivationTime == AbilityDef.ActivationTiming.CommandAbility)
            {
                if (this.Ability.Def.Targeting == AbilityDef.TargetingType.CommandTargetTwoPoints ||
                    this.Ability.Def.Targeting == AbilityDef.TargetingType.CommandSpawnPosition)
                {
                    MessageCenterMessage invokedMessage = new AbilityInvokedMessage(teamGUID, teamGUID, this.Ability.Def.Id,
                        positionA, positionB);
                    invokedMessage.IsNetRouted = true;
                    this.Combat.MessageCenter.PublishMessage(invokedMessage);
                    MessageCenterMessage confirmedMessage = new AbilityConfirmedMessage(teamGUID, teamGUID,
                        this.Ability.Def.Id, positionA, positionB);
                    confirmedMessage.IsNetRouted = true;
                    this.Combat.MessageCenter.PublishMessage(confirmedMessage);
                    this.DisableButton();
                }
            }
        }

        /// <summary>
        /// Same as the ICombatant overload but takes the target GUID directly.
        /// </summary>
        public override void ActivateCommandAbility(string teamGUID, string targetGUID)
        {
            if (this.Ability != null && this.Ability.Def.ActivationTime == AbilityDef.ActivationTiming.CommandAbility)
            {
                MessageCenterMessage invokedMessage = new AbilityInvokedMessage(teamGUID, targetGUID, this.Ability.Def.Id,
                    Vector3.zero, Vector3.zero);
                invokedMessage.IsNetRouted = true;
                this.Combat.MessageCenter.PublishMessage(invokedMessage);
                MessageCenterMessage confirmedMessage = new AbilityConfirmedMessage(teamGUID, targetGUID, this.Ability.Def.Id,
                    Vector3.zero, Vector3.zero);
                confirmedMessage.IsNetRouted = true;
                this.Combat.MessageCenter.PublishMessage(confirmedMessage);
                this.DisableButton();
            }
        }

        /// <summary>
        /// Accepts any non-passive ability, not only command ones, from an explicit creator to an
        /// explicit target, and sends invoked and confirmed together before disabling the button.
        /// </summary>
        public override void ActivateAbility(string creatorGUID, string targetGUID)
        {
            if (this.Ability != null && this.Ability.Def.ActivationTime != AbilityDef.ActivationTiming.Passive)
            {
                MessageCenterMessage invokedMessage = new AbilityInvokedMessage(creatorGUID, targetGUID, this.Ability.Def.Id,
                    Vector3.zero, Vector3.zero);
                invokedMessage.IsNetRouted = true;
                this.Combat.MessageCenter.PublishMessage(invokedMessage);
                MessageCenterMessage confirmedMessage = new AbilityConfirmedMessage(creatorGUID, targetGUID, this.Ability.Def.Id,
                    Vector3.zero, Vector3.zero);
                confirmedMessage.IsNetRouted = true;
                this.Combat.MessageCenter.PublishMessage(confirmedMessage);
                this.DisableButton();
            }
        }

        /// <summary>
        /// Enters Preview by marking the ability activated, applying resource effects, registering
        /// no-selection buttons with the handler, and publishing only an invoked message;
        /// confirmation waits for ConfirmAbility.
        /// </summary>
        protected override void ActivateAbility()
        {
            if (this.Ability == null)
                return;
            this.IsAbilityActivated = true;
            this.ActivateResources();
            WwiseManager.PostEvent(AudioEventList_ui.ui_action_generic, WwiseManager.GlobalAudioObject);
            // DeactivateAbility removes the button from the handler again.
            if (this.SelectionType == SelectionType.None)
                this.HUD.SelectionHandler.AddActivatedAbilityButton(this);
            MessageCenterMessage message = new AbilityInvokedMessage(this.HUD.SelectedActor.GUID,
                this.abilityTarget.GUID, this.Ability.Def.Id, Vector3.zero, Vector3.zero);
            message.IsNetRouted = true;
            this.Combat.MessageCenter.PublishMessage(message);
            // Preview is the state ToggleAbilityState, ConfirmAbility and CancelAbility test for,
            // so it must be set last, after the message is out.
            this.setState(ButtonState.Preview, this.HUD.SelectedActor);
        }

        private void ActivateResources()
        {
            // Called before the movement check, so it happens for every resource type.
            this.HUD.SelectionHandler.DeactivateAllMWAbilities();
            if (this.Ability.Def.Resource != AbilityDef.ResourceConsumed.ConsumesMovement)
                return;
            // Abilities that consume movement lock the actor to rotating in place;
            // DeactivateResources unlocks it, so the two must stay paired.
            this.HUD.SelectedActor.Pathing.LockToRotateInPlace(true);
        }

        private void DeactivateAbility()
        {
            // Passive abilities are skipped, matching ExecuteClick, which never toggles them.
            if (this.Ability == null || this.Ability.Def.ActivationTime == AbilityDef.ActivationTiming.Passive)
                return;
            this.IsAbilityActivated = false;
            this.DeactivateResources();
            this.HUD.SelectionHandler.RemoveAbilityButton(this);
            // The target is recomputed now, so it follows the current HUD selection rather than
            // the one at activation.
            MessageCenterMessage message = new AbilityUnInvokedMessage(this.HUD.SelectedActor.GUID,
                this.abilityTarget.GUID, this.Ability.Def.Id, Vector3.zero, Vector3.zero);
            message.IsNetRouted = true;
            this.Combat.MessageCenter.PublishMessage(message);
            this.setState(ButtonState.Inactive, this.HUD.SelectedActor);
            if (!(this.unavailableOverlay != null))
                return;
            this.unavailableOverlay.SetActive(false);
        }

        private void DeactivateResources()
        {
            if (this.Ability.Def.Resource != AbilityDef.ResourceConsumed.ConsumesMovement)
                return;
            this.HUD.SelectedActor.Pathing.UnlockPosition();
        }

        /// <summary>
        /// Inactive goes to Preview and Preview back to Inactive; any other state, such as Active
        /// or Disabled, ignores the click.
        /// </summary>
        private void ToggleAbilityState()
        {
            if (state == ButtonState.Inactive)
            {
                this.ActivateAbility();
            }
            else
            {
                if (this.state != ButtonState.Preview)
                    return;
                this.DeactivateAbility();
            }
        }

        public override bool ConfirmAbility(AbilityDef.ActivationTiming timing)
        {
            // Only a previewed ability with the matching timing is confirmed, and Ability is
            // assumed set whenever the state is Preview.
            if (this.state == ButtonState.Preview && this.Ability.Def.ActivationTime == timing)
            {
                this.IsAbilityActivated = false;
                MessageCenterMessage message = new AbilityConfirmedMessage(this.HUD.SelectedActor.GUID,
                    this.abilityTarget.GUID, this.Ability.Def.Id, Vector3.zero, Vector3.zero);
                message.IsNetRouted = true;
                this.Combat.MessageCenter.PublishMessage(message);
                this.DisableButton();
                // After publishing the confirmed message and disabling the button, returns true
                // only if the ability consumes firing; every other case returns false.
                return this.Ability.Def.Resource == AbilityDef.ResourceConsumed.ConsumesFiring;
            }

            return false;
        }

        public override void CancelAbility(AbilityDef.ActivationTiming timing)
        {
            // Leaves buttons that are not previewed, or have a different timing, untouched;
            // otherwise behaves like a second click on the ability.
            if (this.Ability == null || this.state != ButtonState.Preview ||
                this.Ability.Def.ActivationTime != timing)
                return;
            this.DeactivateAbility();
        }

        protected override bool CanActorUseThisButton(AbstractActor actor)
        {
            // Adds the selection state's own actor check to the base check; without a selection
            // state, only the base check applies.
            return base.CanActorUseThisButton(actor) &&
                   (this.selectionState == null || this.selectionState.CanActorUseThisState(actor));
        }

        public override void RefreshColors(AbstractActor actor, ColorOverrides overrides = null)
        {
            // Colour overrides are dropped, because the base always receives null; the timing
            // counters are then refreshed.
            base.RefreshColors(actor, null);
            this.ShowAbilityTiming();
        }

        protected override void SetColors(Color backgroundColor, Color outlineColor, Color iconColor,
            Color tooltipColor)
        {
            base.SetColors(backgroundColor, outlineColor, iconColor, tooltipColor);
            // Stored so UpdateColors can lerp toward it and IsShowingTooltip can test it.
            this.tooltipTargetColor = tooltipColor;
        }

        private void RefreshActive()
        {
            // Pushes or pops this button's selection state to match IsActive, and discards whether
            // that succeeded.
            if (this.IsActive)
                this.TryActivate();
            else
                this.TryDeactivate();
        }

        private bool TryActivate()
        {
            // Pushes a new selection state built for this button's mode; if the handler refuses
            // it, the button state is left unchanged and false is returned.
            if (this.SelectionType != SelectionType.None && this.HUD.SelectionHandler.AddNewState(
                    SelectionState.GetNewSelectionStateByType(this.SelectionType, this.Combat, this.HUD,
                        this, this.HUD.SelectedActor)))
            {
                this.setState(ButtonState.Active, this.HUD.SelectedActor);
                if (this.SelectedOutline != null)
                    this.SelectedOutline.gameObject.SetActive(true);
                if (this.SelectionType == SelectionType.TargetSingleEnemy ||
                    this.SelectionType == SelectionType.TargetSingleAlly)
                    this.HUD.SelectionHandler.DeactivateAllMWAbilities();
                return true;
            }

            return false;
        }

        private bool TryDeactivate()
        {
            // Pops the top selection state for this mode; when that fails, the button stays as it
            // is.
            if (this.SelectionType != SelectionType.None &&
                this.HUD.SelectionHandler.RemoveTopState(this.SelectionType))
            {
                this.setState(ButtonState.Inactive, this.HUD.SelectedActor);
                if (this.unavailableOverlay != null)
                    this.unavailableOverlay.SetActive(false);
                if (this.SelectedOutline != null)
                    this.SelectedOutline.gameObject.SetActive(false);
                // Target modes, including TargetDetectedEnemy, which TryActivate's list does not
                // include, unregister this button from the handler.
                if (this.SelectionType == SelectionType.TargetSingleEnemy ||
                    this.SelectionType == SelectionType.TargetSingleAlly ||
                    this.SelectionType == SelectionType.TargetDetectedEnemy)
                    this.HUD.SelectionHandler.RemoveAbilityButton(this);
                return true;
            }

            return false;
        }

        public override void ForceActive()
        {
            base.ForceActive();
        }

        public override void ForceInactiveIfEnabled()
        {
            // Disabled and Unavailable buttons keep their state, so a forced reset cannot make
            // them clickable.
            if (this.state == ButtonState.Unavailable || this.state == ButtonState.Disabled)
                return;
            this.setState(ButtonState.Inactive, this.HUD.SelectedActor);
            // The backing field isActive is written directly, not the IsActive property.
            this.isActive = false;
            if (this.unavailableOverlay != null)
                this.unavailableOverlay.SetActive(false);
            if (this.SelectedOutline != null)
                this.SelectedOutline.gameObject.SetActive(false);
        }

        public override void ResetButtonIfNotActive(AbstractActor actor)
        {
            // Skips active and previewed buttons. Otherwise, tutorial suppression disables the
            // button, a still-activated ability restores Preview, and anything else becomes
            // Inactive; colours are then refreshed for the given actor.
            if (this.isActive || this.state == ButtonState.Preview)
                return;
            this.isActive = false;
            if (this.unavailableOverlay != null)
                this.unavailableOverlay.SetActive(false);
            if (this.isTutorialSuppressed)
                this.DisableButton();
            else if (this.IsAbilityActivated)
                this.setState(ButtonState.Preview, actor);
            else
                this.setState(ButtonState.Inactive, actor);
            this.RefreshColors(actor);
        }

        public override void DisableButton()
        {
            if (this.unavailableOverlay != null)
                this.unavailableOverlay.SetActive(true);
            // If the ability defines StringParam1, it replaces the hover description before the
            // base disables the button.
            if (this.hoverSidePanel != null && this.Ability != null &&
                !string.IsNullOrEmpty(this.Ability.Def.StringParam1))
                this.hoverSidePanel.Description = new Localize.Text(this.Ability.Def.StringParam1);
            base.DisableButton();
        }

        private void ShowUsages(int numLeft)
        {
            if (!(this.UsesLeftCounter != null))
                return;
            // The count is set before the counter is shown, so it never appears with stale text.
            this.UsesLeftCounter.SetText(numLeft.ToString());
            if (this.UsesLeftCounter.gameObject.activeSelf)
                return;
            this.UsesLeftCounter.gameObject.SetActive(true);
        }

        private void HideUsages()
        {
            // Each Hide helper tolerates a missing reference and calls SetActive only when the
            // object is shown.
            if (!(this.UsesLeftCounter != null) || !this.UsesLeftCounter.gameObject.activeSelf)
                return;
            this.UsesLeftCounter.gameObject.SetActive(false);
        }

        private void HideCooldown()
        {
            if (!(this.CooldownTimer != null) || !this.CooldownTimer.gameObject.activeSelf)
                return;
            this.CooldownTimer.gameObject.SetActive(false);
        }

        private void HideDuration()
        {
            if (!(this.DurationCounterHolder != null) || !this.DurationCounterHolder.activeSelf)
                return;
            this.DurationCounterHolder.SetActive(false);
        }

        private void ShowAbilityTiming()
        {
            if (this.Ability != null)
            {
                // The uses counter appears only for limited abilities (NumberOfUses > 0), showing
                // NumUsesLeft.
                if (this.Ability.Def.NumberOfUses > 0)
                    this.ShowUsages(this.Ability.NumUsesLeft);
                else
                    this.HideUsages();
                // Cooldown shows while the ability is not activated and CurrentCooldown is above
                // zero; a cooldown of 2 displays "2".
                if (this.CooldownTimer != null && !this.IsAbilityActivated && this.Ability.CurrentCooldown > 0)
                {
                    this.CooldownTimer.SetText(this.Ability.CurrentCooldown.ToString());
                    if (!this.CooldownTimer.gameObject.activeSelf)
                        this.CooldownTimer.gameObject.SetActive(true);
                }
                else
                {
                    this.HideCooldown();
                }

                // While the ability is active, the duration counter shows ActivationsLeft.
                // DurationCounter and its holder are used without a null check here.
                if (this.Ability.IsActive)
                {
                    this.DurationCounter.SetText(this.Ability.ActivationsLeft.ToString());
                    // Returning early is harmless because this is the last step of the method.
                    if (this.DurationCounterHolder.activeSelf)
                        return;
                    this.DurationCounterHolder.SetActive(true);
                }
                else
                {
                    this.HideDuration();
                }
            }
            else
            {
                // With no ability, all three counters are hidden.
                this.HideUsages();
                this.HideCooldown();
                this.HideDuration();
            }
        }

        protected override bool IsShowingTooltip
        {
            get
            {
                // A tooltip counts as showing when it has text and either a non-clear target
                // colour or a non-clickable button; a clickable button with a clear target colour
                // hides it.
                return this.Tooltip != null && !string.IsNullOrEmpty(this.Tooltip.text) &&
                       (this.tooltipTargetColor != Color.clear || !this.isClickable);
            }
        }
    }
}
