/*
 * Move and move-evaluation leaves. Every move action ends in MoveTowardsPointNode.MoveTowards,
 * which picks walking or sprinting, clips the destination to the unit's stay-inside region, asks
 * the long-range pathfinder for a route and turns the nearest reachable node on it into a movement
 * order. Destinations come from behaviour variables holding object GUIDs, resolved through the
 * combat item registry. Route progress flags are written either to the lance's variables or to the
 * unit's. The candidate nodes share the tree's movementCandidateLocations and its influence-map
 * workspace: the clear node resets both, the filter and sort nodes work on them, and the
 * stationary and bulwark checks read the evaluated entries, taking the first entry as best.
 */
using System.Collections.Generic;
using BattleTech;
using UnityEngine;

// Leaf nodes of the AI trees that choose where to move: ordered destinations, patrol routes, the encounter bounds
// and stay-inside regions, and the move-candidate workspace.

/// <summary>
/// Base of the nodes that move the unit towards a point beyond this turn's reach: the long-range route to the point
/// is clipped to the nearest reachable path node, which becomes a move order.
/// </summary>
internal abstract class MoveTowardsPointNode : LeafBehaviorNode
{
    /// <summary>Distance at which a destination counts as reached.</summary>
    protected const float ArrivalDistance = 30f;

    protected MoveTowardsPointNode(string name, BehaviorTree tree, AbstractActor unit) : base(name, tree, unit) { }

    /// <summary>
    /// Measures only horizontal distance, so height is ignored: a point 20 away across and 50 below
    /// counts as reached, since 20 is at most 30.
    /// </summary>
    protected bool HasArrived(Vector3 destination)
    {
        return AIUtil.Get2DDistanceBetweenVector3s(unit.CurrentPosition, destination) <= ArrivalDistance;
    }

    protected BehaviorTreeResults MoveTowards(Vector3 destination, bool sprint)
    {
        // Sprints only when asked and able; a sprint request from a unit that cannot sprint
        // becomes a walk.
        MoveType moveType = sprint && unit.CanSprint ? MoveType.Sprinting : MoveType.Walking;
        // The mode is set on the unit's Pathing here and stays set after the method returns, even
        // when the method then fails.
        if (moveType == MoveType.Sprinting)
            unit.Pathing.SetSprinting();
        else
            unit.Pathing.SetWalking();
        // The search budget is the full distance of the chosen move type.
        float budget = moveType == MoveType.Sprinting ? unit.MaxSprintDistance : unit.MaxWalkDistance;
        // From here on the clipped point, not the requested one, is used for both the path and the
        // facing.
        destination = RegionUtil.MaybeClipMovementDestinationToStayInsideRegion(unit, destination);
        List<Vector3> path = DynamicLongRangePathfinder.GetPathToDestination(destination, budget, unit, moveType == MoveType.Sprinting, 0f);
        // No route means no order, and the node fails.
        if (path == null || path.Count == 0)
            return new BehaviorTreeResults(BehaviorNodeState.Failure);
        // Picks a node on the route that the unit can reach within the budget; if there is none,
        // the node fails.
        PathNode node = AIUtil.GetPrunedClosestValidPathNode(unit, unit.Pathing.CurrentGrid, unit.Combat, budget, path);
        if (node == null)
            return new BehaviorTreeResults(BehaviorNodeState.Failure);
        // If the chosen node stops more than 1 unit short of the destination (squared distance
        // over 1), the unit faces the destination. Otherwise it faces onward along its last step,
        // which is the node plus the step from its current position: moving from (0,0,0) to a node
        // at (10,0,0), it looks at (20,0,0).
        Vector3 lookAt = (destination - node.Position).sqrMagnitude > 1f ? destination : node.Position + (node.Position - unit.CurrentPosition);
        // The sprint flag on the order follows the move type actually chosen, not the request.
        MovementOrderInfo order = new MovementOrderInfo(node.Position, lookAt) { IsSprinting = moveType == MoveType.Sprinting };
        return new BehaviorTreeResults(BehaviorNodeState.Success) { orderInfo = order };
    }

    /// <summary>The world position of an encounter object (route point, region ...) by GUID, if it exists.</summary>
    protected bool TryGetObjectPosition(string guid, out Vector3 position)
    {
        // Set before any return so the out value is always assigned; on false it is the origin and
        // carries no meaning.
        position = Vector3.zero;
        // A null or empty GUID fails without a registry lookup.
        if (string.IsNullOrEmpty(guid))
            return false;
        EncounterObjectGameLogic item = unit.Combat.ItemRegistry.GetItemByGUID<EncounterObjectGameLogic>(guid);
        // A GUID with no registered item fails.
        if (item == null)
            return false;
        position = item.Position;
        return true;
    }
}

/// <summary>
/// An ordered destination (pre- or post-attack, for the unit or its lance). "Has" succeeds while one is set; "move"
/// heads for it, and once there forgets the order and fails so the tree moves on.
/// </summary>
internal abstract class OrderedDestinationNode : MoveTowardsPointNode
{
    /// <summary>
    /// Behaviour variable holding the GUID of the destination object.
    /// </summary>
    private readonly BehaviorVariableName variable;
    /// <summary>
    /// True for lance orders: the node then fails when the unit has no lance, and arrival clears
    /// the lance's variable.
    /// </summary>
    private readonly bool lance;
    /// <summary>
    /// False makes the node a pure condition; true makes it move.
    /// </summary>
    private readonly bool move;

    protected OrderedDestinationNode(string name, BehaviorTree tree, AbstractActor unit, BehaviorVariableName variable, bool lance, bool move) : base(name, tree, unit)
    {
        this.variable = variable;
        this.lance = lance;
        this.move = move;
    }

    /// <summary>
    /// Scope that arrival clears. The GUID itself is read through the tree's variable lookup, so
    /// this choice affects only the removal.
    /// </summary>
    private BehaviorVariableScope Scope => lance && unit.lance != null ? unit.lance.BehaviorVariables : tree.unitBehaviorVariables;

    protected override BehaviorTreeResults Tick()
    {
        Vector3 destination;
        // && binds tighter than ||, so a lance node on a unit with no lance fails, and any node
        // fails when the GUID is missing, empty or names no object.
        if (lance && unit.lance == null || !TryGetObjectPosition(tree.GetBehaviorVariableValue(variable).StringVal, out destination))
            return new BehaviorTreeResults(BehaviorNodeState.Failure);
        // The Has variants stop here: success means the order names an existing object.
        if (!move)
            return new BehaviorTreeResults(BehaviorNodeState.Success);
        if (HasArrived(destination))
        {
            // Arrival removes the order from its scope and returns Failure, so a selector goes on
            // to its next branch instead of getting a move to where the unit already stands.
            Scope.RemoveVariable(variable);
            return new BehaviorTreeResults(BehaviorNodeState.Failure);
        }
        // Sprinting follows Bool_RouteShouldSprint, the same flag the route nodes use.
        return MoveTowards(destination, tree.GetBehaviorVariableValue(BehaviorVariableName.Bool_RouteShouldSprint).BoolVal);
    }
}

/// <summary>
/// Each subclass only fixes the variable, lance and move arguments. A Has and Move pair shares one
/// variable, so the Has node tells whether the Move node has an order to follow.
/// </summary>
internal class LanceHasPreAttackDestinationNode : OrderedDestinationNode
{
    public LanceHasPreAttackDestinationNode(string name, BehaviorTree tree, AbstractActor unit) : base(name, tree, unit, BehaviorVariableName.String_LancePreAttackDestinationGUID, true, false) { }
}

internal class MoveLanceToPreAttackDestinationNode : OrderedDestinationNode
{
    public MoveLanceToPreAttackDestinationNode(string name, BehaviorTree tree, AbstractActor unit) : base(name, tree, unit, BehaviorVariableName.String_LancePreAttackDestinationGUID, true, true) { }
}

internal class UnitHasPreAttackDestinationNode : OrderedDestinationNode
{
    public UnitHasPreAttackDestinationNode(string name, BehaviorTree tree, AbstractActor unit) : base(name, tree, unit, BehaviorVariableName.String_UnitPreAttackDestinationGUID, false, false) { }
}

internal class MoveUnitToPreAttackDestinationNode : OrderedDestinationNode
{
    public MoveUnitToPreAttackDestinationNode(string name, BehaviorTree tree, AbstractActor unit) : base(name, tree, unit, BehaviorVariableName.String_UnitPreAttackDestinationGUID, false, true) { }
}

internal class LanceHasPostAttackDestinationNode : OrderedDestinationNode
{
    public LanceHasPostAttackDestinationNode(string name, BehaviorTree tree, AbstractActor unit) : base(name, tree, unit, BehaviorVariableName.String_LancePostAttackDestinationGUID, true, false) { }
}

internal class MoveLanceToPostAttackDestinationNode : OrderedDestinationNode
{
    public MoveLanceToPostAttackDestinationNode(string name, BehaviorTree tree, AbstractActor unit) : base(name, tree, unit, BehaviorVariableName.String_LancePostAttackDestinationGUID, true, true) { }
}

internal class UnitHasPostAttackDestinationNode : OrderedDestinationNode
{
    public UnitHasPostAttackDestinationNode(string name, BehaviorTree tree, AbstractActor unit) : base(name, tree, unit, BehaviorVariableName.String_UnitPostAttackDestinationGUID, false, false) { }
}

internal class MoveUnitToPostAttackDestinationNode : OrderedDestinationNode
{
    public MoveUnitToPostAttackDestinationNode(string name, BehaviorTree tree, AbstractActor unit) : base(name, tree, unit, BehaviorVariableName.String_UnitPostAttackDestinationGUID, false, true) { }
}

/// <summary>Heads back towards the middle of the encounter (the team's units inside it, else the map centre).</summary>
internal class MoveInsideEncounterBoundsNode : MoveTowardsPointNode
{
    public MoveInsideEncounterBoundsNode(string name, BehaviorTree tree, AbstractActor unit) : base(name, tree, unit) { }

    protected override BehaviorTreeResults Tick()
    {
        // A null layer lets every living teammate count.
        EncounterLayerData layer = unit.Combat.EncounterLayerData;
        Vector3 sum = Vector3.zero;
        int count = 0;
        foreach (AbstractActor mate in unit.team.units)
        {
            // Averages only other living teammates inside the encounter bounds. The unit's own
            // position is left out, so it does not pull the target towards itself.
            if (mate != unit && !mate.IsDead && (layer == null || layer.IsInEncounterBounds(mate.CurrentPosition)))
            {
                sum += mate.CurrentPosition;
                count++;
            }
        }
        // Two teammates at (100,0,200) and (300,0,0) give (200,0,100). When no teammate counts,
        // the target is the world origin.
        Vector3 target = count > 0 ? sum / count : Vector3.zero;
        // Sprints whenever the unit can.
        return MoveTowards(target, unit.CanSprint);
    }
}

/// <summary>
/// Heads for the position of the unit's stay-inside region object, and fails when there is no
/// region GUID or the GUID names no object. MoveTowards clips that point to the region again before
/// pathing.
/// </summary>
internal class MoveToStayInsideRegionNode : MoveTowardsPointNode
{
    public MoveToStayInsideRegionNode(string name, BehaviorTree tree, AbstractActor unit) : base(name, tree, unit) { }

    protected override BehaviorTreeResults Tick()
    {
        Vector3 centre;
        if (!TryGetObjectPosition(RegionUtil.GetStayInsideRegionGUID(unit), out centre))
            return new BehaviorTreeResults(BehaviorNodeState.Failure);
        return MoveTowards(centre, unit.CanSprint);
    }
}

/// <summary>
/// Patrol routes. The route, its direction and progress live in behaviour variables, on the lance when the route
/// is followed with the lance. The unit heads for the route point after the one it stands at; at the end a one-way
/// route is completed, a circuit starts over and a ping-pong route turns round.
/// </summary>
internal abstract class RouteNode : MoveTowardsPointNode
{
    protected RouteNode(string name, BehaviorTree tree, AbstractActor unit) : base(name, tree, unit) { }

    /// <summary>
    /// Null when no route GUID is set; otherwise whatever the registry returns for that GUID, which
    /// callers also check for null.
    /// </summary>
    protected RouteGameLogic Route
    {
        get
        {
            string guid = tree.GetBehaviorVariableValue(BehaviorVariableName.String_RouteGUID).StringVal;
            return string.IsNullOrEmpty(guid) ? null : unit.Combat.ItemRegistry.GetItemByGUID<RouteGameLogic>(guid);
        }
    }

    /// <summary>
    /// Only writes use this scope; reads go through the tree's lookup. A lance route writes its
    /// flags to the lance's variables, or to the unit's when the unit has no lance.
    /// </summary>
    protected BehaviorVariableScope RouteScope
    {
        get
        {
            bool withLance = tree.GetBehaviorVariableValue(BehaviorVariableName.Bool_RouteWithLance).BoolVal;
            return withLance && unit.lance != null ? unit.lance.BehaviorVariables : tree.unitBehaviorVariables;
        }
    }

    protected bool GetBool(BehaviorVariableName name) => tree.GetBehaviorVariableValue(name).BoolVal;

    protected void SetBool(BehaviorVariableName name, bool value) => RouteScope.SetVariable(name, new BehaviorVariableValue(value));

    /// <summary>
    /// Squared distances rank points the same way as true distances without taking square roots.
    /// The comparison is strict, so the lower index wins a tie. Expects at least one point: for an
    /// empty array it returns 0, which is not a valid index, so callers check Length first.
    /// </summary>
    protected int ClosestPointIndex(RoutePointGameLogic[] points)
    {
        int best = 0;
        for (int i = 1; i < points.Length; i++)
        {
            if ((points[i].Position - unit.CurrentPosition).sqrMagnitude < (points[best].Position - unit.CurrentPosition).sqrMagnitude)
                best = i;
        }
        return best;
    }
}

/// <summary>
/// Condition: succeeds when the route resolves and has at least one point, the same test on which
/// MoveAlongRouteNode fails.
/// </summary>
internal class UnitHasRouteNode : RouteNode
{
    public UnitHasRouteNode(string name, BehaviorTree tree, AbstractActor unit) : base(name, tree, unit) { }

    protected override BehaviorTreeResults Tick()
    {
        RouteGameLogic route = Route;
        return BehaviorTreeResults.BehaviorTreeResultsFromBoolean(route != null && route.routePointList != null && route.routePointList.Length > 0);
    }
}

/// <summary>
/// Reads Bool_RouteStarted through the tree's lookup; it does not check that the unit has a lance.
/// </summary>
internal class LanceHasStartedRouteNode : RouteNode
{
    public LanceHasStartedRouteNode(string name, BehaviorTree tree, AbstractActor unit) : base(name, tree, unit) { }

    protected override BehaviorTreeResults Tick()
    {
        return BehaviorTreeResults.BehaviorTreeResultsFromBoolean(GetBool(BehaviorVariableName.Bool_RouteStarted));
    }
}

internal class LanceHasCompletedRouteNode : RouteNode
{
    public LanceHasCompletedRouteNode(string name, BehaviorTree tree, AbstractActor unit) : base(name, tree, unit) { }

    protected override BehaviorTreeResults Tick()
    {
        return BehaviorTreeResults.BehaviorTreeResultsFromBoolean(GetBool(BehaviorVariableName.Bool_RouteCompleted));
    }
}

/// <summary>Marks the route started and not completed; always succeeds.</summary>
internal class LanceStartRouteNode : RouteNode
{
    public LanceStartRouteNode(string name, BehaviorTree tree, AbstractActor unit) : base(name, tree, unit) { }

    protected override BehaviorTreeResults Tick()
    {
        SetBool(BehaviorVariableName.Bool_RouteStarted, true);
        // Clearing the completed flag lets a route finished earlier be followed again.
        SetBool(BehaviorVariableName.Bool_RouteCompleted, false);
        return new BehaviorTreeResults(BehaviorNodeState.Success);
    }
}

internal class MoveAlongRouteNode : RouteNode
{
    public MoveAlongRouteNode(string name, BehaviorTree tree, AbstractActor unit) : base(name, tree, unit) { }

    protected override BehaviorTreeResults Tick()
    {
        RouteGameLogic route = Route;
        RoutePointGameLogic[] points = route != null ? route.routePointList : null;
        if (points == null || points.Length == 0)
            return new BehaviorTreeResults(BehaviorNodeState.Failure);
        // Travel direction; false walks the points from the end towards the start.
        bool forward = GetBool(BehaviorVariableName.Bool_RouteFollowingForward);
        int step = forward ? 1 : -1;
        // Progress is not stored: each tick starts from the point nearest the unit.
        int index = ClosestPointIndex(points);
        // The target advances only once the unit is within 30 of that point. Until then the unit
        // heads for the nearest point itself, even if it already passed that point.
        if (HasArrived(points[index].Position))
        {
            index += step;
            // Stepping past either end hands the choice to the route's transit type.
            if (index < 0 || index >= points.Length)
            {
                switch (route.routeTransitType)
                {
                    case RouteTransitType.Circuit:
                        // A circuit wraps around in the same direction: forward past the last
                        // point goes to index 0, and backward past the first point goes to the
                        // last.
                        index = forward ? 0 : points.Length - 1;
                        break;
                    case RouteTransitType.PingPong:
                        // Ping-pong reverses and steps back twice: going forward at index 4 of 5
                        // points gives 5, then 5 - 2 = 3. The clamp keeps a one-point route valid,
                        // turning 1 - 2 = -1 into 0.
                        SetBool(BehaviorVariableName.Bool_RouteFollowingForward, !forward);
                        index = Mathf.Clamp(index - 2 * step, 0, points.Length - 1);
                        break;
                    default:
                        // Any other transit type marks the route completed and fails with no
                        // order.
                        SetBool(BehaviorVariableName.Bool_RouteCompleted, true);
                        return new BehaviorTreeResults(BehaviorNodeState.Failure);
                }
            }
        }
        // The sprint choice follows Bool_RouteShouldSprint.
        return MoveTowards(points[index].Position, GetBool(BehaviorVariableName.Bool_RouteShouldSprint));
    }
}

/// <summary>Empties the move candidates and the influence-map workspace; always succeeds.</summary>
internal class ClearMoveCandidatesNode : LeafBehaviorNode
{
    public ClearMoveCandidatesNode(string name, BehaviorTree tree, AbstractActor unit) : base(name, tree, unit) { }

    protected override BehaviorTreeResults Tick()
    {
        // A fresh list replaces the old one, so any reference to the previous list held elsewhere
        // keeps its contents.
        tree.movementCandidateLocations = new List<MoveDestination>();
        // Resets the evaluator for this unit, so the sort node scores only candidates pushed after
        // this.
        tree.influenceMapEvaluator.InitializeEvaluationForUnit(unit);
        return new BehaviorTreeResults(BehaviorNodeState.Success);
    }
}

/// <summary>Scores every move candidate on the influence map and orders the workspace best first; fails with none.</summary>
internal class SortMoveCandidatesByInfMapNode : LeafBehaviorNode
{
    public SortMoveCandidatesByInfMapNode(string name, BehaviorTree tree, AbstractActor unit) : base(name, tree, unit) { }

    protected override BehaviorTreeResults Tick()
    {
        foreach (MoveDestination destination in tree.movementCandidateLocations)
        {
            // Melee destinations carry their target into the workspace; other moves push null.
            MeleeMoveDestination melee = destination as MeleeMoveDestination;
            // PathingUtil converts the node's eight-way Angle into the float angle that the
            // workspace takes.
            tree.influenceMapEvaluator.WorkspacePushPathNodeAngle(destination.PathNode, PathingUtil.FloatAngleFrom8Angle(destination.PathNode.Angle), destination.MoveType, melee != null ? melee.Target : null);
        }
        // Evaluated once, after every candidate has been pushed.
        tree.influenceMapEvaluator.EvaluateWorkspace();
        // No entries, as with an empty candidate list, means failure.
        return BehaviorTreeResults.BehaviorTreeResultsFromBoolean(tree.influenceMapEvaluator.WorkspaceEvaluationEntries.Count > 0);
    }
}

/// <summary>The best-scored candidate is to stay where the unit stands.</summary>
internal class HighestMoveCandidateIsStationaryNode : LeafBehaviorNode
{
    public HighestMoveCandidateIsStationaryNode(string name, BehaviorTree tree, AbstractActor unit) : base(name, tree, unit) { }

    protected override BehaviorTreeResults Tick()
    {
        List<WorkspaceEvaluationEntry> entries = tree.influenceMapEvaluator.WorkspaceEvaluationEntries;
        // MoveType.None as the best move type of the first entry means staying put; an empty
        // workspace fails.
        return BehaviorTreeResults.BehaviorTreeResultsFromBoolean(entries.Count > 0 && entries[0].GetBestMoveType() == MoveType.None);
    }
}

/// <summary>Standing still scores within a tenth of the best candidate, so bracing in place costs little.</summary>
internal class IsStationaryMoveInBulwarkThresholdNode : LeafBehaviorNode
{
    /// <summary>
    /// Fraction of the best score by which standing still may fall short.
    /// </summary>
    private const float Threshold = 0.1f;

    public IsStationaryMoveInBulwarkThresholdNode(string name, BehaviorTree tree, AbstractActor unit) : base(name, tree, unit) { }

    protected override BehaviorTreeResults Tick()
    {
        List<WorkspaceEvaluationEntry> entries = tree.influenceMapEvaluator.WorkspaceEvaluationEntries;
        if (entries.Count == 0)
            return new BehaviorTreeResults(BehaviorNodeState.Failure);
        // The best score is taken from the first entry.
        float best = entries[0].GetHighestValue();
        // Uses the first entry that holds a stationary score; if none does, the node fails.
        WorkspaceEvaluationEntry stationary = entries.Find(x => x.Values.ContainsKey(MoveType.None));
        if (stationary == null)
            return new BehaviorTreeResults(BehaviorNodeState.Failure);
        float value = stationary.Values[MoveType.None];
        // Abs keeps the margin below the best score even when scores are negative: a best of 10
        // needs 9 or more, a best of -10 needs -11 or more, and a best of 0 needs at least 0.
        return BehaviorTreeResults.BehaviorTreeResultsFromBoolean(value >= best - Mathf.Abs(best) * Threshold);
    }
}

/// <summary>Drops jump candidates whose jump heat would take the mech past its acceptable heat; always succeeds.</summary>
internal class FilterMovesForHeatNode : LeafBehaviorNode
{
    public FilterMovesForHeatNode(string name, BehaviorTree tree, AbstractActor unit) : base(name, tree, unit) { }

    protected override BehaviorTreeResults Tick()
    {
        // Non-mechs are not filtered, and the node still succeeds.
        Mech mech = unit as Mech;
        if (mech != null)
        {
            float acceptable = AIUtil.GetAcceptableHeatLevelForMech(mech);
            // Removes only jump candidates whose current heat plus jump heat for the straight 3D
            // distance strictly exceeds the acceptable level. With heat 40, jump heat 25 and an
            // acceptable level of 60, the total is 65 and the candidate is dropped; a total of
            // exactly 60 stays.
            tree.movementCandidateLocations.RemoveAll(x => x.MoveType == MoveType.Jumping
                && mech.CurrentHeat + mech.CalcJumpHeat((x.PathNode.Position - mech.CurrentPosition).magnitude) > acceptable);
        }
        return new BehaviorTreeResults(BehaviorNodeState.Success);
    }
}

/// <summary>Some place the unit can walk to this turn has a line of fire to a known enemy.</summary>
internal class HasLOFToAnyHostileFromReachableLocationsNode : LeafBehaviorNode
{
    /// <summary>
    /// False in this class, so the looser line-of-fire test runs; the direct subclass sets it to
    /// true in its constructor.
    /// </summary>
    protected bool direct;

    public HasLOFToAnyHostileFromReachableLocationsNode(string name, BehaviorTree tree, AbstractActor unit) : base(name, tree, unit) { }

    protected override BehaviorTreeResults Tick()
    {
        if (unit.Pathing == null)
            return new BehaviorTreeResults(BehaviorNodeState.Failure);
        // Only sampled nodes of the walking grid are tried, so a place reachable only by sprinting
        // or jumping is not considered.
        List<PathNode> nodes = unit.Pathing.getGrid(MoveType.Walking).GetSampledPathNodes();
        foreach (PathNode node in nodes)
        {
            // Loops over nodes and enemies together. The first hit ends the search, and having no
            // living enemy or no nodes means failure.
            foreach (ICombatant enemy in tree.enemyUnits)
            {
                if (enemy.IsDead)
                    continue;
                bool lof = direct ? AIUtil.UnitHasDirectLOFToTargetFromPosition(unit, enemy, unit.Combat, node.Position)
                                  : AIUtil.UnitHasLOFToTargetFromPosition(unit, enemy, unit.Combat, node.Position);
                if (lof)
                    return new BehaviorTreeResults(BehaviorNodeState.Success);
            }
        }
        return new BehaviorTreeResults(BehaviorNodeState.Failure);
    }
}

internal class HasDirectLOFToAnyHostileFromReachableLocationsNode : HasLOFToAnyHostileFromReachableLocationsNode
{
    public HasDirectLOFToAnyHostileFromReachableLocationsNode(string name, BehaviorTree tree, AbstractActor unit) : base(name, tree, unit)
    {
        // Set after the base constructor has run; Tick reads the field only when the node runs,
        // after construction has finished.
        direct = true;
    }
}

/// <summary>
/// Checks direct line of fire from where the unit stands now, skipping dead enemies; an empty or
/// all-dead list fails.
/// </summary>
internal class HasDirectLOFToAnyHostileNode : LeafBehaviorNode
{
    public HasDirectLOFToAnyHostileNode(string name, BehaviorTree tree, AbstractActor unit) : base(name, tree, unit) { }

    protected override BehaviorTreeResults Tick()
    {
        foreach (ICombatant enemy in tree.enemyUnits)
        {
            if (!enemy.IsDead && AIUtil.UnitHasDirectLOFToUnit(unit, enemy, unit.Combat))
                return new BehaviorTreeResults(BehaviorNodeState.Success);
        }
        return new BehaviorTreeResults(BehaviorNodeState.Failure);
    }
}
