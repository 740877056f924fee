/*
 * Applies a one-off change to a mech's stability or heat when the effect begins, and reverses it
 * when the effect ends without expiring. The stat and the amount come from the instantModData
 * block of the effect data. Targets that are not mechs, and the NotSet stat, are left untouched in
 * both directions. OnEffectBegin and OnEffectEnd mirror each other: the end adds the negated
 * floatMod to undo what the begin added.
 */
using BattleTech.Serialization;
using UnityEngine;

namespace BattleTech
{
    [SerializableContract("InstantModEffect")]
    public class InstantModEffect : Effect
    {
        public AbstractActor Target
        {
            get
            {
                return target as AbstractActor;
            }
        }

        public InstantModEffect(CombatGameState combat, string effectID, int stackItemUID, ICombatant creator, ICombatant target, EffectData effectData, WeaponHitInfo hitInfo, int attackIndex) : base(combat, effectID, stackItemUID, creator, target, creator.GUID, target.GUID, effectData, hitInfo, attackIndex)
        {
        }

        public InstantModEffect(CombatGameState combat, string effectID, int stackItemUID, Team creator, ICombatant target, EffectData effectData, WeaponHitInfo hitInfo, int attackIndex) : base(combat, effectID, stackItemUID, creator, target, creator.GUID, target.GUID, effectData, hitInfo, attackIndex)
        {
        }

        public InstantModEffect()
        {
        }

        public override void OnEffectBegin(bool skipLogging = false)
        {
            base.OnEffectBegin(skipLogging);

            InstantModEffectData.StatToMod targetStat = this.effectData.instantModData.targetStat;
            switch (targetStat)
            {
                case InstantModEffectData.StatToMod.Stability:
                    Mech mech = Target as Mech;
                    if (mech != null)
                    {
                        // floatMod is passed as a relative amount credited to the creator, and
                        // OnEffectEnd passes its negation to undo it.
                        mech.AddRelativeInstability(this.EffectData.instantModData.floatMod, StabilityChangeSource.Effect, this.creatorID);
                    }
                    break;
                case InstantModEffectData.StatToMod.Heat:
                    Mech heatTarget = Target as Mech;
                    if (heatTarget != null)
                    {
                        // The heat change is tagged with this effect's stackItemUID, whereas the
                        // reversal in OnEffectEnd passes 0.
                        heatTarget.AdjustHeatDirectly(this.EffectData.instantModData.floatMod, this.stackItemUID, heatTarget.GUID);
                    }
                    break;
                default:
                    break;
            }
        }

        public override void OnEffectEnd(bool expired, bool skipLogging = false)
        {
            base.OnEffectEnd(expired, skipLogging);

            // Damage-triggered effects skip the reversal completely, so a change applied at begin
            // stays in place.
            if (effectData.targetingData.effectTriggerType == EffectTriggerType.OnDamaged)
            {
                return;
            }

            // The change is reversed only when the effect ends without expiring. An expired effect
            // keeps its stability or heat change.
            if (!expired)
            {
                InstantModEffectData.StatToMod targetStat = this.effectData.instantModData.targetStat;
                switch (targetStat)
                {
                    case InstantModEffectData.StatToMod.Stability:
                        Mech mech = Target as Mech;
                        if (mech != null)
                        {
                            mech.AddRelativeInstability(-1f * this.EffectData.instantModData.floatMod, StabilityChangeSource.Effect, this.creatorID);
                        }
                        break;
                    case InstantModEffectData.StatToMod.Heat:
                        // A heat mod that is approximately zero is skipped, so no zero-sized heat
                        // adjustment is made. Stability has no such check.
                        if (!Mathf.Approximately(this.EffectData.instantModData.floatMod, 0f))
                        {
                            Mech heatTarget = Target as Mech;
                            if (heatTarget != null)
                            {
                                heatTarget.AdjustHeatDirectly(-1f * this.EffectData.instantModData.floatMod, 0, heatTarget.GUID);
                            }
                        }
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// True only when the given object is the same actor as Target. A non-actor object becomes
        /// null and therefore matches only when Target is null too.
        /// </summary>
        public override bool CheckEffectTarget(object target)
        {
            AbstractActor abstractActor = target as AbstractActor;
            return Target == abstractActor;
        }

        public override string ToString()
        {
            return this.effectData.Description.Details;
        }
    }
}
