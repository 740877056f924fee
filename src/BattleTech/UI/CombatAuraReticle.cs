/*
 * Draws a ground decal and indicators around one combat unit, showing its aura range, its
 * active-probe range, and whether it is projecting or receiving an aura. Init binds the reticle to
 * an actor and the HUD, parents it to the actor's representation and resets the cached range and
 * brightness values. Each LateUpdate then recomputes position, the projection and reception button
 * states, the decal scales and the materials from the owner's abilities and the HUD's selection
 * state. While the owner is selected in a move selection state, the reticle follows the movement
 * reticle's end marker instead of the unit.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using BattleTech.Rendering;
using DG.Tweening;
using UnityEngine;

namespace BattleTech.UI;

public class CombatAuraReticle : MonoBehaviour
{
	public static string PrefabName = "AuraReticle";

	/// <summary>
	/// Added to the parent's world position in UpdatePosition, so by default the reticle sits 2
	/// units above the parent's origin.
	/// </summary>
	[SerializeField]
	public Vector3 groundOffset = new Vector3(0f, 2f, 0f);

	public Material auraRangeMatDim;

	public Material auraRangeMatBright;

	public Material auraRangeMatDimEnemy;

	public Material auraRangeMatBrightEnemy;

	public BTUIDecal auraRangeDecal;

	public Material activeProbeMatDim;

	public Material activeProbeMatBright;

	public BTUIDecal activeProbeDecal;

	public DOTweenAnimation apSpinAnim;

	[SerializeField]
	public HBSDOTweenButton auraProjectionTweens;

	[SerializeField]
	public HBSDOTweenButton auraReceptionTweens;

	[SerializeField]
	public GameObject auraRangeHolder;

	[SerializeField]
	public GameObject activeProbeRangeHolder;

	private GameObject auraRangeScaledObject { get; set; }

	private GameObject activeProbeRangeScaledObject { get; set; }

	[SerializeField]
	public GameObject auraIndicatorAlly;

	[SerializeField]
	public GameObject auraIndicatorEnemy;

	[SerializeField]
	public GameObject mortarTargetIndicator;

	/// <summary>
	/// Converted to shader property IDs in Init and stored in visRangeInt and sensorRangeInt.
	/// </summary>
	public string VisRange = "_Range1";

	public string SensorRange = "_Range2";

	private int visRangeInt;

	private int sensorRangeInt;

	private AbstractActor owner;

	private bool ownerIsAlly;

	private bool currentAuraIsBright;

	/// <summary>
	/// Last range applied to the decal scale; Init sets it to -1 so the first real range, even 0,
	/// always differs and gets applied.
	/// </summary>
	private float currentAuraRange;

	private bool currentAPIsBright;

	private float currentAPRange;

	private CombatHUD HUD;

	private Transform thisTransform;

	/// <summary>
	/// Only the first aura ability or first aura component is considered, and abilities take
	/// precedence: a unit with any aura ability never falls through to its components.
	/// </summary>
	private ButtonState DesiredAuraProjectionState
	{
		get
		{
			if (!UnitIsVisible)
			{
				return ButtonState.Disabled;
			}
			if (!owner.IsOperational)
			{
				return ButtonState.Disabled;
			}
			if (owner.AuraAbilities.Count > 0)
			{
				if (owner.AuraAbilities[0].IsActive)
				{
					return ButtonState.Enabled;
				}
				if (owner != HUD.SelectedActor)
				{
					return ButtonState.Disabled;
				}
				SelectionState activeState = HUD.SelectionHandler.ActiveState;
				// Selected means the owner's MWInstant selection was started from the button of
				// this same aura ability, that is, picked but not yet active.
				if (activeState != null && activeState.SelectionType == SelectionType.MWInstant && activeState.FromButton != null && activeState.FromButton.Ability.Def.Id == owner.AuraAbilities[0].Def.Id)
				{
					return ButtonState.Selected;
				}
			}
			else if (owner.AuraComponents.Count > 0)
			{
				if (owner.AuraComponents[0].IsFunctional && owner.IsOperational)
				{
					return ButtonState.Enabled;
				}
				return ButtonState.Disabled;
			}
			return ButtonState.Disabled;
		}
	}

	/// <summary>
	/// Enabled when aura effects other than ECM ghost target the owner, or, during a move preview,
	/// when auras would affect it at the reticle's position.
	/// </summary>
	private ButtonState DesiredAuraReceptionState
	{
		get
		{
			if (!UnitIsVisible)
			{
				return ButtonState.Disabled;
			}
			if (!owner.IsOperational)
			{
				return ButtonState.Disabled;
			}
			List<Effect> allEffectsTargeting = owner.Combat.EffectManager.GetAllEffectsTargeting(owner);
			allEffectsTargeting = allEffectsTargeting.FindAll((Effect x) => x.EffectData.targetingData.specialRules == AbilityDef.SpecialRules.Aura && x.EffectData.targetingData.auraEffectType != AuraEffectType.ECM_GHOST);
			bool receptionAllowed = true;
			// While the owner is sensor-locked, any ECM_GENERAL aura on it hides the reception
			// indicator even if other auras apply.
			if (owner.IsSensorLocked && allEffectsTargeting.Count > 0)
			{
				for (int i = 0; i < allEffectsTargeting.Count; i++)
				{
					Effect effect = allEffectsTargeting[i];
					if (effect.EffectData.targetingData.auraEffectType == AuraEffectType.ECM_GENERAL || effect.EffectData.targetingData.auraEffectType == AuraEffectType.ECM_GHOST)
					{
						receptionAllowed = false;
						break;
					}
				}
			}
			// During a move preview the reticle sits on the movement end marker, so
			// thisTransform.position is the previewed destination; UpdatePosition runs earlier in
			// RefreshAuraIndicators, so the position is current.
			bool isPreviewingMove = HUD.SelectedActor != null && owner == HUD.SelectedActor && HUD.SelectionHandler.ActiveState is SelectionStateMoveBase;
			if (receptionAllowed && (!isPreviewingMove && allEffectsTargeting.Count > 0 || (isPreviewingMove && owner.AuraCache.PreviewAurasAffectingMe(owner, thisTransform.position).Count > 0)))
			{
				return ButtonState.Enabled;
			}
			return ButtonState.Disabled;
		}
	}

	/// <summary>
	/// Friendly units count as visible. A hostile unit counts only at LOSFull or BlipGhost; any
	/// other level returns false. A missing owner, GameRep or Combat also returns false.
	/// </summary>
	private bool UnitIsVisible
	{
		get
		{
			if (owner == null || owner.GameRep == null || owner.Combat == null)
			{
				return false;
			}
			if (!owner.team.IsFriendly(owner.Combat.LocalPlayerTeam) && owner.Combat.LocalPlayerTeam.VisibilityToTarget(owner) != VisibilityLevel.BlipGhost)
			{
				return owner.Combat.LocalPlayerTeam.VisibilityToTarget(owner) == VisibilityLevel.LOSFull;
			}
			return true;
		}
	}

	/// <summary>
	/// Can return null when the owner has no GameRep, so callers test it before use.
	/// </summary>
	private Transform DesiredParent
	{
		get
		{
			if (HUD.SelectedActor != null && owner == HUD.SelectedActor && (bool)CombatMovementReticle.Instance && HUD.SelectionHandler.ActiveState is SelectionStateMoveBase)
			{
				return CombatMovementReticle.Instance.EndReticle.transform;
			}
			if (owner.GameRep != null)
			{
				return owner.GameRep.transform;
			}
			return null;
		}
	}

	/// <summary>
	/// Must run before the first LateUpdate, which dereferences owner and HUD without checks.
	/// Allegiance is captured once here and not rechecked later.
	/// </summary>
	public void Init(AbstractActor owner, CombatHUD HUD)
	{
		this.owner = owner;
		this.HUD = HUD;
		thisTransform = base.transform;
		base.gameObject.name = "AuraReticle-" + owner.DisplayName;
		if (owner.GameRep is PilotableActorRepresentation pilotableActorRepresentation)
		{
			pilotableActorRepresentation.AuraReticle = this;
		}
		ownerIsAlly = owner.team.IsFriendly(HUD.Combat.LocalPlayerTeam);
		if ((bool)DesiredParent)
		{
			thisTransform.SetParent(DesiredParent);
		}
		// Replaces any serialized auraRangeDecal with the decal found under auraRangeHolder,
		// searching inactive children too; that decal's GameObject is what gets scaled and
		// toggled.
		auraRangeDecal = auraRangeHolder.GetComponentInChildren<BTUIDecal>(includeInactive: true);
		auraRangeScaledObject = auraRangeDecal.gameObject;
		activeProbeRangeScaledObject = activeProbeRangeHolder.GetComponentInChildren<BTUIDecal>(includeInactive: true).gameObject;
		mortarTargetIndicator.SetActive(value: false);
		auraIndicatorAlly.SetActive(ownerIsAlly);
		auraIndicatorEnemy.SetActive(!ownerIsAlly);
		visRangeInt = Shader.PropertyToID(VisRange);
		sensorRangeInt = Shader.PropertyToID(SensorRange);
		currentAuraRange = -1f;
		currentAPRange = -1f;
		// Both flags start false, so a first refresh asking for dim keeps the decals' current
		// materials; only a change to bright triggers a swap.
		currentAuraIsBright = false;
		currentAPIsBright = false;
		UpdatePosition();
	}

	/// <summary>
	/// Chooses among four materials by brightness and allegiance, and does nothing when brightness
	/// is unchanged.
	/// </summary>
	public void RefreshAuraColors(bool isBright)
	{
		if (currentAuraIsBright != isBright)
		{
			currentAuraIsBright = isBright;
			if (currentAuraIsBright)
			{
				if (ownerIsAlly)
				{
					auraRangeDecal.DecalMaterial = auraRangeMatBright;
				}
				else
				{
					auraRangeDecal.DecalMaterial = auraRangeMatBrightEnemy;
				}
			}
			else if (ownerIsAlly)
			{
				auraRangeDecal.DecalMaterial = auraRangeMatDim;
			}
			else
			{
				auraRangeDecal.DecalMaterial = auraRangeMatDimEnemy;
			}
		}
	}

	private void UpdatePosition()
	{
		Transform desiredParent = DesiredParent;
		if ((bool)desiredParent)
		{
			thisTransform.position = desiredParent.position + groundOffset;
		}
	}

	private void LateUpdate()
	{
		RefreshAuraIndicators();
		RefreshActiveProbeIndicator();
	}

	public void RefreshAuraIndicators()
	{
		UpdatePosition();
		ButtonState desiredAuraProjectionState = DesiredAuraProjectionState;
		auraProjectionTweens.SetState(desiredAuraProjectionState, true);
		RefreshAuraRange(desiredAuraProjectionState);
		// Bright whenever any actor, not only the owner, is selected in a move state.
		bool isBright = HUD.SelectedActor != null && HUD.SelectionHandler.ActiveState is SelectionStateMoveBase;
		RefreshAuraColors(isBright);
		auraReceptionTweens.SetState(DesiredAuraReceptionState, true);
	}

	/// <summary>
	/// A Disabled state hides the decal and leaves currentAuraRange untouched. Otherwise the scale
	/// is the diameter: a range of 120 gives a localScale of (240, 1, 240).
	/// </summary>
	private void RefreshAuraRange(ButtonState auraProjectionState)
	{
		if (auraProjectionState == ButtonState.Disabled)
		{
			auraRangeScaledObject.SetActive(value: false);
		}
		else
		{
			auraRangeScaledObject.SetActive(value: true);
			float auraRange = 0f;
			if (owner.AuraAbilities.Count > 0)
			{
				// Takes the range from the targeting data of the ability's first effect; a
				// component reads its first status effect instead.
				auraRange = owner.AuraAbilities[0].Def.EffectData[0].targetingData.range;
			}
			else if (owner.AuraComponents.Count > 0)
			{
				auraRange = owner.AuraComponents[0].componentDef.statusEffects[0].targetingData.range;
			}
			if (!Mathf.Approximately(currentAuraRange, auraRange))
			{
				auraRangeScaledObject.transform.localScale = new Vector3(auraRange * 2f, 1f, auraRange * 2f);
			}
			currentAuraRange = auraRange;
		}
	}

	/// <summary>
	/// The same flag drives both visibility and brightness, so the probe decal is bright whenever
	/// it is shown.
	/// </summary>
	public void RefreshActiveProbeIndicator()
	{
		bool showActiveProbe = RefreshActiveProbeState();
		RefreshActiveProbeRange(showActiveProbe);
		RefreshActiveProbeColor(showActiveProbe);
	}

	/// <summary>
	/// Switching to bright swaps the material and restarts the tween with id "spin"; switching to
	/// dim pauses the animation.
	/// </summary>
	private void RefreshActiveProbeColor(bool isBright)
	{
		if (currentAPIsBright != isBright)
		{
			currentAPIsBright = isBright;
			if (currentAPIsBright)
			{
				activeProbeDecal.DecalMaterial = activeProbeMatBright;
				apSpinAnim.DORestartById("spin");
			}
			else
			{
				activeProbeDecal.DecalMaterial = activeProbeMatDim;
				apSpinAnim.DOPause();
			}
		}
	}

	/// <summary>
	/// Only the first ActiveProbe ability found is checked. Showing also needs an interleaved turn,
	/// the owner to be selected and on the local player's team, and a probe, move, jump, sprint or
	/// backward selection.
	/// </summary>
	private bool RefreshActiveProbeState()
	{
		bool probeAvailable = false;
		if (owner.ComponentAbilities.Count > 0)
		{
			for (int i = 0; i < owner.ComponentAbilities.Count; i++)
			{
				Ability ability = owner.ComponentAbilities[i];
				if (ability.Def.Targeting == AbilityDef.TargetingType.ActiveProbe)
				{
					probeAvailable = ability.IsAvailable && owner.IsOperational;
					break;
				}
			}
		}
		SelectionState activeState = HUD.SelectionHandler.ActiveState;
		bool isProbeOrMoveSelection = activeState != null && (activeState.SelectionType == SelectionType.ActiveProbe || activeState.SelectionType == SelectionType.Move || activeState.SelectionType == SelectionType.Jump || activeState.SelectionType == SelectionType.Sprint || activeState.SelectionType == SelectionType.Backward);
		return owner.Combat.TurnDirector.IsInterleaved && probeAvailable && owner == HUD.SelectedActor && owner.team.IsLocalPlayer && isProbeOrMoveSelection;
	}

	/// <summary>
	/// Reads the range from the first ActiveProbe ability's FloatParam1 and scales to the diameter,
	/// so 200 gives (400, 1, 400). Nothing is cached while hidden.
	/// </summary>
	private void RefreshActiveProbeRange(bool showActiveProbe)
	{
		activeProbeRangeScaledObject.SetActive(showActiveProbe);
		if (showActiveProbe)
		{
			float probeRange = 0f;
			if (owner.ComponentAbilities.Count > 0)
			{
				for (int i = 0; i < owner.ComponentAbilities.Count; i++)
				{
					if (owner.ComponentAbilities[i].Def.Targeting == AbilityDef.TargetingType.ActiveProbe)
					{
						probeRange = owner.ComponentAbilities[i].Def.FloatParam1;
						break;
					}
				}
			}
			if (!Mathf.Approximately(probeRange, currentAPRange))
			{
				activeProbeRangeScaledObject.transform.localScale = new Vector3(probeRange * 2f, 1f, probeRange * 2f);
			}
			currentAPRange = probeRange;
		}
	}

	/// <summary>
	/// Init hides the mortar indicator; afterwards only this method changes it, and the per-frame
	/// refresh never touches it.
	/// </summary>
	public void ToggleMortarIndicator(bool shouldShow)
	{
		mortarTargetIndicator.SetActive(shouldShow);
	}
}
