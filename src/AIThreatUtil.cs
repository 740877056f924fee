using System.Collections.Generic;
using BattleTech;

/// <summary>
/// How dangerous enemies are to an AI unit: the damage an enemy could do to the unit this turn (AIUtil's estimate,
/// hit chances included) as a share of the unit's remaining armour and structure.
/// </summary>
public static class AIThreatUtil
{
    public static float GetThreatRatio(AbstractActor unit, ICombatant hostile)
    {
        AbstractActor hostileActor = hostile as AbstractActor;
        if (hostileActor == null || hostileActor.IsDead)
        {
            return 0f;
        }
        float damage = AIUtil.CalcMaxExpectedDamageToHostile(hostileActor, unit, false, false);
        float hitPoints = unit.SummaryArmorCurrent + unit.SummaryStructureCurrent;
        return hitPoints > 0f ? damage / hitPoints : float.MaxValue;
    }

    /// <summary>Sorts the list in place, most threatening first.</summary>
    public static void SortHostileUnitsByThreat(AbstractActor unit, List<ICombatant> hostiles)
    {
        Dictionary<ICombatant, float> threat = new Dictionary<ICombatant, float>();
        for (int i = 0; i < hostiles.Count; i++)
        {
            threat[hostiles[i]] = GetThreatRatio(unit, hostiles[i]);
        }
        hostiles.Sort((a, b) => threat[b].CompareTo(threat[a]));
    }
}
