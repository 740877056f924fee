/*
 * Condition, action and logging leaves that share state through the tree: the sensor-lock target
 * GUID in the unit's behaviour variables, the tree's enemyUnits list, and the tree's
 * activeProbeTargets list. The sort node reorders enemyUnits in place, and later nodes see that
 * order. The probe leaves need a fixed order: the cache node fills activeProbeTargets with the
 * enemies in range, the check node only reads that list, and the fire node copies it into an
 * order. Conditions answer through BehaviorTreeResultsFromBoolean. Actions return Success with an
 * orderInfo for the caller to carry out, and the decorator passes its child's result through
 * untouched.
 */
using System.Collections.Generic;
using BattleTech;
using UnityEngine;

// Leaf nodes of the AI trees for sensor locks, active probes, inspiration, shooting and logging.

/// <summary>Forgets the recorded sensor-lock target; always succeeds.</summary>
internal class ClearSensorLockNode : LeafBehaviorNode
{
    public ClearSensorLockNode(string name, BehaviorTree tree, AbstractActor unit) : base(name, tree, unit) { }

    protected override BehaviorTreeResults Tick()
    {
        // Removes the GUID only from the unit's own variable scope; no other scope is touched.
        tree.unitBehaviorVariables.RemoveVariable(BehaviorVariableName.String_SensorLockedTargetGUID);
        return new BehaviorTreeResults(BehaviorNodeState.Success);
    }
}

/// <summary>
/// Condition: succeeds when AIUtil.HasAbilityAvailable reports the SensorLock ability as usable for
/// this unit.
/// </summary>
internal class HasSensorLockAbilityNode : LeafBehaviorNode
{
    public HasSensorLockAbilityNode(string name, BehaviorTree tree, AbstractActor unit) : base(name, tree, unit) { }

    protected override BehaviorTreeResults Tick()
    {
        return BehaviorTreeResults.BehaviorTreeResultsFromBoolean(AIUtil.HasAbilityAvailable(unit, ActiveAbilityID.SensorLock));
    }
}

/// <summary>Succeeds when some known enemy is worth locking: its lock quality beats Float_MinimumSensorLockQuality.</summary>
internal class HasSensorLockTargetNode : LeafBehaviorNode
{
    public HasSensorLockTargetNode(string name, BehaviorTree tree, AbstractActor unit) : base(name, tree, unit) { }

    protected override BehaviorTreeResults Tick()
    {
        // Computed once and passed to every evaluation, so all enemies are judged under the same
        // ghosting flag and the check over all enemies runs only once.
        bool ghosted = AIUtil.IsEveryEnemyGhosted(unit, tree.enemyUnits);
        float minimum = tree.GetBehaviorVariableValue(BehaviorVariableName.Float_MinimumSensorLockQuality).FloatVal;
        foreach (ICombatant enemy in tree.enemyUnits)
        {
            float quality;
            // Both parts must hold. An enemy whose evaluation returns false is skipped whatever
            // quality it wrote. The comparison is strict, so with a minimum of 0.5 a quality of
            // exactly 0.5 does not count. The first enemy that qualifies ends the loop.
            if (AIUtil.EvaluateSensorLockQuality(unit, enemy, out quality, ghosted) && quality > minimum)
                return BehaviorTreeResults.BehaviorTreeResultsFromBoolean(true);
        }
        // Reached when no enemy qualifies, including when enemyUnits is empty.
        return BehaviorTreeResults.BehaviorTreeResultsFromBoolean(false);
    }
}

/// <summary>Orders the known enemies best sensor-lock target first; always succeeds.</summary>
internal class SortEnemiesBySensorLockQualityNode : LeafBehaviorNode
{
    public SortEnemiesBySensorLockQualityNode(string name, BehaviorTree tree, AbstractActor unit) : base(name, tree, unit) { }

    protected override BehaviorTreeResults Tick()
    {
        bool ghosted = AIUtil.IsEveryEnemyGhosted(unit, tree.enemyUnits);
        // Each enemy is evaluated once up front; scoring inside the comparison would repeat the
        // evaluation on every compare the sort makes.
        Dictionary<ICombatant, float> quality = new Dictionary<ICombatant, float>();
        foreach (ICombatant enemy in tree.enemyUnits)
        {
            float value;
            // Enemies that cannot be evaluated get float.MinValue, the most negative float, so
            // they sort behind every evaluated enemy. An enemy listed twice just overwrites its
            // own entry with the same score.
            quality[enemy] = AIUtil.EvaluateSensorLockQuality(unit, enemy, out value, ghosted) ? value : float.MinValue;
        }
        // Comparing b against a gives descending order. The list is sorted in place, so every
        // later node that walks enemyUnits, such as the threat logger, sees this order. List.Sort
        // is unstable, so enemies with equal scores may swap places.
        tree.enemyUnits.Sort((a, b) => quality[b].CompareTo(quality[a]));
        return new BehaviorTreeResults(BehaviorNodeState.Success);
    }
}

/// <summary>
/// Condition: succeeds when the sensor-lock GUID variable holds a non-empty string; it does not
/// check that the GUID still names a living unit.
/// </summary>
internal class HasRecordedSensorLockTargetNode : LeafBehaviorNode
{
    public HasRecordedSensorLockTargetNode(string name, BehaviorTree tree, AbstractActor unit) : base(name, tree, unit) { }

    protected override BehaviorTreeResults Tick()
    {
        return BehaviorTreeResults.BehaviorTreeResultsFromBoolean(!string.IsNullOrEmpty(tree.GetBehaviorVariableValue(BehaviorVariableName.String_SensorLockedTargetGUID).StringVal));
    }
}

/// <summary>
/// Condition: succeeds exactly when the unit's HasActiveProbeAbility flag is true.
/// </summary>
internal class HasActiveProbeAbilityNode : LeafBehaviorNode
{
    public HasActiveProbeAbilityNode(string name, BehaviorTree tree, AbstractActor unit) : base(name, tree, unit) { }

    protected override BehaviorTreeResults Tick()
    {
        return BehaviorTreeResults.BehaviorTreeResultsFromBoolean(unit.HasActiveProbeAbility);
    }
}

/// <summary>
/// Empties the shared probe-target list, so the check and fire nodes fail until the cache node
/// fills it again.
/// </summary>
internal class ClearActiveProbeHasTargetsNode : LeafBehaviorNode
{
    public ClearActiveProbeHasTargetsNode(string name, BehaviorTree tree, AbstractActor unit) : base(name, tree, unit) { }

    protected override BehaviorTreeResults Tick()
    {
        tree.activeProbeTargets.Clear();
        return new BehaviorTreeResults(BehaviorNodeState.Success);
    }
}

/// <summary>Records the known enemies within the probe's radius (the ability's FloatParam1); succeeds if any.</summary>
internal class CacheHasActiveProbeTargetsNode : LeafBehaviorNode
{
    public CacheHasActiveProbeTargetsNode(string name, BehaviorTree tree, AbstractActor unit) : base(name, tree, unit) { }

    protected override BehaviorTreeResults Tick()
    {
        // Cleared first, so a unit without a probe, or with nobody in range, leaves an empty list
        // rather than the targets from an earlier tick.
        tree.activeProbeTargets.Clear();
        // Only the first component ability with ActiveProbe targeting is used, so a unit with
        // several probes gets only that one's radius.
        Ability probe = unit.ComponentAbilities.Find(x => x.Def.Targeting == AbilityDef.TargetingType.ActiveProbe);
        if (probe != null)
        {
            foreach (ICombatant enemy in tree.enemyUnits)
            {
                // Keeps living enemies that are AbstractActors within the radius, the radius
                // itself included. The distance is full 3D, height included: with a radius of 200,
                // an enemy 160 away along the ground and 120 higher is 200 away and is kept.
                if (!enemy.IsDead && enemy is AbstractActor && (enemy.CurrentPosition - unit.CurrentPosition).magnitude <= probe.Def.FloatParam1)
                    tree.activeProbeTargets.Add(enemy);
            }
        }
        return BehaviorTreeResults.BehaviorTreeResultsFromBoolean(tree.activeProbeTargets.Count > 0);
    }
}

/// <summary>
/// Condition: reads the list the cache node left without recomputing it, so it reflects the enemies
/// in range when that node last ran.
/// </summary>
internal class DoesActiveProbeHaveTargetsNode : LeafBehaviorNode
{
    public DoesActiveProbeHaveTargetsNode(string name, BehaviorTree tree, AbstractActor unit) : base(name, tree, unit) { }

    protected override BehaviorTreeResults Tick()
    {
        return BehaviorTreeResults.BehaviorTreeResultsFromBoolean(tree.activeProbeTargets.Count > 0);
    }
}

internal class FireActiveProbeNode : LeafBehaviorNode
{
    public FireActiveProbeNode(string name, BehaviorTree tree, AbstractActor unit) : base(name, tree, unit) { }

    protected override BehaviorTreeResults Tick()
    {
        // Fails rather than issue a probe order with no targets.
        if (tree.activeProbeTargets.Count == 0)
            return new BehaviorTreeResults(BehaviorNodeState.Failure);
        // The order gets its own copy of the targets, so a later clear or refill of the shared
        // list does not change the order.
        return new BehaviorTreeResults(BehaviorNodeState.Success)
        {
            orderInfo = new ActiveProbeOrderInfo(unit, new List<ICombatant>(tree.activeProbeTargets))
        };
    }
}

/// <summary>
/// Action: always succeeds with a claim-inspiration order; it checks nothing itself, so any test of
/// whether claiming is possible lies outside this node.
/// </summary>
internal class ClaimInspirationNode : LeafBehaviorNode
{
    public ClaimInspirationNode(string name, BehaviorTree tree, AbstractActor unit) : base(name, tree, unit) { }

    protected override BehaviorTreeResults Tick()
    {
        return new BehaviorTreeResults(BehaviorNodeState.Success) { orderInfo = new ClaimInspirationOrderInfo(unit) };
    }
}

/// <summary>Makes the best attack (moving first if that is better) on the known enemies, highest priority first.</summary>
internal class ShootAtHighestPriorityEnemyNode : LeafBehaviorNode
{
    public ShootAtHighestPriorityEnemyNode(string name, BehaviorTree tree, AbstractActor unit) : base(name, tree, unit) { }

    protected override BehaviorTreeResults Tick()
    {
        BehaviorTreeResults results = AttackEvaluator.MakeAttackOrder(unit, false);
        // Logs both a missing result and an explicit failure.
        if (results == null || results.nodeState == BehaviorNodeState.Failure)
            LogAI("Failed to make attack order");
        // A null result is replaced by Failure so the parent always receives a result; any other
        // result passes through unchanged.
        return results ?? new BehaviorTreeResults(BehaviorNodeState.Failure);
    }
}

internal class DebugLogNode : LeafBehaviorNode
{
    /// <summary>
    /// Fixed at construction; the same text is logged on every tick.
    /// </summary>
    private readonly string message;

    public DebugLogNode(string name, BehaviorTree tree, AbstractActor unit, string message) : base(name, tree, unit)
    {
        this.message = message;
    }

    protected override BehaviorTreeResults Tick()
    {
        LogAI(message);
        return new BehaviorTreeResults(BehaviorNodeState.Success);
    }
}

/// <summary>
/// Works like DebugLogNode, but writes its fixed message into the tree's debug context chosen at
/// construction instead of the AI log.
/// </summary>
internal class DebugLogToContextNode : LeafBehaviorNode
{
    private readonly string message;
    private readonly AIDebugContext context;

    public DebugLogToContextNode(string name, BehaviorTree tree, AbstractActor unit, string message, AIDebugContext context) : base(name, tree, unit)
    {
        this.message = message;
        this.context = context;
    }

    protected override BehaviorTreeResults Tick()
    {
        tree.AddMessageToDebugContext(context, message);
        return new BehaviorTreeResults(BehaviorNodeState.Success);
    }
}

/// <summary>
/// Logs each enemy with its index in enemyUnits and its threat ratio against this unit. The index
/// is the enemy's current position in the list, so it reflects the latest sort. An empty list logs
/// nothing, and the node still succeeds.
/// </summary>
internal class DebugLogEnemiesByThreatNode : LeafBehaviorNode
{
    public DebugLogEnemiesByThreatNode(string name, BehaviorTree tree, AbstractActor unit) : base(name, tree, unit) { }

    protected override BehaviorTreeResults Tick()
    {
        for (int i = 0; i < tree.enemyUnits.Count; i++)
            LogAI(string.Format("threat {0}: {1} ratio {2}", i, tree.enemyUnits[i].LogDisplayName, AIThreatUtil.GetThreatRatio(unit, tree.enemyUnits[i])));
        return new BehaviorTreeResults(BehaviorNodeState.Success);
    }
}

/// <summary>Runs its child with its start and result written to a debug context; the child's result passes through.</summary>
internal class WithLogContextNode : DecoratorBehaviorNode
{
    private readonly AIDebugContext context;

    public WithLogContextNode(string name, BehaviorTree tree, AbstractActor unit, AIDebugContext context) : base(name, tree, unit)
    {
        this.context = context;
    }

    protected override BehaviorTreeResults Tick()
    {
        // Written on every tick before the child runs, so a child that stays Running over several
        // ticks logs begin each time but logs end only once.
        tree.AddMessageToDebugContext(context, "begin " + name);
        BehaviorTreeResults results = ChildNode.Update();
        // No end line is written for a null result or a Running one; the result, null included, is
        // returned unchanged.
        if (results != null && results.nodeState != BehaviorNodeState.Running)
            tree.AddMessageToDebugContext(context, string.Format("end {0}: {1}", name, results.nodeState));
        return results;
    }
}
