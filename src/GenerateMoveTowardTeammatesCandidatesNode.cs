/*
 * Two leaf nodes send the unit toward the average position of its living teammates, clipped to its
 * stay-inside region, and offer one path node as a move candidate. Each runs the long-range
 * pathfinder to that point, then takes the closest valid pruned node within one turn's movement.
 * That node goes into movementCandidateLocations and is pushed to the influence map evaluator with
 * a facing angle toward the target. The sprint variant sprints when the unit can and walks
 * otherwise; the normal variant always walks. Either returns Failure when no path or no reachable
 * node is found.
 */
using BattleTech;
using System.Collections.Generic;
using UnityEngine;

internal class GenerateSprintMoveTowardTeammatesCandidatesNode : LeafBehaviorNode {
    public GenerateSprintMoveTowardTeammatesCandidatesNode(string name, BehaviorTree tree, AbstractActor unit) : base(name, tree, unit) {
    }

    protected override BehaviorTreeResults Tick() {
        // Prepares the evaluator workspace for this unit before a candidate angle is pushed into
        // it at the end.
        unit.BehaviorTree.influenceMapEvaluator.InitializeEvaluationForUnit(unit);

        Vector3 averagePosition = new Vector3();
        int alliesCount = 0;
        // Dead team members are left out of both the sum and the count; e.g. living allies at x =
        // 0, 10 and 20 give an average x of 10.
        for (int i = 0; i < unit.team.units.Count; i++) {
            AbstractActor team = unit.team.units[i];
            if (team.IsDead) {
                continue;
            }
            averagePosition += team.CurrentPosition;
            alliesCount += 1;
        }

        Vector3 option = averagePosition * 1f / alliesCount;

        Vector3 destinationiFyouCan = RegionUtil.MaybeClipMovementDestinationToStayInsideRegion(unit, option);

        {
            MoveType moveType;
            {
                if (unit.CanSprint) {
                    // The pathing mode is set before pathfinding and pruning, because the pruned
                    // node is looked up in unit.Pathing.CurrentGrid.
                    unit.Pathing.SetSprinting();
                    moveType = MoveType.Sprinting;
                }
                else {
                    unit.Pathing.SetWalking();
                    moveType = MoveType.Walking;
                }
            }
            // Uses the larger of the two distances even when the unit can only walk, so pruning
            // allows up to that distance.
            float movementDistance = Mathf.Max(unit.MaxSprintDistance, unit.MaxWalkDistance);

            float personalSpaceRadius = unit.BehaviorTree.GetBehaviorVariableValue(BehaviorVariableName.Float_PersonalSpaceRadius).FloatVal;
            // The personal space radius fills the range argument that the move-toward-hostile
            // nodes fill with a weapon range.
            List<Vector3> path = DynamicLongRangePathfinder.GetPathToDestination(destinationiFyouCan, movementDistance, unit, unit.CanSprint, personalSpaceRadius);

            if (path == null || path.Count == 0) {
                return new BehaviorTreeResults(BehaviorNodeState.Failure);
            }
            PathNode closest = AIUtil.GetPrunedClosestValidPathNode(unit, unit.Pathing.CurrentGrid, unit.Combat, movementDistance, path);

            if (closest != null) {
                // The angle points from the chosen node toward the clipped target, so the unit
                // ends its move facing the point where its allies gather.
                float angle = PathingUtil.GetAngle(destinationiFyouCan - closest.Position);
                tree.movementCandidateLocations.Add(new MoveDestination(closest, moveType));
                tree.influenceMapEvaluator.WorkspacePushPathNodeAngle(closest, angle, moveType);
                return new BehaviorTreeResults(BehaviorNodeState.Success);
            }
            else {
                return new BehaviorTreeResults(BehaviorNodeState.Failure);
            }
        }
    }
}

internal class GenerateNormalMoveTowardTeammatesCandidatesNode : LeafBehaviorNode {
    public GenerateNormalMoveTowardTeammatesCandidatesNode(string name, BehaviorTree tree, AbstractActor unit) : base(name, tree, unit) {
    }

    protected override BehaviorTreeResults Tick() {
        unit.BehaviorTree.influenceMapEvaluator.InitializeEvaluationForUnit(unit);

        Vector3 averagePosition = new Vector3();
        int alliesCount = 0;
        for (int i = 0; i < unit.team.units.Count; i++) {
            AbstractActor team = unit.team.units[i];
            if (team.IsDead) {
                continue;
            }
            averagePosition += team.CurrentPosition;
            alliesCount += 1;
        }

        Vector3 option = averagePosition * 1f / alliesCount;

        Vector3 destinationiFyouCan = RegionUtil.MaybeClipMovementDestinationToStayInsideRegion(unit, option);
        {
            // Every movement value here uses walking: pathing mode, distance, the sprint flag and
            // the recorded move type.
            unit.Pathing.SetWalking();
            float movementDistance = unit.MaxWalkDistance;

            float personalSpaceRadius = unit.BehaviorTree.GetBehaviorVariableValue(BehaviorVariableName.Float_PersonalSpaceRadius).FloatVal;
            List<Vector3> path = DynamicLongRangePathfinder.GetPathToDestination(destinationiFyouCan, movementDistance, unit, false, personalSpaceRadius);

            if (path == null || path.Count == 0) {
                return new BehaviorTreeResults(BehaviorNodeState.Failure);
            }
            PathNode closest = AIUtil.GetPrunedClosestValidPathNode(unit, unit.Pathing.CurrentGrid, unit.Combat, movementDistance, path);

            if (closest != null) {
                float angle = PathingUtil.GetAngle(destinationiFyouCan - closest.Position);
                tree.movementCandidateLocations.Add(new MoveDestination(closest, MoveType.Walking));
                tree.influenceMapEvaluator.WorkspacePushPathNodeAngle(closest, angle, MoveType.Walking);
                return new BehaviorTreeResults(BehaviorNodeState.Success);
            }
            else {
                return new BehaviorTreeResults(BehaviorNodeState.Failure);
            }
        }
    }
}
