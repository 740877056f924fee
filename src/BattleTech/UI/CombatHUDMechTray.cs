/*
 * Drives a tray that slides up to show one mech's name, pilot, heat meter, armor readout, pip
 * bars, stability warning and status panel, and slides down when nothing is shown. Init finds the
 * child components, stores the message center and HUD, and subscribes to combat messages;
 * OnCombatGameDestroyed removes the same subscriptions. Assigning DisplayedActor passes it on to
 * ActorInfo and the team logo, then refreshMechInfo picks the tray state and fills the texts.
 * Update animates the slide in unscaled time, turns the object off once it has landed down, and
 * every frame refreshes heat, predictions and armor for the shown actor. When an attack targets
 * the local team, the tray shows the target, counts it in shownAttacks, and clears after the last
 * such attack has ended.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using ZENVORIA;
using SVGImporter;
using UnityEngine;
using UnityEngine.UI;

namespace BattleTech.UI;

public class CombatHUDMechTray : MonoBehaviour
{
	/// <summary>
	/// Down is 0, so a new tray starts in the Down state without any call.
	/// </summary>
	private enum MWTrayState
	{
		Down = 0,
		Up = 1
	}

	private MessageCenter messageCenter;

	private CombatHUD HUD;

	public Vector3 StatusPanelTooltipOffset = new Vector3(0f, 16f, 0f);

	public TMProWrapper.LocalizableText MechNameText;

	public SVGImage MechNameBackground;

	public TMProWrapper.LocalizableText WarriorNameText;

	public GameObject HeatMeterHolder;

	[SerializeField]
	public GameObject stabilityWarningTextParent;

	[SerializeField]
	public List<TMProWrapper.LocalizableText> stabilityWarningTexts;

	[SerializeField]
	public List<SVGImage> stabilityWarningImages;

	public HUDMechArmorReadout MechArmorDisplay;

	public CombatHUDLifeBarPips ArmorBar;

	public CombatHUDLifeBarPips StructureBar;

	private CombatHUDStatusPanel StatusPanel;

	private MWTrayState TrayState;

	public Vector3 TrayPosUp = new Vector3(0f, 0f, 0f);

	/// <summary>
	/// Local positions; down is 150 units below up.
	/// </summary>
	public Vector3 TrayPosDown = new Vector3(0f, -150f, 0f);

	/// <summary>
	/// Seconds of unscaled time, so the slide runs at the same speed when game time is slowed or
	/// paused.
	/// </summary>
	public float TimeToMoveTray = 0.2f;

	private AbstractActor displayedActor;

	public CanvasGroup Canvas { get; private set; }

	public CombatHUDTeamLogoDisplay logoDisplay { get; private set; }

	private CombatHUDHeatMeter HeatMeter { get; set; }

	public CombatHUDActorInfo ActorInfo { get; private set; }

	/// <summary>
	/// Attacks on local-team mechs still on display; DelayClearTray clears the tray only when this
	/// falls to zero.
	/// </summary>
	private int shownAttacks { get; set; }

	/// <summary>
	/// Slide state: Update moves from lastTrayPos to targetTrayPos while timeSinceLastPosChange is
	/// below TimeToMoveTray.
	/// </summary>
	private Vector3 targetTrayPos { get; set; }

	private Vector3 lastTrayPos { get; set; }

	/// <summary>
	/// Starts at 0, so after Init the tray "slides" from TrayPosDown to TrayPosDown for
	/// TimeToMoveTray and then turns itself off, because its state is Down.
	/// </summary>
	private float timeSinceLastPosChange { get; set; }

	public AbstractActor DisplayedActor
	{
		get
		{
			return displayedActor;
		}
		set
		{
			displayedActor = value;
			if (ActorInfo != null)
			{
				ActorInfo.DisplayedCombatant = displayedActor;
			}
			if (logoDisplay != null && displayedActor != null)
			{
				logoDisplay.DisplayedTeam = displayedActor.team;
			}
			refreshMechInfo();
		}
	}

	/// <summary>
	/// Passed to the armor readout each frame; set from the attacker's position in OnAttackBegin
	/// and reset to None when the tray clears.
	/// </summary>
	public AttackDirection shownAttackDirection { get; set; }

	/// <summary>
	/// StatusPanel and HUD are assigned before DisplayedActor is set to null, because
	/// refreshMechInfo uses both.
	/// </summary>
	public void Init(MessageCenter messageCenter, CombatHUD HUD)
	{
		StatusPanel = GetComponentInChildren<CombatHUDStatusPanel>(includeInactive: true);
		StatusPanel.ToolTipOffset = StatusPanelTooltipOffset;
		StatusPanel.Init(HUD, CombatHUDTooltipHoverElement.ToolTipOrientation.Up);
		ActorInfo = GetComponentInChildren<CombatHUDActorInfo>(includeInactive: true);
		if (ActorInfo != null)
		{
			ActorInfo.Init(HUD.Combat, HUD);
		}
		HeatMeter = HeatMeterHolder.GetComponentInChildren<CombatHUDHeatMeter>(includeInactive: true);
		HeatMeter.Init(messageCenter, HUD);
		Canvas = GetComponent<CanvasGroup>();
		this.messageCenter = messageCenter;
		this.HUD = HUD;
		// Activation and deactivation of an ability both go to OnAbilityActivated, which just
		// refreshes.
		this.messageCenter.AddSubscriber(MessageCenterMessageType.OnTakeDamage, OnActorTakeDamage);
		this.messageCenter.AddSubscriber(MessageCenterMessageType.OnAbilityActivated, OnAbilityActivated);
		this.messageCenter.AddSubscriber(MessageCenterMessageType.OnAbilityDeactivated, OnAbilityActivated);
		this.messageCenter.AddSubscriber(MessageCenterMessageType.OnAttackSequenceBegin, OnAttackBegin);
		this.messageCenter.AddSubscriber(MessageCenterMessageType.OnAttackComplete, OnAttackEnd);
		this.messageCenter.AddSubscriber(MessageCenterMessageType.ActorMoveEnd, OnMoveEnd);
		this.messageCenter.AddSubscriber(MessageCenterMessageType.OnStabilityChanged, OnStabilityChanged);
		this.messageCenter.AddSubscriber(MessageCenterMessageType.MovementPhaseComplete, OnMoveComplete);
		this.messageCenter.AddSubscriber(MessageCenterMessageType.OnTurnActorActivateComplete, OnActivationComplete);
		// TrayState is already Down here, so SetTrayState returns early, and the position and
		// slide targets are set by hand below.
		DisplayedActor = null;
		base.transform.localPosition = TrayPosDown;
		targetTrayPos = TrayPosDown;
		lastTrayPos = TrayPosDown;
		MechArmorDisplay.Init(HUD, false, false, false);
		ArmorBar.Init(HUD);
		StructureBar.Init(HUD);
		stabilityWarningTextParent.SetActive(value: false);
		logoDisplay = GetComponentInChildren<CombatHUDTeamLogoDisplay>(includeInactive: true);
		if (logoDisplay != null)
		{
			logoDisplay.Init(HUD);
		}
	}

	/// <summary>
	/// Removes exactly the handlers Init added; each pair must stay in step, or a handler would
	/// keep firing after combat ends.
	/// </summary>
	public void OnCombatGameDestroyed()
	{
		messageCenter.RemoveSubscriber(MessageCenterMessageType.OnTakeDamage, OnActorTakeDamage);
		messageCenter.RemoveSubscriber(MessageCenterMessageType.OnAbilityActivated, OnAbilityActivated);
		messageCenter.RemoveSubscriber(MessageCenterMessageType.OnAbilityDeactivated, OnAbilityActivated);
		messageCenter.RemoveSubscriber(MessageCenterMessageType.OnAttackSequenceBegin, OnAttackBegin);
		messageCenter.RemoveSubscriber(MessageCenterMessageType.OnAttackComplete, OnAttackEnd);
		messageCenter.RemoveSubscriber(MessageCenterMessageType.ActorMoveEnd, OnMoveEnd);
		messageCenter.RemoveSubscriber(MessageCenterMessageType.OnStabilityChanged, OnStabilityChanged);
		messageCenter.RemoveSubscriber(MessageCenterMessageType.MovementPhaseComplete, OnMoveComplete);
		messageCenter.RemoveSubscriber(MessageCenterMessageType.OnTurnActorActivateComplete, OnActivationComplete);
		HeatMeter.OnCombatGameDestroyed();
		ActorInfo.OnCombatGameDestroyed();
	}

	private void Update()
	{
		// Example with TimeToMoveTray 0.2: after 0.05 s the ratio is 0.25 and SmoothStep gives
		// 0.15625; after 0.1 s it gives 0.5, halfway, so the slide eases in and out.
		if (timeSinceLastPosChange < TimeToMoveTray)
		{
			timeSinceLastPosChange += Time.unscaledDeltaTime;
			if (timeSinceLastPosChange < TimeToMoveTray)
			{
				float t = Mathf.SmoothStep(0f, 1f, timeSinceLastPosChange / TimeToMoveTray);
				// Lerp runs on Vector2, so the z of the result is 0; the shown tray positions all
				// have z 0.
				base.transform.localPosition = Vector2.Lerp(lastTrayPos, targetTrayPos, t);
			}
			else
			{
				// Snaps to the exact target; once inactive, Update stops running until
				// SetTrayState(Up) turns the object back on.
				base.transform.localPosition = targetTrayPos;
				if (TrayState == MWTrayState.Down)
				{
					base.gameObject.SetActive(value: false);
				}
			}
		}
		if (displayedActor != null)
		{
			// Non-mech actors reach the heat meter as null through the as cast.
			HeatMeter.UpdateHeat(displayedActor as Mech);
			// Predictions are refreshed only for the actor the HUD has selected, and only while it
			// can act in this phase.
			if (ActorInfo != null && HUD.SelectedActor != null && DisplayedActor.GUID == HUD.SelectedActor.GUID && displayedActor.IsAvailableThisPhase)
			{
				// Heat is predicted while the actor has not fired, or has fired but may still move
				// and has not.
				if (!displayedActor.HasFiredThisRound || (displayedActor.CanMoveAfterShooting && !displayedActor.HasMovedThisRound))
				{
					ActorInfo.RefreshPredictedHeatInfo();
				}
				// Stability is predicted before activation begins, or after firing while a move is
				// still allowed.
				if (!displayedActor.HasBegunActivation || (displayedActor.HasFiredThisRound && displayedActor.CanMoveAfterShooting && !displayedActor.HasMovedThisRound))
				{
					ActorInfo.RefreshPredictedStabilityInfo();
				}
			}
			MechArmorDisplay.UpdateMechStructureAndArmor(shownAttackDirection);
		}
	}

	public void OnActorTakeDamage(MessageCenterMessage message)
	{
		TakeDamageMessage takeDamageMessage = message as TakeDamageMessage;
		// Damage to any object reaches here; only the shown actor's GUID leads to a redraw.
		if (DisplayedActor != null && takeDamageMessage.affectedObjectGuid == DisplayedActor.GUID)
		{
			MechArmorDisplay.OnActorTakeDamage(takeDamageMessage);
			refreshMechInfo();
		}
	}

	private void OnStabilityChanged(MessageCenterMessage message)
	{
		EncounterObjectMessage encounterObjectMessage = message as EncounterObjectMessage;
		if (displayedActor != null && encounterObjectMessage.affectedObjectGuid == displayedActor.GUID)
		{
			RefreshStabilityInfo();
		}
	}

	private void OnMoveComplete(MessageCenterMessage message)
	{
		ActorMovePhaseComplete actorMovePhaseComplete = message as ActorMovePhaseComplete;
		if (displayedActor != null && actorMovePhaseComplete.affectedObjectGuid == displayedActor.GUID)
		{
			refreshMechInfo();
		}
	}

	private void OnActivationComplete(MessageCenterMessage message)
	{
		TurnActorActivateCompleteMessage turnActorActivateCompleteMessage = message as TurnActorActivateCompleteMessage;
		if (displayedActor != null && turnActorActivateCompleteMessage.ActorGUID == displayedActor.GUID)
		{
			refreshMechInfo();
		}
	}

	/// <summary>
	/// Only mechs show the warning: when unsteady it is shown and tinted with the danger color,
	/// otherwise it is hidden and keeps its last color.
	/// </summary>
	private void RefreshStabilityInfo()
	{
		if (displayedActor == null)
		{
			return;
		}
		Mech mech = displayedActor as Mech;
		if (!(mech != null))
		{
			return;
		}
		if (mech.IsUnsteady)
		{
			if (!stabilityWarningTextParent.activeSelf)
			{
				stabilityWarningTextParent.SetActive(value: true);
			}
			setStabilityColor(LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.StabilityDanger.color);
		}
		else if (stabilityWarningTextParent.activeSelf)
		{
			stabilityWarningTextParent.SetActive(value: false);
		}
	}

	private void setStabilityColor(Color color)
	{
		for (int i = 0; i < stabilityWarningTexts.Count; i++)
		{
			stabilityWarningTexts[i].color = color;
		}
		for (int j = 0; j < stabilityWarningImages.Count; j++)
		{
			stabilityWarningImages[j].color = color;
		}
	}

	/// <summary>
	/// The status panel gets the actor even when it is null. For a non-mech, the name and heat
	/// meter are set, then a warning is logged and the pilot text and armor readout keep their
	/// previous values.
	/// </summary>
	private void refreshMechInfo()
	{
		StatusPanel.DisplayedCombatant = displayedActor;
		if (displayedActor == null)
		{
			SetTrayState(MWTrayState.Down);
			return;
		}
		SetTrayState(MWTrayState.Up);
		MechNameText.SetText(displayedActor.DisplayName);
		Mech mech = displayedActor as Mech;
		HeatMeter.DisplayedActor = mech;
		if (mech == null)
		{
			Debug.LogWarning("Trying to use MechTray to show a non-mech actor");
			return;
		}
		Pilot pilot = mech.GetPilot();
		if (pilot == null)
		{
			// Fixed text shown for a mech with no pilot.
			WarriorNameText.SetText("No pilot info");
		}
		else
		{
			WarriorNameText.SetText(pilot.Description.Name);
		}
		MechArmorDisplay.DisplayedMech = mech;
		RefreshStabilityInfo();
	}

	private void OnAttackBegin(MessageCenterMessage message)
	{
		AttackSequenceBeginMessage attackSequenceBeginMessage = message as AttackSequenceBeginMessage;
		AttackDirector.AttackSequence attackSequence = HUD.Combat.AttackDirector.GetAttackSequence(attackSequenceBeginMessage.sequenceId);
		// Only attacks on the local player's team take over the tray; attacks on other teams leave
		// it as it is.
		if (attackSequence != null && attackSequence.chosenTarget.team == HUD.Combat.LocalPlayerTeam)
		{
			if (HUD.SelectedActor != null)
			{
				// The current selection is dropped first; OnAttackEnd schedules a clear only when
				// no actor is selected.
				HUD.SelectionHandler.DeselectActor(HUD.SelectedActor);
			}
			// A non-mech target becomes null here, which sends the tray down. The tray then
			// deactivates and no OnAttackEnd can decrement, so the count restarts from 0.
			DisplayedActor = attackSequence.chosenTarget as Mech;
			if (DisplayedActor != null)
			{
				shownAttacks++;
			}
			else
			{
				shownAttacks = 0;
			}
			// The direction from attacker to target decides which side the armor readout shows in
			// Update.
			shownAttackDirection = HUD.Combat.HitLocation.GetAttackDirection(attackSequence.attacker, attackSequence.chosenTarget);
		}
	}

	private void OnAttackEnd(MessageCenterMessage message)
	{
		// Runs for every completed attack, whatever its target; StartCoroutine needs the object to
		// be active, so an inactive tray schedules nothing.
		if (HUD.SelectedActor == null && base.gameObject.activeSelf && base.gameObject.activeInHierarchy)
		{
			StartCoroutine(DelayClearTray());
		}
	}

	private void OnMoveEnd(MessageCenterMessage message)
	{
		EncounterObjectMessage encounterObjectMessage = message as EncounterObjectMessage;
		if (displayedActor != null && encounterObjectMessage.affectedObjectGuid == displayedActor.GUID)
		{
			StatusPanel.DisplayedCombatant = displayedActor;
		}
	}

	private void OnAbilityActivated(MessageCenterMessage message)
	{
		AbilityMessage abilityMessage = message as AbilityMessage;
		if (displayedActor != null && (abilityMessage.affectedObjectGuid == displayedActor.GUID || abilityMessage.actingObjectGuid == displayedActor.GUID))
		{
			refreshMechInfo();
		}
	}

	/// <summary>
	/// Example: two overlapping attacks on local mechs raise the count to 2; 0.35 s after the first
	/// ends it drops to 1 and the tray stays, after the second it reaches 0 and the tray clears.
	/// </summary>
	private IEnumerator DelayClearTray()
	{
		yield return new WaitForSeconds(0.35f);
		shownAttacks--;
		if (shownAttacks == 0)
		{
			DisplayedActor = null;
			shownAttackDirection = AttackDirection.None;
		}
	}

	private void SetTrayState(MWTrayState newState)
	{
		// Repeated refreshes in the same state return here, so the slide does not restart and the
		// sound does not play again.
		if (TrayState == newState)
		{
			return;
		}
		TrayState = newState;
		switch (newState)
		{
		case MWTrayState.Down:
			targetTrayPos = TrayPosDown;
			// Starting from the current position lets a reversal midway through a slide continue
			// smoothly from where the tray is.
			lastTrayPos = base.transform.localPosition;
			timeSinceLastPosChange = 0f;
			HUD.PlayAudioEvent(AudioEventList_ui.ui_panels_down);
			break;
		case MWTrayState.Up:
			// Update turns the tray off once it has landed down, and an inactive object gets no
			// Update, so it must be turned on before the slide up can run.
			if (!base.gameObject.activeSelf)
			{
				base.gameObject.SetActive(value: true);
			}
			targetTrayPos = TrayPosUp;
			lastTrayPos = base.transform.localPosition;
			timeSinceLastPosChange = 0f;
			HUD.PlayAudioEvent(AudioEventList_ui.ui_panels_up);
			break;
		}
	}
}
