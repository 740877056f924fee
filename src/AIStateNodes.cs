using System.Collections.Generic;
using BattleTech;
using UnityEngine;

// Leaf nodes of the AI trees that test the acting unit's own state or set one of its behaviour variables.

internal class IsShutDownNode : LeafBehaviorNode
{
    public IsShutDownNode(string name, BehaviorTree tree, AbstractActor unit) : base(name, tree, unit) { }

    protected override BehaviorTreeResults Tick()
    {
        return BehaviorTreeResults.BehaviorTreeResultsFromBoolean(unit.IsShutDown);
    }
}

internal class IsAlertedNode : LeafBehaviorNode
{
    public IsAlertedNode(string name, BehaviorTree tree, AbstractActor unit) : base(name, tree, unit) { }

    protected override BehaviorTreeResults Tick()
    {
        return BehaviorTreeResults.BehaviorTreeResultsFromBoolean(tree.GetBehaviorVariableValue(BehaviorVariableName.Bool_Alerted).BoolVal);
    }
}

/// <summary>Only mechs run hot; every other unit fails.</summary>
internal class IsOverheatedNode : LeafBehaviorNode
{
    public IsOverheatedNode(string name, BehaviorTree tree, AbstractActor unit) : base(name, tree, unit) { }

    protected override BehaviorTreeResults Tick()
    {
        Mech mech = unit as Mech;
        return BehaviorTreeResults.BehaviorTreeResultsFromBoolean(mech != null && mech.IsOverheated);
    }
}

/// <summary>An operational unit that has not fired this round may still attack.</summary>
internal class IsAttackAvailableForUnitNode : LeafBehaviorNode
{
    public IsAttackAvailableForUnitNode(string name, BehaviorTree tree, AbstractActor unit) : base(name, tree, unit) { }

    protected override BehaviorTreeResults Tick()
    {
        return BehaviorTreeResults.BehaviorTreeResultsFromBoolean(unit.IsOperational && !unit.HasFiredThisRound);
    }
}

internal class IsUrbanBiomeNode : LeafBehaviorNode
{
    public IsUrbanBiomeNode(string name, BehaviorTree tree, AbstractActor unit) : base(name, tree, unit) { }

    protected override BehaviorTreeResults Tick()
    {
        return BehaviorTreeResults.BehaviorTreeResultsFromBoolean(unit.Combat.MapMetaData.biomeSkin.ToString().StartsWith("urban"));
    }
}

/// <summary>Succeeds when a known enemy is closer than the longest minimum range among the unit's weapons.</summary>
internal class IsInMinWeaponRange : LeafBehaviorNode
{
    public IsInMinWeaponRange(string name, BehaviorTree tree, AbstractActor unit) : base(name, tree, unit) { }

    protected override BehaviorTreeResults Tick()
    {
        float minRange = 0f;
        foreach (Weapon weapon in unit.Weapons)
        {
            if (weapon.CanFire)
                minRange = Mathf.Max(minRange, weapon.MinRange);
        }
        foreach (ICombatant enemy in tree.enemyUnits)
        {
            if (!enemy.IsDead && (enemy.CurrentPosition - unit.CurrentPosition).magnitude < minRange)
                return BehaviorTreeResults.BehaviorTreeResultsFromBoolean(true);
        }
        return BehaviorTreeResults.BehaviorTreeResultsFromBoolean(false);
    }
}

internal class IsInsideEncounterBoundsNode : LeafBehaviorNode
{
    public IsInsideEncounterBoundsNode(string name, BehaviorTree tree, AbstractActor unit) : base(name, tree, unit) { }

    protected override BehaviorTreeResults Tick()
    {
        EncounterLayerData layer = unit.Combat.EncounterLayerData;
        return BehaviorTreeResults.BehaviorTreeResultsFromBoolean(layer == null || layer.IsInEncounterBounds(unit.CurrentPosition));
    }
}

internal class HasStayInsideRegionNode : LeafBehaviorNode
{
    public HasStayInsideRegionNode(string name, BehaviorTree tree, AbstractActor unit) : base(name, tree, unit) { }

    protected override BehaviorTreeResults Tick()
    {
        return BehaviorTreeResults.BehaviorTreeResultsFromBoolean(!string.IsNullOrEmpty(RegionUtil.GetStayInsideRegionGUID(unit)));
    }
}

internal class IsInsideStayInsideRegionNode : LeafBehaviorNode
{
    public IsInsideStayInsideRegionNode(string name, BehaviorTree tree, AbstractActor unit) : base(name, tree, unit) { }

    protected override BehaviorTreeResults Tick()
    {
        return BehaviorTreeResults.BehaviorTreeResultsFromBoolean(RegionUtil.PointInRegion(unit.Combat, unit.CurrentPosition, RegionUtil.GetStayInsideRegionGUID(unit)));
    }
}

/// <summary>Succeeds when every known enemy is farther away than its own longest weapon reaches.</summary>
internal class IsOutsideCoolDownRangeNode : LeafBehaviorNode
{
    public IsOutsideCoolDownRangeNode(string name, BehaviorTree tree, AbstractActor unit) : base(name, tree, unit) { }

    protected override BehaviorTreeResults Tick()
    {
        foreach (ICombatant enemy in tree.enemyUnits)
        {
            AbstractActor actor = enemy as AbstractActor;
            if (actor != null && !actor.IsDead && (actor.CurrentPosition - unit.CurrentPosition).magnitude <= AIUtil.GetMaxWeaponRange(actor))
                return BehaviorTreeResults.BehaviorTreeResultsFromBoolean(false);
        }
        return BehaviorTreeResults.BehaviorTreeResultsFromBoolean(true);
    }
}

/// <summary>
/// Succeeds when the damage all known enemies could do to the unit this turn, as a share of its remaining armour
/// and structure, is below the named behaviour variable.
/// </summary>
internal class ExpectedDamageToMeLessThanNode : LeafBehaviorNode
{
    private readonly BehaviorVariableName thresholdName;

    public ExpectedDamageToMeLessThanNode(string name, BehaviorTree tree, AbstractActor unit, BehaviorVariableName thresholdName) : base(name, tree, unit)
    {
        this.thresholdName = thresholdName;
    }

    protected override BehaviorTreeResults Tick()
    {
        float damage = 0f;
        foreach (ICombatant enemy in tree.enemyUnits)
        {
            AbstractActor actor = enemy as AbstractActor;
            if (actor != null && !actor.IsDead)
                damage += AIUtil.CalcMaxExpectedDamageToHostile(actor, unit, false, false);
        }
        float hitPoints = unit.SummaryArmorCurrent + unit.SummaryStructureCurrent;
        float ratio = hitPoints > 0f ? damage / hitPoints : float.MaxValue;
        return BehaviorTreeResults.BehaviorTreeResultsFromBoolean(ratio < tree.GetBehaviorVariableValue(thresholdName).FloatVal);
    }
}

/// <summary>
/// Succeeds when the unit can fire what it has in range without passing its acceptable heat, counting the heat of
/// a jump when jumping is its only way to move. Units without heat always succeed.
/// </summary>
internal class CanMoveAndShootWithoutOverheatingNode : LeafBehaviorNode
{
    public CanMoveAndShootWithoutOverheatingNode(string name, BehaviorTree tree, AbstractActor unit) : base(name, tree, unit) { }

    protected override BehaviorTreeResults Tick()
    {
        Mech mech = unit as Mech;
        if (mech == null)
            return BehaviorTreeResults.BehaviorTreeResultsFromBoolean(true);
        List<Weapon> weapons = mech.Weapons.FindAll(w => w.CanFire);
        if (weapons.Count == 0)
            return BehaviorTreeResults.BehaviorTreeResultsFromBoolean(false);
        int heat = mech.CurrentHeat + AIUtil.HeatForAttack(weapons);
        return BehaviorTreeResults.BehaviorTreeResultsFromBoolean(heat <= AIUtil.GetAcceptableHeatLevelForMech(mech));
    }
}

/// <summary>A jump-capable mech with a known enemy in jump range that it is acceptable to jump on.</summary>
internal class CanDFAHostileTargetsNode : LeafBehaviorNode
{
    public CanDFAHostileTargetsNode(string name, BehaviorTree tree, AbstractActor unit) : base(name, tree, unit) { }

    protected override BehaviorTreeResults Tick()
    {
        Mech mech = unit as Mech;
        if (mech == null || mech.JumpDistance <= 0f || !mech.IsOperational)
            return BehaviorTreeResults.BehaviorTreeResultsFromBoolean(false);
        foreach (ICombatant enemy in tree.enemyUnits)
        {
            if (!enemy.IsDead && (enemy.CurrentPosition - mech.CurrentPosition).magnitude <= mech.JumpDistance && AIUtil.IsDFAAcceptable(mech, enemy))
                return BehaviorTreeResults.BehaviorTreeResultsFromBoolean(true);
        }
        return BehaviorTreeResults.BehaviorTreeResultsFromBoolean(false);
    }
}

internal class HasECMGhostedStateNode : LeafBehaviorNode
{
    public HasECMGhostedStateNode(string name, BehaviorTree tree, AbstractActor unit) : base(name, tree, unit) { }

    protected override BehaviorTreeResults Tick()
    {
        return BehaviorTreeResults.BehaviorTreeResultsFromBoolean(unit.IsGhosted);
    }
}

/// <summary>Succeeds while at least half the unit's stealth pips (rounded up) are still unspotted.</summary>
internal class HasMinimumStealthPipsNode : LeafBehaviorNode
{
    public HasMinimumStealthPipsNode(string name, BehaviorTree tree, AbstractActor unit) : base(name, tree, unit) { }

    protected override BehaviorTreeResults Tick()
    {
        int total = unit.StealthPipsTotal;
        return BehaviorTreeResults.BehaviorTreeResultsFromBoolean(total > 0 && unit.StealthPipsCurrent * 2 >= total);
    }
}

/// <summary>
/// Breaking stealth pays only for a real hit: succeeds when the unit could take at least a quarter of some known
/// enemy's remaining armour and structure this turn, scaled by the tree's ghost-state hysteresis.
/// </summary>
internal class CanDoSignificantDamageWhileGhostedNode : LeafBehaviorNode
{
    private const float SignificantFraction = 0.25f;

    public CanDoSignificantDamageWhileGhostedNode(string name, BehaviorTree tree, AbstractActor unit) : base(name, tree, unit) { }

    protected override BehaviorTreeResults Tick()
    {
        foreach (ICombatant enemy in tree.enemyUnits)
        {
            AbstractActor actor = enemy as AbstractActor;
            if (actor == null || actor.IsDead)
                continue;
            float hitPoints = actor.SummaryArmorCurrent + actor.SummaryStructureCurrent;
            float damage = AIUtil.CalcMaxExpectedDamageToHostile(unit, actor, false, false);
            if (damage >= hitPoints * SignificantFraction * tree.ghostStateHysteresisMultiplier)
                return BehaviorTreeResults.BehaviorTreeResultsFromBoolean(true);
        }
        return BehaviorTreeResults.BehaviorTreeResultsFromBoolean(false);
    }
}

/// <summary>Sets Bool_NoLOFToHostiles on the unit to the given value; always succeeds.</summary>
internal class SetNoLOFToHostilesCacheNode : LeafBehaviorNode
{
    private readonly bool value;

    public SetNoLOFToHostilesCacheNode(string name, BehaviorTree tree, AbstractActor unit, bool value) : base(name, tree, unit)
    {
        this.value = value;
    }

    protected override BehaviorTreeResults Tick()
    {
        tree.unitBehaviorVariables.SetVariable(BehaviorVariableName.Bool_NoLOFToHostiles, new BehaviorVariableValue(value));
        return new BehaviorTreeResults(BehaviorNodeState.Success);
    }
}

/// <summary>Sets Bool_IsNavigatingNook on the unit to the given value; always succeeds.</summary>
internal class SetNavigatingNookNode : LeafBehaviorNode
{
    private readonly bool value;

    public SetNavigatingNookNode(string name, BehaviorTree tree, AbstractActor unit, bool value) : base(name, tree, unit)
    {
        this.value = value;
    }

    protected override BehaviorTreeResults Tick()
    {
        tree.unitBehaviorVariables.SetVariable(BehaviorVariableName.Bool_IsNavigatingNook, new BehaviorVariableValue(value));
        return new BehaviorTreeResults(BehaviorNodeState.Success);
    }
}

/// <summary>Drops any preferred-target threshold: every weapon with a chance to hit may be chosen again.</summary>
internal class UseNormalToHitThreshold : LeafBehaviorNode
{
    public UseNormalToHitThreshold(string name, BehaviorTree tree, AbstractActor unit) : base(name, tree, unit) { }

    protected override BehaviorTreeResults Tick()
    {
        tree.weaponToHitThreshold = 0f;
        return new BehaviorTreeResults(BehaviorNodeState.Success);
    }
}

/// <summary>Waits (Running) until the unit's movement grids are built.</summary>
internal class BlockUntilPathfindingReadyNode : LeafBehaviorNode
{
    public BlockUntilPathfindingReadyNode(string name, BehaviorTree tree, AbstractActor unit) : base(name, tree, unit) { }

    protected override BehaviorTreeResults Tick()
    {
        if (unit.Pathing == null)
            return new BehaviorTreeResults(BehaviorNodeState.Failure);
        return new BehaviorTreeResults(unit.Pathing.ArePathGridsComplete ? BehaviorNodeState.Success : BehaviorNodeState.Running);
    }
}
