using System.Collections.Generic;
using BattleTech;
using UnityEngine;

/// <summary>
/// Attack estimates for the AI's choice between targets.
/// </summary>
public static class AIAttackEvaluator
{
    /// <summary>
    /// How much of the target's own expected damage output an attack is likely to take away: the expected damage
    /// of the attack as a share of the target's remaining hit points (capped at 1), times the damage the target
    /// could deal this turn.
    /// </summary>
    public static float EvaluateFirepowerReductionFromAttack(AbstractActor attacker, Vector3 attackerPosition, ICombatant target, Vector3 targetPosition, Quaternion targetRotation, List<Weapon> weapons, MeleeAttackType meleeAttackType)
    {
        AbstractActor targetActor = target as AbstractActor;
        if (targetActor == null || targetActor.IsDead)
        {
            return 0f;
        }
        List<Weapon> usable = weapons.FindAll(w => w.CanFire);
        if (usable.Count == 0)
        {
            return 0f;
        }
        AIUtil.AttackType attackType = meleeAttackType == MeleeAttackType.NotSet ? AIUtil.AttackType.Shooting : AIUtil.AttackType.Melee;
        float damage = AIUtil.ExpectedDamageForAttack(attacker, attackType, usable, target, attackerPosition, targetPosition, false, attacker);
        float hitPoints = targetActor.SummaryArmorCurrent + targetActor.SummaryStructureCurrent;
        float fractionRemoved = hitPoints > 0f ? Mathf.Clamp01(damage / hitPoints) : 1f;
        return fractionRemoved * AIUtil.CalcMaxExpectedDamageToHostile(targetActor, attacker, false, false);
    }
}
