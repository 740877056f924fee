/*
 * Runs a timed artillery strike on a fixed list of combatants and positions as a combat sequence
 * that is never saved. The constructor picks timings by effect type. OnAdded starts the state
 * machine in PreWarm, and each OnUpdate moves it through Incoming, Shelling, ShowingEffects and
 * Finished as each state's timer runs out. Entering Incoming aims the camera at the mean target
 * position and spawns the effects at every position. Shelling takes one combatant per interval and
 * applies flat per-location, heat and stability damage. Camera-shake bursts run for a set window
 * from the first Shelling frame. Finishing clears the camera and publishes
 * OnArtillerySequenceCompleteMessage, which makes IsComplete true.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using ZENVORIA.Util;
using UnityEngine;

namespace BattleTech
{
	public class ArtilleryObjectiveSequence : MultiSequence
	{
		/// <summary>
		/// The per-type values overwrite the field initializers. The two explosion types also lower
		/// focalDistance from 400 to 100. Those two types and the default case leave
		/// timePlaySoundDuration at its initial 1 second. The targets list is copied because
		/// Shelling removes entries from it, while the positions list is stored as given.
		/// </summary>
		public ArtilleryObjectiveSequence(CombatGameState combat, List<Vector3> targetPositions, ArtilleryVFXType artilleryVFXType, List<ICombatant> targets, float damageEachLocation, int heatDamage, int stabilityDamage) : base(combat)
		{
			this.artilleryVFXType = artilleryVFXType;
			switch (artilleryVFXType)
			{
			case ArtilleryVFXType.None:
				this.timeCameraFocus = 0.125f;
				this.timePreWarm = 0.05f;
				this.timeIncoming = 1.25f;
				this.timeBetweenAttacks = 0.25f;
				this.timePlaySoundDuration = 2f;
				this.timeShowingEffects = 1f;
				break;
			case ArtilleryVFXType.ArtilleryShellSingle:
				this.timeCameraFocus = 0.125f;
				this.timePreWarm = 0.05f;
				this.timeIncoming = 0.5f;
				this.timeBetweenAttacks = 0.25f;
				this.timePlaySoundDuration = 1f;
				this.timeShowingEffects = 2f;
				break;
			case ArtilleryVFXType.ArtilleryShellBarrage:
				this.timeCameraFocus = 0.125f;
				this.timePreWarm = 0.05f;
				this.timeIncoming = 3.4f;
				this.timeBetweenAttacks = 0.125f;
				this.timePlaySoundDuration = 1.5f;
				this.timeShowingEffects = 3f;
				break;
			case ArtilleryVFXType.Explosion:
				this.timeCameraFocus = 0.125f;
				this.timePreWarm = 0.05f;
				this.timeIncoming = 1.25f;
				this.timeBetweenAttacks = 0.25f;
				this.timePlaySoundDuration = 2f;
				this.timeShowingEffects = 3f;
				break;
			case ArtilleryVFXType.OrbitalPPC:
				this.timeCameraFocus = 0.125f;
				this.timePreWarm = 0.05f;
				this.timeIncoming = 5f;
				this.timeBetweenAttacks = 0.25f;
				this.timePlaySoundDuration = 2f;
				this.timeShowingEffects = 4f;
				break;
			case ArtilleryVFXType.ElectricTransformerExplosion:
			case ArtilleryVFXType.CoolantExplosion:
				this.timeCameraFocus = 2f;
				this.timePreWarm = 0.05f;
				this.timeIncoming = 2f;
				this.timeBetweenAttacks = 0.25f;
				this.timeShowingEffects = 4f;
				// With one position, the camera range becomes 200 to 300 units here, against 500
				// to 600 with the default base of 400.
				this.focalDistance = 100f;
				break;
			default:
				this.timeCameraFocus = 0.125f;
				this.timePreWarm = 0.05f;
				this.timeIncoming = 2f;
				this.timeBetweenAttacks = 0.25f;
				this.timeShowingEffects = 4f;
				break;
			}
			this.TargetPositions = targetPositions;
			this.AllTargets = new List<ICombatant>(targets);
			this.damageEachLocation = damageEachLocation;
			this.heatDamage = heatDamage;
			this.stabilityDamage = stabilityDamage;
			// Update does nothing useful in None; OnAdded must move the sequence to PreWarm before
			// anything happens.
			this.state = ArtilleryObjectiveSequence.SequenceState.None;
			
		}
		
		/// <summary>
		/// Acts only on a real change and resets timeInCurrentState, so each state's timeout counts
		/// from the moment it is entered.
		/// </summary>
		private void SetState(ArtilleryObjectiveSequence.SequenceState newState)
		{
            if (this.state != newState)
            {
                this.state = newState;
                this.timeInCurrentState = 0f;
                switch (newState)
                {
                    case ArtilleryObjectiveSequence.SequenceState.Incoming:
                    {
                        // Mean of all target positions, used as the camera focus; for example,
                        // (0,0,0) and (10,0,20) give (5,0,10).
                        Vector3 zero = Vector3.zero;
                        for (int i = 0; i < this.TargetPositions.Count; i++)
                        {
                            zero += this.TargetPositions[i];
                        }

                        zero /= this.TargetPositions.Count;
                        // Each extra position pushes the camera 100 units further back; for
                        // example, focalDistance 400 with two positions gives a range of 600 to
                        // 700.
                        float minFocalDistance = this.focalDistance + this.TargetPositions.Count * 100f;
                        CameraSequence cameraSequence =
                            CameraControl.Instance.ShowRandomizedFocalCam(zero, minFocalDistance, minFocalDistance + 100f,
                                this.timeCameraFocus);
                        this.SetCamera(cameraSequence, this.SequenceGUID);
                        // PlayFX overwrites targetPosition on every call, so after this loop the
                        // camera shake is centred on the last position in the list.
                        for (int j = 0; j < this.TargetPositions.Count; j++)
                        {
                            this.PlayFX(this.TargetPositions[j]);
                        }

                        break;
                    }
                    case ArtilleryObjectiveSequence.SequenceState.Finished:
                        this.ClearCamera();
                        this.Combat.MessageCenter.PublishMessage(new OnArtillerySequenceCompleteMessage());
                        break;
                }
            }
        }
        
		/// <summary>
		/// The first switch advances the state from its timers, the middle block runs camera-shake
		/// bursts, and the last switch attacks only while Shelling.
		/// </summary>
		private void Update()
		{
			this.timeInCurrentState += Time.deltaTime;
			switch (this.state)
			{
			case ArtilleryObjectiveSequence.SequenceState.PreWarm:
				if (this.timeInCurrentState > this.timePreWarm)
				{
					this.SetState(ArtilleryObjectiveSequence.SequenceState.Incoming);
				}
				break;
			case ArtilleryObjectiveSequence.SequenceState.Incoming:
				if (this.timeInCurrentState > this.timeIncoming)
				{
					this.SetState(ArtilleryObjectiveSequence.SequenceState.Shelling);
				}
				break;
			case ArtilleryObjectiveSequence.SequenceState.Shelling:
				// playSounds is set once and never cleared, so the shake window of
				// timePlaySoundDuration keeps running even after Shelling ends.
				if (!this.playSounds)
				{
					this.playSounds = true;
					this.timeSinceSoundStart = 0f;
				}
				// This is checked before this frame's attack, so ShowingEffects starts on the
				// frame after the last target is removed.
				if (this.AllTargets.Count == 0)
				{
					this.SetState(ArtilleryObjectiveSequence.SequenceState.ShowingEffects);
				}
				break;
			case ArtilleryObjectiveSequence.SequenceState.ShowingEffects:
				if (this.timeInCurrentState > this.timeShowingEffects)
				{
					this.SetState(ArtilleryObjectiveSequence.SequenceState.Finished);
				}
				break;
			}
			// timeSinceLastSound and timeBetweenSounds both start at 0, so the first Shelling
			// frame fires a shake immediately.
			if (this.playSounds && this.timeSinceSoundStart <= this.timePlaySoundDuration)
			{
				this.timeSinceLastSound += Time.deltaTime;
				if (this.timeSinceLastSound >= this.timeBetweenSounds)
				{
					this.PlaySoundEffect();
				}
				this.timeSinceSoundStart += Time.deltaTime;
			}
			switch (this.state)
			{
			case ArtilleryObjectiveSequence.SequenceState.Incoming:
			case ArtilleryObjectiveSequence.SequenceState.ShowingEffects:
			case ArtilleryObjectiveSequence.SequenceState.Finished:
				break;
			case ArtilleryObjectiveSequence.SequenceState.Shelling:
				this.AttackNextTarget();
				break;
			default:
				return;
			}
		}
		
		/// <summary>
		/// For None and unlisted types nothing is spawned. The shell types spawn a projectile and
		/// then the barrage impact at the same point. osd keeps only the last spawned object.
		/// </summary>
		private void PlayFX(Vector3 targetPosition)
		{
			this.targetPosition = targetPosition;
			switch (this.artilleryVFXType)
			{
			case ArtilleryVFXType.ArtilleryShellSingle:
				this.osd = new ObjectSpawnData(this.Combat.Constants.VFXNames.artillery_projectile_single, this.targetPosition, true, true);
				this.osd.Spawn(this.Combat);
				this.osd = new ObjectSpawnData(this.Combat.Constants.VFXNames.artillery_impact_barrage, this.targetPosition, true, true);
				this.osd.Spawn(this.Combat);
				break;
			case ArtilleryVFXType.ArtilleryShellBarrage:
				this.osd = new ObjectSpawnData(this.Combat.Constants.VFXNames.artillery_projectile_barrage, this.targetPosition, true, true);
				this.osd.Spawn(this.Combat);
				this.osd = new ObjectSpawnData(this.Combat.Constants.VFXNames.artillery_impact_barrage, this.targetPosition, true, true);
				this.osd.Spawn(this.Combat);
				break;
			case ArtilleryVFXType.Explosion:
				this.osd = new ObjectSpawnData(this.Combat.Constants.VFXNames.artillery_explosion, this.targetPosition, true, true);
				this.osd.Spawn(this.Combat);
				break;
			case ArtilleryVFXType.OrbitalPPC:
				this.osd = new ObjectSpawnData(this.Combat.Constants.VFXNames.artillery_orbital_ppc, this.targetPosition, true, true);
				this.osd.Spawn(this.Combat);
				break;
			case ArtilleryVFXType.ElectricTransformerExplosion:
				this.osd = new ObjectSpawnData(this.Combat.Constants.VFXNames.artillery_electric_transformer_explosion, this.targetPosition, true, true);
				this.osd.Spawn(this.Combat);
				break;
				case ArtilleryVFXType.CoolantExplosion:
					this.osd = new ObjectSpawnData(this.Combat.Constants.VFXNames.artillery_coolant_explosion, this.targetPosition, true, true);
					this.osd.Spawn(this.Combat);
					break;
			}
		}
		
		private void PlaySoundEffect()
		{
			// Shake strength is 10 × damageEachLocation × relative mod + absolute mod, and it
			// lasts timeShowingEffects. For example, damage 20 with mods 0.01 and 1 gives 3.
			CameraControl.Instance.AddCameraShake(10f * this.damageEachLocation * Combat.Constants.CombatUIConstants.ScreenShakeRangedDamageRelativeMod + Combat.Constants.CombatUIConstants.ScreenShakeRangedDamageAbsoluteMod, this.timeShowingEffects, this.targetPosition);
			this.timeSinceLastSound = 0f;
			// The next burst waits a random 0.0625 to 0.125 seconds.
			this.timeBetweenSounds = UnityEngine.Random.Range(this.minTimeBetweenExplosions, this.maxTimeBetweenExplosions);
			
		}

		public List<Vector3> TargetPositions { get; private set; }
		
		private List<ICombatant> AllTargets { get; set; }
		
		/// <summary>
		/// At most one combatant is handled per interval; the timer resets even when the list is
		/// already empty.
		/// </summary>
		private void AttackNextTarget()
		{
			this.timeSinceLastAttack += Time.deltaTime;
			if (this.timeSinceLastAttack > this.timeBetweenAttacks)
			{
				if (this.AllTargets.Count > 0)
				{
					ICombatant combatant = this.AllTargets[0];
					this.AllTargets.Remove(combatant);
					if (this.damageEachLocation > 0f)
					{
						// The float damage is truncated to int, so 12.7 becomes 12, which is
						// passed as both damage arguments.
						DamageOrderUtility.ApplyDamageToAllLocations("ArtillerySequence", this.SequenceGUID, this.RootSequenceGUID, combatant, (int)this.damageEachLocation, (int)this.damageEachLocation, AttackDirection.FromArtillery, DamageType.Artillery);
					}
					// Heat is applied for any nonzero value, including negative values, while
					// stability damage is applied only when positive.
					if (this.heatDamage != 0)
					{
						DamageOrderUtility.ApplyHeatDamage(this.SequenceGUID, combatant, this.heatDamage);
					}
					if (this.stabilityDamage > 0)
					{
						DamageOrderUtility.ApplyStabilityDamage(this.SequenceGUID, combatant, this.stabilityDamage);
					}
				}
				this.timeSinceLastAttack = 0f;
			}
		}
		
		public override void OnAdded()
		{
			base.OnAdded();
			this.SetState(ArtilleryObjectiveSequence.SequenceState.PreWarm);
		}
		
		public override void OnUpdate()
		{
			base.OnUpdate();
			this.Update();
		}
		
		/// <summary>
		/// All three flags are fixed false, so this sequence cannot be nested, interrupted in
		/// parallel or cancelled.
		/// </summary>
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
				return this.state == ArtilleryObjectiveSequence.SequenceState.Finished;
			}
		}
		
		public override int Size()
		{
			return 0;
		}
		
		/// <summary>
		/// Nothing is persisted; the Save, Load and LoadComplete overrides below are empty to
		/// match.
		/// </summary>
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
		
		public float damageEachLocation { get; private set; }
		
		public int heatDamage { get; private set; }
		
		public int stabilityDamage { get; private set; }
		
		private ArtilleryObjectiveSequence.SequenceState state;
		
		private float timeInCurrentState;
		
		private float timeSinceLastAttack;
		
		private float timeSinceSoundStart;
		
		private bool playSounds;
		
		/// <summary>
		/// These initial timings apply only where the constructor's chosen case does not set them.
		/// </summary>
		private float timeCameraFocus = 0.125f;
		
		private float timePreWarm = 0.05f;
		
		private float timeIncoming = 2f;
		
		private float timeBetweenAttacks = 0.25f;
		
		private float timePlaySoundDuration = 1f;
		
		private float timeShowingEffects = 4f;
		
		private ArtilleryVFXType artilleryVFXType;
		
		private float timeSinceLastSound;
		
		private float timeBetweenSounds;
		
		private Vector3 targetPosition;
		
		private float focalDistance = 400f;
		
		/// <summary>
		/// Bounds of the random gap between camera-shake bursts.
		/// </summary>
		private float minTimeBetweenExplosions = 0.0625f;
		
		private float maxTimeBetweenExplosions = 0.125f;
		
		private ObjectSpawnData osd;
		
		private enum SequenceState
		{
			None,
			PreWarm,
			Incoming,
			Shelling,
			ShowingEffects,
			Finished
		}
	}
}
