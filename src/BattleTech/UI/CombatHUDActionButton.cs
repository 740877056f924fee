/*
 * Drives one action button on the combat HUD. It binds a selection type, an ability or a plain
 * button event to the button, reacts to clicks or its bound input, and animates the button's
 * colours and scale each frame. Selection-type buttons push and pop states on the HUD's selection
 * handler through the IsActive setter. Ability buttons move between Inactive and Preview and
 * publish net-routed invoke, un-invoke and confirm messages through the combat message center.
 * RefreshColors picks a shared colour override set and then refreshes the uses, cooldown and
 * duration counters.
 */
using BattleTech.UI.TMProWrapper;
using ZENVORIA;
using InControl;
using SVGImporter;
using UnityEngine;
using UnityEngine.UI;

namespace BattleTech.UI
{
	public class CombatHUDActionButton : CombatHUDButtonBase
	{
		public SVGImage Icon;
		public SVGImage SelectedOutline;
		public LocalizableText Tooltip;
		/// <summary>
		/// Colour the tooltip fades toward. SetColors stores it, and UpdateColors and
		/// IsShowingTooltip read it.
		/// </summary>
		protected Color tooltipTargetColor;
		public const float LERP_SCALE_ADDITIVE = 0.1f;
		public LocalizableText CooldownTimer;
		public LocalizableText UsesLeftCounter;
		public LocalizableText RankIndicator;
		public GameObject DurationCounterHolder;
		public LocalizableText DurationCounter;
		/// <summary>
		/// Backing field for IsActive. ForceActive, ForceInactiveIfEnabled, DisableButton and
		/// ResetButtonIfNotActive write it directly, so no selection state is pushed or popped.
		/// </summary>
		protected bool isActive;
		/// <summary>
		/// When set, RefreshColors uses the morale overrides, and the highlight pulse leaves the
		/// tooltip colour alone.
		/// </summary>
		public bool isMoraleAbility;
		/// <summary>
		/// Shared by all action buttons. The first Init builds it and later Inits reuse it, so the
		/// morale icon colour follows the contract seen at that first Init.
		/// </summary>
		public static ColorOverrides moraleButtonOverrides;
		public static ColorOverrides ejectButtonOverrides;

		public bool IsActive
		{
			get
			{
				return this.isActive;
			}
			set
			{
				// Only a real change calls RefreshActive, so setting the same value twice does not
				// push or pop a second selection state.
				if (this.isActive != value)
				{
					this.isActive = value;
					this.RefreshActive();
				}
			}
		}

		/// <summary>
		/// True while an ability is being previewed, from ActivateAbility until it is confirmed,
		/// deactivated or rebound. While true, the cooldown counter stays hidden and a reset keeps
		/// the button in Preview.
		/// </summary>
		public bool IsAbilityActivated { get; protected set; }

		public override bool IsValidButton
		{
			get
			{
				// A button with a selection type counts as valid even when the base check would
				// reject it.
				return this.SelectionType != SelectionType.None || base.IsValidButton;
			}
		}

		protected SelectionType SelectionType { get; set; }

		/// <summary>
		/// Built in InitButton for hover info and the CanActorUseThisButton check. The state pushed
		/// on activation is a separate, fresh instance.
		/// </summary>
		public SelectionState selectionState { get; protected set; }

		public Ability Ability { get; protected set; }

		private void Update()
		{
			// Fires the click only when the bound input was pressed this frame, a unit is selected
			// and combat input is not blocked. Colours update every frame regardless.
			if (this.HUD != null && this.HUD.SelectedActor != null && this.ButtonAction != null && !this.HUD.SelectionHandler.CombatInputBlocked && this.ButtonAction.WasPressed)
			{
				this.OnClick();
			}
			this.UpdateColors();
		}

		protected override void UpdateColors()
		{
			base.UpdateColors();
			// Snaps to the targets on the frame the lerp finishes, so rounding cannot leave
			// colours or scale slightly off.
			if (this.colorsJustReachedTarget)
			{
				this.Icon.color = this.iconTargetColor;
				if (this.Tooltip != null)
				{
					// Hovering a button that cannot be clicked shows the highlighted tooltip
					// colour instead of the target colour.
					if (!this.isClickable && this.mouseHover)
					{
						this.Tooltip.color = LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.ButtonToolTipHighlighted.color;
					}
					else
					{
						this.Tooltip.color = this.tooltipTargetColor;
					}
				}
				base.transform.localScale = Vector3.one;
			}
			else if (this.colorsAreLerping)
			{
				// t is the elapsed fraction of the lerp time, and each value moves that fraction
				// of its remaining distance this frame. For example, a quarter of the way through,
				// each colour moves 25 percent closer to its target.
				float t = this.timeSinceColorsChanged / CombatHUDButtonBase.TIME_TO_LERP_COLORS;
				this.Icon.color = Color.Lerp(this.Icon.color, this.iconTargetColor, t);
				if (this.Tooltip != null)
				{
					if (!this.isClickable && this.mouseHover)
					{
						this.Tooltip.color = Color.Lerp(this.Tooltip.color, LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.ButtonToolTipHighlighted.color, t);
					}
					else
					{
						this.Tooltip.color = Color.Lerp(this.Tooltip.color, this.tooltipTargetColor, t);
					}
				}
				base.transform.localScale = Vector3.Lerp(base.transform.localScale, Vector3.one, t);
			}
			// The gold pulse runs only after any colour lerp has ended, for tutorial or auto
			// highlighting, with a selected unit, and never on Disabled or Unavailable buttons.
			if (!this.colorsAreLerping && (this.isTutorialHighlighted || this.isAutoHighlighted) && this.HUD.SelectedActor != null && this.state != CombatHUDButtonBase.ButtonState.Disabled && this.state != CombatHUDButtonBase.ButtonState.Unavailable)
			{
				// pulse maps the sine into the range 0 to 1 and repeats about every 1.26 seconds
				// (2π/5). When the sine is 0, pulse is 0.5, so colours sit halfway to gold.
				float pulse = Mathf.Sin(Time.realtimeSinceStartup * 5f) * 0.5f + 0.5f;
				this.Icon.color = Color.Lerp(this.iconTargetColor, LazySingletonBehavior<UIManager>.Instance.UIColorRefs.gold, pulse);
				// Morale ability tooltips keep their colour during the pulse.
				if (this.Tooltip != null && !this.isMoraleAbility)
				{
					if (!this.isClickable && this.mouseHover)
					{
						this.Tooltip.color = Color.Lerp(LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.ButtonToolTipHighlighted.color, LazySingletonBehavior<UIManager>.Instance.UIColorRefs.gold, pulse);
					}
					else
					{
						this.Tooltip.color = Color.Lerp(this.tooltipTargetColor, LazySingletonBehavior<UIManager>.Instance.UIColorRefs.gold, pulse);
					}
				}
				Color to = Color.Lerp(this.outlineTargetColor, LazySingletonBehavior<UIManager>.Instance.UIColorRefs.gold, pulse);
				this.Outline.color = to;
				for (int i = 0; i < this.OutlinesAdditional.Length; i++)
				{
					this.OutlinesAdditional[i].color = to;
				}
				// At the peak (pulse = 1) the button is scaled to 1.1. When the pulse ends, the lerp
				// branches above bring the scale back to one.
				base.transform.localScale = Vector3.one * (1f + pulse * 0.1f);
			}
		}

		public override void Init(CombatGameState Combat, CombatHUD HUD, PlayerAction playerAction, bool updateText = true)
		{
			base.Init(Combat, HUD, playerAction, updateText);
			// Overrides are built lazily from the UI look constants on the first Init and shared
			// by every button after that.
			if (CombatHUDActionButton.moraleButtonOverrides == null)
			{
				CombatHUDActionButton.moraleButtonOverrides = new ColorOverrides(LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants);
				// Fury contracts give the morale icon red; other contracts give it blue.
				Color iconEnabledColor = Combat.EncounterLayerData.SupportedContractTypeValue.UsesFury ? LazySingletonBehavior<UIManager>.Instance.UIColorRefs.red : LazySingletonBehavior<UIManager>.Instance.UIColorRefs.blue;
				CombatHUDActionButton.moraleButtonOverrides.iconEnabledColor = iconEnabledColor;
			}
			if (CombatHUDActionButton.ejectButtonOverrides == null)
			{
				CombatHUDActionButton.ejectButtonOverrides = new ColorOverrides(LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants);
				CombatHUDActionButton.ejectButtonOverrides.bgEnabledColor = LazySingletonBehavior<UIManager>.Instance.UIColorRefs.redHalf;
				CombatHUDActionButton.ejectButtonOverrides.bgHighlightedColor = LazySingletonBehavior<UIManager>.Instance.UIColorRefs.red;
				CombatHUDActionButton.ejectButtonOverrides.bgSelectedColor = LazySingletonBehavior<UIManager>.Instance.UIColorRefs.red;
				CombatHUDActionButton.ejectButtonOverrides.bgPressedColor = LazySingletonBehavior<UIManager>.Instance.UIColorRefs.red;
				CombatHUDActionButton.ejectButtonOverrides.iconEnabledColor = LazySingletonBehavior<UIManager>.Instance.UIColorRefs.black;
				CombatHUDActionButton.ejectButtonOverrides.iconSelectedColor = LazySingletonBehavior<UIManager>.Instance.UIColorRefs.black;
			}
			// Counters start hidden and the tooltip starts empty until InitButton and
			// RefreshColors fill them.
			this.HideCooldown();
			this.HideUsages();
			if (this.Tooltip != null)
			{
				this.Tooltip.SetText("");
			}
		}

		private void InitHoverInfo(SelectionType SelectionType, Ability Ability, AbstractActor actor)
		{
			// A side panel takes priority over a simple tooltip. Within the panel an ability wins,
			// then the done-with-mech button with its sprint and bulwark info, then the selection
			// type.
			if (this.hoverSidePanel != null)
			{
				if (Ability != null)
				{
					this.hoverSidePanel.InitForAbility(Ability);
					return;
				}
				if (this.GUID == "BTN_DoneWithMech")
				{
					this.hoverSidePanel.InitForDoneWithMech(actor.HasSprintedThisRound, actor.HasBulwarkAbility);
					return;
				}
				this.hoverSidePanel.InitForSelectionState(SelectionType, actor);
				return;
			}
			else if (this.hoverToolTip != null)
			{
				if (Ability != null)
				{
					// The tooltip shows the ability name, with its processed detail string as the
					// only buff line. With no ability, both lists are cleared and the basic string
					// is removed.
					this.hoverToolTip.BasicString = new Localize.Text(Ability.Def.Description.Name, new object[0]);
					this.hoverToolTip.BuffStrings.Clear();
					this.hoverToolTip.DebuffStrings.Clear();
					this.hoverToolTip.BuffStrings.Add(BattleTech.Ability.ProcessDetailString(Ability));
					return;
				}
				this.hoverToolTip.BasicString = null;
				this.hoverToolTip.BuffStrings.Clear();
				this.hoverToolTip.DebuffStrings.Clear();
			}
		}

		public virtual void InitButton(SelectionType SelectionType, Ability Ability, SVGAsset Icon, string GUID, string Tooltip, AbstractActor actor)
		{
			// The previous GUID is kept before the base InitButton call, so the change check below
			// can compare against it.
			string guid = this.GUID;
			this.InitButton(GUID);
			// Hover info is refreshed on every call, even when the early return below skips the
			// rest.
			this.InitHoverInfo(SelectionType, Ability, actor);
			// Same GUID, selection type, ability and icon means the button is already set up, so
			// its state, colours and selection state are left untouched.
			if (guid == GUID && this.SelectionType == SelectionType && this.Ability == Ability && this.Icon.vectorGraphics == Icon)
			{
				return;
			}
			this.SelectionType = SelectionType;
			if (SelectionType != BattleTech.UI.SelectionType.None)
			{
				// This selection state is built with no actor. TryActivate builds another one with
				// the selected actor when the button is clicked.
				this.selectionState = SelectionState.GetNewSelectionStateByType(SelectionType, this.Combat, this.HUD, this, null);
			}
			else
			{
				this.selectionState = null;
			}
			this.Ability = Ability;
			this.IsAbilityActivated = false;
			this.Icon.vectorGraphics = Icon;
			// Every rebound button starts Inactive. Without a GUID it is moved to Disabled
			// straight away.
			this.state = CombatHUDButtonBase.ButtonState.Inactive;
			if (GUID == "")
			{
				this.setState(CombatHUDButtonBase.ButtonState.Disabled, null);
			}
			if (this.Tooltip != null)
			{
				this.Tooltip.SetText(Tooltip);
			}
			// No actor is passed. RefreshColors also refreshes the counters through
			// ShowAbilityTiming.
			this.RefreshColors(null, null);
		}

		protected override void ExecuteClick()
		{
			// Invalid buttons, disabled buttons, passive abilities and clicks with no selected
			// unit only play the not-available sound.
			if (!this.IsValidButton || this.state == CombatHUDButtonBase.ButtonState.Disabled || this.HUD.SelectedActor == null || (this.Ability != null && this.Ability.Def.ActivationTime == AbilityDef.ActivationTiming.Passive))
			{
				WwiseManager.PostEvent(AudioEventList_ui.ui_action_notavailable);
				return;
			}
			// Any accepted click ends auto highlighting, which stops the gold pulse in
			// UpdateColors.
			this.isAutoHighlighted = false;
			if (this.SelectionType == SelectionType.None)
			{
				// Without a selection type, the button acts as a restart event, an ability toggle
				// or a generic button event, checked in that order.
				if (this.GUID == "BTN_Restart")
				{
					this.HUD.GenerateButtonEvent(this.GUID.ToString(), AudioEventList_ui.ui_mech_restart);
					return;
				}
				if (this.Ability != null)
				{
					this.ToggleAbilityState();
					return;
				}
				this.HUD.GenerateButtonEvent(this.GUID.ToString(), AudioEventList_ui.ui_action_generic);
				return;
			}
			else
			{
				SelectionState activeState = this.HUD.SelectionHandler.ActiveState;
				if (!this.IsActive)
				{
					// Read before IsActive is set, since setting it pushes a new state onto the
					// selection handler.
					bool hasPendingOrders = activeState != null && activeState.Orders != null;
					this.IsActive = true;
					// Done-with-mech sends its button event straight away only when the current
					// state holds no orders.
					if (this.SelectionType == SelectionType.DoneWithMech && !hasPendingOrders)
					{
						this.HUD.GenerateButtonEvent(this.GUID.ToString(), AudioEventList_ui.ui_action_generic);
					}
					if (this.SelectionType == SelectionType.Sprint)
					{
						WwiseManager.PostEvent(AudioEventList_ui.ui_action_sprint);
						return;
					}
					if (this.SelectionType == SelectionType.Jump)
					{
						WwiseManager.PostEvent(AudioEventList_ui.ui_action_jump);
						return;
					}
					WwiseManager.PostEvent(AudioEventList_ui.ui_action_generic);
					return;
				}
				else if (activeState != null && activeState.SelectionType == this.SelectionType && this.HUD.SelectionHandler.CanActiveStateBePopped)
				{
					this.IsActive = false;
					WwiseManager.PostEvent(AudioEventList_ui.ui_action_generic);
				}
				return;
			}
		}

		private ICombatant abilityTarget
		{
			// Any effect aimed at a single target makes the ability aim at the HUD's selected
			// target. With no such effect, or no effects at all, it aims at the selected actor.
			get
			{
				foreach (EffectData effectData in this.Ability.Def.EffectData)
				{
					if (effectData.targetingData.effectTargetType == EffectTargetType.SingleTarget)
					{
						return this.HUD.SelectedTarget;
					}
				}
				return this.HUD.SelectedActor;
			}
		}

		/// <summary>
		/// Command abilities publish an invoke message and a confirm message back to back, both
		/// routed over the network, then disable the button. The overloads differ only in the
		/// target GUID and positions they send. No ability, or timing other than command, does
		/// nothing.
		/// </summary>
		public virtual void ActivateCommandAbility(string teamGUID)
		{
			if (this.Ability == null || this.Ability.Def.ActivationTime != AbilityDef.ActivationTiming.CommandAbility)
			{
				return;
			}
			// With no target, the team GUID is sent as both creator and target, and both positions
			// are zero.
			MessageCenterMessage message = new AbilityInvokedMessage(teamGUID, teamGUID, this.Ability.Def.Id, Vector3.zero, Vector3.zero);
			message.IsNetRouted = true;
			this.Combat.MessageCenter.PublishMessage(message);
			message = new AbilityConfirmedMessage(teamGUID, teamGUID, this.Ability.Def.Id, Vector3.zero, Vector3.zero);
			message.IsNetRouted = true;
			this.Combat.MessageCenter.PublishMessage(message);
			this.DisableButton();
		}

		public virtual void ActivateCommandAbility(string teamGUID, ICombatant target)
		{
			if (this.Ability == null || this.Ability.Def.ActivationTime != AbilityDef.ActivationTiming.CommandAbility)
			{
				return;
			}
			// The target's GUID takes the place of the team GUID as the message target.
			MessageCenterMessage message = new AbilityInvokedMessage(teamGUID, target.GUID, this.Ability.Def.Id, Vector3.zero, Vector3.zero);
			message.IsNetRouted = true;
			this.Combat.MessageCenter.PublishMessage(message);
			message = new AbilityConfirmedMessage(teamGUID, target.GUID, this.Ability.Def.Id, Vector3.zero, Vector3.zero);
			message.IsNetRouted = true;
			this.Combat.MessageCenter.PublishMessage(message);
			this.DisableButton();
		}

		public virtual void ActivateCommandAbility(string teamGUID, Vector3 targetPosition)
		{
			if (this.Ability == null || this.Ability.Def.ActivationTime != AbilityDef.ActivationTiming.CommandAbility)
			{
				return;
			}
			// The point is sent as the first position, and the second stays zero.
			MessageCenterMessage message = new AbilityInvokedMessage(teamGUID, teamGUID, this.Ability.Def.Id, targetPosition, Vector3.zero);
			message.IsNetRouted = true;
			this.Combat.MessageCenter.PublishMessage(message);
			message = new AbilityConfirmedMessage(teamGUID, teamGUID, this.Ability.Def.Id, targetPosition, Vector3.zero);
			message.IsNetRouted = true;
			this.Combat.MessageCenter.PublishMessage(message);
			this.DisableButton();
		}

		public virtual void ActivateCommandAbility(string teamGUID, Vector3 positionA, Vector3 positionB)
		{
			if (this.Ability == null || this.Ability.Def.ActivationTime != AbilityDef.ActivationTiming.CommandAbility)
			{
				return;
			}
			// Two positions are sent only for abilities that target two points or a spawn
			// position. Any other targeting returns without a message.
			if (this.Ability.Def.Targeting != AbilityDef.TargetingType.CommandTargetTwoPoints && this.Ability.Def.Targeting != AbilityDef.TargetingType.CommandSpawnPosition)
			{
				return;
			}
			MessageCenterMessage message = new AbilityInvokedMessage(teamGUID, teamGUID, this.Ability.Def.Id, positionA, positionB);
			message.IsNetRouted = true;
			this.Combat.MessageCenter.PublishMessage(message);
			message = new AbilityConfirmedMessage(teamGUID, teamGUID, this.Ability.Def.Id, positionA, positionB);
			message.IsNetRouted = true;
			this.Combat.MessageCenter.PublishMessage(message);
			this.DisableButton();
		}

		public virtual void ActivateCommandAbility(string teamGUID, string targetGUID)
		{
			if (this.Ability == null || this.Ability.Def.ActivationTime != AbilityDef.ActivationTiming.CommandAbility)
			{
				return;
			}
			MessageCenterMessage message = new AbilityInvokedMessage(teamGUID, targetGUID, this.Ability.Def.Id, Vector3.zero, Vector3.zero);
			message.IsNetRouted = true;
			this.Combat.MessageCenter.PublishMessage(message);
			message = new AbilityConfirmedMessage(teamGUID, targetGUID, this.Ability.Def.Id, Vector3.zero, Vector3.zero);
			message.IsNetRouted = true;
			this.Combat.MessageCenter.PublishMessage(message);
			this.DisableButton();
		}

		/// <summary>
		/// Unlike the command overloads, any non-passive ability is accepted here, with creator and
		/// target supplied by the caller.
		/// </summary>
		public virtual void ActivateAbility(string creatorGUID, string targetGUID)
		{
			if (this.Ability == null || this.Ability.Def.ActivationTime == AbilityDef.ActivationTiming.Passive)
			{
				return;
			}
			MessageCenterMessage message = new AbilityInvokedMessage(creatorGUID, targetGUID, this.Ability.Def.Id, Vector3.zero, Vector3.zero);
			message.IsNetRouted = true;
			this.Combat.MessageCenter.PublishMessage(message);
			message = new AbilityConfirmedMessage(creatorGUID, targetGUID, this.Ability.Def.Id, Vector3.zero, Vector3.zero);
			message.IsNetRouted = true;
			this.Combat.MessageCenter.PublishMessage(message);
			this.DisableButton();
		}

		/// <summary>
		/// Starts a preview. The invoke message is published now; the confirm message waits for
		/// ConfirmAbility, while DeactivateAbility sends an un-invoke instead.
		/// </summary>
		protected virtual void ActivateAbility()
		{
			if (this.Ability == null)
			{
				return;
			}
			// Set before the resource step and state change. ShowAbilityTiming and
			// ResetButtonIfNotActive read it to hide the cooldown and keep the button in Preview.
			this.IsAbilityActivated = true;
			this.ActivateResources();
			// The sound follows the skill the ability requires. Tactics uses the observation
			// sound, and any other skill the generic one.
			switch (this.Ability.Def.ReqSkill)
			{
			case SkillType.Gunnery:
				WwiseManager.PostEvent(AudioEventList_ui.ui_action_gunnery);
				break;
			case SkillType.Piloting:
				WwiseManager.PostEvent(AudioEventList_ui.ui_action_piloting);
				break;
			case SkillType.Guts:
				WwiseManager.PostEvent(AudioEventList_ui.ui_action_guts);
				break;
			case SkillType.Tactics:
				WwiseManager.PostEvent(AudioEventList_ui.ui_action_observation);
				break;
			default:
				WwiseManager.PostEvent(AudioEventList_ui.ui_action_generic);
				break;
			}
			// Only buttons with no selection type are registered here. Targeting buttons are
			// removed again through TryDeactivate.
			if (this.SelectionType == SelectionType.None)
			{
				this.HUD.SelectionHandler.AddActivatedAbilityButton(this);
			}
			MessageCenterMessage message = new AbilityInvokedMessage(this.HUD.SelectedActor.GUID, this.abilityTarget.GUID, this.Ability.Def.Id, Vector3.zero, Vector3.zero);
			message.IsNetRouted = true;
			this.Combat.MessageCenter.PublishMessage(message);
			this.setState(CombatHUDButtonBase.ButtonState.Preview, this.HUD.SelectedActor);
		}

		private void ActivateResources()
		{
			// Calls DeactivateAllMWAbilities before locking anything. A movement-consuming ability
			// then limits the selected actor's pathing to rotating in place.
			this.HUD.SelectionHandler.DeactivateAllMWAbilities();
			if (this.Ability.Def.Resource == AbilityDef.ResourceConsumed.ConsumesMovement)
			{
				this.HUD.SelectedActor.Pathing.LockToRotateInPlace(true);
			}
		}

		private void DeactivateAbility()
		{
			if (this.Ability == null || this.Ability.Def.ActivationTime == AbilityDef.ActivationTiming.Passive)
			{
				return;
			}
			// Reverses ActivateAbility step for step: flag off, movement unlocked, button
			// unregistered, an un-invoke message published, and the button returned to Inactive.
			this.IsAbilityActivated = false;
			this.DeactivateResources();
			this.HUD.SelectionHandler.RemoveAbilityButton(this);
			MessageCenterMessage message = new AbilityUnInvokedMessage(this.HUD.SelectedActor.GUID, this.abilityTarget.GUID, this.Ability.Def.Id, Vector3.zero, Vector3.zero);
			message.IsNetRouted = true;
			this.Combat.MessageCenter.PublishMessage(message);
			this.setState(CombatHUDButtonBase.ButtonState.Inactive, this.HUD.SelectedActor);
		}

		private void DeactivateResources()
		{
			if (this.Ability.Def.Resource == AbilityDef.ResourceConsumed.ConsumesMovement)
			{
				// Undoes the rotate-in-place lock that ActivateResources set for
				// movement-consuming abilities.
				this.HUD.SelectedActor.Pathing.UnlockPosition();
			}
		}

		/// <summary>
		/// Clicks alternate an ability between Inactive and Preview. Any other state, such as
		/// Active, ignores the click.
		/// </summary>
		private void ToggleAbilityState()
		{
			if (this.state == CombatHUDButtonBase.ButtonState.Inactive)
			{
				this.ActivateAbility();
				return;
			}
			if (this.state == CombatHUDButtonBase.ButtonState.Preview)
			{
				this.DeactivateAbility();
			}
		}

		public virtual bool ConfirmAbility(AbilityDef.ActivationTiming timing)
		{
			// Confirms only a previewed ability whose activation timing matches, publishing the
			// confirm message and disabling the button. The result is true only for abilities that
			// consume firing, and false whenever nothing is confirmed.
			if (this.state == CombatHUDButtonBase.ButtonState.Preview && this.Ability.Def.ActivationTime == timing)
			{
				this.IsAbilityActivated = false;
				MessageCenterMessage message = new AbilityConfirmedMessage(this.HUD.SelectedActor.GUID, this.abilityTarget.GUID, this.Ability.Def.Id, Vector3.zero, Vector3.zero);
				message.IsNetRouted = true;
				this.Combat.MessageCenter.PublishMessage(message);
				this.DisableButton();
				return this.Ability.Def.Resource == AbilityDef.ResourceConsumed.ConsumesFiring;
			}
			return false;
		}

		public virtual void CancelAbility(AbilityDef.ActivationTiming timing)
		{
			// Cancels through DeactivateAbility only a previewed ability with the same timing.
			// Other abilities are left as they are.
			if (this.Ability != null && this.state == CombatHUDButtonBase.ButtonState.Preview && this.Ability.Def.ActivationTime == timing)
			{
				this.DeactivateAbility();
			}
		}

		protected override bool CanActorUseThisButton(AbstractActor actor)
		{
			// A button with no selection state is judged by the base check alone.
			return base.CanActorUseThisButton(actor) && (this.selectionState == null || this.selectionState.CanActorUseThisState(actor));
		}

		public override void RefreshColors(AbstractActor actor, ColorOverrides overrides = null)
		{
			// The overrides argument is not passed on. The set comes from the button's kind:
			// morale, eject confirmation, or none.
			if (this.isMoraleAbility)
			{
				base.RefreshColors(actor, CombatHUDActionButton.moraleButtonOverrides);
			}
			else if (this.SelectionType == SelectionType.ConfirmEject)
			{
				base.RefreshColors(actor, CombatHUDActionButton.ejectButtonOverrides);
			}
			else
			{
				base.RefreshColors(actor, null);
			}
			// Counters are refreshed after every colour refresh, so any path that recolours also
			// updates uses, cooldown and duration.
			this.ShowAbilityTiming();
		}

		protected override void SetColors(Color backgroundColor, Color outlineColor, Color iconColor, Color tooltipColor)
		{
			base.SetColors(backgroundColor, outlineColor, iconColor, tooltipColor);
			// Kept so the per-frame lerp and IsShowingTooltip know the colour the tooltip is
			// heading toward.
			this.tooltipTargetColor = tooltipColor;
		}

		private void RefreshActive()
		{
			if (this.IsActive)
			{
				this.TryActivate();
				return;
			}
			this.TryDeactivate();
		}

		private bool TryActivate()
		{
			// A fresh selection state is built with the selected actor and pushed. If the handler
			// refuses it, the button state and outline stay as they were and false is returned.
			if (this.SelectionType != SelectionType.None && this.HUD.SelectionHandler.AddNewState(SelectionState.GetNewSelectionStateByType(this.SelectionType, this.Combat, this.HUD, this, this.HUD.SelectedActor)))
			{
				this.setState(CombatHUDButtonBase.ButtonState.Active, this.HUD.SelectedActor);
				if (this.SelectedOutline != null)
				{
					this.SelectedOutline.gameObject.SetActive(true);
				}
				// Single-target enemy or ally targeting calls DeactivateAllMWAbilities once its
				// state is pushed.
				if (this.SelectionType == SelectionType.TargetSingleEnemy || this.SelectionType == SelectionType.TargetSingleAlly)
				{
					this.HUD.SelectionHandler.DeactivateAllMWAbilities();
				}
				return true;
			}
			return false;
		}

		private bool TryDeactivate()
		{
			// Succeeds only when the handler removes a top state of this button's type.
			if (this.SelectionType != SelectionType.None && this.HUD.SelectionHandler.RemoveTopState(this.SelectionType))
			{
				this.setState(CombatHUDButtonBase.ButtonState.Inactive, this.HUD.SelectedActor);
				if (this.SelectedOutline != null)
				{
					this.SelectedOutline.gameObject.SetActive(false);
				}
				// The three single-target types also unregister the button from the selection
				// handler.
				if (this.SelectionType == SelectionType.TargetSingleEnemy || this.SelectionType == SelectionType.TargetSingleAlly || this.SelectionType == SelectionType.TargetDetectedEnemy)
				{
					this.HUD.SelectionHandler.RemoveAbilityButton(this);
				}
				return true;
			}
			return false;
		}

		/// <summary>
		/// Marks the button Active and shows the outline without pushing a selection state, because
		/// it writes the field instead of IsActive.
		/// </summary>
		public virtual void ForceActive()
		{
			this.setState(CombatHUDButtonBase.ButtonState.Active, this.HUD.SelectedActor);
			this.isActive = true;
			if (this.SelectedOutline != null)
			{
				this.SelectedOutline.gameObject.SetActive(true);
			}
		}

		public virtual void ForceInactiveIfEnabled()
		{
			// Unavailable and Disabled buttons keep their state. Other buttons return to Inactive
			// without popping any selection state.
			if (this.state != CombatHUDButtonBase.ButtonState.Unavailable && this.state != CombatHUDButtonBase.ButtonState.Disabled)
			{
				this.setState(CombatHUDButtonBase.ButtonState.Inactive, this.HUD.SelectedActor);
				this.isActive = false;
				if (this.SelectedOutline != null)
				{
					this.SelectedOutline.gameObject.SetActive(false);
				}
			}
		}

		public virtual void ResetButtonIfNotActive(AbstractActor actor)
		{
			// Leaves buttons that are active or previewing alone.
			if (!this.isActive && this.state != CombatHUDButtonBase.ButtonState.Preview)
			{
				this.isActive = false;
				// Tutorial suppression takes precedence and disables the button. Otherwise an
				// activated ability keeps Preview, and any other button becomes Inactive. Colours
				// and counters are refreshed afterwards.
				if (this.isTutorialSuppressed)
				{
					this.DisableButton();
				}
				else if (this.IsAbilityActivated)
				{
					this.setState(CombatHUDButtonBase.ButtonState.Preview, actor);
				}
				else
				{
					this.setState(CombatHUDButtonBase.ButtonState.Inactive, actor);
				}
				this.RefreshColors(actor, null);
			}
		}

		public override void DisableButton()
		{
			// Clears the active flag and outline before the base disable, without popping a
			// selection state.
			this.isActive = false;
			if (this.SelectedOutline != null)
			{
				this.SelectedOutline.gameObject.SetActive(false);
			}
			base.DisableButton();
		}

		private void ShowUsages(int numLeft)
		{
			if (this.UsesLeftCounter != null)
			{
				// Shows the count as text, for example 2 uses left shows "2", and only toggles the
				// object when it is hidden.
				this.UsesLeftCounter.SetText(numLeft.ToString());
				if (!this.UsesLeftCounter.gameObject.activeSelf)
				{
					this.UsesLeftCounter.gameObject.SetActive(true);
				}
			}
		}

		private void HideUsages()
		{
			// Each hide helper only touches an object that exists and is currently active.
			if (this.UsesLeftCounter != null && this.UsesLeftCounter.gameObject.activeSelf)
			{
				this.UsesLeftCounter.gameObject.SetActive(false);
			}
		}

		private void HideCooldown()
		{
			if (this.CooldownTimer != null && this.CooldownTimer.gameObject.activeSelf)
			{
				this.CooldownTimer.gameObject.SetActive(false);
			}
		}

		private void HideDuration()
		{
			if (this.DurationCounterHolder != null && this.DurationCounterHolder.activeSelf)
			{
				this.DurationCounterHolder.SetActive(false);
			}
		}

		private void ShowAbilityTiming()
		{
			if (this.Ability != null)
			{
				// Limited-use abilities (NumberOfUses above 0) show uses left and never a
				// cooldown. Other abilities hide the uses counter and show the cooldown only while
				// it is above 0 and the ability is not being previewed; a cooldown of 2 shows "2".
				if (this.Ability.Def.NumberOfUses > 0)
				{
					this.ShowUsages(this.Ability.NumUsesLeft);
					this.HideCooldown();
				}
				else
				{
					this.HideUsages();
					if (this.CooldownTimer != null && this.Ability != null && !this.IsAbilityActivated && this.Ability.CurrentCooldown > 0)
					{
						this.CooldownTimer.SetText(this.Ability.CurrentCooldown.ToString());
						if (!this.CooldownTimer.gameObject.activeSelf)
						{
							this.CooldownTimer.gameObject.SetActive(true);
						}
					}
					else
					{
						this.HideCooldown();
					}
				}
				// While the ability is active, the duration counter shows its remaining
				// activations. Once the ability is inactive, the holder is hidden.
				if (this.Ability.IsActive)
				{
					this.DurationCounter.SetText(this.Ability.ActivationsLeft.ToString());
					if (!this.DurationCounterHolder.activeSelf)
					{
						this.DurationCounterHolder.SetActive(true);
						return;
					}
				}
				else
				{
					this.HideDuration();
				}
				return;
			}
			// With no ability, every counter is hidden.
			this.HideUsages();
			this.HideCooldown();
			this.HideDuration();
		}

		protected override bool IsShowingTooltip
		{
			get
			{
				// The tooltip counts as shown only with non-empty text and either a visible target
				// colour or a button that cannot be clicked.
				return this.Tooltip != null && !string.IsNullOrEmpty(this.Tooltip.text) && (this.tooltipTargetColor != Color.clear || !this.isClickable);
			}
		}
	}
}
