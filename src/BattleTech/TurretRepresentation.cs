/*
 * Draws a turret in combat on top of the pilotable-actor base. Init runs the base setup, gathers
 * the mesh renderers and prepares a damaged copy of the first renderer's material. Hits aim at
 * TurretLOS, and misses are scattered around it. Effects go to BodyAttach for location 8 and to
 * TurretAttach otherwise, unless a blip is shown. On death the turret shows a floatie. Unless it
 * was despawned, it also plays the music trigger and a random explosion, swaps in the damaged
 * material, collapses the destructible, leaves a scorch mark, stops persistent effects and starts
 * one of four looping dead effects.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using BattleTech.Rendering;

namespace BattleTech
{
	public class TurretRepresentation : PilotableActorRepresentation
	{
		/// <summary>
		/// Null when the combatant is not a Turret.
		/// </summary>
		public Turret parentTurret => _parentCombatant as Turret;

		public Transform TurretAttach;
		public Transform BodyAttach;

		/// <summary>
		/// Serves as the aim point for hits and as the base point from which misses are offset.
		/// </summary>
		public Transform TurretLOS;

		public Transform LeftSideLOS;
		public Transform RightSideLOS;

		public Transform leftVFXTransform;
		private string leftMovementParticleName;
		public Transform rightVFXTransform;
		private string rightMovementParticleName;
		public Transform rearVFXTransform;

		public MechDestructibleObject turretDestructible;

		/// <summary>
		/// Created lazily by InitDestructMaterial and shared by every renderer once the turret
		/// dies.
		/// </summary>
		private Material destructMaterial;


		/// <summary>
		/// InitDestructMaterial must come after the renderer list is built, because it reads
		/// renderers[0]. If VisibleObject has no MeshRenderer, that index throws.
		/// </summary>
		public void Init(Turret turret, Transform parentTransform, bool isParented)
		{
			base.Init(turret, parentTransform, isParented);
			base.InitHighlighting();
			RefreshSurfaceType(true);

			// The true argument also collects renderers on inactive children.
			renderers = new List<Renderer>(VisibleObject.GetComponentsInChildren<MeshRenderer>(true));

			InitDestructMaterial();
		}

        private void OnDestroy()
        {
            destructMaterial = null;
        }

		protected override void Update() {
			base.Update();
		}

		protected override void LateUpdate() {
			base.LateUpdate();
		}

		/// <summary>
		/// The int location is read as a BuildingLocation. Structure, None and Invalid all return
		/// TurretLOS; any other value logs an error and falls back to the combatant's current
		/// position.
		/// </summary>
		public override Vector3 GetHitPosition(int location) {
			BuildingLocation bLoc = (BuildingLocation)location;
			switch (bLoc) {
			case BuildingLocation.Structure:
					return TurretLOS.position;

			case BuildingLocation.None:
			case BuildingLocation.Invalid:
                return TurretLOS.position;

			default:
				Debug.LogError("GetHitPosition had an invalid BuildingLocation: " + bLoc);
				return parentCombatant.CurrentPosition;

			}
		}

		/// <summary>
		/// For an LRM, the shot lands on a horizontal ring 5 to 15 units from TurretLOS with the
		/// height unchanged. For example, a direction of (0.6, 0.8) and a distance of 10 moves the
		/// point by +6 in x and +8 in z.
		/// </summary>
		public override Vector3 GetMissPosition(Vector3 attackOrigin, Weapon weapon, NetworkRandom random) {
			Vector3 targetPos = this.TurretLOS.position;
			float rotationY = 0.0f;
			if (weapon.Type == WeaponType.LRM) {
				Vector2 missOffset = random.Circle(1f).normalized * random.Float(5f, 15f);
				targetPos.x += missOffset.x;
				targetPos.z += missOffset.y;
				return targetPos;
			}
			else {
				bool isEnergy = weapon.WeaponCategoryValue.IsEnergy;
				float minHorizontalAngle = weapon.WeaponCategoryValue.MinHorizontalAngle;
				float maxHorizontalAngle = weapon.WeaponCategoryValue.MaxHorizontalAngle;
				float minVerticalAngle = weapon.WeaponCategoryValue.MinVerticalAngle;
				float maxVerticalAngle = weapon.WeaponCategoryValue.MaxVerticalAngle;
				// Pitch is drawn between -minVerticalAngle and maxVerticalAngle.
				float rotationX = random.Float(-minVerticalAngle, maxVerticalAngle);
				// A random branch picks the side: yaw falls between min and max, or between -max
				// and -min. So with min 5 and max 15, the yaw is in [5, 15] or [-15, -5], never
				// closer to the line than minHorizontalAngle.
				if (random.Int(0, 2) == 0) {
					targetPos = TurretLOS.position;
					rotationY = random.Float(minHorizontalAngle, maxHorizontalAngle);
				}
				else {
					targetPos = TurretLOS.position;
					rotationY = random.Float(-maxHorizontalAngle, -minHorizontalAngle);
				}
				// Rotates the attacker-to-turret vector around the attacker, which keeps the
				// distance. For example, a target 100 units away with a 10 degree yaw misses by
				// about 17.4 units sideways.
				Vector3 vector3_1 = targetPos - attackOrigin;
				Vector3 vector3_2 = Quaternion.Euler(rotationX, rotationY, 0.0f) * vector3_1;
				targetPos = vector3_2 + attackOrigin;
				Debug.DrawRay(targetPos, Vector3.up * 2f, Color.green, 3f);
				return targetPos;
			}
		}

		public override void PlayFireAnim(AttackSourceLimb sourceLimb, int recoilStrength) {
			base.PlayFireAnim(sourceLimb, recoilStrength);
		}

		public override void PlayImpactAnim(WeaponHitInfo hitInfo, int hitIndex, Weapon weapon, MeleeAttackType meleeType, float cumulativeDamage) {
			base.PlayImpactAnim(hitInfo, hitIndex, weapon, meleeType, cumulativeDamage);
		}

		/// <summary>
		/// The floatie is shown first; a despawned turret then returns before any sound, effect or
		/// state change.
		/// </summary>
		public override void HandleDeath(DeathMethod deathMethod, int location) {
			base.HandleDeath(deathMethod, location);
            PlayDeathFloatie(deathMethod);

            if (parentActor.WasDespawned)
            {
                return;
            }
			AudioEventManager.PlayAudioEvent("audioeventdef_musictriggers_combat", "turret_destroyed");

			// Play VFX
			PlayDeathVFX(deathMethod, location);

			// Place scorch mark underneath turret
			float scale = UnityEngine.Random.Range(25.0f, 30.0f);
			// The scorch direction has non-negative random x and z and no y, and is normalized.
			// Its scale is the same random 25 to 30 on all three axes.
			Vector3 normal = new Vector3(UnityEngine.Random.Range(0f, 1f), 0, UnityEngine.Random.Range(0f, 1f));
			FootstepManager.Instance.AddScorch(transform.position, normal.normalized, new Vector3(scale, scale, scale), true);

			IsDead = true;

			// Loops over a copy of the keys so that stopping effects can change
			// persistentVFXParticles during the loop.
			var VFXParticles = new List<string>(this.persistentVFXParticles.Keys);
			for (int i = VFXParticles.Count - 1; i >= 0; i--) {
				var particle = VFXParticles[i];
				this.StopManualPersistentVFX(particle);
			}

			string deadTurretLoopVFXName = "";
			// The int Range excludes its upper bound, so this gives 0 to 3, and each of the four
			// dead loops is equally likely.
			int deadAnimIndex = UnityEngine.Random.Range(0, 4);
			if (deadAnimIndex == 0)
				deadTurretLoopVFXName = (string)parentCombatant.Combat.Constants.VFXNames.deadMechLoop_A;
			else if (deadAnimIndex == 1)
				deadTurretLoopVFXName = (string)parentCombatant.Combat.Constants.VFXNames.deadMechLoop_B;
			else if (deadAnimIndex == 2)
				deadTurretLoopVFXName = (string)parentCombatant.Combat.Constants.VFXNames.deadMechLoop_C;
			else
				deadTurretLoopVFXName = (string)parentCombatant.Combat.Constants.VFXNames.deadMechLoop_D;

			// Location 8 places the loop on BodyAttach through GetVFXTransform; it stays attached
			// and is not a one-shot.
			PlayVFX(8, deadTurretLoopVFXName, true, Vector3.zero, false, -1f);
			return;
		}

		/// <summary>
		/// Every location maps to the same destructible object.
		/// </summary>
		public override MechDestructibleObject GetDestructibleObject(int location) {
			return turretDestructible;
		}

		public override Transform GetVFXTransform(int location) {
			if (location == 8) {
				return BodyAttach;
			}
			return TurretAttach;
		}

		/// <summary>
		/// The base call always runs; only the direct placement at a transform is skipped while a
		/// blip is displayed.
		/// </summary>
		public override void PlayVFX(int location, string vfxName, bool attached, Vector3 lookAtPos, bool oneShot, float duration) {
			base.PlayVFX(location, vfxName, attached, lookAtPos, oneShot, duration);

			// If we're displaying a blip - skip playing any direct VFX
			if (BlipDisplayed)
				return;

			Transform vfxTransform = GetVFXTransform(location);
			PlayVFXAt(vfxTransform, Vector3.zero, vfxName, attached, lookAtPos, oneShot, duration);
		}

		/// <summary>
		/// Takes a random name and removes it from persistentDmgList so it is not picked again.
		/// Once the list is empty, PlayVFX receives an empty name.
		/// </summary>
		public override void PlayPersistentDamageVFX(int location) {
			// randomize the damage vfx moderately
			string damageVFX = "";
			if (persistentDmgList.Count > 0) {
				int damageIndex = UnityEngine.Random.Range(0, persistentDmgList.Count);
				damageVFX = persistentDmgList[damageIndex];
				persistentDmgList.RemoveAt(damageIndex);
			}
			PlayVFX(location, damageVFX, true, Vector3.zero, false, -1f);
		}
		public override void PlayComponentDestroyedVFX(int location, Vector3 attackDirection) {
			string vfxName = "";
			AudioEventList_vehicle explosionSFX = AudioEventList_vehicle.vehicle_explosion_a;

			// Randomize explosion VFX a bit
			int randSeed = UnityEngine.Random.Range(0, 4);
			if (randSeed == 0) {
				vfxName = (string)parentCombatant.Combat.Constants.VFXNames.componentDestruction_A;
				explosionSFX = AudioEventList_vehicle.vehicle_explosion_a;
			}
			else if (randSeed == 1) {
				vfxName = (string)parentCombatant.Combat.Constants.VFXNames.componentDestruction_B;
				explosionSFX = AudioEventList_vehicle.vehicle_explosion_b;

			}
			else if (randSeed == 2) {
				vfxName = (string)parentCombatant.Combat.Constants.VFXNames.componentDestruction_C;
				explosionSFX = AudioEventList_vehicle.vehicle_explosion_a;

			}
			else {
				vfxName = (string)parentCombatant.Combat.Constants.VFXNames.componentDestruction_D;
				explosionSFX = AudioEventList_vehicle.vehicle_explosion_b;
			}

			PlayVFX(location, vfxName, false, Vector3.zero, true, -1f);
			// While loading from a save the effect still plays, but the explosion sound is not
			// posted.
			if (!parentActor.Combat.IsLoadingFromSave) {
				WwiseManager.PostEvent(explosionSFX, audioObject);
			}
		}

		/// <summary>
		/// The starting values are always overwritten by the even coin flip below.
		/// </summary>
		public override void PlayDeathVFX(DeathMethod deathMethod, int location) {
			string vfxName = (string)parentCombatant.Combat.Constants.VFXNames.vehicleDeath_A;
			AudioEventList_vehicle explosionSFX = AudioEventList_vehicle.vehicle_explosion_a;

			if (UnityEngine.Random.Range(0,2) == 0) {
				vfxName = (string)parentCombatant.Combat.Constants.VFXNames.vehicleDeath_A;
				explosionSFX = AudioEventList_vehicle.vehicle_explosion_a;
			}
			else {
				vfxName = (string)parentCombatant.Combat.Constants.VFXNames.vehicleDeath_B;
				explosionSFX = AudioEventList_vehicle.vehicle_explosion_b;
			}

			// Swap materials							
			InitDestructMaterial();
			foreach (var rend in renderers) {
				rend.sharedMaterial = destructMaterial;
			}

			MechDestructibleObject destroyPart = GetDestructibleObject(location);
			// Collapse is pushed in a random direction and scaled by the combat's
			// component-destruction force multiplier.
			if(destroyPart != null)
				destroyPart.Collapse(UnityEngine.Random.onUnitSphere, parentActor.Combat.Constants.ResolutionConstants.ComponentDestructionForceMultiplier);

			// Play the explosion
			PlayVFX(location, vfxName, false, Vector3.zero, true, -1f);
			if (!parentActor.Combat.IsLoadingFromSave) {
				WwiseManager.PostEvent(explosionSFX, audioObject);
			}
		}
		/// <summary>
		/// The early return keeps one copy per representation. Instantiate copies the material so
		/// that changing keywords and textures leaves other objects using the shared material
		/// untouched. The damage albedo is tiled six times in each direction.
		/// </summary>
		private void InitDestructMaterial() {
			if (this.destructMaterial != null) {
				return;
			}

			// Instantiate a copy of the shared material so its shader properties can be changed
			this.destructMaterial = UnityEngine.Object.Instantiate(renderers[0].sharedMaterial);

			destructMaterial.SetTexture(MechMeshMerge.Uniforms._DamageAlbedoMap, MechMeshMerge.damageAlbedo);
			destructMaterial.SetTextureScale("_DamageAlbedoMap", new Vector2(6f, 6f));
			destructMaterial.SetTexture(MechMeshMerge.Uniforms._DamageNormalMap, MechMeshMerge.damageNormal);

			destructMaterial.EnableKeyword("_DAMAGED");
			destructMaterial.EnableKeyword("_DAMAGEDFULL");
		}

		/// <summary>
		/// Repeats the despawn check because it is public and can be called on its own. The
		/// localized message uses the turret's GUID as both source and target, with the CriticalHit
		/// nature.
		/// </summary>
		public void PlayDeathFloatie(DeathMethod deathMethod) {
            if (parentActor.WasDespawned)
            {
                return;
            }
			string text = Localize.Strings.T("TURRET DESTROYED");
			FloatieMessage message = new FloatieMessage(this.parentCombatant.GUID, this.parentCombatant.GUID, text, FloatieMessage.MessageNature.CriticalHit);
			parentCombatant.Combat.MessageCenter.PublishMessage(message);
		}
	}
}
