/*
 * Plays a mortar-style attack as an order sequence. OnAdded charges launch heat, hides target
 * mortar indicators and enters Firing; each OnUpdate then advances through Incoming, Damaging and
 * Finished. Firing frames the camera on the targets and attacker. Entering Incoming launches a
 * pooled projectile along a spline arc to the first target position, and OnImpact plays impact
 * effects, scorches the ground and breaks flimsy scenery there. Damaging hits one queued target
 * per interval until the list is empty, then Finished sets OrdersAreComplete, after which
 * CompleteOrders applies an anti-stealth effect, clears the camera and restores the mech's idle
 * behaviour.
 */
using System;
using System.Collections.Generic;
using BattleTech.Rendering;
using BattleTech.Rendering.UrbanWarfare;
using BattleTech.UI;
using fastJSON;
using FluffyUnderware.Curvy;
using ZENVORIA.Logging;
using ZENVORIA.Util;
using UnityEngine;

namespace BattleTech
{
	public class MechMortarSequence : OrderSequence
	{
		public MechMortarSequence(AbstractActor source, List<Vector3> targetPositions, List<ICombatant> targets, Weapon referenceWeapon, Ability referenceAbility) : base(source)
		{
			// A cast that yields null when the source is not a Mech.
			this.OwningMech = (source as Mech);
			this.referenceWeapon = referenceWeapon;
			this.referenceAbility = referenceAbility;
			// An exact match on the weapon definition Id picks thumper rather than mortar sounds
			// for the shot and the impact.
			this.isThumper = (referenceWeapon.Description.Id == "Weapon_Mortar_Thumper");
			this.TargetPositions = targetPositions;
			// Copied because AttackNextTarget removes entries one by one; the caller's list is
			// left unchanged.
			this.Targets = new List<ICombatant>(targets);
			this.state = MechMortarSequence.SequenceState.NotSet;
			this.playedIncomingSound = false;
		}

		public Mech OwningMech { get; private set; }

		public Weapon referenceWeapon { get; private set; }

		public Ability referenceAbility { get; private set; }

		public List<Vector3> TargetPositions { get; private set; }

		private List<ICombatant> Targets { get; set; }

		/// <summary>
		/// Stores the UI selection state so that CompleteOrders can force that command to complete.
		/// </summary>
		public void SetSelectionState(SelectionStateCommandTargetSinglePoint selectionState)
		{
			this.selectionState = selectionState;
		}

		public void ClearAllChildren()
		{
			this.ClearCamera();
			// Walks backwards so RemoveAt does not shift children that have not been visited yet;
			// each child's completion message is published before its OnComplete runs.
			for (int i = this.childSequences.Count - 1; i >= 0; i--)
			{
				IStackSequence stackSequence = this.childSequences[i];
				base.Combat.MessageCenter.PublishMessage(new SequenceCompleteMessage(stackSequence));
				this.childSequences.RemoveAt(i);
				stackSequence.OnComplete();
			}
		}

		public override bool ConsumesMovement
		{
			get
			{
				return false;
			}
		}

		public override bool ConsumesFiring
		{
			get
			{
				return true;
			}
		}

		public override void CompleteOrders()
		{
			// The anti-stealth effect is keyed to this sequence's GUID, with the attacker as both
			// source and target.
			base.Combat.EffectManager.CreateEffect(base.Combat.Constants.Visibility.FiredWeaponsAntiStealthEffect, string.Format("{0}_AntiStealth", this.SequenceGUID), this.SequenceGUID, this.owningActor, this.owningActor, default(WeaponHitInfo), -1, false);
			base.Combat.FlagECMStateNeedsRefreshing();
			this.ClearCamera();
			this.owningActor.OnAttackComplete();
			if (this.OwningMech.GameRep != null)
			{
				this.OwningMech.GameRep.ReturnToNeutralFacing(true, 0.5f, this.RootSequenceGUID, this.SequenceGUID, null);
				this.OwningMech.GameRep.ToggleRandomIdles(true);
			}
			// selectionState is only set through SetSelectionState; when it is null, no UI command
			// is forced to complete.
			if (this.selectionState != null)
			{
				this.selectionState.ForceCommandComplete();
			}
		}

		public override void OnAdded()
		{
			base.OnAdded();
			// Launch heat is charged as soon as the sequence is added, before anything is fired;
			// the cast truncates fractional heat.
			this.owningActor.AddExternalHeat("Mortar Launch Heat", (int)this.referenceWeapon.HeatGenerated);
			if (this.OwningMech.GameRep != null)
			{
				this.OwningMech.GameRep.ToggleRandomIdles(false);
			}
			foreach (ICombatant combatant in this.Targets)
			{
				PilotableActorRepresentation pilotableActorRepresentation = combatant.GameRep as PilotableActorRepresentation;
				if (pilotableActorRepresentation != null && pilotableActorRepresentation.AuraReticle != null)
				{
					pilotableActorRepresentation.AuraReticle.ToggleMortarIndicator(false);
				}
			}
			// Leaving NotSet through SetState starts the Firing timer at zero and runs the camera
			// and VO setup.
			this.SetState(MechMortarSequence.SequenceState.Firing);
		}

		public override void OnUpdate()
		{
			base.OnUpdate();
			// Once Finished sets OrdersAreComplete, the state machine stops advancing.
			if (!this.OrdersAreComplete)
			{
				this.timeInCurrentState += Time.deltaTime;
				MechMortarSequence.SequenceState sequenceState = this.state;
				if (sequenceState != MechMortarSequence.SequenceState.Firing)
				{
					if (sequenceState != MechMortarSequence.SequenceState.Incoming)
					{
						if (sequenceState != MechMortarSequence.SequenceState.Damaging)
						{
							return;
						}
						// Damaging calls AttackNextTarget every frame and finishes once no targets
						// remain; an empty target list finishes on the first Damaging frame.
						this.AttackNextTarget();
						if (this.Targets.Count < 1)
						{
							this.SetState(MechMortarSequence.SequenceState.Finished);
						}
					}
					else
					{
						this.MoveProjectile();
						// The projectile is moved every frame, and impact fires once
						// timeInIncoming (4.5 s) has elapsed.
						if (this.timeInCurrentState >= this.timeInIncoming)
						{
							this.OnImpact();
						}
					}
				}
				else if (this.timeInCurrentState >= this.timeInFiring)
				{
					// Firing holds for timeInFiring (2 s) of camera framing and VO before the
					// shell is launched.
					this.SetState(MechMortarSequence.SequenceState.Incoming);
				}
			}
		}

		private void SetState(MechMortarSequence.SequenceState newState)
		{
			if (this.state == newState)
			{
				return;
			}
			this.state = newState;
			this.timeInCurrentState = 0f;
			switch (newState)
			{
			case MechMortarSequence.SequenceState.Firing:
			{
				Vector3 averagePosition = Vector3.zero;
				for (int i = 0; i < this.TargetPositions.Count; i++)
				{
					averagePosition += this.TargetPositions[i];
				}
				averagePosition += this.owningActor.CurrentPosition;
				averagePosition /= this.TargetPositions.Count;
				// The camera is framed on every target position plus the attacker's own position.
				List<Vector3> list = new List<Vector3>(this.TargetPositions);
				list.Add(this.owningActor.CurrentPosition);
				float focalDistance = this.focalDistance;
				this.SetCamera(CameraControl.Instance.ShowMultiplePositionsCam(list, 3f, false, focalDistance), this.SequenceGUID);
				// Pilot VO plays only for the local player's team: the structure-attack line for
				// the player character, and the ally artillery line otherwise.
				if (this.owningActor.team.LocalPlayerControlsTeam)
				{
					if (this.owningActor.GetPilot().IsPlayerCharacter)
					{
						AudioEventManager.PlayPilotVO(VOEvents.AttackTarget_Structure, this.owningActor, null, null, true);
						return;
					}
					AudioEventManager.PlayPilotVO(VOEvents.ArtilleryLaunched_Ally, this.owningActor, null, null, true);
					return;
				}
				return;
			}
			case MechMortarSequence.SequenceState.Incoming:
				this.FireWeapon();
				if (!this.owningActor.team.LocalPlayerControlsTeam)
				{
					// For other teams' mortars, a random local-player unit calls out the incoming
					// enemy artillery.
					AudioEventManager.PlayRandomPilotVO(VOEvents.ArtilleryLaunched_Enemy, this.Combat.LocalPlayerTeam, this.Combat.LocalPlayerTeam.units);
					return;
				}
				return;
			case MechMortarSequence.SequenceState.Finished:
				break;
			default:
				return;
			}
			// Only Finished reaches this line, since every other case returns.
			this.OrdersAreComplete = true;
		}

		private void FireWeapon()
		{
			// Order matters: SpawnProjectile sets projectileAudioObject, which the shoot sound
			// uses, and GenerateFiringArc builds the spline whose second control point
			// PlayMuzzleFlash aims at.
			this.SpawnProjectile();
			this.GenerateFiringArc();
			this.PlayMuzzleFlash();
			if (this.isThumper)
			{
				WwiseManager.PostEvent<AudioEventList_thumper>(AudioEventList_thumper.thumper_shoot, this.projectileAudioObject, null, null);
			}
			else
			{
				WwiseManager.PostEvent<AudioEventList_mortar>(AudioEventList_mortar.mortar_shoot, this.projectileAudioObject, null, null);
			}
			this.owningActor.GameRep.PlayFireAnim(AttackSourceLimb.Torso, 4);
		}

		private void PlayMuzzleFlash()
		{
			// The muzzle flash comes from the pool, gets an AutoPoolObject if it lacks one, is
			// parented to the first VFX transform and points along the start of the arc.
			if (this.referenceWeapon.weaponRep.WeaponEffect.muzzleFlashVFXPrefab != null)
			{
				GameObject gameObject = this.Combat.DataManager.PooledInstantiate(this.referenceWeapon.weaponRep.WeaponEffect.muzzleFlashVFXPrefab.name, BattleTechResourceType.Prefab, null, null, null);
				ParticleSystem component = gameObject.GetComponent<ParticleSystem>();
				AutoPoolObject autoPoolObject = gameObject.GetComponent<AutoPoolObject>();
				if (autoPoolObject == null)
				{
					autoPoolObject = gameObject.AddComponent<AutoPoolObject>();
				}
				autoPoolObject.Init(this.Combat.DataManager, this.referenceWeapon.weaponRep.WeaponEffect.muzzleFlashVFXPrefab.name, component);
				component.Stop(true);
				component.Clear(true);
				component.transform.parent = this.referenceWeapon.weaponRep.vfxTransforms[0];
				component.transform.localPosition = Vector3.zero;
				component.transform.LookAt(this.spline.ControlPoints[1].position);
				component.Play(true);
				BTLightAnimator componentInChildren = gameObject.GetComponentInChildren<BTLightAnimator>(true);
				if (componentInChildren != null)
				{
					componentInChildren.StopAnimation();
					componentInChildren.PlayAnimation();
				}
			}
			VFXTriggerAnimation triggerAnimation = this.referenceWeapon.weaponRep.GetComponent<VFXTriggerAnimation>();
			if (triggerAnimation != null)
			{
				triggerAnimation.PlayAnim();
			}
		}

		private void SpawnProjectile()
		{
			// The projectile comes from the pool; an AkGameObj is added when missing so that Wwise
			// events can be posted on it, and it starts at the muzzle.
			if (this.referenceWeapon.weaponRep.WeaponEffect.projectilePrefab != null)
			{
				GameObject gameObject = this.Combat.DataManager.PooledInstantiate(this.referenceWeapon.weaponRep.WeaponEffect.projectilePrefab.name, BattleTechResourceType.Prefab, null, null, null);
				this.projectileParticles = gameObject.GetComponent<ParticleSystem>();
				this.projectileTransform = gameObject.transform;
				this.projectileAudioObject = gameObject.GetComponent<AkGameObj>();
				if (this.projectileAudioObject == null)
				{
					this.projectileAudioObject = gameObject.AddComponent<AkGameObj>();
				}
				this.projectileParticles.Stop(true);
				this.projectileParticles.Clear(true);
				this.projectileTransform.position = this.referenceWeapon.weaponRep.vfxTransforms[0].position;
				this.projectileParticles.Play(true);
				BTLightAnimator componentInChildren = gameObject.GetComponentInChildren<BTLightAnimator>(true);
				if (componentInChildren != null)
				{
					componentInChildren.StopAnimation();
					componentInChildren.PlayAnimation();
				}
			}
		}

		private void GenerateFiringArc()
		{
			// The arc runs from the muzzle to the first target position only, bending around
			// buildings; both endpoints are then overwritten with those exact positions.
			Vector3 vector = this.TargetPositions[0];
			Vector3 position = this.referenceWeapon.weaponRep.vfxTransforms[0].position;
			int indirectFireMaxPoints = WeaponRangeIndicators.Instance.IndirectFireMaxPoints;
			Vector3[] pointsForArcDodgeBuildings = WeaponRangeIndicators.GetPointsForArcDodgeBuildings(WeaponRangeIndicators.Instance.IndirectFireMaxPoints, WeaponRangeIndicators.Instance.IndirectFireMinArcHeight, position, vector, UnityGameInstance.BattleTechGame.Combat.MapMetaData, WeaponRangeIndicators.Instance.IndirectFireBuffer, WeaponRangeIndicators.Instance.IndirectFireMaxArcHeight, WeaponRangeIndicators.Instance.IndirectFireCheckFreq, false);
			pointsForArcDodgeBuildings[0] = position;
			pointsForArcDodgeBuildings[indirectFireMaxPoints - 1] = vector;
			// One spline component on the weapon's GameObject is reused between shots; it is
			// cleared and set to an open Bezier before the new points are added.
			this.spline = this.referenceWeapon.weaponRep.gameObject.GetComponent<CurvySpline>();
			if (this.spline == null)
			{
				this.spline = this.referenceWeapon.weaponRep.gameObject.AddComponent<CurvySpline>();
			}
			this.spline.Interpolation = CurvyInterpolation.Bezier;
			this.spline.Clear();
			this.spline.Closed = false;
			this.spline.Interpolation = CurvyInterpolation.Bezier;
			this.spline.Clear();
			this.spline.Closed = false;
			this.spline.Add(pointsForArcDodgeBuildings);
		}

		private void MoveProjectile()
		{
			if (this.spline.Count > 0)
			{
				// Progress is the fraction of flight time elapsed. Example: at 2.25 s of 4.5 s,
				// progress is 0.5 and the shell sits at half the spline length.
				float progress = this.timeInCurrentState / this.timeInIncoming;
				float distance = this.spline.Length * progress;
				this.projectileTransform.position = this.spline.InterpolateByDistance(distance);
				this.projectileTransform.rotation = this.spline.GetOrientationFast(progress, false);
				// The incoming sound plays once, as soon as the remaining flight time is 1.5 s or
				// less, which is 3.0 s into the flight.
				if (!this.playedIncomingSound && this.timeInIncoming - this.timeInCurrentState <= this.timeForIncomingSound)
				{
					this.playedIncomingSound = true;
					WwiseManager.PostEvent<AudioEventList_incoming>(AudioEventList_incoming.incoming_mortar_thumper, this.projectileAudioObject, null, null);
				}
			}
		}

		private void OnImpact()
		{
			this.PlayImpactVFX();
			// Shake strength is 10 × DamagePerShot × the relative mod plus the absolute mod; it
			// lasts timeShowingEffects (3 s) at the impact point.
			CameraControl.Instance.AddCameraShake(10f * this.referenceWeapon.DamagePerShot * this.Combat.Constants.CombatUIConstants.ScreenShakeRangedDamageRelativeMod + this.Combat.Constants.CombatUIConstants.ScreenShakeRangedDamageAbsoluteMod, this.timeShowingEffects, this.TargetPositions[0]);
			if (this.isThumper)
			{
				WwiseManager.PostEvent<AudioEventList_impact>(AudioEventList_impact.impact_thumper, this.projectileAudioObject, null, null);
			}
			else
			{
				WwiseManager.PostEvent<AudioEventList_impact>(AudioEventList_impact.impact_mortar, this.projectileAudioObject, null, null);
			}
			// The projectile goes back to the pool before Damaging begins.
			this.PoolProjectile();
			this.SetState(MechMortarSequence.SequenceState.Damaging);
		}

		private void PlayImpactVFX()
		{
			// Scorch and flimsy-object destruction are nested inside this check, so they happen
			// only when the weapon has an impact VFX name.
			if (!string.IsNullOrEmpty(this.referenceWeapon.weaponRep.WeaponEffect.impactVFXBase))
			{
				GameObject gameObject = this.Combat.DataManager.PooledInstantiate(this.referenceWeapon.weaponRep.WeaponEffect.impactVFXBase, BattleTechResourceType.Prefab, null, null, null);
				ParticleSystem impactVfx = gameObject.GetComponent<ParticleSystem>();
				BTLight impactLight = gameObject.GetComponentInChildren<BTLight>(true);
				BTWindZone windZone = gameObject.GetComponentInChildren<BTWindZone>(true);
				impactVfx.Stop(true);
				impactVfx.Clear(true);
				impactVfx.transform.position = this.TargetPositions[0];
				impactVfx.transform.rotation = Quaternion.identity;
				impactVfx.Play(true);
				if (impactLight != null)
				{
					impactLight.contributeVolumetrics = true;
					impactLight.volumetricsMultiplier = 1000f;
					impactLight.intensity = this.impactLightIntensity;
					// The impact light starts at impactLightIntensity and fades to zero over 0.5
					// s.
					impactLight.FadeIntensity(0f, 0.5f);
					impactLight.RefreshLightSettings(true);
				}
				if (windZone != null)
				{
					windZone.PlayAnimCurve();
				}
				gameObject.transform.rotation = Quaternion.identity;
				this.SpawnScorch();
				this.DestroyFlimsyObjects();
			}
		}

		private void SpawnScorch()
		{
			// Scorch size is 0.8 × the ability's FloatParam1 on every axis. Its facing is a random
			// direction with non-negative x and z.
			float scorchSize = this.referenceAbility.Def.FloatParam1 * 0.8f;
			Vector3 forward = new Vector3(UnityEngine.Random.Range(0f, 1f), 0f, UnityEngine.Random.Range(0f, 1f));
			FootstepManager.Instance.AddScorch(this.TargetPositions[0], forward.normalized, new Vector3(scorchSize, scorchSize, scorchSize), true);
		}

		private void DestroyFlimsyObjects()
		{
			// The sphere radius is the ability's FloatParam1, the same parameter that scales the
			// scorch.
			foreach (Collider collider in Physics.OverlapSphere(this.TargetPositions[0], this.referenceAbility.Def.FloatParam1, -5, QueryTriggerInteraction.Ignore))
			{
				Vector3 onUnitSphere = (collider.transform.position - this.TargetPositions[0]).normalized;
				// Force is DamagePerShot plus FlimsyDestructionForceMultiplier, pushing outward
				// from the impact point.
				float force = this.referenceWeapon.DamagePerShot + Combat.Constants.ResolutionConstants.FlimsyDestructionForceMultiplier;
				DestructibleObject destructible = collider.gameObject.GetComponent<DestructibleObject>();
				DestructibleUrbanFlimsy urbanFlimsy = collider.gameObject.GetComponent<DestructibleUrbanFlimsy>();
				// Only flimsy DestructibleObjects are damaged and collapsed; one collider can also
				// carry an urban flimsy and trigger both.
				if (destructible != null && destructible.isFlimsy)
				{
					destructible.TakeDamage(this.TargetPositions[0], onUnitSphere, force);
					destructible.Collapse(onUnitSphere, force);
				}
				if (urbanFlimsy != null)
				{
					urbanFlimsy.PlayDestruction(onUnitSphere, force);
				}
			}
		}

		private void PoolProjectile()
		{
			if (this.projectileParticles != null)
			{
				// The projectile returns to the pool under its prefab name; nothing happens when
				// no projectile was spawned.
				this.Combat.DataManager.PoolGameObject(this.referenceWeapon.weaponRep.WeaponEffect.projectilePrefab.name, this.projectileParticles.gameObject);
			}
		}

		private void AttackNextTarget()
		{
			// At most one target is hit per interval above timeBetweenAttacks (0.25 s). Example:
			// three targets take their hits about 0.25 s apart, in the caller's list order.
			this.timeSinceLastAttack += Time.deltaTime;
			if (this.timeSinceLastAttack > this.timeBetweenAttacks)
			{
				if (this.Targets.Count > 0)
				{
					ICombatant combatant = this.Targets[0];
					this.Targets.Remove(combatant);
					AbstractActor abstractActor = combatant as AbstractActor;
					// Only actors whose behaviour tree does not ignore the attacker get their
					// last-targeted phase updated; non-actor combatants skip this step.
					if (abstractActor != null && abstractActor.BehaviorTree != null && !abstractActor.BehaviorTree.IsTargetIgnored(this.owningActor))
					{
						combatant.LastTargetedPhaseNumber = this.Combat.TurnDirector.TotalElapsedPhases;
					}
					if (this.referenceWeapon.DamagePerShot > 0f)
					{
						// The damage range's x and y are truncated to ints and passed as the
						// bounds of the damage applied to all locations.
						Vector2 vector = this.referenceWeapon.DamagePerShotRange();
						DamageOrderUtility.ApplyDamageToAllLocations(this.owningActor.GUID, this.SequenceGUID, this.RootSequenceGUID, combatant, (int)vector.x, (int)vector.y, AttackDirection.FromArtillery, DamageType.Artillery);
					}
					if (this.referenceWeapon.HeatDamagePerShot > 0f)
					{
						DamageOrderUtility.ApplyHeatDamage(this.SequenceGUID, combatant, (int)this.referenceWeapon.HeatDamagePerShot);
					}
					if (this.referenceWeapon.Instability() > 0f)
					{
						DamageOrderUtility.ApplyStabilityDamage(this.SequenceGUID, combatant, this.referenceWeapon.Instability());
					}
				}
				// The timer resets even when no target remained, and Damaging then finishes on
				// that frame.
				this.timeSinceLastAttack = 0f;
			}
		}

		public override int Size()
		{
			return base.Size();
		}

		public override bool ShouldSave()
		{
			return base.ShouldSave();
		}

		public override void Save(SerializationStream stream)
		{
			base.Save(stream);
		}

		public override void Load(SerializationStream stream)
		{
			base.Load(stream);
		}

		public override void LoadComplete()
		{
			base.LoadComplete();
		}

		/// <summary>
		/// A static logger for the combat attack log, set to the Warning level.
		/// </summary>
		[NonSerialized]
		[JsonIgnore]
		public static readonly ILog attackLogger = ZENVORIA.Logging.Logger.GetLogger("CombatLog.Attacking", LogLevel.Warning);

		private MechMortarSequence.SequenceState state;

		/// <summary>
		/// Firing hold before launch, in seconds.
		/// </summary>
		private float timeInFiring = 2f;

		/// <summary>
		/// Flight time, which also sets the progress divisor in MoveProjectile.
		/// </summary>
		private float timeInIncoming = 4.5f;

		private float timeInCurrentState;

		private float timeInDamaging = 10f;

		private float timeSinceLastAttack;

		private float timeBetweenAttacks = 0.25f;

		private float timeShowingEffects = 3f;

		private float focalDistance = 400f;

		private float timeCameraFocus = 0.125f;

		private float timeForIncomingSound = 1.5f;

		private bool playedIncomingSound;

		/// <summary>
		/// Starting intensity of the impact light before it fades.
		/// </summary>
		private float impactLightIntensity = 1000000f;

		private Transform projectileTransform;

		private ParticleSystem projectileParticles;

		private ParticleSystem impactParticles;

		private AkGameObj projectileAudioObject;

		private CurvySpline spline;

		private bool isThumper;

		protected SelectionStateCommandTargetSinglePoint selectionState;

		/// <summary>
		/// NotSet is the constructor's state, so the first SetState(Firing) is never skipped as a
		/// repeat.
		/// </summary>
		private enum SequenceState
		{
			NotSet,
			Firing,
			Incoming,
			Damaging,
			Finished
		}
	}
}
