/*
 * Builds a patrol behavior tree with opportunistic fire for one unit and returns its root
 * selector. The root tries its branches in order: restart if shut down, stand up if prone and able
 * to move, advance along the lance route while movement is available, shoot at detected enemies
 * while an attack is available, and finally brace. Each branch is a sequence of checks followed by
 * an action, so a failing check hands control to the next branch. The route branch repeats the
 * plain patrol tree's steps, with a movement check in front.
 */
using BattleTech;
using MechEngineer.Features.BehaviorTreeFixes;

public static class PatrolOppAI_BT {

    public static BehaviorNode InitRootNode(BehaviorTree behaviorTree, global::BattleTech.AbstractActor unit, global::BattleTech.GameInstance game) {

            IsShutDownNode isShutDownNode = new IsShutDownNode("isShutdown0000", behaviorTree, unit);
            MechStartUpNode mechStartUpNode = new MechStartUpNode("mechStartUp0000", behaviorTree, unit);
            SequenceNode sequenceNode_0 = new SequenceNode("if_shutdown__restart", behaviorTree, unit);
            sequenceNode_0.AddChild(isShutDownNode);
            sequenceNode_0.AddChild(mechStartUpNode);
            // Each check gets its own node instance and name; a second movement check is built
            // separately for the patrol branch.
            IsMovementAvailableForUnitNode isMovementAvailableForUnitNode_0 = new IsMovementAvailableForUnitNode("movementAvailable0000", behaviorTree, unit);
            IsProneNode isProneNode = new IsProneNode("isProne0000", behaviorTree, unit);
            StandNode standNode = new StandNode("stand0000", behaviorTree, unit);
            SequenceNode sequenceNode_1 = new SequenceNode("if_prone__stand_up", behaviorTree, unit);
            sequenceNode_1.AddChild(isMovementAvailableForUnitNode_0);
            sequenceNode_1.AddChild(isProneNode);
            sequenceNode_1.AddChild(standNode);
            IsMovementAvailableForUnitNode isMovementAvailableForUnitNode_1 = new IsMovementAvailableForUnitNode("movementAvailable0001", behaviorTree, unit);
            UnitHasRouteNode unitHasRouteNode = new UnitHasRouteNode("unitHasRoute0000", behaviorTree, unit);
            LanceHasStartedRouteNode lanceHasStartedRouteNode = new LanceHasStartedRouteNode("lanceHasStartedRoute0000", behaviorTree, unit);
            LanceStartRouteNode lanceStartRouteNode = new LanceStartRouteNode("lanceStartRoute0000", behaviorTree, unit);
            // Passes if the lance already started its route, otherwise tries to start it.
            SelectorNode selectorNode_0 = new SelectorNode("selector0000", behaviorTree, unit);
            selectorNode_0.AddChild(lanceHasStartedRouteNode);
            selectorNode_0.AddChild(lanceStartRouteNode);
            LanceHasCompletedRouteNode lanceHasCompletedRouteNode = new LanceHasCompletedRouteNode("lanceHasCompletedRoute0000", behaviorTree, unit);
            // Inverting "route completed" makes the patrol branch fail once the route is done, so
            // the tree moves on to the firing branch.
            InverterNode inverterNode_0 = new InverterNode("inverter0000", behaviorTree, unit);
            inverterNode_0.AddChild(lanceHasCompletedRouteNode);
            MoveAlongRouteNode moveAlongRouteNode = new MoveAlongRouteNode("moveAlongRoute0000", behaviorTree, unit);
            SequenceNode sequenceNode_2 = new SequenceNode("patrol_opportunistic_shoot", behaviorTree, unit);
            sequenceNode_2.AddChild(isMovementAvailableForUnitNode_1);
            sequenceNode_2.AddChild(unitHasRouteNode);
            sequenceNode_2.AddChild(selectorNode_0);
            sequenceNode_2.AddChild(inverterNode_0);
            sequenceNode_2.AddChild(moveAlongRouteNode);
            LanceDetectsEnemiesNode lanceDetectsEnemiesNode = new LanceDetectsEnemiesNode("lanceDetectsEnemies0000", behaviorTree, unit);
            FindDetectedEnemiesNode findDetectedEnemiesNode = new FindDetectedEnemiesNode("findDetectedEnemies0000", behaviorTree, unit);
            IsAttackAvailableForUnitNode isAttackAvailableForUnitNode = new IsAttackAvailableForUnitNode("attackAvailable0000", behaviorTree, unit);
            SortEnemiesByThreatNode sortEnemiesByThreatNode = new SortEnemiesByThreatNode("sortEnemiesByThreat0000", behaviorTree, unit);
            UseNormalToHitThreshold useNormalToHitThreshold = new UseNormalToHitThreshold("useNormalToHitThreshold0000", behaviorTree, unit);
            WasTargetedRecentlyNode wasTarredtedRecentlyNode = new WasTargetedRecentlyNode("wasTargetedRecently0000", behaviorTree, unit);
            InverterNode inverterNode_1 = new InverterNode("inverter0001", behaviorTree, unit);
            inverterNode_1.AddChild(wasTarredtedRecentlyNode);
            // Passes on a random roll against the Float_PriorityAttackPercentage behavior
            // variable, so the priority list is used only part of the time.
            RandomPercentageLessThanBVNode randomPercentageLessThanBVNode = new RandomPercentageLessThanBVNode("randomPercentageLessThanBV0000", behaviorTree, unit, BehaviorVariableName.Float_PriorityAttackPercentage);
            SortEnemiesByPriorityListNode sortEnemiesByPriorityListNode = new SortEnemiesByPriorityListNode("sortEnemiesByPriorityList0000", behaviorTree, unit);
            // Priority-list targeting applies only when the unit was not targeted recently and the
            // random roll passes.
            SequenceNode sequenceNode_3 = new SequenceNode("sequence0000", behaviorTree, unit);
            sequenceNode_3.AddChild(inverterNode_1);
            sequenceNode_3.AddChild(randomPercentageLessThanBVNode);
            sequenceNode_3.AddChild(sortEnemiesByPriorityListNode);
            MaybeFilterOutPriorityTargetsNode maybeFilterOutPriorityTargetsNode = new MaybeFilterOutPriorityTargetsNode("maybeFilterOutPriorityTargets0000", behaviorTree, unit);
            FilterKeepingRecentAttackersNode filterKeepingRecentAttackersNode = new FilterKeepingRecentAttackersNode("filterKeepingRecentAttackers0000", behaviorTree, unit);
            // Otherwise the targets are filtered: possibly dropping priority targets, then keeping
            // recent attackers.
            SequenceNode sequenceNode_4 = new SequenceNode("sequence0001", behaviorTree, unit);
            sequenceNode_4.AddChild(maybeFilterOutPriorityTargetsNode);
            sequenceNode_4.AddChild(filterKeepingRecentAttackersNode);
            SucceedNode succeedNode = new SucceedNode("succeed0000", behaviorTree, unit);
            // The trailing succeed child makes this selector pass even when neither targeting path
            // applies, so target selection never blocks the shot.
            SelectorNode selectorNode_1 = new SelectorNode("priorityAttack", behaviorTree, unit);
            selectorNode_1.AddChild(sequenceNode_3);
            selectorNode_1.AddChild(sequenceNode_4);
            selectorNode_1.AddChild(succeedNode);
            ShootAtHighestPriorityEnemyNode shootAtHighestPriorityEnemyNode = new ShootAtHighestPriorityEnemyNode("shootAtHighestPriorityEnemy0000", behaviorTree, unit);
            // Firing requires, in order, that the lance detects enemies, the detected enemies are
            // found, and an attack is available. The enemies are then sorted by threat and the
            // normal to-hit threshold is applied before priority handling and the shot.
            SequenceNode sequenceNode_5 = new SequenceNode("opportunity_fire", behaviorTree, unit);
            sequenceNode_5.AddChild(lanceDetectsEnemiesNode);
            sequenceNode_5.AddChild(findDetectedEnemiesNode);
            sequenceNode_5.AddChild(isAttackAvailableForUnitNode);
            sequenceNode_5.AddChild(sortEnemiesByThreatNode);
            sequenceNode_5.AddChild(useNormalToHitThreshold);
            sequenceNode_5.AddChild(selectorNode_1);
            sequenceNode_5.AddChild(shootAtHighestPriorityEnemyNode);
            BraceNode braceNode = new BraceNode("brace0000", behaviorTree, unit);
            // Branch order sets priority: a shut-down unit restarts before anything else, and
            // bracing runs only when no other branch passes.
            SelectorNode selectorNode_2 = new SelectorNode("patrol_With_Opportunistic_Shooting_AI_root", behaviorTree, unit);
            selectorNode_2.AddChild(sequenceNode_0);
            selectorNode_2.AddChild(sequenceNode_1);
            selectorNode_2.AddChild(sequenceNode_2);
            selectorNode_2.AddChild(sequenceNode_5);
            selectorNode_2.AddChild(braceNode);
            return selectorNode_2;
    }
}
