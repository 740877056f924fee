/*
 * Leaf nodes that work on the shared move-candidate list and turn the evaluator's top entry into
 * an order. One node sorts candidates by distance from the enemies' average position, and another
 * keeps only those seen by the fewest enemies. The move node reads the first
 * WorkspaceEvaluationEntry, clipping it to the stay-inside region when one is set, and builds a
 * brace, move or melee-attack order while adjusting sprint hysteresis. Other nodes give a melee
 * attack against the first enemy that can be engaged, or a plain brace.
 */
using BattleTech;
using System.Collections.Generic;
using UnityEngine;

internal class SortMoveCandidatesByDecreasingDistanceToHostilesNode : LeafBehaviorNode {
    public SortMoveCandidatesByDecreasingDistanceToHostilesNode(string name, BehaviorTree tree, AbstractActor unit) : base(name, tree, unit) { }

    /// <summary>
    /// Set by Tick just before sorting and read by the comparer, so the comparer is only valid
    /// after that assignment.
    /// </summary>
    private Vector3 center;
    private int sortByEnemyProximity(MoveDestination a, MoveDestination b) {
        Vector3 aPos = a.PathNode.Position;
        Vector3 bPos = b.PathNode.Position;
        float aSqrMag = (aPos - center).sqrMagnitude;
        // Positive when b is farther, so the farthest candidate sorts first; e.g. a at squared
        // distance 100 and b at 400 give 300, and a goes after b.
        float relSqrMag = (bPos - center).sqrMagnitude - aSqrMag;
        if (relSqrMag < 0) {
            return -1;
        } else if (relSqrMag > 0) {
            return 1;
        }
        return 0;
    }

    protected override BehaviorTreeResults Tick() {
        // Reset on every tick so the average reflects only the current enemy positions.
        center = Vector3.zero;
        for (int i = 0; i < tree.enemyUnits.Count; i++) {
            center += tree.enemyUnits[i].CurrentPosition;
        }
        center /= tree.enemyUnits.Count;
        tree.movementCandidateLocations.Sort(sortByEnemyProximity);
        return new BehaviorTreeResults(BehaviorNodeState.Success);
    }
}

internal class FilterMoveCandidatesByLowestLOSToHostilesNode : LeafBehaviorNode {
    public FilterMoveCandidatesByLowestLOSToHostilesNode(string name, BehaviorTree tree, AbstractActor unit) : base(name, tree, unit) { }

    private int countLOSToLoc(Vector3 loc) {
        int los = 0;
        for (int i = 0; i < tree.enemyUnits.Count; i++) {
            ICombatant enemy = tree.enemyUnits[i];
            AbstractActor enemyAsActor = enemy as AbstractActor;
            Building enemyAsBuilding = enemy as Building;
            // The sight range is padded to 1.5 times the real distance; e.g. an enemy 200 away is
            // tested out to 300, so range alone does not cut the ray short.
            float distanceToThisMoveLocation = (enemy.CurrentPosition - loc).magnitude * 1.5f;
            Vector3 losPositionOffset = Vector3.zero;
            // Only actors supply an eye-height offset; buildings and other combatants use their
            // base position.
            if (enemyAsActor != null) {
                losPositionOffset = enemyAsActor.HighestLOSPosition;
            }
            // The same offset is added to both ends, so the candidate spot is sampled at the
            // enemy's own sight height.
            if (enemy.Combat.LOS.HasLineOfSight(enemy.CurrentPosition + losPositionOffset, loc + losPositionOffset, distanceToThisMoveLocation, string.Empty)) {
                los++;
            }
        }
        return los;
    }

    protected override BehaviorTreeResults Tick() {
        if (tree.movementCandidateLocations.Count == 0) {
            return new BehaviorTreeResults(BehaviorNodeState.Failure);
        }
        int[] losCounts = new int[tree.movementCandidateLocations.Count];
        for (int i = 0; i < tree.movementCandidateLocations.Count; i++) {
            Vector3 position = tree.movementCandidateLocations[i].PathNode.Position;
            losCounts[i] = countLOSToLoc(position);
        }

        // Ties are all kept; e.g. counts 2, 0, 1, 0 give a minimum of 0, and only the candidates
        // at index 1 and 3 survive.
        int minLOSCount = losCounts[0];
        for (int j = 1; j < tree.movementCandidateLocations.Count; j++) {
            if (losCounts[j] < minLOSCount) {
                minLOSCount = losCounts[j];
            }
        }
        // Walks backward so RemoveAt does not shift the indices still to be compared against
        // losCounts.
        for (int i = tree.movementCandidateLocations.Count - 1; i >= 0; i--) {
            if (losCounts[i] > minLOSCount) {
                tree.movementCandidateLocations.RemoveAt(i);
            }
        }
        return new BehaviorTreeResults(BehaviorNodeState.Success);
    }
}


// uses the LRP-derived sampled path to generate a move order
internal class MoveTowardsHighestPriorityMoveCandidateNode : LeafBehaviorNode {
    /// <summary>
    /// When true, each order from this node nudges the tree's sprint hysteresis: up for slow moves
    /// and down for sprints.
    /// </summary>
    private bool useSprintJuice;
    public MoveTowardsHighestPriorityMoveCandidateNode(string name, BehaviorTree tree, AbstractActor unit, bool useSprintJuice) : base(name, tree, unit) {
        this.useSprintJuice = useSprintJuice;
    }

    protected override BehaviorTreeResults Tick() {
        // Treats the evaluator's entry at index 0 as the chosen destination.
        if (tree.influenceMapEvaluator.WorkspaceEvaluationEntries.Count == 0) {
            LogAI("No evaluated move candidates", "AI.BehaviorNodes");
            return new BehaviorTreeResults(BehaviorNodeState.Failure);
        }
        WorkspaceEvaluationEntry workspaceEvaluationEntry = tree.influenceMapEvaluator.WorkspaceEvaluationEntries[0];
        MoveType workspaceMoveType = workspaceEvaluationEntry.GetBestMoveType();
        Vector3 pos = workspaceEvaluationEntry.Position;

        BehaviorVariableValue behaviorVariableValue = tree.GetBehaviorVariableValue(BehaviorVariableName.String_StayInsideRegionGUID);
        // Clips only when a region id is set; an empty string leaves the evaluated position
        // unchanged.
        if (behaviorVariableValue != null && behaviorVariableValue.StringVal.Length != 0) {
            pos = RegionUtil.MaybeClipMovementDestinationToStayInsideRegion(unit, pos);
        }

        float degrees = workspaceEvaluationEntry.Angle;
        // Turns the stored yaw into a direction vector; e.g. 90 degrees gives +x, and the look-at
        // point is one unit past the destination along it.
        Vector3 forward = Quaternion.Euler(0f, degrees, 0f) * Vector3.forward;
        BehaviorTreeResults behaviorTreeResults = new BehaviorTreeResults(BehaviorNodeState.Success);
        Vector3 lookAtPointMoveForwards = pos + forward;
        OrderInfo orderInfo;
        // MoveType.None means staying put was the best choice, so a brace order is given in place
        // of a move.
        if (workspaceMoveType == MoveType.None) {
            orderInfo = new OrderInfo(OrderType.Brace);
        }
        else {
            MovementOrderInfo movementOrderInfo = new MovementOrderInfo(pos, lookAtPointMoveForwards);
            orderInfo = movementOrderInfo;
            movementOrderInfo.IsReverse = workspaceMoveType == MoveType.Backward;
            movementOrderInfo.IsJumping = workspaceMoveType == MoveType.Jumping;
            movementOrderInfo.IsSprinting = workspaceMoveType == MoveType.Sprinting;
            movementOrderInfo.IsMelee = workspaceMoveType == MoveType.Melee;
            // For melee, the order becomes an attack on the entry's target made from the evaluated
            // position, using the melee weapon plus every firing weapon that can be used in melee.
            if (workspaceMoveType == MoveType.Melee) {
                Mech mech = unit as Mech;
                AttackOrderInfo attackOrderInfo = new AttackOrderInfo(workspaceEvaluationEntry.Target, true, false);
                orderInfo = attackOrderInfo;
                attackOrderInfo.AddWeapon(mech.MeleeWeapon);
                for (int i = 0; i < mech.Weapons.Count; i++) {
                    Weapon weapon = mech.Weapons[i];
                    if (weapon.CanFire && weapon.WeaponCategoryValue.CanUseInMelee) {
                        attackOrderInfo.AddWeapon(weapon);
                    }
                }
                attackOrderInfo.AttackFromLocation = workspaceEvaluationEntry.Position;
            }
        }
        behaviorTreeResults.orderInfo = orderInfo;

        string text = "undefined movement";
        bool isSlowMoving = false;
        // The verb is only for logging; isSlowMoving puts every known type except sprinting into
        // the group that raises sprint hysteresis.
        switch (workspaceMoveType) {
            case MoveType.None:
                text = "bracing";
                isSlowMoving = true;
                break;
            case MoveType.Walking:
                text = "walking";
                isSlowMoving = true;
                break;
            case MoveType.Backward:
                text = "reversing";
                isSlowMoving = true;
                break;
            case MoveType.Sprinting:
                text = "sprinting";
                isSlowMoving = false;
                break;
            case MoveType.Jumping:
                text = "jumping";
                isSlowMoving = true;
                break;
            case MoveType.Melee:
                text = "engaging";
                isSlowMoving = true;
                break;
            default:
                text = "moving in an unknown way";
                break;
        }

        // don't ramp up sprint if we have valid targets - gives us more flexibility in case some of the valid targets lose detection, or a turn's arrival position differs from the sprint
        bool applySprintJuice = useSprintJuice;
        if (tree.HasProximityTaggedTargets() && tree.IsOutsideProximityTargetDistance()) {
            applySprintJuice = false;
        }
        // Unknown move types leave isSlowMoving false, so they lower the level just as a sprint
        // does.
        if (applySprintJuice) {
            if (isSlowMoving) {
                unit.BehaviorTree.IncreaseSprintHysteresisLevel();
            }
            else {
                unit.BehaviorTree.DecreaseSprintHysteresisLevel();
            }
        }
        // Measured to the evaluated entry position, before any region clipping.
        float distToDest = (workspaceEvaluationEntry.Position - unit.CurrentPosition).magnitude;
        behaviorTreeResults.debugOrderString = string.Format("{0} {1} toward dest: {2} from {3} dist {4}", name, text, workspaceEvaluationEntry.Position.ToString(), unit.CurrentPosition.ToString(), distToDest);
        LogAI("movement order: " + behaviorTreeResults.debugOrderString, "AI.BehaviorNodes");
        LogAI("move verb " + text, "AI.BehaviorNodes");
        LogAI("distance: " + (unit.CurrentPosition - workspaceEvaluationEntry.Position).magnitude, "AI.BehaviorNodes");

        return behaviorTreeResults;
    }
}

internal class MeleeWithHighestPriorityEnemyNode : LeafBehaviorNode {
    public MeleeWithHighestPriorityEnemyNode(string name, BehaviorTree tree, AbstractActor unit) : base(name, tree, unit) { }

    private List<ICombatant> getAllMeleeTargetsForMech(Mech mech) {
        // Starts from the misc combatants and appends each living actor the mech can engage; the
        // misc combatants are added without an engage check.
        List<ICombatant> combatsWithinRange = mech.Combat.GetAllMiscCombatants();
        List<AbstractActor> allActors = mech.Combat.AllActors;
        for (int i = 0; i < allActors.Count; i++) {
            AbstractActor abstractActor = allActors[i];
            if (!abstractActor.IsDead && mech.CanEngageTarget(abstractActor)) {
                combatsWithinRange.Add(abstractActor);
            }
        }
        return combatsWithinRange;
    }

    // this is a much simpler version of what's in the original node
    protected override BehaviorTreeResults Tick() {
        Mech mech = unit as Mech;
        // Non-mech units, and units with no enemies, get no melee order.
        if (mech == null || tree.enemyUnits.Count == 0) {
            return new BehaviorTreeResults(BehaviorNodeState.Failure);
        }

        List<ICombatant> meleeTargets = getAllMeleeTargetsForMech(mech);

        // Walks enemyUnits in list order, so the first listed enemy that is also a melee target is
        // attacked, not the nearest one.
        for (int i = 0; i < tree.enemyUnits.Count; i++) {
            ICombatant enemyUnit = tree.enemyUnits[i];

            if (meleeTargets.Contains(enemyUnit)) {
                BehaviorTreeResults behaviorTreeResults = new BehaviorTreeResults(BehaviorNodeState.Success);
                AttackOrderInfo attackOrderInfo = new AttackOrderInfo(enemyUnit);
                behaviorTreeResults.orderInfo = attackOrderInfo;

                // I don't know why we need to select each weapon separately, but we do
                foreach (Weapon weapon in mech.Weapons) {
                    if(weapon.WeaponCategoryValue.CanUseInMelee) {
                        attackOrderInfo.AddWeapon(weapon);
                    }
                }
                // The melee weapon is added after the melee-capable weapons.
                attackOrderInfo.AddWeapon(mech.MeleeWeapon);

                behaviorTreeResults.debugOrderString = name + " melee attack at: " + enemyUnit.DisplayName;
                return behaviorTreeResults;
            }
        }
        return new BehaviorTreeResults(BehaviorNodeState.Failure);
    }
}


internal class BraceNode : LeafBehaviorNode {
    public BraceNode(string name, BehaviorTree tree, AbstractActor unit) : base(name, tree, unit) {
    }

    protected override BehaviorTreeResults Tick() {
        // Always succeeds, with a brace order and no movement.
        return new BehaviorTreeResults(BehaviorNodeState.Success) {
            orderInfo = new OrderInfo(OrderType.Brace)
        };
    }
}
