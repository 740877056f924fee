using BattleTech;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Adds at most one candidate: the reachable path node that lands closest to any enemy's
/// region-clipped position, across all enemies.
/// </summary>
abstract internal class GenerateMoveTowardDistantHostileCandidatesNode : LeafBehaviorNode {
    protected abstract bool IsSprinting();

    public GenerateMoveTowardDistantHostileCandidatesNode(string name, BehaviorTree tree, AbstractActor unit) : base(name, tree, unit) {
    }

    /// <summary>
    /// Shortest long range among weapons that can fire, e.g. long ranges 270 and 450 give 270. It
    /// stays float.MaxValue, with foundWeapon false, when none can fire.
    /// </summary>
    protected virtual float getMinWeaponRange(out bool foundWeapon) {
        float minWeaponRange = float.MaxValue;
        foundWeapon = false;
        for (int i = 0; i < unit.Weapons.Count; i++) {
            Weapon weapon = unit.Weapons[i];
            if (weapon.CanFire) {
                minWeaponRange = Mathf.Min(minWeaponRange, weapon.LongRange);
                foundWeapon = true;
            }
        }

        return minWeaponRange;
    }

    protected override BehaviorTreeResults Tick() {
        unit.BehaviorTree.influenceMapEvaluator.InitializeEvaluationForUnit(unit);
        LogAI($"in {name}, enemyUnitsCount: {tree.enemyUnits.Count}", "AI.BehaviorNodes");

        float bestDestinationAccuracy = float.MaxValue;
        PathNode bestDestination = null;

        for (int i = 0; i < tree.enemyUnits.Count; i++) {
            ICombatant target = tree.enemyUnits[i];
            Vector3 option = target.CurrentPosition;
            AbstractActor targetActor = target as AbstractActor;
            option = RegionUtil.MaybeClipMovementDestinationToStayInsideRegion(unit, option);
            {
                // if we're already very close to them, no point in moving
                if ((option - unit.CurrentPosition).magnitude < unit.Combat.HexGrid.HexWidth) {
                    continue;
                }

                {
                    // The pathing mode must be set before pathfinding and before CurrentGrid is
                    // read below, since both depend on it.
                    if (IsSprinting()) {
                        unit.Pathing.SetSprinting();
                    }
                    else {
                        unit.Pathing.SetWalking();
                    }
                }

                float movementDistance = IsSprinting() ? unit.MaxSprintDistance : unit.MaxWalkDistance;

                bool foundWeapon = false;
                float maxRangeForPath = getMinWeaponRange(out foundWeapon);
                if (!foundWeapon) {
                    // This fallback range is used only when no weapon can fire.
                    maxRangeForPath = 24f;
                }

                // If the target is in ghost space, it can count as "within weapons range" even if they're too far away for us to target them.  We need to limit our evaluation into relatively close range so we don't return empty-handed because we're concerned about being further away from a (technically within weapons range, but out of our range)
                if (targetActor?.IsGhosted ?? false) {
                    maxRangeForPath = Mathf.Min(maxRangeForPath, unit.MaxWalkDistance);
                }

                List<Vector3> path = DynamicLongRangePathfinder.GetPathToDestination(option, movementDistance, unit, IsSprinting(), maxRangeForPath);
                if (path == null || path.Count == 0) {
                    continue;
                }
                PathNode closest = AIUtil.GetPrunedClosestValidPathNode(unit, unit.Pathing.CurrentGrid, unit.Combat, movementDistance, path);

                if (closest != null) {
                    LogAI($"dest non-null {closest.Position}", "AI.BehaviorNodes");
                    LogAI($"generating order to {(IsSprinting() ? "sprint" : "walk")} to target location: {option} destNode: {closest} dist {(option - unit.CurrentPosition).magnitude}", "AI.BehaviorNodes");

                    // Deviation of the reachable node from the target position; the smallest
                    // deviation over all enemies wins.
                    float localDestinationAccuracy = (closest.Position - option).magnitude;
                    if (localDestinationAccuracy < bestDestinationAccuracy) {
                        LogAI($"found destination with deviation {localDestinationAccuracy}", "AI.BehaviorNodes");
                        bestDestination = closest;
                        bestDestinationAccuracy = localDestinationAccuracy;
                        PathNode node = closest;
                        while (node != null) {
                            LogAI($"node: pos {node.Position} cost {node.CostToThisNode} depth {node.DepthInPath}", "AI.BehaviorNodes");
                            node = node.Parent;
                        }
                    }
                }
            }
        }

        if (bestDestination != null) {
            MoveType moveType = IsSprinting() ? MoveType.Sprinting : MoveType.Walking;
            tree.movementCandidateLocations.Add(new MoveDestination(bestDestination, moveType));
            tree.influenceMapEvaluator.WorkspacePushPathNodeAngle(bestDestination, PathingUtil.GetAngle(bestDestination.Position - unit.CurrentPosition), moveType);
        }
        // Succeeds whenever the candidate list is non-empty, which includes candidates added by
        // earlier nodes even when this node added none.
        return new BehaviorTreeResults(tree.movementCandidateLocations.Count > 0 ? BehaviorNodeState.Success : BehaviorNodeState.Failure);
    }
}

/// <summary>
/// Always walks, and reports zero range whether or not a weapon can fire; foundWeapon only says
/// whether one could.
/// </summary>
internal class GenerateForcedNormalMoveTowardDistantHostileCandidatesNode : GenerateMoveTowardDistantHostileCandidatesNode {
    public GenerateForcedNormalMoveTowardDistantHostileCandidatesNode(string name, BehaviorTree tree, AbstractActor unit) : base(name, tree, unit) {
    }

    protected override bool IsSprinting() { return false; }

    protected override float getMinWeaponRange(out bool foundWeapon) {
        foundWeapon = false;
        for (int i = 0; i < unit.Weapons.Count; i++) {
            if (unit.Weapons[i].CanFire) {
                foundWeapon = true;
                break;
            }
        }

        // by returning 0 the leg of the pathing algo that tries to stay out of weapon range
        // will always fail. if they have no weapons, no point in trying to maintain weapon range
        // but still move so that they don't stand still
        return 0f;
    }
}
