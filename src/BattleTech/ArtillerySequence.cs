/*
 * Resolves an area artillery strike fired from a weapon at a ground point. OnAdded enters
 * Incoming, which gathers every actor within Radius of TargetPos, aims the camera and plays an
 * ally or enemy launch voice line depending on the firing team. After 3 seconds of Incoming, with
 * camera shakes at random short gaps, Shelling spawns the explosion effect. It then takes one
 * target every quarter second and rolls weapon hits scaled by distance from the centre. Once no
 * targets remain, effects show for 2 seconds, and Finished clears the camera.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using ZENVORIA.Util;
using UnityEngine;

namespace BattleTech
{
	public class ArtillerySequence : MultiSequence
	{
		public ArtillerySequence(CombatGameState combat, string teamGUID, Weapon weapon, string explodeFX, Vector3 targetPos, float radius) : base(combat)
		{
			this.TeamGUID = teamGUID;
			this.ArtilleryWeapon = weapon;
			this.ExplodeFX = explodeFX;
			this.TargetPos = targetPos;
			this.Radius = radius;
			this.state = ArtillerySequence.SequenceState.None;
			
		}
		
		private void SetState(ArtillerySequence.SequenceState newState)
		{
			if (this.state != newState) 
			{
				this.state = newState;
				this.timeInCurrentState = 0f;
				switch (newState)
				{
					case ArtillerySequence.SequenceState.Incoming:
					{
						// Targets are fixed once, from actor positions at the start of Incoming.
						this.CalcTargets();
						CameraSequence cameraSequence;
						cameraSequence = CameraControl.Instance.ShowRandomizedFocalCam(this.TargetPos,
							CameraControl.Instance.MinTerrainHeight, CameraControl.Instance.MaxTerrainHeight * 0.5f,
							3f);
						this.SetCamera(cameraSequence, this.SequenceGUID);
						// The local player's team hears the allied line and any other firing team
						// triggers the enemy line; both are voiced by the local team's pilots.
						if (this.TeamGUID == this.Combat.LocalPlayerTeamGuid)
						{
							AudioEventManager.PlayRandomPilotVO(VOEvents.ArtilleryLaunched_Ally,
								this.Combat.LocalPlayerTeam, this.Combat.LocalPlayerTeam.units);
						}
						else
						{
							AudioEventManager.PlayRandomPilotVO(VOEvents.ArtilleryLaunched_Enemy,
								this.Combat.LocalPlayerTeam, this.Combat.LocalPlayerTeam.units);
						}

						break;
					}
					case ArtillerySequence.SequenceState.Shelling:
						this.PlayFX();
						break;
					case ArtillerySequence.SequenceState.Finished:
						this.ClearCamera();
						break;
				}
			}
        }
        
		private void Update()
        {
			this.timeInCurrentState += Time.deltaTime;
			switch (this.state)
			{
				case ArtillerySequence.SequenceState.Incoming:
					if (this.timeInCurrentState > 3f)
					{
						this.SetState(ArtillerySequence.SequenceState.Shelling);
					}
					// Shakes run during Incoming; osd is still null then, so only the shake
					// happens and no explosion audio is posted.
					this.timeSinceLastSound += Time.deltaTime;
					if (this.timeSinceLastSound >= this.timeBetweenSounds)
					{
						this.PlaySoundEffect();
					}
					break;
				case ArtillerySequence.SequenceState.Shelling:
					if (this.AllTargets.Count == 0)
					{
						this.SetState(ArtillerySequence.SequenceState.ShowingEffects);
					}
					break;
				case ArtillerySequence.SequenceState.ShowingEffects:
					if (this.timeInCurrentState > 2f)
					{
						this.SetState(ArtillerySequence.SequenceState.Finished);
					}
					break;
			}
			// Shelling attacks and returns. Finished publishes OnArtillerySequenceCompleteMessage
			// on every update for as long as the sequence stays in Finished.
			switch (this.state)
			{
			    case ArtillerySequence.SequenceState.Shelling:
				    this.AttackNextTarget();
				    return;
			    case ArtillerySequence.SequenceState.Incoming:
			    case ArtillerySequence.SequenceState.ShowingEffects:
				    break;
			    case ArtillerySequence.SequenceState.Finished:
				    this.Combat.MessageCenter.PublishMessage(new OnArtillerySequenceCompleteMessage());
				    return;
			    default:
				    return;
			}
		}
		
		private void PlayFX()
		{
			// Spawning here sets osd, so from now on PlaySoundEffect also posts the explosion
			// sound on the spawned object.
			this.osd = new ObjectSpawnData(this.ExplodeFX, this.TargetPos, Quaternion.identity, true, true);
			this.osd.Spawn(this.Combat);
			this.PlaySoundEffect();
		}
		
		private void PlaySoundEffect()
		{
			// Shake strength scales with total damage per salvo. For example, 10 shots of 5 damage
			// with mods 0.01 and 1 give 10 × 50 × 0.01 + 1 = 6, lasting 2 seconds.
			CameraControl.Instance.AddCameraShake(10f * (this.ArtilleryWeapon.DamagePerShot * this.ArtilleryWeapon.ShotsWhenFired) * this.Combat.Constants.CombatUIConstants.ScreenShakeRangedDamageRelativeMod + this.Combat.Constants.CombatUIConstants.ScreenShakeRangedDamageAbsoluteMod, 2f, this.TargetPos);
			this.timeSinceLastSound = 0f;
			this.timeBetweenSounds = UnityEngine.Random.Range(this.minTimeBetweenExplosions, this.maxTimeBetweenExplosions);
			GameObject emitter = (this.osd != null) ? this.osd.spawnedObject : null;
			if (emitter != null)
			{
				// The sound event needs an AkGameObj on the emitter, so one is added if missing.
				AkGameObj akGameObj = emitter.GetComponent<AkGameObj>();
				if (akGameObj == null)
				{
					akGameObj = emitter.AddComponent<AkGameObj>();
				}
				WwiseManager.PostEvent<AudioEventList_explosion>(AudioEventList_explosion.explosion_large, akGameObj, null, null);
			}
		}
		
		private void CalcTargets()
		{
			this.AllTargets = new List<ICombatant>();
			List<AbstractActor> allActors = this.Combat.AllActors;
			for (int i = 0; i < allActors.Count; i++)
			{
				if (this.IsTarget(allActors[i]))
				{
					this.AllTargets.Add(allActors[i]);
				}
			}
		}
		
		private bool IsTarget(AbstractActor actor)
		{
			Vector3 currentPosition = actor.CurrentPosition;
			// The comparison is strict, so an actor exactly at Radius is not a target.
			return Vector3.Distance(this.TargetPos, currentPosition) < this.Radius;
		}
		
		private void AttackNextTarget()
		{
			this.timeSinceLastAttack += Time.deltaTime;
			if (this.timeSinceLastAttack > 0.25f && this.AllTargets.Count > 0)
			{
				ICombatant combatant = this.AllTargets[0];
				this.AllTargets.Remove(combatant);
				float distance = Vector3.Distance(combatant.CurrentPosition, this.TargetPos);
				// Hits fall off linearly with distance. With 10 shots and radius 50, a target at
				// distance 20 gets 0.6 × 10 = 6 hits, and one at distance 48 gets 0.4, which
				// truncates to 0 and is raised to 1.
				float falloff = 1f - distance / this.Radius;
				int hitCount = (int)(this.ArtilleryWeapon.ShotsWhenFired * falloff);
				// A target that has moved beyond Radius since CalcTargets gives a negative
				// falloff, which this clamp still turns into 1 hit.
				if (hitCount < 1)
				{
					hitCount = 1;
				}
				this.PerformAttack(combatant, hitCount);
				this.timeSinceLastAttack = 0f;
			}
		}
		
		/// <summary>
		/// Builds one hit record for all shots, all sharing the direction from TargetPos. It then
		/// applies DamagePerShot for each rolled location, resolves the damage, and checks for
		/// death.
		/// </summary>
		private void PerformAttack(ICombatant target, int totalHits)
		{
			WeaponHitInfo weaponHitInfo = default(WeaponHitInfo);
			weaponHitInfo.attackerId = "Artillery";
			weaponHitInfo.targetId = target.GUID;
			weaponHitInfo.numberOfShots = totalHits;
			weaponHitInfo.stackItemUID = this.SequenceGUID;
			weaponHitInfo.locationRolls = new float[totalHits];
			weaponHitInfo.hitLocations = new int[totalHits];
			AttackDirection attackDirection = Combat.HitLocation.GetAttackDirection(this.TargetPos, target);
			weaponHitInfo.attackDirections = new AttackDirection[totalHits];
			for (int i = 0; i < totalHits; i++)
			{
				weaponHitInfo.attackDirections[i] = attackDirection;
			}
			this.GetIndividualHits(ref weaponHitInfo, this.ArtilleryWeapon, target);
			for (int j = 0; j < totalHits; j++)
			{
				target.TakeWeaponDamage(weaponHitInfo, weaponHitInfo.hitLocations[j], this.ArtilleryWeapon, this.ArtilleryWeapon.DamagePerShot, 0f, j, DamageType.Artillery);
			}
			target.ResolveWeaponDamage(weaponHitInfo, this.ArtilleryWeapon, MeleeAttackType.NotSet);
			target.HandleDeath("Artillery");
		}
		
		private void GetIndividualHits(ref WeaponHitInfo hitInfo, Weapon weapon, ICombatant target)
		{
			// Replaces the locationRolls array allocated in PerformAttack with rolls taken from
			// the attack director's cache.
			hitInfo.locationRolls = this.Combat.AttackDirector.GetRandomFromCache(hitInfo, hitInfo.numberOfShots);
			hitInfo.hitVariance = this.Combat.AttackDirector.GetVarianceSumsFromCache(hitInfo, hitInfo.numberOfShots, weapon);
			for (int i = 0; i < hitInfo.numberOfShots; i++)
			{
				// Each roll is mapped to a location as seen from TargetPos, not from the weapon's
				// owner.
				hitInfo.hitLocations[i] = target.GetHitLocation(weapon.parent, this.TargetPos, hitInfo.locationRolls[i], 0, 1f);
			}
		}
		
		public override void OnAdded()
		{
			base.OnAdded();
			this.SetState(ArtillerySequence.SequenceState.Incoming);
		}
		
		public override void OnUpdate()
		{
			base.OnUpdate();
			this.Update();
		}
		
		public override bool IsValidMultiSequenceChild
		{
			get
			{
				return false;
			}
		}
		
		public override bool IsParallelInterruptable
		{
			get
			{
				return false;
			}
		}
		
		public override bool IsCancelable
		{
			get
			{
				return false;
			}
		}
		
		public override bool IsComplete
		{
			get
			{
				return this.state == ArtillerySequence.SequenceState.Finished;
			}
		}
		
		public override int Size()
		{
			return 0;
		}
		
		public override bool ShouldSave()
		{
			return false;
		}
		
		public override void Save(SerializationStream stream)
		{
		}
		
		public override void Load(SerializationStream stream)
		{
		}
		
		public override void LoadComplete()
		{
		}
		
		public string TeamGUID { get; private set; }
		
		public Weapon ArtilleryWeapon { get; private set; }
		
		public Vector3 TargetPos { get; private set; }
		
		public float Radius { get; private set; }
		
		private List<ICombatant> AllTargets { get; set; }
		
		public string ExplodeFX { get; private set; }
		
		private ArtillerySequence.SequenceState state;
		
		private float timeInCurrentState;
		
		private float timeSinceLastAttack;
		
		private float timeSinceLastSound;
		
		private float timeBetweenSounds;
		
		private float minTimeBetweenExplosions = 0.0625f;
		
		private float maxTimeBetweenExplosions = 0.125f;
		
		private ObjectSpawnData osd;
		
		private const float timeIncoming = 3f;
		
		private const float timeBetweenAttacks = 0.25f;
		
		private const float timeShowingEffects = 2f;
		
		private enum SequenceState
		{
			None,
			Incoming,
			Shelling,
			ShowingEffects,
			Finished
		}
	}
}
