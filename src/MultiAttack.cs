using System.Collections.Generic;
using BattleTech;

/// <summary>
/// Splits an attack over several enemies for units that may fire at more than one target.
/// </summary>
public static class MultiAttack
{
    /// <summary>
    /// Gives each weapon of the evaluated attack to the enemy (the chosen one or up to MaxTargets - 1 others among
    /// the unit's enemies) it would do the most expected damage to. Null when the unit cannot multi-target, the
    /// attack is not a shooting attack, or every weapon stays on the chosen enemy.
    /// </summary>
    public static MultiTargetAttackOrderInfo MakeMultiAttackOrder(AbstractActor unit, AttackEvaluator.AttackEvaluation evaluatedAttack, int enemyUnitIndex)
    {
        if (unit.MaxTargets <= 1 || evaluatedAttack.AttackType != AIUtil.AttackType.Shooting)
        {
            return null;
        }
        List<ICombatant> enemies = unit.BehaviorTree.enemyUnits;
        ICombatant primary = enemies[enemyUnitIndex];
        List<ICombatant> candidates = new List<ICombatant> { primary };
        for (int i = 0; i < enemies.Count && candidates.Count < unit.MaxTargets; i++)
        {
            if (enemies[i] != primary && !enemies[i].IsDead && AIUtil.UnitHasVisibilityToTargetFromCurrentPosition(unit, enemies[i]))
            {
                candidates.Add(enemies[i]);
            }
        }
        Dictionary<ICombatant, AttackOrderInfo> orders = new Dictionary<ICombatant, AttackOrderInfo>();
        foreach (Weapon weapon in evaluatedAttack.WeaponList)
        {
            ICombatant bestTarget = primary;
            float bestDamage = float.MinValue;
            List<Weapon> single = new List<Weapon> { weapon };
            foreach (ICombatant candidate in candidates)
            {
                if (!weapon.WillFireAtTarget(candidate))
                {
                    continue;
                }
                float damage = AIUtil.ExpectedDamageForAttack(unit, AIUtil.AttackType.Shooting, single, candidate, unit.CurrentPosition, candidate.CurrentPosition, false, unit);
                if (damage > bestDamage)
                {
                    bestDamage = damage;
                    bestTarget = candidate;
                }
            }
            AttackOrderInfo order;
            if (!orders.TryGetValue(bestTarget, out order))
            {
                order = new AttackOrderInfo(bestTarget);
                order.Weapons = new List<Weapon>();
                orders[bestTarget] = order;
            }
            order.AddWeapon(weapon);
        }
        if (orders.Count < 2)
        {
            return null;
        }
        MultiTargetAttackOrderInfo multi = new MultiTargetAttackOrderInfo();
        foreach (AttackOrderInfo order in orders.Values)
        {
            multi.AddAttack(order);
        }
        return multi;
    }
}
