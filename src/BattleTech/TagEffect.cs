/*
 * An effect type that adds no behaviour of its own: each lifecycle override only forwards to the
 * base Effect, and its one piece of logic is matching its target by reference.
 */
using BattleTech;
using BattleTech.Framework;
using BattleTech.Serialization;

namespace BattleTech
{
    [SerializableContract("TagEffect")]
    public class TagEffect : Effect
    {
        /// <summary>
        /// Both creator.GUID and target.GUID are read while building the base call, so a null
        /// creator or target throws before the base constructor runs.
        /// </summary>
        public TagEffect(CombatGameState combat, string effectID, int stackItemUID, ICombatant creator, ICombatant target, EffectData effectData, WeaponHitInfo hitInfo, int attackIndex) : base(combat, effectID, stackItemUID, creator, target, creator.GUID, target.GUID, effectData, hitInfo, attackIndex)
        {
        }

        /// <summary>
        /// Same as the combatant constructor, except the creator is a Team and its GUID becomes the
        /// creator ID.
        /// </summary>
        public TagEffect(CombatGameState combat, string effectID, int stackItemUID, Team creator, ICombatant target, EffectData effectData, WeaponHitInfo hitInfo, int attackIndex) : base(combat, effectID, stackItemUID, creator, target, creator.GUID, target.GUID, effectData, hitInfo, attackIndex)
        {
        }

        private TagEffect()
        {
        }

        public override void OnEffectBegin(bool skipLogging = false)
        {
            base.OnEffectBegin(skipLogging);
        }

        public override void OnEffectPhaseBegin()
        {
            base.OnEffectPhaseBegin();
        }

        public override void OnEffectActivationEnd()
        {
            base.OnEffectActivationEnd();
        }

        public override void OnEffectEnd(bool expired, bool skipLogging = false)
        {
            base.OnEffectEnd(expired, skipLogging);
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
            // Both sides are compared as object, so this is reference equality: only the exact
            // stored instance matches, not a different object with the same GUID.
            return this.target == target;
        }
    }
}
