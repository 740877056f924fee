/*
 * Plays a visual effect on a combatant target as an Effect, tying creation and stopping to the
 * effect's lifecycle hooks. Persistent effects (not one-shot) are created once when the effect
 * begins and stopped by name when it ends. One-shot effects are instead replayed on phase begin,
 * activation end or movement end, chosen by the duration's tick flags. Placement comes from the
 * first hit recorded for the target in hitInfo.
 */
using BattleTech.Serialization;
using UnityEngine;

namespace BattleTech
{
    [SerializableContract("VFXEffect")]
    public class VFXEffect : Effect
    {
        public ICombatant Target => target as ICombatant;

        public GameRepresentation gameRep => (target as ICombatant).GameRep;

        private VFXEffectData vfxData => effectData.vfxData;

        /// <summary>
        /// When attachToImpactPoint is set, the first hit location recorded for the target wins; if
        /// the target has none (index -1), the configured vfxData.location is used instead.
        /// </summary>
        public int hitLocation
        {
            get
            {
                if (vfxData.attachToImpactPoint)
                {
                    var index = hitInfo.GetFirstHitLocationForTarget(Target.GUID);
                    if (index >= 0)
                        return hitInfo.hitLocations[index];
                }

                return vfxData.location;
            }
        }

        public VFXEffect(CombatGameState combat, string effectID, int stackItemUID, ICombatant creator, ICombatant target, EffectData effectData, WeaponHitInfo hitInfo, int attackIndex)
            : base(combat, effectID, stackItemUID, creator, target, creator.GUID, target.GUID, effectData, hitInfo, attackIndex)
        {

        }

        public VFXEffect(CombatGameState combat, string effectID, int stackItemUID, Team creator, ICombatant target, EffectData effectData, WeaponHitInfo hitInfo, int attackIndex)
            : base(combat, effectID, stackItemUID, creator, target, creator.GUID, target.GUID, effectData, hitInfo, attackIndex)
        {

        }

        private VFXEffect()
        {

        }

        public override void OnEffectBegin(bool skipLogging = false)
        {
            base.OnEffectBegin(skipLogging);

            if (!vfxData.isOneShot)
                CreateVFX();
        }

        public override void OnEffectPhaseBegin()
        {
            base.OnEffectPhaseBegin();

            // Skipped when ticksOnActivations is set, so a one-shot plays from the phase hook or
            // the activation hook below, not both.
            if (!this.effectData.durationData.ticksOnActivations && vfxData.isOneShot)
                CreateVFX();
        }
        public override void OnEffectActivationEnd()
        {
            base.OnEffectActivationEnd();

            if (this.effectData.durationData.ticksOnActivations && vfxData.isOneShot)
                CreateVFX();
        }

        public override void OnEffectMovementEnd()
        {
            base.OnEffectMovementEnd();
            if (this.effectData.durationData.ticksOnMovements)
            {
                if (vfxData.isOneShot)
                {
                    CreateVFX();
                }
            }
        }

        public override void OnEffectEnd(bool expired, bool skipLogging = false)
        {
            base.OnEffectEnd(expired, skipLogging);
            // Only persistent effects are actually stopped; StopVFX returns early for one-shots.
            StopVFX();
        }

        public override void OnEffectRemoval(bool skipLogging = false)
        {
            base.OnEffectRemoval(skipLogging);
        }

        public override void OnEffectExpiration()
        {
            base.OnEffectExpiration();
        }

        public override bool CheckEffectTarget(object target)
        {
            // Reference equality: matches only the exact object this effect was created for.
            return this.target == target;
        }

        private void CreateVFX()
        {
            Vector3 facing = Vector3.zero;
            // Facing stays Vector3.zero unless the attacker is found and is not the target itself;
            // then it is the attacker's current position.
            if (vfxData.facesAttacker)
            {
                ICombatant creator = combat.FindCombatantByGUID(creatorID, false);
                if (creator != null && creator != Target)
                    facing = creator.CurrentPosition;
            }

            var index = hitInfo.GetFirstHitLocationForTarget(this.Target.GUID);
            // Nothing is played when the target has no recorded hit or the index falls outside
            // hitPositions; the error is logged.
            if (index < 0 || index >= hitInfo.hitPositions.Length)
            {
                Debug.LogError("hit failed for target " + this.Target.DisplayName);
                return;
            }
            var hitTransform = gameRep.GetVFXTransform(hitLocation);
            var localPosition = hitInfo.hitPositions[index];
            // The world-space hit point is converted into hitTransform's local space, because
            // PlayVFXAt takes it relative to that transform.
            localPosition = hitTransform.InverseTransformPoint(localPosition);
            gameRep.PlayVFXAt(hitTransform, localPosition, vfxData.vfxName, vfxData.isAttached, facing, vfxData.isOneShot, vfxData.duration);
        }

        private void StopVFX()
        {
            if (vfxData.isOneShot)
            {
                return;
            }

            gameRep.StopManualPersistentVFX(vfxData.vfxName);
        }
    }
}
