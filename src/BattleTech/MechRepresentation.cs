using UnityEngine;

namespace BattleTech
{
    /// <summary>
    /// A mech on the battlefield: the vehicle and turret representations' sibling. It keeps the attach
    /// points and per-location VFX transforms and destructibles, and drives the animator flags for
    /// idles, unsteadiness, melee and leg damage. Locations are ChassisLocations values.
    /// </summary>
    public class MechRepresentation : PilotableActorRepresentation
    {
        [Header("=== ATTACH POINTS ===")]
        public Transform LeftArmAttach;
        public Transform RightArmAttach;
        public Transform TorsoAttach;
        public Transform LeftLegAttach;
        public Transform RightLegAttach;

        [Header("=== VFX ===")]
        public Transform vfxCenterTorsoTransform;
        public Transform vfxLeftTorsoTransform;
        public Transform vfxRightTorsoTransform;
        public Transform vfxHeadTransform;
        public Transform vfxLeftArmTransform;
        public Transform vfxRightArmTransform;
        public Transform vfxLeftLegTransform;
        public Transform vfxRightLegTransform;

        [Header("=== Destructible Objects ===")]
        public MechDestructibleObject headDestructible;
        public MechDestructibleObject centerTorsoDestructible;
        public MechDestructibleObject leftTorsoDestructible;
        public MechDestructibleObject rightTorsoDestructible;
        public MechDestructibleObject leftArmDestructible;
        public MechDestructibleObject rightArmDestructible;
        public MechDestructibleObject leftLegDestructible;
        public MechDestructibleObject rightLegDestructible;

        /// <summary>Set while the mech shows its overheat look without really overheating (e.g. coolant venting).</summary>
        public bool IsFakeOverheated { get; set; }

        public bool RandomIdlesAllowed { get; private set; } = true;

        public bool IsUnsteady { get; private set; }

        public bool InMeleeStance { get; private set; }

        public Mech parentMech
        {
            get { return _parentCombatant as Mech; }
        }

        public void Init(Mech mech, Transform parentTransform, bool isParented)
        {
            base.Init(mech, parentTransform, isParented);
            InitHighlighting();
            RefreshSurfaceType(true);
        }

        /// <summary>Idle fidgets stop while the mech aims or is aimed at, and resume afterwards.</summary>
        public void ToggleRandomIdles(bool allow)
        {
            RandomIdlesAllowed = allow;
            SetAnimatorBool("RandomIdles", allow);
        }

        public void SetUnsteadyAnim(bool unsteady)
        {
            IsUnsteady = unsteady;
            SetAnimatorBool("Unsteady", unsteady);
        }

        public void TriggerMeleeTransition(bool inMelee)
        {
            InMeleeStance = inMelee;
            SetAnimatorBool("InMelee", inMelee);
        }

        /// <summary>A destroyed leg makes the mech limp on that side; a damaged one only stiffens it.</summary>
        public void UpdateLegDamageAnimFlags(LocationDamageLevel leftLeg, LocationDamageLevel rightLeg)
        {
            SetAnimatorBool("LeftLegDamaged", leftLeg != LocationDamageLevel.Functional);
            SetAnimatorBool("RightLegDamaged", rightLeg != LocationDamageLevel.Functional);
            SetAnimatorBool("LeftLegDestroyed", leftLeg == LocationDamageLevel.Destroyed);
            SetAnimatorBool("RightLegDestroyed", rightLeg == LocationDamageLevel.Destroyed);
        }

        /// <summary>After a load, puts the animator straight into the mech's saved pose.</summary>
        public void SetLoadAnimation()
        {
            Mech mech = parentMech;
            if (mech == null)
            {
                return;
            }
            SetAnimatorBool("Prone", mech.IsProne);
            SetAnimatorBool("Shutdown", mech.IsShutDown);
            UpdateLegDamageAnimFlags(mech.LeftLegDamageLevel, mech.RightLegDamageLevel);
        }

        /// <summary>Death restored from a save: the mech is shown dead without replaying the death effects.</summary>
        public void HandleDeathOnLoad(DeathMethod deathMethod, int location)
        {
            base.HandleDeath(deathMethod, location);
            SetAnimatorBool("Dead", true);
        }

        /// <summary>Plays one of the persistent critical-hit effects at the location.</summary>
        public void PlayComponentCritVFX(int location)
        {
            string[] names = parentMech != null ? parentMech.Combat.Constants.VFXNames.persistentCritNames : null;
            if (names == null || names.Length == 0)
            {
                return;
            }
            PlayVFX(location, names[Random.Range(0, names.Length)], true, Vector3.zero, false, -1f);
        }

        public void PlayVFX(VFXJointEnum joint, string vfxName, bool attached, Vector3 lookAtPos, bool oneShot, float duration)
        {
            PlayVFX((int)joint, vfxName, attached, lookAtPos, oneShot, duration);
        }

        public override void PlayVFX(int location, string vfxName, bool attached, Vector3 lookAtPos, bool oneShot, float duration)
        {
            base.PlayVFX(location, vfxName, attached, lookAtPos, oneShot, duration);
            if (BlipDisplayed)
            {
                return;
            }
            PlayVFXAt(GetVFXTransform(location), Vector3.zero, vfxName, attached, lookAtPos, oneShot, duration);
        }

        public override Transform GetVFXTransform(int location)
        {
            Transform result;
            switch ((ChassisLocations)location)
            {
                case ChassisLocations.Head: result = vfxHeadTransform; break;
                case ChassisLocations.LeftArm: result = vfxLeftArmTransform; break;
                case ChassisLocations.RightArm: result = vfxRightArmTransform; break;
                case ChassisLocations.LeftTorso: result = vfxLeftTorsoTransform; break;
                case ChassisLocations.RightTorso: result = vfxRightTorsoTransform; break;
                case ChassisLocations.LeftLeg: result = vfxLeftLegTransform; break;
                case ChassisLocations.RightLeg: result = vfxRightLegTransform; break;
                default: result = vfxCenterTorsoTransform; break;
            }
            if (result == null)
            {
                result = vfxCenterTorsoTransform != null ? vfxCenterTorsoTransform : thisTransform;
            }
            return result;
        }

        public override MechDestructibleObject GetDestructibleObject(int location)
        {
            switch ((ChassisLocations)location)
            {
                case ChassisLocations.Head: return headDestructible;
                case ChassisLocations.LeftArm: return leftArmDestructible;
                case ChassisLocations.RightArm: return rightArmDestructible;
                case ChassisLocations.LeftTorso: return leftTorsoDestructible;
                case ChassisLocations.RightTorso: return rightTorsoDestructible;
                case ChassisLocations.LeftLeg: return leftLegDestructible;
                case ChassisLocations.RightLeg: return rightLegDestructible;
                case ChassisLocations.CenterTorso: return centerTorsoDestructible;
                default: return null;
            }
        }

        /// <summary>Set once the pilot has called out the limp, so the line plays once.</summary>
        public bool HasCalledOutLimping { get; set; }

        public bool IsInMeleeIdle { get; private set; }

        /// <summary>True while no action animation runs (the animator here plays none, so once any action is done).</summary>
        public bool IsInAnyIdle
        {
            get { return thisAnimator == null || !thisAnimator.GetBool("InAction"); }
        }

        public void SetMeleeIdleState(bool inMeleeIdle)
        {
            IsInMeleeIdle = inMeleeIdle;
            SetAnimatorBool("MeleeIdle", inMeleeIdle);
        }

        /// <summary>Knocks the mech down from the given direction, even where a fall would not be played.</summary>
        public void ForceKnockdown(Vector2 attackDirection)
        {
            PlayKnockdownAnim(attackDirection);
        }

        public void PlayJumpLandAnim()
        {
            PlayJumpLandAnim(false);
        }

        public void StartJumpjetEffect()
        {
            SetJumpjetState(JumpjetRepresentation.JumpjetState.Flight);
        }

        public void StopJumpjetEffect()
        {
            SetJumpjetState(JumpjetRepresentation.JumpjetState.Off);
        }

        private void SetJumpjetState(JumpjetRepresentation.JumpjetState state)
        {
            foreach (ComponentRepresentation rep in miscComponentReps)
            {
                JumpjetRepresentation jumpjet = rep as JumpjetRepresentation;
                if (jumpjet != null)
                {
                    jumpjet.SetState(state);
                }
            }
        }

        private void SetAnimatorBool(string name, bool value)
        {
            if (thisAnimator != null)
            {
                thisAnimator.SetBool(name, value);
            }
        }
    }
}
