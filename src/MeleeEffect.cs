/*
 * Drives the visuals, audio and damage timing of one melee attack as a weapon effect. Fire
 * subscribes to attack animation events, records the attack type and passes straight through
 * pre-fire into the Firing state. Impacts then come from animation events, from PlayProjectile for
 * death-from-above attacks, or from a 30-second timeout in Update. Each impact switches to
 * waiting, after which Update advances t to 1 and OnComplete resolves damage, publishes the
 * completion messages and unsubscribes.
 */
using System;
using System.Linq;
using UnityEngine;
using BattleTech.Rendering;
using BattleTech.Framework;
using BattleTech.UI;
using BattleTech;

[Serializable]
public class MeleeEffect : WeaponEffect
{
	protected override int ImpactPrecacheCount
	{
		get
		{
			return 1;
		}
	}

	protected override void Awake()
	{
		base.Awake();
	}

	protected override void Start()
	{
		base.Start();
		// projectileSpeed is reused as the time from impact to completion, with zero or negative
		// falling back to 1. For example, projectileSpeed 0.5 gives duration 0.5 and rate 2, so t
		// reaches 1 after half a unit of progressive attack delta time.
		this.duration = this.projectileSpeed;
		if (this.duration <= 0f)
		{
			this.duration = 1f;
		}
		this.rate = 1f / this.duration;
	}

	public override void Fire(WeaponHitInfo hitInfo, int hitIndex = 0, int emitterIndex = 0)
	{
		// The subscription stays until OnComplete removes it with a delegate to the same method
		// and instance, which compares equal to this one.
		this.weapon.parent.Combat.MessageCenter.AddSubscriber(MessageCenterMessageType.OnAttackSequenceAnimationEvent, new ReceiveMessageCenterMessage(this.MeleeImpactMessage));
		base.Fire(hitInfo, hitIndex, emitterIndex);
		// The attack type comes from the director's sequence, so the sequence for
		// hitInfo.attackSequenceId must already exist when Fire runs.
		AttackDirector.AttackSequence attackSequence = UnityGameInstance.BattleTechGame.Combat.AttackDirector.GetAttackSequence(hitInfo.attackSequenceId);
		this.meleeAttackType = attackSequence.meleeAttackType;
		this.timeInCurrentState = 0f;
		this.PlayPreFire();
	}

	protected override void PlayPreFire()
	{
		// There is no pre-fire phase: it completes at once and leads through OnPreFireComplete to
		// PlayProjectile in the same call.
		base.PlayPreFire();
		this.timeInCurrentState = 0f;
		this.OnPreFireComplete();
	}

	protected override void PlayMuzzleFlash()
	{
		base.PlayMuzzleFlash();
	}

	protected override void PlayProjectile()
	{
		this.PlayMuzzleFlash();
		this.t = 0f;
		this.timeInCurrentState = 0f;
		this.currentState = WeaponEffect.WeaponEffectState.Firing;
		// Only a death-from-above attack plays its impacts here, one per shot with hitIndex
		// advancing; other melee types wait in Firing for an animation event or the timeout.
		// Nothing plays when the attacker has no GameRep.
		if (this.weapon.parent.GameRep != null && this.meleeAttackType == MeleeAttackType.DFA)
		{
			for (int i = 0; i < this.weapon.ShotsWhenFired; i++)
			{
				this.PlayImpact();
				this.hitIndex++;
			}
		}
	}

	protected override void PlayImpact()
	{
		base.PlayImpact();
	}

	protected override void Update()
	{
		base.Update();
		if (this.currentState == WeaponEffect.WeaponEffectState.Firing)
		{
			this.timeInCurrentState += Time.deltaTime;
			// After 30 seconds in Firing with no impact, an error is logged and the impact is
			// forced so the attack sequence can still end.
			if (this.timeInCurrentState > 30f)
			{
				AttackDirector.AttackSequence attackSequence = UnityGameInstance.BattleTechGame.Combat.AttackDirector.GetAttackSequence(this.hitInfo.attackSequenceId);
				WeaponEffect.logger.LogError(string.Concat(new object[]
				{
					"Anim timeout for melee attack ",
					this.meleeAttackType.ToString(),
					", time: ",
					this.timeInCurrentState,
					", timeout: ",
					30f,
					", attacker: ",
					attackSequence.attacker.DisplayName,
					", target: ",
					attackSequence.chosenTarget.DisplayName
				}));
				this.PlayImpact();
			}
		}
		if (this.currentState == WeaponEffect.WeaponEffectState.WaitingForImpact)
		{
			// Completion happens on the first Update that finds t at 1 or more; the step added
			// below is only checked on the next frame.
			if (this.t >= 1f)
			{
				this.OnComplete();
				return;
			}
			this.t += this.rate * Combat.StackManager.GetProgressiveAttackDeltaTime(this.t);
		}
	}

	public void RotateToFaceComplete(int stackItemUID, int sequenceId)
	{
		if (sequenceId == this.hitInfo.attackSequenceId)
		{
			this.OnPreFireComplete();
		}
	}

	protected override void OnPreFireComplete()
	{
		base.OnPreFireComplete();
		this.PlayProjectile();
	}

	protected override void OnImpact(float hitDamage = 0f, float structureDamage = 0f)
	{
		// The damage arguments are ignored; the base gets the weapon's per-shot damage adjusted
		// for the attacker's occupied design mask.
		float adjustedHitDamage = this.weapon.DamagePerShotAdjusted(this.weapon.parent.occupiedDesignMask);
		float adjustedStructureDamage = this.weapon.StructureDamagePerShotAdjusted(this.weapon.parent.occupiedDesignMask);
		this.PlayImpactAudio();
		base.OnImpact(adjustedHitDamage, adjustedStructureDamage);
		// Entering WaitingForImpact with t and the timer at zero hands control to Update, which
		// counts t up to 1 and then calls OnComplete.
		this.currentState = WeaponEffect.WeaponEffectState.WaitingForImpact;
		this.t = 0f;
		this.timeInCurrentState = 0f;
	}

	private void ResolveDamage()
	{
		AttackSequenceResolveDamageMessage message = new AttackSequenceResolveDamageMessage(this.hitInfo);
		this.Combat.MessageCenter.PublishMessage(message);
	}

	protected override void PlayImpactAudio()
	{
		Mech mech = this.weapon.parent as Mech;
		// On a hit, the impact sound uses a surface picked from the target's armor and the camera
		// shakes; on a miss only the attacker's current ground surface is set and, for DFA and
		// stomp, a ground-miss sound plays.
		if (this.hitInfo.DidShotHitChosenTarget(this.hitIndex))
		{
			if (this.weapon.parent.GameRep != null)
			{
				AudioSwitch_surface_type surface_type = AudioSwitch_surface_type.metal;
				AbstractActor actor = this.weapon.parent.Combat.AttackDirector.GetHitInfoTarget(this.hitInfo, -1) as AbstractActor;
				// A location with no armor left sounds like internal structure; otherwise,
				// including when the target isn't an actor, it sounds like metal.
				if (actor != null && actor.ArmorForLocation(this.hitInfo.ShotHitLocation(this.hitIndex)) <= 0f)
				{
					surface_type = AudioSwitch_surface_type.mech_internal_structure;
				}
				else
				{
					surface_type = AudioSwitch_surface_type.metal;
				}
				WwiseManager.SetSwitch<AudioSwitch_surface_type>(surface_type, this.parentAudioObject);
				if (this.meleeAttackType == MeleeAttackType.DFA || this.meleeAttackType == MeleeAttackType.Stomp)
				{
					WwiseManager.PostEvent<AudioEventList_on>(AudioEventList_on.on_ground_impact_hit, this.parentAudioObject, null, null);
				}
				else
				{
					WwiseManager.PostEvent<AudioEventList_on>(AudioEventList_on.on_melee_impact, this.parentAudioObject, null, null);
				}
				if (this.weapon.parent.team.LocalPlayerControlsTeam)
				{
					AudioEventManager.PlayAudioEvent("audioeventdef_musictriggers_combat", "melee_hit", null, null);
				}
			}
			if (this.meleeAttackType == MeleeAttackType.DFA)
			{
				// Shake strength is tonnage times the relative mod plus the absolute mod; for
				// example 50 tons with 0.02 and 0.5 gives 1.5. DFA uses its own pair of constants.
				CameraControl.Instance.AddCameraShake((float)mech.tonnage * this.Combat.Constants.CombatUIConstants.ScreenShakeDFARelativeMod + this.Combat.Constants.CombatUIConstants.ScreenShakeDFAAbsoluteMod, 1f, mech.CurrentPosition);
				return;
			}
			CameraControl.Instance.AddCameraShake((float)mech.tonnage * this.Combat.Constants.CombatUIConstants.ScreenShakeMeleeDamageRelativeMod + this.Combat.Constants.CombatUIConstants.ScreenShakeMeleeDamageAbsoluteMod, 1f, mech.CurrentPosition);
			return;
		}
		else if (this.weapon.parent.GameRep != null)
		{
			WwiseManager.SetSwitch<AudioSwitch_surface_type>(mech.GameRep.CurrentSurfaceType, this.parentAudioObject);
			if (this.meleeAttackType == MeleeAttackType.DFA || this.meleeAttackType == MeleeAttackType.Stomp)
			{
				WwiseManager.PostEvent<AudioEventList_on>(AudioEventList_on.on_ground_impact_miss, this.parentAudioObject, null, null);
			}
		}
	}

	protected override void OnComplete()
	{
		// Damage is resolved before the pre-fire-complete and weapon-complete messages go out, and
		// the subscriber is removed last.
		this.FiringComplete = true;
		this.currentState = WeaponEffect.WeaponEffectState.Complete;
		this.ResolveDamage();
		AttackSequenceWeaponPreFireCompleteMessage preFireCompleteMessage = new AttackSequenceWeaponPreFireCompleteMessage(this.hitInfo.stackItemUID, this.hitInfo.attackSequenceId, this.hitInfo.attackGroupIndex, this.hitInfo.attackWeaponIndex);
		this.Combat.MessageCenter.PublishMessage(preFireCompleteMessage);
		AttackSequenceWeaponCompleteMessage completeMessage = new AttackSequenceWeaponCompleteMessage(this.hitInfo.stackItemUID, this.hitInfo.attackSequenceId, this.hitInfo.attackGroupIndex, this.hitInfo.attackWeaponIndex);
		this.Combat.MessageCenter.PublishMessage(completeMessage);
		this.weapon.parent.Combat.MessageCenter.RemoveSubscriber(MessageCenterMessageType.OnAttackSequenceAnimationEvent, new ReceiveMessageCenterMessage(this.MeleeImpactMessage));
	}

	public override void Reset()
	{
		base.Reset();
	}

	public void MeleeImpactMessage(MessageCenterMessage message)
	{
		AttackSequenceAnimationEventMessage attackSequenceAnimationEventMessage = (AttackSequenceAnimationEventMessage)message;
		// Animation events from other attack sequences are ignored.
		if (attackSequenceAnimationEventMessage.attackSequenceId != this.hitInfo.attackSequenceId)
		{
			return;
		}
		// DFA impacts were already played in PlayProjectile, so only other attack types take their
		// impact from this event; a named animation VFX plays for every type.
		if (this.meleeAttackType != MeleeAttackType.DFA)
		{
			this.PlayImpact();
		}
		if (!string.IsNullOrEmpty(attackSequenceAnimationEventMessage.animationVFX))
		{
			this.weapon.parent.GameRep.PlayVFXAt(null, this.endPos, attackSequenceAnimationEventMessage.animationVFX, false, this.startingTransform.position, true, 0f);
		}
	}

	/// <summary>
	/// Set in Fire and read by the impact, audio and timeout logic.
	/// </summary>
	private MeleeAttackType meleeAttackType;

	private const float animTimeout = 30f;

	/// <summary>
	/// Seconds since the last state change; zeroed in Fire, PlayPreFire, PlayProjectile and
	/// OnImpact, and counted only while Firing.
	/// </summary>
	private float timeInCurrentState;
}
