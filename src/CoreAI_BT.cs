/*
 * Builds the AI behavior tree for one unit and returns its root, which is a selector named
 * "core_AI_root". The method works bottom-up: it creates leaf nodes, wraps them in sequences,
 * selectors, inverters and success decorators, and attaches each finished subtree to its parent
 * with AddChild. The order of AddChild calls is the order in which siblings are evaluated. Every
 * node receives the same behaviorTree and unit, so all nodes act on the same unit and tree state.
 * Later branches depend on what earlier ones write, such as recorded sensor-lock targets, move
 * candidates, sorted enemies and the no-LOF flag.
 */
using BattleTech;
using MechEngineer.Features.BehaviorTreeFixes;


/// <summary>
/// Holds only the tree factory below. The class has no fields, so nothing carries over between
/// calls to InitRootNode; each call builds a fresh set of node objects.
/// </summary>
public static class CoreAI_BT {
  /// <summary>
  /// Returns the root of a new tree each time it is called; game is not used in the shown body.
  /// Each check that occurs in several places gets its own instance; for example,
  /// IsMovementAvailableForUnitNode is created nine times, once per parent. Children are always
  /// constructed before they are added. To add a branch, create its nodes and attach them to a
  /// parent, and make sure that parent is reached from selectorNode_28.
  /// </summary>
  public static BehaviorNode InitRootNode(BehaviorTree behaviorTree, AbstractActor unit, GameInstance game) {

    // This first subtree clears per-turn sensor-lock and active-probe state before any other
    // branch runs. The evalSensorLock and probe branches further down rely on starting from this
    // cleared state.
    ClearSensorLockNode clearSensorLockNode_0 = new ClearSensorLockNode("clearSensorLock0000",behaviorTree, unit);
    ClearActiveProbeHasTargetsNode clearActiveProbeHasTargetsNode_0 = new ClearActiveProbeHasTargetsNode("clearActiveProbeHasTargets0000",behaviorTree, unit);
    SequenceNode sequenceNode_0 = new SequenceNode("sequence0000",behaviorTree, unit);

    sequenceNode_0.AddChild(clearSensorLockNode_0);
    sequenceNode_0.AddChild(clearActiveProbeHasTargetsNode_0);
    // The success decorator keeps the cleanup from deciding anything by itself. Even if one of the
    // clears fails, the wrapper reports success, and the inverter above turns that into a
    // predictable result.
    SuccessDecoratorNode successDecoratorNode_0 = new SuccessDecoratorNode("successDecorator0000",behaviorTree, unit);
    successDecoratorNode_0.AddChild(sequenceNode_0);
    // Inverting a success-wrapped branch gives a node that reports failure once it finishes.
    // Example: both clears succeed, so the sequence succeeds, the decorator succeeds and the
    // inverter fails. The root selector then moves on to "if_shutdown__restart". The cleanup
    // therefore runs first every time the root is ticked, and it never ends the turn.
    InverterNode inverterNode_0 = new InverterNode("startup_cleanup",behaviorTree, unit);
    inverterNode_0.AddChild(successDecoratorNode_0);
    // If IsShutDownNode fails, the sequence stops before MechStartUpNode and the root tries the
    // next branch. If it succeeds, the start-up attempt's result becomes the root's result, and
    // none of the later branches run on that tick.
    IsShutDownNode isShutDownNode_0 = new IsShutDownNode("isShutdown0000",behaviorTree, unit);
    MechStartUpNode mechStartUpNode_0 = new MechStartUpNode("mechStartUp0000",behaviorTree, unit);
    SequenceNode sequenceNode_1 = new SequenceNode("if_shutdown__restart",behaviorTree, unit);

    sequenceNode_1.AddChild(isShutDownNode_0);
    sequenceNode_1.AddChild(mechStartUpNode_0);
    // Standing up is tried only when movement is still available and the unit is prone. Putting
    // the movement check first means a unit that has already used its move skips this branch
    // without checking its posture.
    IsMovementAvailableForUnitNode isMovementAvailableForUnitNode_0 = new IsMovementAvailableForUnitNode("movementAvailable0000",behaviorTree, unit);
    IsProneNode isProneNode_0 = new IsProneNode("isProne0000",behaviorTree, unit);
    StandNode standNode_0 = new StandNode("stand0000",behaviorTree, unit);
    SequenceNode sequenceNode_2 = new SequenceNode("if_prone__stand_up",behaviorTree, unit);

    sequenceNode_2.AddChild(isMovementAvailableForUnitNode_0);
    sequenceNode_2.AddChild(isProneNode_0);
    sequenceNode_2.AddChild(standNode_0);
    // The inspiration branch runs in this order: availability check, optional pathfinding wait,
    // value evaluation, then claim. ClaimInspirationNode runs only when
    // EvaluateInspirationValueNode succeeds, so the evaluation acts as the gate.
    InspireAvailableNode inspireAvailableNode_0 = new InspireAvailableNode("inspireAvailable0000",behaviorTree, unit);
    IsMovementAvailableForUnitNode isMovementAvailableForUnitNode_1 = new IsMovementAvailableForUnitNode("movementAvailable0001",behaviorTree, unit);
    BlockUntilPathfindingReadyNode blockUntilPathfindingReadyNode_0 = new BlockUntilPathfindingReadyNode("blockUntilPathfindingReady0000",behaviorTree, unit);
    SequenceNode sequenceNode_3 = new SequenceNode("sequence0001",behaviorTree, unit);

    sequenceNode_3.AddChild(isMovementAvailableForUnitNode_1);
    sequenceNode_3.AddChild(blockUntilPathfindingReadyNode_0);
    // The movement check and pathfinding wait are wrapped so that a unit with no movement left can
    // still evaluate and claim inspiration. Without this decorator, a failed
    // IsMovementAvailableForUnitNode would end "if_inspire_available__maybe_inspire".
    SuccessDecoratorNode successDecoratorNode_1 = new SuccessDecoratorNode("successDecorator0001",behaviorTree, unit);
    successDecoratorNode_1.AddChild(sequenceNode_3);
    EvaluateInspirationValueNode evaluateInspirationValueNode_0 = new EvaluateInspirationValueNode("evaluateInspirationValue0000",behaviorTree, unit);
    ClaimInspirationNode claimInspirationNode_0 = new ClaimInspirationNode("claimInspiration0000",behaviorTree, unit);
    SequenceNode sequenceNode_4 = new SequenceNode("if_inspire_available__maybe_inspire",behaviorTree, unit);

    sequenceNode_4.AddChild(inspireAvailableNode_0);
    sequenceNode_4.AddChild(successDecoratorNode_1);
    sequenceNode_4.AddChild(evaluateInspirationValueNode_0);
    sequenceNode_4.AddChild(claimInspirationNode_0);
    // This branch moves the unit back inside the encounter bounds. inverterNode_1 turns
    // IsInsideEncounterBoundsNode into "is outside", so the pathfinding wait and the move happen
    // only for a unit that can move and is out of bounds.
    IsMovementAvailableForUnitNode isMovementAvailableForUnitNode_2 = new IsMovementAvailableForUnitNode("movementAvailable0002",behaviorTree, unit);
    IsInsideEncounterBoundsNode isInsideEncounterBoundsNode_0 = new IsInsideEncounterBoundsNode("isInsideEncounterBounds0000",behaviorTree, unit);
    InverterNode inverterNode_1 = new InverterNode("inverter0000",behaviorTree, unit);
    inverterNode_1.AddChild(isInsideEncounterBoundsNode_0);
    BlockUntilPathfindingReadyNode blockUntilPathfindingReadyNode_1 = new BlockUntilPathfindingReadyNode("blockUntilPathfindingReady0001",behaviorTree, unit);
    MoveInsideEncounterBoundsNode moveInsideEncounterBoundsNode_0 = new MoveInsideEncounterBoundsNode("moveInsideEncounterBounds0000",behaviorTree, unit);
    SequenceNode sequenceNode_5 = new SequenceNode("get_inside_encounter_bounds",behaviorTree, unit);

    sequenceNode_5.AddChild(isMovementAvailableForUnitNode_2);
    sequenceNode_5.AddChild(inverterNode_1);
    sequenceNode_5.AddChild(blockUntilPathfindingReadyNode_1);
    sequenceNode_5.AddChild(moveInsideEncounterBoundsNode_0);
    // This branch obeys a stay-inside-region order. It needs movement, a region to exist
    // (HasStayInsideRegionNode) and the unit to be outside it (inverterNode_2).
    // HasStayInsideRegionNode comes before the inside test, so the inside test is never evaluated
    // for a unit without a region.
    IsMovementAvailableForUnitNode isMovementAvailableForUnitNode_3 = new IsMovementAvailableForUnitNode("movementAvailable0003",behaviorTree, unit);
    HasStayInsideRegionNode hasStayInsideRegionNode_0 = new HasStayInsideRegionNode("hasStayInsideRegion0000",behaviorTree, unit);
    IsInsideStayInsideRegionNode isInsideStayInsideRegionNode_0 = new IsInsideStayInsideRegionNode("isInsideStayInsideRegion0000",behaviorTree, unit);
    InverterNode inverterNode_2 = new InverterNode("inverter0001",behaviorTree, unit);
    inverterNode_2.AddChild(isInsideStayInsideRegionNode_0);
    BlockUntilPathfindingReadyNode blockUntilPathfindingReadyNode_2 = new BlockUntilPathfindingReadyNode("blockUntilPathfindingReady0002",behaviorTree, unit);
    MoveToStayInsideRegionNode moveToStayInsideRegionNode_0 = new MoveToStayInsideRegionNode("moveToStayInsideRegion0000",behaviorTree, unit);
    SequenceNode sequenceNode_6 = new SequenceNode("comply_with_stay_inside_region_order",behaviorTree, unit);

    sequenceNode_6.AddChild(isMovementAvailableForUnitNode_3);
    sequenceNode_6.AddChild(hasStayInsideRegionNode_0);
    sequenceNode_6.AddChild(inverterNode_2);
    sequenceNode_6.AddChild(blockUntilPathfindingReadyNode_2);
    sequenceNode_6.AddChild(moveToStayInsideRegionNode_0);
    // The pre-attack move first checks for movement and waits for pathfinding once, then lets
    // selectorNode_0 choose between a lance-level and a unit-level destination. If neither
    // destination exists, the selector fails and so does the whole "pre_attack_move".
    IsMovementAvailableForUnitNode isMovementAvailableForUnitNode_4 = new IsMovementAvailableForUnitNode("movementAvailable0004",behaviorTree, unit);
    BlockUntilPathfindingReadyNode blockUntilPathfindingReadyNode_3 = new BlockUntilPathfindingReadyNode("blockUntilPathfindingReady0003",behaviorTree, unit);
    LanceHasPreAttackDestinationNode lanceHasPreAttackDestinationNode_0 = new LanceHasPreAttackDestinationNode("hasPreAttackLanceMove0000",behaviorTree, unit);
    MoveLanceToPreAttackDestinationNode moveLanceToPreAttackDestinationNode_0 = new MoveLanceToPreAttackDestinationNode("moveLanceToPreAttackDestination0000",behaviorTree, unit);
    SequenceNode sequenceNode_7 = new SequenceNode("pre_attack_lance_move",behaviorTree, unit);

    sequenceNode_7.AddChild(lanceHasPreAttackDestinationNode_0);
    sequenceNode_7.AddChild(moveLanceToPreAttackDestinationNode_0);
    UnitHasPreAttackDestinationNode unitHasPreAttackDestinationNode_0 = new UnitHasPreAttackDestinationNode("hasPreAttackUnitMove0000",behaviorTree, unit);
    MoveUnitToPreAttackDestinationNode moveUnitToPreAttackDestinationNode_0 = new MoveUnitToPreAttackDestinationNode("moveUnitToPreAttackDestination0000",behaviorTree, unit);
    SequenceNode sequenceNode_8 = new SequenceNode("pre_attack_unit_move",behaviorTree, unit);

    sequenceNode_8.AddChild(unitHasPreAttackDestinationNode_0);
    sequenceNode_8.AddChild(moveUnitToPreAttackDestinationNode_0);
    // The lance destination comes first. When both LanceHasPreAttackDestinationNode and
    // UnitHasPreAttackDestinationNode would succeed, only the lance move is tried. The unit move
    // is used only if the lance sequence fails.
    SelectorNode selectorNode_0 = new SelectorNode("selector0000",behaviorTree, unit);

    selectorNode_0.AddChild(sequenceNode_7);
    selectorNode_0.AddChild(sequenceNode_8);
    SequenceNode sequenceNode_9 = new SequenceNode("pre_attack_move",behaviorTree, unit);

    sequenceNode_9.AddChild(isMovementAvailableForUnitNode_4);
    sequenceNode_9.AddChild(blockUntilPathfindingReadyNode_3);
    sequenceNode_9.AddChild(selectorNode_0);
    // These three nodes lead "free_engage": the lance must detect enemies, the detected enemies
    // are gathered, and the unit must be alerted. FindDetectedEnemiesNode runs before any sort or
    // targeting node in the subtree, which all work on the enemies gathered at this point.
    LanceDetectsEnemiesNode lanceDetectsEnemiesNode_0 = new LanceDetectsEnemiesNode("lanceDetectsEnemies0000",behaviorTree, unit);
    FindDetectedEnemiesNode findDetectedEnemiesNode_0 = new FindDetectedEnemiesNode("findDetectedEnemies0000",behaviorTree, unit);
    IsAlertedNode isAlertedNode_0 = new IsAlertedNode("isAlerted0000",behaviorTree, unit);
    IsMovementAvailableForUnitNode isMovementAvailableForUnitNode_5 = new IsMovementAvailableForUnitNode("movementAvailable0005",behaviorTree, unit);
    BlockUntilPathfindingReadyNode blockUntilPathfindingReadyNode_4 = new BlockUntilPathfindingReadyNode("blockUntilPathfindingReady0004",behaviorTree, unit);
    // Clearing the probe's has-targets state only makes sense for units with the ability. The
    // decorator named "reset_active_probe" keeps units without it from failing "canMove".
    HasActiveProbeAbilityNode hasActiveProbeAbilityNode_0 = new HasActiveProbeAbilityNode("hasActiveProbeAbility0000",behaviorTree, unit);
    ClearActiveProbeHasTargetsNode clearActiveProbeHasTargetsNode_1 = new ClearActiveProbeHasTargetsNode("clearActiveProbeHasTargets0001",behaviorTree, unit);
    SequenceNode sequenceNode_10 = new SequenceNode("clearActiveProbe",behaviorTree, unit);

    sequenceNode_10.AddChild(hasActiveProbeAbilityNode_0);
    sequenceNode_10.AddChild(clearActiveProbeHasTargetsNode_1);
    SuccessDecoratorNode successDecoratorNode_2 = new SuccessDecoratorNode("reset_active_probe",behaviorTree, unit);
    successDecoratorNode_2.AddChild(sequenceNode_10);
    // evalSensorLock clears any previous lock choice before looking for a new one. If the unit
    // lacks the ability or has no target, the sequence stops after the clear, which leaves no
    // recorded target. Later HasRecordedSensorLockTargetNode checks then fail.
    ClearSensorLockNode clearSensorLockNode_1 = new ClearSensorLockNode("clearSensorLock0001",behaviorTree, unit);
    HasSensorLockAbilityNode hasSensorLockAbilityNode_0 = new HasSensorLockAbilityNode("hasSensorLockAbility0000",behaviorTree, unit);
    HasSensorLockTargetNode hasSensorLockTargetNode_0 = new HasSensorLockTargetNode("hasSensorLockTarget0000",behaviorTree, unit);
    SortEnemiesBySensorLockQualityNode sortEnemiesBySensorLockQualityNode_0 = new SortEnemiesBySensorLockQualityNode("sortEnemiesBySensorLockQuality0000",behaviorTree, unit);
    RecordHighestPriorityEnemyAsSensorLockTargetNode recordHighestPriorityEnemyAsSensorLockTargetNode_0 = new RecordHighestPriorityEnemyAsSensorLockTargetNode("recordHighestPriorityEnemyAsSensorLockTarget0000",behaviorTree, unit);
    SequenceNode sequenceNode_11 = new SequenceNode("evalSensorLock",behaviorTree, unit);

    sequenceNode_11.AddChild(clearSensorLockNode_1);
    sequenceNode_11.AddChild(hasSensorLockAbilityNode_0);
    sequenceNode_11.AddChild(hasSensorLockTargetNode_0);
    sequenceNode_11.AddChild(sortEnemiesBySensorLockQualityNode_0);
    sequenceNode_11.AddChild(recordHighestPriorityEnemyAsSensorLockTargetNode_0);
    // The decorator makes the sensor-lock choice optional: "canMove" goes on to
    // "offense___defense" whether or not a target was recorded.
    SuccessDecoratorNode successDecoratorNode_3 = new SuccessDecoratorNode("maybe_sensor_lock",behaviorTree, unit);
    successDecoratorNode_3.AddChild(sequenceNode_11);
    // This is the first choice in "offense___defense". An overheated unit braces only if a random
    // roll beats the Float_BraceWhenOverheatedPercentage behavior variable and no hostile is
    // behind it. If any of those checks fails, the offensive branch is tried next.
    IsOverheatedNode isOverheatedNode_0 = new IsOverheatedNode("isOverheated0000",behaviorTree, unit);
    RandomPercentageLessThanBVNode randomPercentageLessThanBVNode_0 = new RandomPercentageLessThanBVNode("randomPercentageLessThanBV0000",behaviorTree, unit, BehaviorVariableName.Float_BraceWhenOverheatedPercentage);
    AnyHostileBehindMeNode anyHostileBehindMeNode_0 = new AnyHostileBehindMeNode("anyHostileBehindMe0000",behaviorTree, unit);
    InverterNode inverterNode_3 = new InverterNode("inverter0002",behaviorTree, unit);
    inverterNode_3.AddChild(anyHostileBehindMeNode_0);
    BraceNode braceNode_0 = new BraceNode("brace0000",behaviorTree, unit);
    SequenceNode sequenceNode_12 = new SequenceNode("if_overheated__maybe_brace",behaviorTree, unit);

    sequenceNode_12.AddChild(isOverheatedNode_0);
    sequenceNode_12.AddChild(randomPercentageLessThanBVNode_0);
    sequenceNode_12.AddChild(inverterNode_3);
    sequenceNode_12.AddChild(braceNode_0);
    // inverterNode_4 makes "offensive_Move" fail at once when Bool_AlwaysDefensiveMood is true,
    // which sends control to "defensive_Move".
    IsBVTrueNode isBVTrueNode_0 = new IsBVTrueNode("isBVTrue0000",behaviorTree, unit, BehaviorVariableName.Bool_AlwaysDefensiveMood);
    InverterNode inverterNode_4 = new InverterNode("inverter0003",behaviorTree, unit);
    inverterNode_4.AddChild(isBVTrueNode_0);
    // selectorNode_1 passes if any one of three conditions holds. Example: a unit without the
    // always-offensive flag but with ranged weapons reaches inverterNode_6. If it is unsteady and
    // the roll succeeds, sequenceNode_13 succeeds, the inverter fails, the selector fails and the
    // unit takes the defensive path.
    IsBVTrueNode isBVTrueNode_1 = new IsBVTrueNode("isBVTrue0001",behaviorTree, unit, BehaviorVariableName.Bool_AlwaysOffensiveMood);
    HasRangedWeaponsNode hasRangedWeaponsNode_0 = new HasRangedWeaponsNode("hasRangedWeapons0000",behaviorTree, unit);
    InverterNode inverterNode_5 = new InverterNode("inverter0004",behaviorTree, unit);
    inverterNode_5.AddChild(hasRangedWeaponsNode_0);
    // The roll comes before IsUnsteadyNode, so a random value is drawn on every evaluation, even
    // for units that are steady.
    RandomPercentageLessThanBVNode randomPercentageLessThanBVNode_1 = new RandomPercentageLessThanBVNode("randomPercentageLessThanBV0001",behaviorTree, unit, BehaviorVariableName.Float_UnsteadyCausesDefensiveMovePercentage);
    IsUnsteadyNode isUnsteadyNode_0 = new IsUnsteadyNode("isUnsteady0000",behaviorTree, unit);
    SequenceNode sequenceNode_13 = new SequenceNode("sequence0002",behaviorTree, unit);

    sequenceNode_13.AddChild(randomPercentageLessThanBVNode_1);
    sequenceNode_13.AddChild(isUnsteadyNode_0);
    InverterNode inverterNode_6 = new InverterNode("inverter0005",behaviorTree, unit);
    inverterNode_6.AddChild(sequenceNode_13);
    SelectorNode selectorNode_1 = new SelectorNode("selector0002",behaviorTree, unit);

    selectorNode_1.AddChild(isBVTrueNode_1);
    selectorNode_1.AddChild(inverterNode_5);
    selectorNode_1.AddChild(inverterNode_6);
    // The Ruthless mood is chosen only when Bool_RuthlessPriorityTargeting is set, the unit was
    // not targeted recently (inverterNode_7), and a priority target exists. SetMoodNode is reached
    // only when all three pass.
    IsBVTrueNode isBVTrueNode_2 = new IsBVTrueNode("isBVTrue0002",behaviorTree, unit, BehaviorVariableName.Bool_RuthlessPriorityTargeting);
    WasTargetedRecentlyNode wasTargetedRecentlyNode_0 = new WasTargetedRecentlyNode("wasTargetedRecently0000",behaviorTree, unit);
    InverterNode inverterNode_7 = new InverterNode("inverter0006",behaviorTree, unit);
    inverterNode_7.AddChild(wasTargetedRecentlyNode_0);
    HasPriorityTargetNode hasPriorityTargetNode_0 = new HasPriorityTargetNode("hasPriorityTarget0000",behaviorTree, unit);
    SetMoodNode setMoodNode_0 = new SetMoodNode("setMood0000",behaviorTree, unit, AIMood.Ruthless);
    SequenceNode sequenceNode_14 = new SequenceNode("sequence0003",behaviorTree, unit);

    sequenceNode_14.AddChild(isBVTrueNode_2);
    sequenceNode_14.AddChild(inverterNode_7);
    sequenceNode_14.AddChild(hasPriorityTargetNode_0);
    sequenceNode_14.AddChild(setMoodNode_0);
    // When the Ruthless branch fails, a recorded sensor-lock target from evalSensorLock selects
    // the SensorLocking mood.
    HasRecordedSensorLockTargetNode hasRecordedSensorLockTargetNode_0 = new HasRecordedSensorLockTargetNode("hasRecordedSensorLockTarget0000",behaviorTree, unit);
    SetMoodNode setMoodNode_1 = new SetMoodNode("setMood0001",behaviorTree, unit, AIMood.SensorLocking);
    SequenceNode sequenceNode_15 = new SequenceNode("sequence0004",behaviorTree, unit);

    sequenceNode_15.AddChild(hasRecordedSensorLockTargetNode_0);
    sequenceNode_15.AddChild(setMoodNode_1);
    // This is the last child of selectorNode_2, so Aggressive is the mood set when neither the
    // Ruthless nor the SensorLocking sequence succeeds.
    SetMoodNode setMoodNode_2 = new SetMoodNode("setMood0002",behaviorTree, unit, AIMood.Aggressive);
    SelectorNode selectorNode_2 = new SelectorNode("selector0003",behaviorTree, unit);

    selectorNode_2.AddChild(sequenceNode_14);
    selectorNode_2.AddChild(sequenceNode_15);
    selectorNode_2.AddChild(setMoodNode_2);
    // The offensive move also needs some way to attack: moving and shooting without overheating,
    // melee, or DFA. The options are tried in that order. If all three fail, "offensive_Move"
    // fails after the mood has already been set.
    CanMoveAndShootWithoutOverheatingNode canMoveAndShootWithoutOverheatingNode_0 = new CanMoveAndShootWithoutOverheatingNode("canMoveAndShootWithoutOverheating0000",behaviorTree, unit);
    CanMeleeHostileTargetsNode canMeleeHostileTargetsNode_0 = new CanMeleeHostileTargetsNode("canMeleeHostileTargets0000",behaviorTree, unit);
    CanDFAHostileTargetsNode canDFAHostileTargetsNode_0 = new CanDFAHostileTargetsNode("canDFAHostileTargets0000",behaviorTree, unit);
    SelectorNode selectorNode_3 = new SelectorNode("selector0004",behaviorTree, unit);

    selectorNode_3.AddChild(canMoveAndShootWithoutOverheatingNode_0);
    selectorNode_3.AddChild(canMeleeHostileTargetsNode_0);
    selectorNode_3.AddChild(canDFAHostileTargetsNode_0);
    // The threat sort is the first step of "aggressive_Movement", so the priority filters below
    // start from a threat-ordered enemy list.
    SortEnemiesByThreatNode sortEnemiesByThreatNode_0 = new SortEnemiesByThreatNode("sortEnemiesByThreat0000",behaviorTree, unit);
    WasTargetedRecentlyNode wasTargetedRecentlyNode_1 = new WasTargetedRecentlyNode("wasTargetedRecently0001",behaviorTree, unit);
    InverterNode inverterNode_8 = new InverterNode("inverter0007",behaviorTree, unit);
    inverterNode_8.AddChild(wasTargetedRecentlyNode_1);
    HasPriorityTargetNode hasPriorityTargetNode_1 = new HasPriorityTargetNode("hasPriorityTarget0001",behaviorTree, unit);
    // The priority-move override runs in this order: not targeted recently, a priority target
    // exists, the Float_PriorityMovePercentage roll, then a switch to the preferred to-hit
    // threshold, then a re-sort by the priority list. The threshold switch and re-sort happen only
    // when all the checks before them pass.
    RandomPercentageLessThanBVNode randomPercentageLessThanBVNode_2 = new RandomPercentageLessThanBVNode("randomPercentageLessThanBV0002",behaviorTree, unit, BehaviorVariableName.Float_PriorityMovePercentage);
    UsePreferredTargetToHitThreshold usePreferredTargetToHitThreshold_0 = new UsePreferredTargetToHitThreshold("usePreferredTargetToHitThreshold0000",behaviorTree, unit);
    SortEnemiesByPriorityListNode sortEnemiesByPriorityListNode_0 = new SortEnemiesByPriorityListNode("sortEnemiesByPriorityList0000",behaviorTree, unit);
    SequenceNode sequenceNode_16 = new SequenceNode("sequence0006",behaviorTree, unit);

    sequenceNode_16.AddChild(inverterNode_8);
    sequenceNode_16.AddChild(hasPriorityTargetNode_1);
    sequenceNode_16.AddChild(randomPercentageLessThanBVNode_2);
    sequenceNode_16.AddChild(usePreferredTargetToHitThreshold_0);
    sequenceNode_16.AddChild(sortEnemiesByPriorityListNode_0);
    // These are the fallbacks inside "priorityMove". If the override fails,
    // MaybeFilterOutPriorityTargetsNode is tried, then FilterKeepingRecentAttackersNode.
    // SucceedNode is last, so the selector does not stop sequenceNode_53 even when no filter
    // applies.
    MaybeFilterOutPriorityTargetsNode maybeFilterOutPriorityTargetsNode_0 = new MaybeFilterOutPriorityTargetsNode("maybeFilterOutPriorityTargets0000",behaviorTree, unit);
    FilterKeepingRecentAttackersNode filterKeepingRecentAttackersNode_0 = new FilterKeepingRecentAttackersNode("filterKeepingRecentAttackers0000",behaviorTree, unit);
    SucceedNode succeedNode_0 = new SucceedNode("succeed0000",behaviorTree, unit);
    SelectorNode selectorNode_4 = new SelectorNode("priorityMove",behaviorTree, unit);

    selectorNode_4.AddChild(sequenceNode_16);
    selectorNode_4.AddChild(maybeFilterOutPriorityTargetsNode_0);
    selectorNode_4.AddChild(filterKeepingRecentAttackersNode_0);
    selectorNode_4.AddChild(succeedNode_0);
    // UseNormalToHitThreshold runs right after "priorityMove", so the movement steps below use the
    // normal threshold. This holds even if the priority override set the preferred threshold a
    // moment earlier.
    UseNormalToHitThreshold useNormalToHitThreshold_0 = new UseNormalToHitThreshold("useNormalToHitThreshold0000",behaviorTree, unit);
    ClearMoveCandidatesNode clearMoveCandidatesNode_0 = new ClearMoveCandidatesNode("clearMoveCandidates0000",behaviorTree, unit);
    // The no-LOF flag is reset to false before the test, so a value left over from an earlier
    // evaluation cannot leak through if the test finds line of fire.
    SetNoLOFToHostilesCacheNode setNoLOFToHostilesCacheNode_0 = new SetNoLOFToHostilesCacheNode("setNoLOFToHostilesCache0000",behaviorTree, unit, false);
    // "simple_LOF" is used when Bool_SimpleShortRangeLOF is true: one check for LOF to any hostile
    // from any reachable location.
    IsBVTrueNode isBVTrueNode_3 = new IsBVTrueNode("isBVTrue0003",behaviorTree, unit, BehaviorVariableName.Bool_SimpleShortRangeLOF);
    HasLOFToAnyHostileFromReachableLocationsNode hasLOFToAnyHostileFromReachableLocationsNode_0 = new HasLOFToAnyHostileFromReachableLocationsNode("hasLOFToAnyHostileFromReachableLocations0000",behaviorTree, unit);
    SequenceNode sequenceNode_17 = new SequenceNode("simple_LOF",behaviorTree, unit);

    sequenceNode_17.AddChild(isBVTrueNode_3);
    sequenceNode_17.AddChild(hasLOFToAnyHostileFromReachableLocationsNode_0);
    // "not_simple_LOF" starts with the same behavior variable inverted, so exactly one of the two
    // sequences gets past its first child. It then requires a hostile in weapon range and direct
    // LOF from a reachable location.
    IsBVTrueNode isBVTrueNode_4 = new IsBVTrueNode("isBVTrue0004",behaviorTree, unit, BehaviorVariableName.Bool_SimpleShortRangeLOF);
    InverterNode inverterNode_9 = new InverterNode("inverter0008",behaviorTree, unit);
    inverterNode_9.AddChild(isBVTrueNode_4);
    AreAnyHostilesInWeaponRangeNode areAnyHostilesInWeaponRangeNode_0 = new AreAnyHostilesInWeaponRangeNode("areAnyHostilesInWeaponRange0000",behaviorTree, unit);
    HasDirectLOFToAnyHostileFromReachableLocationsNode hasDirectLOFToAnyHostileFromReachableLocationsNode_0 = new HasDirectLOFToAnyHostileFromReachableLocationsNode("hasDirectLOFToAnyHostileFromReachableLocations0000",behaviorTree, unit);
    SequenceNode sequenceNode_18 = new SequenceNode("not_simple_LOF",behaviorTree, unit);

    sequenceNode_18.AddChild(inverterNode_9);
    sequenceNode_18.AddChild(areAnyHostilesInWeaponRangeNode_0);
    sequenceNode_18.AddChild(hasDirectLOFToAnyHostileFromReachableLocationsNode_0);
    SelectorNode selectorNode_5 = new SelectorNode("selector0005",behaviorTree, unit);

    selectorNode_5.AddChild(sequenceNode_17);
    selectorNode_5.AddChild(sequenceNode_18);
    // The inverter turns "some LOF found" into failure. Example: simple mode is on and LOF is
    // found, so selectorNode_5 succeeds, this inverter fails, and sequenceNode_19 stops before
    // setNoLOFToHostilesCacheNode_1. The flag stays false. If no LOF is found, the flag is set to
    // true.
    InverterNode inverterNode_10 = new InverterNode("no_LOF_to_hostiles_in_range",behaviorTree, unit);
    inverterNode_10.AddChild(selectorNode_5);
    SetNoLOFToHostilesCacheNode setNoLOFToHostilesCacheNode_1 = new SetNoLOFToHostilesCacheNode("setNoLOFToHostilesCache0001",behaviorTree, unit, true);
    SequenceNode sequenceNode_19 = new SequenceNode("sequence0007",behaviorTree, unit);

    sequenceNode_19.AddChild(setNoLOFToHostilesCacheNode_0);
    sequenceNode_19.AddChild(inverterNode_10);
    sequenceNode_19.AddChild(setNoLOFToHostilesCacheNode_1);
    // This wrapper stops the expected "LOF found" failure from ending sequenceNode_53. The flag is
    // set before selectorNode_17 runs, and the Bool_NoLOFToHostiles checks in the move branches
    // come after it.
    SuccessDecoratorNode successDecoratorNode_4 = new SuccessDecoratorNode("successDecorator0002",behaviorTree, unit);
    successDecoratorNode_4.AddChild(sequenceNode_19);
    // "move_out_of_nook" applies only in urban biomes with Bool_IsNavigatingNook set. It clears
    // the nook state, then continues only while Bool_NoLOFToHostiles is true. It sets nook
    // navigation again and generates forced moves toward distant hostiles. Example: if there is
    // LOF, the sequence stops after the clear, so nook navigation is left off.
    IsUrbanBiomeNode isUrbanBiomeNode_0 = new IsUrbanBiomeNode("isUrbanBiome0000",behaviorTree, unit);
    IsBVTrueNode isBVTrueNode_5 = new IsBVTrueNode("isBVTrue0005",behaviorTree, unit, BehaviorVariableName.Bool_IsNavigatingNook);
    SetNavigatingNookNode setNavigatingNookNode_0 = new SetNavigatingNookNode("setNavigatingNook0000",behaviorTree, unit, false);
    IsBVTrueNode isBVTrueNode_6 = new IsBVTrueNode("isBVTrue0006",behaviorTree, unit, BehaviorVariableName.Bool_NoLOFToHostiles);
    SetNavigatingNookNode setNavigatingNookNode_1 = new SetNavigatingNookNode("setNavigatingNook0001",behaviorTree, unit, true);
    GenerateForcedNormalMoveTowardDistantHostileCandidatesNode generateForcedNormalMoveTowardDistantHostileCandidatesNode_0 = new GenerateForcedNormalMoveTowardDistantHostileCandidatesNode("generateForcedNormalMoveTowardDistantHostileCandidates0000",behaviorTree, unit);
    HighestMoveCandidateIsStationaryNode highestMoveCandidateIsStationaryNode_0 = new HighestMoveCandidateIsStationaryNode("highestMoveCandidateIsStationary0000",behaviorTree, unit);
    InverterNode inverterNode_11 = new InverterNode("inverter0009",behaviorTree, unit);
    inverterNode_11.AddChild(highestMoveCandidateIsStationaryNode_0);
    // The move is issued only if the best candidate is not stationary (inverterNode_11), so this
    // branch never spends the turn standing still. It passes false as the final argument, like the
    // other move-toward-combat moves. The final fallback move and the defensive move pass true.
    MoveTowardsHighestPriorityMoveCandidateNode moveTowardsHighestPriorityMoveCandidateNode_0 = new MoveTowardsHighestPriorityMoveCandidateNode("moveTowardsHighestPriorityMoveCandidate0000",behaviorTree, unit, false);
    SequenceNode sequenceNode_20 = new SequenceNode("move_out_of_nook",behaviorTree, unit);

    sequenceNode_20.AddChild(isUrbanBiomeNode_0);
    sequenceNode_20.AddChild(isBVTrueNode_5);
    sequenceNode_20.AddChild(setNavigatingNookNode_0);
    sequenceNode_20.AddChild(isBVTrueNode_6);
    sequenceNode_20.AddChild(setNavigatingNookNode_1);
    sequenceNode_20.AddChild(generateForcedNormalMoveTowardDistantHostileCandidatesNode_0);
    sequenceNode_20.AddChild(inverterNode_11);
    sequenceNode_20.AddChild(moveTowardsHighestPriorityMoveCandidateNode_0);
    // "move_towards_combat" is tried only while Bool_NoLOFToHostiles is true. When some LOF
    // exists, selectorNode_17 goes straight to the candidate-scoring branch.
    IsBVTrueNode isBVTrueNode_7 = new IsBVTrueNode("isBVTrue0007",behaviorTree, unit, BehaviorVariableName.Bool_NoLOFToHostiles);
    IsInterleavedNode isInterleavedNode_0 = new IsInterleavedNode("isInterleaved0000",behaviorTree, unit);
    InverterNode inverterNode_12 = new InverterNode("inverter0010",behaviorTree, unit);
    inverterNode_12.AddChild(isInterleavedNode_0);
    // A recorded sensor-lock target is used before moving, but only when the unit is not
    // interleaved. The lock is then cleared. The whole step is wrapped, so it never blocks the
    // move that follows.
    HasRecordedSensorLockTargetNode hasRecordedSensorLockTargetNode_1 = new HasRecordedSensorLockTargetNode("hasRecordedSensorLockTarget0001",behaviorTree, unit);
    SensorLockRecordedSensorLockTargetNode sensorLockRecordedSensorLockTargetNode_0 = new SensorLockRecordedSensorLockTargetNode("sensorLockRecordedSensorLockTarget0000",behaviorTree, unit);
    ClearSensorLockNode clearSensorLockNode_2 = new ClearSensorLockNode("clearSensorLock0002",behaviorTree, unit);
    SequenceNode sequenceNode_21 = new SequenceNode("sequence0008",behaviorTree, unit);

    sequenceNode_21.AddChild(inverterNode_12);
    sequenceNode_21.AddChild(hasRecordedSensorLockTargetNode_1);
    sequenceNode_21.AddChild(sensorLockRecordedSensorLockTargetNode_0);
    sequenceNode_21.AddChild(clearSensorLockNode_2);
    SuccessDecoratorNode successDecoratorNode_5 = new SuccessDecoratorNode("successDecorator0003",behaviorTree, unit);
    successDecoratorNode_5.AddChild(sequenceNode_21);
    // Sprinting toward combat needs sprint to be available, no detected hostile within weapon
    // range plus sprint distance (inverterNode_13), and no recorded sensor-lock target
    // (inverterNode_14). If a target is in reach or a lock is pending, control falls through to
    // "normal_move_towards_combat".
    IsSprintAvailableForUnitNode isSprintAvailableForUnitNode_0 = new IsSprintAvailableForUnitNode("sprintAvailable0000",behaviorTree, unit);
    AreAnyDetectedHostilesInWeaponRangePlusSprintDistanceNode areAnyDetectedHostilesInWeaponRangePlusSprintDistanceNode_0 = new AreAnyDetectedHostilesInWeaponRangePlusSprintDistanceNode("areAnyDetectedHostilesInWeaponRangePlusSprintDistance0000",behaviorTree, unit);
    InverterNode inverterNode_13 = new InverterNode("inverter0011",behaviorTree, unit);
    inverterNode_13.AddChild(areAnyDetectedHostilesInWeaponRangePlusSprintDistanceNode_0);
    HasRecordedSensorLockTargetNode hasRecordedSensorLockTargetNode_2 = new HasRecordedSensorLockTargetNode("hasRecordedSensorLockTarget0002",behaviorTree, unit);
    InverterNode inverterNode_14 = new InverterNode("inverter0012",behaviorTree, unit);
    inverterNode_14.AddChild(hasRecordedSensorLockTargetNode_2);
    // Each sprint option clears candidates before generating its own, so candidates from the other
    // option cannot mix in. Distant hostiles are tried first. Moving toward teammates is used only
    // if that sequence fails, for example when its best candidate is stationary.
    ClearMoveCandidatesNode clearMoveCandidatesNode_1 = new ClearMoveCandidatesNode("clearMoveCandidates0001",behaviorTree, unit);
    GenerateSprintMoveTowardDistantHostileCandidatesNode generateSprintMoveTowardDistantHostileCandidatesNode_0 = new GenerateSprintMoveTowardDistantHostileCandidatesNode("generateSprintMoveTowardDistantHostileCandidates0000",behaviorTree, unit);
    HighestMoveCandidateIsStationaryNode highestMoveCandidateIsStationaryNode_1 = new HighestMoveCandidateIsStationaryNode("highestMoveCandidateIsStationary0001",behaviorTree, unit);
    InverterNode inverterNode_15 = new InverterNode("inverter0013",behaviorTree, unit);
    inverterNode_15.AddChild(highestMoveCandidateIsStationaryNode_1);
    MoveTowardsHighestPriorityMoveCandidateNode moveTowardsHighestPriorityMoveCandidateNode_1 = new MoveTowardsHighestPriorityMoveCandidateNode("moveTowardsHighestPriorityMoveCandidate0001",behaviorTree, unit, false);
    SequenceNode sequenceNode_22 = new SequenceNode("sequence0009",behaviorTree, unit);

    sequenceNode_22.AddChild(clearMoveCandidatesNode_1);
    sequenceNode_22.AddChild(generateSprintMoveTowardDistantHostileCandidatesNode_0);
    sequenceNode_22.AddChild(inverterNode_15);
    sequenceNode_22.AddChild(moveTowardsHighestPriorityMoveCandidateNode_1);
    ClearMoveCandidatesNode clearMoveCandidatesNode_2 = new ClearMoveCandidatesNode("clearMoveCandidates0002",behaviorTree, unit);
    GenerateSprintMoveTowardTeammatesCandidatesNode generateSprintMoveTowardTeammatesCandidatesNode_0 = new GenerateSprintMoveTowardTeammatesCandidatesNode("generateSprintMoveTowardTeammatesCandidates0000",behaviorTree, unit);
    HighestMoveCandidateIsStationaryNode highestMoveCandidateIsStationaryNode_2 = new HighestMoveCandidateIsStationaryNode("highestMoveCandidateIsStationary0002",behaviorTree, unit);
    InverterNode inverterNode_16 = new InverterNode("inverter0014",behaviorTree, unit);
    inverterNode_16.AddChild(highestMoveCandidateIsStationaryNode_2);
    MoveTowardsHighestPriorityMoveCandidateNode moveTowardsHighestPriorityMoveCandidateNode_2 = new MoveTowardsHighestPriorityMoveCandidateNode("moveTowardsHighestPriorityMoveCandidate0002",behaviorTree, unit, false);
    SequenceNode sequenceNode_23 = new SequenceNode("sequence0010",behaviorTree, unit);

    sequenceNode_23.AddChild(clearMoveCandidatesNode_2);
    sequenceNode_23.AddChild(generateSprintMoveTowardTeammatesCandidatesNode_0);
    sequenceNode_23.AddChild(inverterNode_16);
    sequenceNode_23.AddChild(moveTowardsHighestPriorityMoveCandidateNode_2);
    SelectorNode selectorNode_6 = new SelectorNode("selector0008",behaviorTree, unit);

    selectorNode_6.AddChild(sequenceNode_22);
    selectorNode_6.AddChild(sequenceNode_23);
    SequenceNode sequenceNode_24 = new SequenceNode("sprint_towards_combat",behaviorTree, unit);

    sequenceNode_24.AddChild(isSprintAvailableForUnitNode_0);
    sequenceNode_24.AddChild(inverterNode_13);
    sequenceNode_24.AddChild(inverterNode_14);
    sequenceNode_24.AddChild(selectorNode_6);
    // The normal move clears the candidates and then fills them through selectorNode_7. A forced,
    // nook-flagged generation is used only if the ordinary generation toward distant hostiles
    // fails.
    ClearMoveCandidatesNode clearMoveCandidatesNode_3 = new ClearMoveCandidatesNode("clearMoveCandidates0003",behaviorTree, unit);
    GenerateNormalMoveTowardDistantHostileCandidatesNode generateNormalMoveTowardDistantHostileCandidatesNode_0 = new GenerateNormalMoveTowardDistantHostileCandidatesNode("generateNormalMoveTowardDistantHostileCandidates0000",behaviorTree, unit);
    // The forced fallback is allowed only in urban biomes and when IsInMinWeaponRange passes.
    // SetNavigatingNookNode with true runs before the forced generation, so the nook flag is set
    // even if that generation then fails.
    IsUrbanBiomeNode isUrbanBiomeNode_1 = new IsUrbanBiomeNode("isUrbanBiome0001",behaviorTree, unit);
    IsInMinWeaponRange isInMinWeaponRange_0 = new IsInMinWeaponRange("isInMinWeaponRange0000",behaviorTree, unit);
    SetNavigatingNookNode setNavigatingNookNode_2 = new SetNavigatingNookNode("setNavigatingNook0002",behaviorTree, unit, true);
    GenerateForcedNormalMoveTowardDistantHostileCandidatesNode generateForcedNormalMoveTowardDistantHostileCandidatesNode_1 = new GenerateForcedNormalMoveTowardDistantHostileCandidatesNode("generateForcedNormalMoveTowardDistantHostileCandidates0001",behaviorTree, unit);
    SequenceNode sequenceNode_25 = new SequenceNode("sequence0012",behaviorTree, unit);

    sequenceNode_25.AddChild(isUrbanBiomeNode_1);
    sequenceNode_25.AddChild(isInMinWeaponRange_0);
    sequenceNode_25.AddChild(setNavigatingNookNode_2);
    sequenceNode_25.AddChild(generateForcedNormalMoveTowardDistantHostileCandidatesNode_1);
    SelectorNode selectorNode_7 = new SelectorNode("selector0010",behaviorTree, unit);

    selectorNode_7.AddChild(generateNormalMoveTowardDistantHostileCandidatesNode_0);
    selectorNode_7.AddChild(sequenceNode_25);
    HighestMoveCandidateIsStationaryNode highestMoveCandidateIsStationaryNode_3 = new HighestMoveCandidateIsStationaryNode("highestMoveCandidateIsStationary0003",behaviorTree, unit);
    InverterNode inverterNode_17 = new InverterNode("inverter0015",behaviorTree, unit);
    inverterNode_17.AddChild(highestMoveCandidateIsStationaryNode_3);
    MoveTowardsHighestPriorityMoveCandidateNode moveTowardsHighestPriorityMoveCandidateNode_3 = new MoveTowardsHighestPriorityMoveCandidateNode("moveTowardsHighestPriorityMoveCandidate0003",behaviorTree, unit, false);
    SequenceNode sequenceNode_26 = new SequenceNode("sequence0011",behaviorTree, unit);

    sequenceNode_26.AddChild(clearMoveCandidatesNode_3);
    sequenceNode_26.AddChild(selectorNode_7);
    sequenceNode_26.AddChild(inverterNode_17);
    sequenceNode_26.AddChild(moveTowardsHighestPriorityMoveCandidateNode_3);
    // This is the last resort when moving toward hostiles produced no non-stationary best
    // candidate: move toward teammates with normal movement, again starting from cleared
    // candidates.
    ClearMoveCandidatesNode clearMoveCandidatesNode_4 = new ClearMoveCandidatesNode("clearMoveCandidates0004",behaviorTree, unit);
    GenerateNormalMoveTowardTeammatesCandidatesNode generateNormalMoveTowardTeammatesCandidatesNode_0 = new GenerateNormalMoveTowardTeammatesCandidatesNode("generateNormalMoveTowardTeammatesCandidates0000",behaviorTree, unit);
    HighestMoveCandidateIsStationaryNode highestMoveCandidateIsStationaryNode_4 = new HighestMoveCandidateIsStationaryNode("highestMoveCandidateIsStationary0004",behaviorTree, unit);
    InverterNode inverterNode_18 = new InverterNode("inverter0016",behaviorTree, unit);
    inverterNode_18.AddChild(highestMoveCandidateIsStationaryNode_4);
    MoveTowardsHighestPriorityMoveCandidateNode moveTowardsHighestPriorityMoveCandidateNode_4 = new MoveTowardsHighestPriorityMoveCandidateNode("moveTowardsHighestPriorityMoveCandidate0004",behaviorTree, unit, false);
    SequenceNode sequenceNode_27 = new SequenceNode("sequence0013",behaviorTree, unit);

    sequenceNode_27.AddChild(clearMoveCandidatesNode_4);
    sequenceNode_27.AddChild(generateNormalMoveTowardTeammatesCandidatesNode_0);
    sequenceNode_27.AddChild(inverterNode_18);
    sequenceNode_27.AddChild(moveTowardsHighestPriorityMoveCandidateNode_4);
    SelectorNode selectorNode_8 = new SelectorNode("selector0009",behaviorTree, unit);

    selectorNode_8.AddChild(sequenceNode_26);
    selectorNode_8.AddChild(sequenceNode_27);
    // This sequence has a single child, so its result is simply that of selectorNode_8.
    SequenceNode sequenceNode_28 = new SequenceNode("normal_move_towards_combat",behaviorTree, unit);

    sequenceNode_28.AddChild(selectorNode_8);
    SelectorNode selectorNode_9 = new SelectorNode("selector0007",behaviorTree, unit);

    selectorNode_9.AddChild(sequenceNode_24);
    selectorNode_9.AddChild(sequenceNode_28);
    SequenceNode sequenceNode_29 = new SequenceNode("move_towards_combat",behaviorTree, unit);

    sequenceNode_29.AddChild(isBVTrueNode_7);
    sequenceNode_29.AddChild(successDecoratorNode_5);
    sequenceNode_29.AddChild(selectorNode_9);
    // Forward and reverse generation are direct children of sequenceNode_52. If either one fails,
    // candidate scoring stops before any attack or move is chosen.
    GenerateForwardMoveCandidatesNode generateForwardMoveCandidatesNode_0 = new GenerateForwardMoveCandidatesNode("generateForwardMoveCandidates0000",behaviorTree, unit);
    GenerateReverseMoveCandidatesNode generateReverseMoveCandidatesNode_0 = new GenerateReverseMoveCandidatesNode("generateReverseMoveCandidates0000",behaviorTree, unit);
    // Melee candidates are added only when Bool_AllowAttack is set and CanMeleeHostileTargetsNode
    // passes. The wrapper makes this step optional for the pipeline.
    IsBVTrueNode isBVTrueNode_8 = new IsBVTrueNode("isBVTrue0008",behaviorTree, unit, BehaviorVariableName.Bool_AllowAttack);
    CanMeleeHostileTargetsNode canMeleeHostileTargetsNode_1 = new CanMeleeHostileTargetsNode("canMeleeHostileTargets0001",behaviorTree, unit);
    GenerateMeleeMoveCandidatesNode generateMeleeMoveCandidatesNode_0 = new GenerateMeleeMoveCandidatesNode("generateMeleeMoveCandidates0000",behaviorTree, unit);
    SequenceNode sequenceNode_30 = new SequenceNode("sequence0015",behaviorTree, unit);

    sequenceNode_30.AddChild(isBVTrueNode_8);
    sequenceNode_30.AddChild(canMeleeHostileTargetsNode_1);
    sequenceNode_30.AddChild(generateMeleeMoveCandidatesNode_0);
    SuccessDecoratorNode successDecoratorNode_6 = new SuccessDecoratorNode("successDecorator0004",behaviorTree, unit);
    successDecoratorNode_6.AddChild(sequenceNode_30);
    // Jump candidates are generated only when the unit is not overheated. The decorator keeps an
    // overheated unit's pipeline going with only its other candidates.
    IsOverheatedNode isOverheatedNode_1 = new IsOverheatedNode("isOverheated0001",behaviorTree, unit);
    InverterNode inverterNode_19 = new InverterNode("inverter0017",behaviorTree, unit);
    inverterNode_19.AddChild(isOverheatedNode_1);
    GenerateJumpMoveCandidatesNode generateJumpMoveCandidatesNode_0 = new GenerateJumpMoveCandidatesNode("generateJumpMoveCandidates0000",behaviorTree, unit);
    SequenceNode sequenceNode_31 = new SequenceNode("sequence0016",behaviorTree, unit);

    sequenceNode_31.AddChild(inverterNode_19);
    sequenceNode_31.AddChild(generateJumpMoveCandidatesNode_0);
    SuccessDecoratorNode successDecoratorNode_7 = new SuccessDecoratorNode("successDecorator0005",behaviorTree, unit);
    successDecoratorNode_7.AddChild(sequenceNode_31);
    // Stationary candidates are a required step, unlike jump and melee. Their generation must
    // succeed for the pipeline to reach the heat filter and the action selector.
    GenerateStationaryMoveCandidatesNode generateStationaryMoveCandidatesNode_0 = new GenerateStationaryMoveCandidatesNode("generateStationaryMoveCandidates0000",behaviorTree, unit);
    // Sprint candidates are left out while a sensor-lock target is recorded (inverterNode_20).
    // This step is optional, so failing sprint checks only removes these candidates.
    IsSprintAvailableForUnitNode isSprintAvailableForUnitNode_1 = new IsSprintAvailableForUnitNode("sprintAvailable0001",behaviorTree, unit);
    HasRecordedSensorLockTargetNode hasRecordedSensorLockTargetNode_3 = new HasRecordedSensorLockTargetNode("hasRecordedSensorLockTarget0003",behaviorTree, unit);
    InverterNode inverterNode_20 = new InverterNode("inverter0018",behaviorTree, unit);
    inverterNode_20.AddChild(hasRecordedSensorLockTargetNode_3);
    GenerateSprintMoveCandidatesNode generateSprintMoveCandidatesNode_0 = new GenerateSprintMoveCandidatesNode("generateSprintMoveCandidates0000",behaviorTree, unit);
    SequenceNode sequenceNode_32 = new SequenceNode("sequence0017",behaviorTree, unit);

    sequenceNode_32.AddChild(isSprintAvailableForUnitNode_1);
    sequenceNode_32.AddChild(inverterNode_20);
    sequenceNode_32.AddChild(generateSprintMoveCandidatesNode_0);
    SuccessDecoratorNode successDecoratorNode_8 = new SuccessDecoratorNode("successDecorator0006",behaviorTree, unit);
    successDecoratorNode_8.AddChild(sequenceNode_32);
    // With a recorded lock target, FilterNonSensorLockMovesNode runs on the pool. It comes after
    // every generator, so it sees all the candidates created above.
    HasRecordedSensorLockTargetNode hasRecordedSensorLockTargetNode_4 = new HasRecordedSensorLockTargetNode("hasRecordedSensorLockTarget0004",behaviorTree, unit);
    FilterNonSensorLockMovesNode filterNonSensorLockMovesNode_0 = new FilterNonSensorLockMovesNode("filterNonSensorLockMoves0000",behaviorTree, unit);
    SequenceNode sequenceNode_33 = new SequenceNode("sequence0018",behaviorTree, unit);

    sequenceNode_33.AddChild(hasRecordedSensorLockTargetNode_4);
    sequenceNode_33.AddChild(filterNonSensorLockMovesNode_0);
    SuccessDecoratorNode successDecoratorNode_9 = new SuccessDecoratorNode("successDecorator0007",behaviorTree, unit);
    successDecoratorNode_9.AddChild(sequenceNode_33);
    // When ruthless priority targeting is active and some reachable location has LOF,
    // FilterOutNonLOFMovesNode runs on the candidates. Requiring LOF to exist first keeps the
    // filter from being applied when no reachable location has LOF.
    IsBVTrueNode isBVTrueNode_9 = new IsBVTrueNode("isBVTrue0009",behaviorTree, unit, BehaviorVariableName.Bool_RuthlessPriorityTargeting);
    WasTargetedRecentlyNode wasTargetedRecentlyNode_2 = new WasTargetedRecentlyNode("wasTargetedRecently0002",behaviorTree, unit);
    InverterNode inverterNode_21 = new InverterNode("inverter0019",behaviorTree, unit);
    inverterNode_21.AddChild(wasTargetedRecentlyNode_2);
    HasPriorityTargetNode hasPriorityTargetNode_2 = new HasPriorityTargetNode("hasPriorityTarget0002",behaviorTree, unit);
    HasLOFToAnyHostileFromReachableLocationsNode hasLOFToAnyHostileFromReachableLocationsNode_1 = new HasLOFToAnyHostileFromReachableLocationsNode("hasLOFToAnyHostileFromReachableLocations0001",behaviorTree, unit);
    FilterOutNonLOFMovesNode filterOutNonLOFMovesNode_0 = new FilterOutNonLOFMovesNode("filterOutNonLOFMoves0000",behaviorTree, unit);
    SequenceNode sequenceNode_34 = new SequenceNode("sequence0019",behaviorTree, unit);

    sequenceNode_34.AddChild(isBVTrueNode_9);
    sequenceNode_34.AddChild(inverterNode_21);
    sequenceNode_34.AddChild(hasPriorityTargetNode_2);
    sequenceNode_34.AddChild(hasLOFToAnyHostileFromReachableLocationsNode_1);
    sequenceNode_34.AddChild(filterOutNonLOFMovesNode_0);
    SuccessDecoratorNode successDecoratorNode_10 = new SuccessDecoratorNode("if_priority_targeting__remove_non_LOF_move_candidates",behaviorTree, unit);
    successDecoratorNode_10.AddChild(sequenceNode_34);
    // FilterMovesForHeatNode is a required step, placed after every other filter and before
    // sorting. If it fails, sequenceNode_52 fails and the unit takes no action from this branch.
    FilterMovesForHeatNode filterMovesForHeatNode_0 = new FilterMovesForHeatNode("filterMovesForHeat0000",behaviorTree, unit);
    // Sorting by the influence map happens only if candidates remain, and it is wrapped so an
    // empty pool still reaches selectorNode_16. There, "brace_if_no_moves" handles the empty case.
    HasMoveCandidatesNode hasMoveCandidatesNode_0 = new HasMoveCandidatesNode("hasMoveCandidates0000",behaviorTree, unit);
    SortMoveCandidatesByInfMapNode sortMoveCandidatesByInfMapNode_0 = new SortMoveCandidatesByInfMapNode("sortMoveCandidatesByInfMap0000",behaviorTree, unit);
    SequenceNode sequenceNode_35 = new SequenceNode("sequence0020",behaviorTree, unit);

    sequenceNode_35.AddChild(hasMoveCandidatesNode_0);
    sequenceNode_35.AddChild(sortMoveCandidatesByInfMapNode_0);
    SuccessDecoratorNode successDecoratorNode_11 = new SuccessDecoratorNode("successDecorator0008",behaviorTree, unit);
    successDecoratorNode_11.AddChild(sequenceNode_35);
    // The reckless option needs the skill, LOS to a hostile, Bool_AllowAttack, an attack still
    // available, and a Float_UseRecklessSkillPercentageChance roll. Only then is the ECM-aware
    // shot below attempted.
    HasRecklessSkillNode hasRecklessSkillNode_0 = new HasRecklessSkillNode("hasRecklessSkill0000",behaviorTree, unit);
    HasLOSToAnyHostileNode hasLOSToAnyHostileNode_0 = new HasLOSToAnyHostileNode("hasLOSToAnyHostile0000",behaviorTree, unit);
    IsBVTrueNode isBVTrueNode_10 = new IsBVTrueNode("isBVTrue0010",behaviorTree, unit, BehaviorVariableName.Bool_AllowAttack);
    IsAttackAvailableForUnitNode isAttackAvailableForUnitNode_0 = new IsAttackAvailableForUnitNode("attackAvailable0000",behaviorTree, unit);
    RandomPercentageLessThanBVNode randomPercentageLessThanBVNode_3 = new RandomPercentageLessThanBVNode("randomPercentageLessThanBV0003",behaviorTree, unit, BehaviorVariableName.Float_UseRecklessSkillPercentageChance);
    // Every shoot or stationary-attack branch uses the same ECM pattern. Example: the unit is
    // ghosted and lacks the minimum stealth pips, and CanDoSignificantDamageWhileGhostedNode
    // fails. Then selectorNode_10 fails, sequenceNode_38 fails, and inverterNode_22 fails because
    // the unit is ghosted. So "reckless_skill" fails and the unit does not fire from it.
    HasECMGhostedStateNode hasECMGhostedStateNode_0 = new HasECMGhostedStateNode("hasECMGhostState0000",behaviorTree, unit);
    HasMinimumStealthPipsNode hasMinimumStealthPipsNode_0 = new HasMinimumStealthPipsNode("hasMinimumStealthPips0000",behaviorTree, unit);
    ShootAtHighestPriorityEnemyNode shootAtHighestPriorityEnemyNode_0 = new ShootAtHighestPriorityEnemyNode("shootAtHighestPriorityEnemy0000",behaviorTree, unit);
    SequenceNode sequenceNode_36 = new SequenceNode("sequence0022",behaviorTree, unit);

    sequenceNode_36.AddChild(hasMinimumStealthPipsNode_0);
    sequenceNode_36.AddChild(shootAtHighestPriorityEnemyNode_0);
    CanDoSignificantDamageWhileGhostedNode canDoSignificantDamageWhileGhostedNode_0 = new CanDoSignificantDamageWhileGhostedNode("canDoSignificantWhileGhostedDamage0000",behaviorTree, unit);
    ShootAtHighestPriorityEnemyNode shootAtHighestPriorityEnemyNode_1 = new ShootAtHighestPriorityEnemyNode("shootAtHighestPriorityEnemy0001",behaviorTree, unit);
    SequenceNode sequenceNode_37 = new SequenceNode("sequence0023",behaviorTree, unit);

    sequenceNode_37.AddChild(canDoSignificantDamageWhileGhostedNode_0);
    sequenceNode_37.AddChild(shootAtHighestPriorityEnemyNode_1);
    SelectorNode selectorNode_10 = new SelectorNode("selector0013",behaviorTree, unit);

    selectorNode_10.AddChild(sequenceNode_36);
    selectorNode_10.AddChild(sequenceNode_37);
    SequenceNode sequenceNode_38 = new SequenceNode("sequence0021",behaviorTree, unit);

    sequenceNode_38.AddChild(hasECMGhostedStateNode_0);
    sequenceNode_38.AddChild(selectorNode_10);
    HasECMGhostedStateNode hasECMGhostedStateNode_1 = new HasECMGhostedStateNode("hasECMGhostState0001",behaviorTree, unit);
    InverterNode inverterNode_22 = new InverterNode("inverter0020",behaviorTree, unit);
    inverterNode_22.AddChild(hasECMGhostedStateNode_1);
    ShootAtHighestPriorityEnemyNode shootAtHighestPriorityEnemyNode_2 = new ShootAtHighestPriorityEnemyNode("shootAtHighestPriorityEnemy0002",behaviorTree, unit);
    SequenceNode sequenceNode_39 = new SequenceNode("sequence0024",behaviorTree, unit);

    sequenceNode_39.AddChild(inverterNode_22);
    sequenceNode_39.AddChild(shootAtHighestPriorityEnemyNode_2);
    SelectorNode selectorNode_11 = new SelectorNode("selector0012",behaviorTree, unit);

    selectorNode_11.AddChild(sequenceNode_38);
    selectorNode_11.AddChild(sequenceNode_39);
    SequenceNode sequenceNode_40 = new SequenceNode("reckless_skill",behaviorTree, unit);

    sequenceNode_40.AddChild(hasRecklessSkillNode_0);
    sequenceNode_40.AddChild(hasLOSToAnyHostileNode_0);
    sequenceNode_40.AddChild(isBVTrueNode_10);
    sequenceNode_40.AddChild(isAttackAvailableForUnitNode_0);
    sequenceNode_40.AddChild(randomPercentageLessThanBVNode_3);
    sequenceNode_40.AddChild(selectorNode_11);
    // Bulwark is tried only when reckless fails. It needs the skill, attack permission, an
    // available attack, Bool_UseBulwarkActions, ideal range, direct LOF, and a stationary move
    // within the bulwark threshold. It then makes the same ECM-aware choice, using
    // ExecuteStationaryAttackNode.
    HasBulwarkSkillNode hasBulwarkSkillNode_0 = new HasBulwarkSkillNode("hasBulwarkSkill0000",behaviorTree, unit);
    IsBVTrueNode isBVTrueNode_11 = new IsBVTrueNode("isBVTrue0011",behaviorTree, unit, BehaviorVariableName.Bool_AllowAttack);
    IsAttackAvailableForUnitNode isAttackAvailableForUnitNode_1 = new IsAttackAvailableForUnitNode("attackAvailable0001",behaviorTree, unit);
    IsBVTrueNode isBVTrueNode_12 = new IsBVTrueNode("isBVTrue0012",behaviorTree, unit, BehaviorVariableName.Bool_UseBulwarkActions);
    CloseToIdealRangeNode closeToIdealRangeNode_0 = new CloseToIdealRangeNode("closeToIdealRange0000",behaviorTree, unit);
    HasDirectLOFToAnyHostileNode hasDirectLOFToAnyHostileNode_0 = new HasDirectLOFToAnyHostileNode("hasDirectLOFToAnyHostile0000",behaviorTree, unit);
    IsStationaryMoveInBulwarkThresholdNode isStationaryMoveInBulwarkThresholdNode_0 = new IsStationaryMoveInBulwarkThresholdNode("isStationaryMoveInBulwarkThreshold0000",behaviorTree, unit);
    HasECMGhostedStateNode hasECMGhostedStateNode_2 = new HasECMGhostedStateNode("hasECMGhostState0002",behaviorTree, unit);
    HasMinimumStealthPipsNode hasMinimumStealthPipsNode_1 = new HasMinimumStealthPipsNode("hasMinimumStealthPips0001",behaviorTree, unit);
    ExecuteStationaryAttackNode executeStationaryAttackNode_0 = new ExecuteStationaryAttackNode("executeStationaryAttack0000",behaviorTree, unit);
    SequenceNode sequenceNode_41 = new SequenceNode("sequence0026",behaviorTree, unit);

    sequenceNode_41.AddChild(hasMinimumStealthPipsNode_1);
    sequenceNode_41.AddChild(executeStationaryAttackNode_0);
    CanDoSignificantDamageWhileGhostedNode canDoSignificantDamageWhileGhostedNode_1 = new CanDoSignificantDamageWhileGhostedNode("canDoSignificantWhileGhostedDamage0001",behaviorTree, unit);
    ExecuteStationaryAttackNode executeStationaryAttackNode_1 = new ExecuteStationaryAttackNode("executeStationaryAttack0001",behaviorTree, unit);
    SequenceNode sequenceNode_42 = new SequenceNode("sequence0027",behaviorTree, unit);

    sequenceNode_42.AddChild(canDoSignificantDamageWhileGhostedNode_1);
    sequenceNode_42.AddChild(executeStationaryAttackNode_1);
    SelectorNode selectorNode_12 = new SelectorNode("selector0015",behaviorTree, unit);

    selectorNode_12.AddChild(sequenceNode_41);
    selectorNode_12.AddChild(sequenceNode_42);
    SequenceNode sequenceNode_43 = new SequenceNode("sequence0025",behaviorTree, unit);

    sequenceNode_43.AddChild(hasECMGhostedStateNode_2);
    sequenceNode_43.AddChild(selectorNode_12);
    HasECMGhostedStateNode hasECMGhostedStateNode_3 = new HasECMGhostedStateNode("hasECMGhostState0003",behaviorTree, unit);
    InverterNode inverterNode_23 = new InverterNode("inverter0021",behaviorTree, unit);
    inverterNode_23.AddChild(hasECMGhostedStateNode_3);
    ExecuteStationaryAttackNode executeStationaryAttackNode_2 = new ExecuteStationaryAttackNode("executeStationaryAttack0002",behaviorTree, unit);
    SequenceNode sequenceNode_44 = new SequenceNode("sequence0028",behaviorTree, unit);

    sequenceNode_44.AddChild(inverterNode_23);
    sequenceNode_44.AddChild(executeStationaryAttackNode_2);
    SelectorNode selectorNode_13 = new SelectorNode("selector0014",behaviorTree, unit);

    selectorNode_13.AddChild(sequenceNode_43);
    selectorNode_13.AddChild(sequenceNode_44);
    SequenceNode sequenceNode_45 = new SequenceNode("bulwark_skill",behaviorTree, unit);

    sequenceNode_45.AddChild(hasBulwarkSkillNode_0);
    sequenceNode_45.AddChild(isBVTrueNode_11);
    sequenceNode_45.AddChild(isAttackAvailableForUnitNode_1);
    sequenceNode_45.AddChild(isBVTrueNode_12);
    sequenceNode_45.AddChild(closeToIdealRangeNode_0);
    sequenceNode_45.AddChild(hasDirectLOFToAnyHostileNode_0);
    sequenceNode_45.AddChild(isStationaryMoveInBulwarkThresholdNode_0);
    sequenceNode_45.AddChild(selectorNode_13);
    // This handles the case where the top-sorted candidate is stationary and an attack is allowed.
    // It attacks in place with the same ghosted checks as the other attack options, so a melee or
    // DFA choice ranked first is carried out here rather than by the move node.
    IsBVTrueNode isBVTrueNode_13 = new IsBVTrueNode("isBVTrue0013",behaviorTree, unit, BehaviorVariableName.Bool_AllowAttack);
    IsAttackAvailableForUnitNode isAttackAvailableForUnitNode_2 = new IsAttackAvailableForUnitNode("attackAvailable0002",behaviorTree, unit);
    HighestMoveCandidateIsStationaryNode highestMoveCandidateIsStationaryNode_5 = new HighestMoveCandidateIsStationaryNode("highestMoveCandidateIsStationary0005",behaviorTree, unit);
    HasECMGhostedStateNode hasECMGhostedStateNode_4 = new HasECMGhostedStateNode("hasECMGhostState0004",behaviorTree, unit);
    HasMinimumStealthPipsNode hasMinimumStealthPipsNode_2 = new HasMinimumStealthPipsNode("hasMinimumStealthPips0002",behaviorTree, unit);
    ExecuteStationaryAttackNode executeStationaryAttackNode_3 = new ExecuteStationaryAttackNode("executeStationaryAttack0003",behaviorTree, unit);
    SequenceNode sequenceNode_46 = new SequenceNode("sequence0030",behaviorTree, unit);

    sequenceNode_46.AddChild(hasMinimumStealthPipsNode_2);
    sequenceNode_46.AddChild(executeStationaryAttackNode_3);
    CanDoSignificantDamageWhileGhostedNode canDoSignificantDamageWhileGhostedNode_2 = new CanDoSignificantDamageWhileGhostedNode("canDoSignificantWhileGhostedDamage0002",behaviorTree, unit);
    ExecuteStationaryAttackNode executeStationaryAttackNode_4 = new ExecuteStationaryAttackNode("executeStationaryAttack0004",behaviorTree, unit);
    SequenceNode sequenceNode_47 = new SequenceNode("sequence0031",behaviorTree, unit);

    sequenceNode_47.AddChild(canDoSignificantDamageWhileGhostedNode_2);
    sequenceNode_47.AddChild(executeStationaryAttackNode_4);
    SelectorNode selectorNode_14 = new SelectorNode("selector0017",behaviorTree, unit);

    selectorNode_14.AddChild(sequenceNode_46);
    selectorNode_14.AddChild(sequenceNode_47);
    SequenceNode sequenceNode_48 = new SequenceNode("sequence0029",behaviorTree, unit);

    sequenceNode_48.AddChild(hasECMGhostedStateNode_4);
    sequenceNode_48.AddChild(selectorNode_14);
    HasECMGhostedStateNode hasECMGhostedStateNode_5 = new HasECMGhostedStateNode("hasECMGhostState0005",behaviorTree, unit);
    InverterNode inverterNode_24 = new InverterNode("inverter0022",behaviorTree, unit);
    inverterNode_24.AddChild(hasECMGhostedStateNode_5);
    ExecuteStationaryAttackNode executeStationaryAttackNode_5 = new ExecuteStationaryAttackNode("executeStationaryAttack0005",behaviorTree, unit);
    SequenceNode sequenceNode_49 = new SequenceNode("sequence0032",behaviorTree, unit);

    sequenceNode_49.AddChild(inverterNode_24);
    sequenceNode_49.AddChild(executeStationaryAttackNode_5);
    SelectorNode selectorNode_15 = new SelectorNode("selector0016",behaviorTree, unit);

    selectorNode_15.AddChild(sequenceNode_48);
    selectorNode_15.AddChild(sequenceNode_49);
    SequenceNode sequenceNode_50 = new SequenceNode("stationary__e_g__dfa__melee__attack",behaviorTree, unit);

    sequenceNode_50.AddChild(isBVTrueNode_13);
    sequenceNode_50.AddChild(isAttackAvailableForUnitNode_2);
    sequenceNode_50.AddChild(highestMoveCandidateIsStationaryNode_5);
    sequenceNode_50.AddChild(selectorNode_15);
    // An empty candidate pool makes this branch brace. Because it comes before the final move, the
    // final move node is never reached with no candidates.
    HasMoveCandidatesNode hasMoveCandidatesNode_1 = new HasMoveCandidatesNode("hasMoveCandidates0001",behaviorTree, unit);
    InverterNode inverterNode_25 = new InverterNode("inverter0023",behaviorTree, unit);
    inverterNode_25.AddChild(hasMoveCandidatesNode_1);
    BraceNode braceNode_1 = new BraceNode("brace0001",behaviorTree, unit);
    SequenceNode sequenceNode_51 = new SequenceNode("brace_if_no_moves",behaviorTree, unit);

    sequenceNode_51.AddChild(inverterNode_25);
    sequenceNode_51.AddChild(braceNode_1);
    // This is the final option of selectorNode_16: move toward the best-ranked candidate, passing
    // true as the last argument. It runs only after reckless, bulwark, stationary attack and
    // bracing have all failed.
    MoveTowardsHighestPriorityMoveCandidateNode moveTowardsHighestPriorityMoveCandidateNode_5 = new MoveTowardsHighestPriorityMoveCandidateNode("moveTowardsHighestPriorityMoveCandidate0005",behaviorTree, unit, true);
    SelectorNode selectorNode_16 = new SelectorNode("selector0011",behaviorTree, unit);

    selectorNode_16.AddChild(sequenceNode_40);
    selectorNode_16.AddChild(sequenceNode_45);
    selectorNode_16.AddChild(sequenceNode_50);
    selectorNode_16.AddChild(sequenceNode_51);
    selectorNode_16.AddChild(moveTowardsHighestPriorityMoveCandidateNode_5);
    SequenceNode sequenceNode_52 = new SequenceNode("sequence0014",behaviorTree, unit);

    // The order matters. All generators run before any filter, and all filters run before sorting
    // and the action choice. Moving a filter above a generator would let that generator's
    // candidates skip the filter.
    sequenceNode_52.AddChild(generateForwardMoveCandidatesNode_0);
    sequenceNode_52.AddChild(generateReverseMoveCandidatesNode_0);
    sequenceNode_52.AddChild(successDecoratorNode_6);
    sequenceNode_52.AddChild(successDecoratorNode_7);
    sequenceNode_52.AddChild(generateStationaryMoveCandidatesNode_0);
    sequenceNode_52.AddChild(successDecoratorNode_8);
    sequenceNode_52.AddChild(successDecoratorNode_9);
    sequenceNode_52.AddChild(successDecoratorNode_10);
    sequenceNode_52.AddChild(filterMovesForHeatNode_0);
    sequenceNode_52.AddChild(successDecoratorNode_11);
    sequenceNode_52.AddChild(selectorNode_16);
    // selectorNode_17 picks the kind of movement. Leaving the nook is preferred, then closing in
    // when no LOF exists, then full candidate scoring. The first branch that succeeds stops the
    // others for this tick.
    SelectorNode selectorNode_17 = new SelectorNode("selector0006",behaviorTree, unit);

    selectorNode_17.AddChild(sequenceNode_20);
    selectorNode_17.AddChild(sequenceNode_29);
    selectorNode_17.AddChild(sequenceNode_52);
    SequenceNode sequenceNode_53 = new SequenceNode("sequence0005",behaviorTree, unit);

    // "aggressive_Movement" runs in this order: threat sort, priority handling, normal threshold,
    // candidate clear, no-LOF check, movement choice. Clearing the candidates here means no
    // candidates from an earlier tick reach the generators below.
    sequenceNode_53.AddChild(sortEnemiesByThreatNode_0);
    sequenceNode_53.AddChild(selectorNode_4);
    sequenceNode_53.AddChild(useNormalToHitThreshold_0);
    sequenceNode_53.AddChild(clearMoveCandidatesNode_0);
    sequenceNode_53.AddChild(successDecoratorNode_4);
    sequenceNode_53.AddChild(selectorNode_17);
    // This decorator means the outcome of "offensive_Move" depends only on the mood and capability
    // checks. Once those pass, "defensive_Move" is not tried, even if the movement itself fails.
    SuccessDecoratorNode successDecoratorNode_12 = new SuccessDecoratorNode("aggressive_Movement",behaviorTree, unit);
    successDecoratorNode_12.AddChild(sequenceNode_53);
    // Because of the decorator above, the offensive path is chosen only by inverterNode_4,
    // selectorNode_1, selectorNode_2 and selectorNode_3. The mood nodes in selectorNode_2 run
    // before the attack-capability check in selectorNode_3.
    SequenceNode sequenceNode_54 = new SequenceNode("offensive_Move",behaviorTree, unit);

    sequenceNode_54.AddChild(inverterNode_4);
    sequenceNode_54.AddChild(selectorNode_1);
    sequenceNode_54.AddChild(selectorNode_2);
    sequenceNode_54.AddChild(selectorNode_3);
    sequenceNode_54.AddChild(successDecoratorNode_12);
    // The defensive branch is reached when the overheat brace and the offensive move both fail. It
    // logs, then refuses to proceed for units with Bool_AlwaysOffensiveMood set, before setting
    // the Defensive mood.
    DebugLogNode debugLogNode_0 = new DebugLogNode("debugLog0000",behaviorTree, unit, "Defensive Move");
    IsBVTrueNode isBVTrueNode_14 = new IsBVTrueNode("isBVTrue0014",behaviorTree, unit, BehaviorVariableName.Bool_AlwaysOffensiveMood);
    InverterNode inverterNode_26 = new InverterNode("inverter0024",behaviorTree, unit);
    inverterNode_26.AddChild(isBVTrueNode_14);
    SetMoodNode setMoodNode_3 = new SetMoodNode("setMood0003",behaviorTree, unit, AIMood.Defensive);
    // The defensive brace needs all of these: the unit is overheated, IsOutsideCoolDownRangeNode
    // passes, there is no LOS to any hostile, and no hostile is behind it. Otherwise the unit
    // moves to a defensive position.
    IsOverheatedNode isOverheatedNode_2 = new IsOverheatedNode("isOverheated0002",behaviorTree, unit);
    IsOutsideCoolDownRangeNode isOutsideCoolDownRangeNode_0 = new IsOutsideCoolDownRangeNode("isOutsideCoolDownRange0000",behaviorTree, unit);
    HasLOSToAnyHostileNode hasLOSToAnyHostileNode_1 = new HasLOSToAnyHostileNode("hasLOSToAnyHostile0001",behaviorTree, unit);
    InverterNode inverterNode_27 = new InverterNode("inverter0025",behaviorTree, unit);
    inverterNode_27.AddChild(hasLOSToAnyHostileNode_1);
    AnyHostileBehindMeNode anyHostileBehindMeNode_1 = new AnyHostileBehindMeNode("anyHostileBehindMe0001",behaviorTree, unit);
    InverterNode inverterNode_28 = new InverterNode("inverter0026",behaviorTree, unit);
    inverterNode_28.AddChild(anyHostileBehindMeNode_1);
    BraceNode braceNode_2 = new BraceNode("brace0002",behaviorTree, unit);
    SequenceNode sequenceNode_55 = new SequenceNode("brace_if_at_acceptable_range_to_cool_down",behaviorTree, unit);

    sequenceNode_55.AddChild(isOverheatedNode_2);
    sequenceNode_55.AddChild(isOutsideCoolDownRangeNode_0);
    sequenceNode_55.AddChild(inverterNode_27);
    sequenceNode_55.AddChild(inverterNode_28);
    sequenceNode_55.AddChild(braceNode_2);
    // The defensive move rebuilds the candidates from scratch with GenerateMoveCandidatesNode,
    // sorts them by influence map, and moves with true as the last argument. Unlike the offensive
    // pipeline, it applies no heat, LOF or sensor-lock filters.
    ClearMoveCandidatesNode clearMoveCandidatesNode_5 = new ClearMoveCandidatesNode("clearMoveCandidates0005",behaviorTree, unit);
    GenerateMoveCandidatesNode generateMoveCandidatesNode_0 = new GenerateMoveCandidatesNode("generateMoveCandidates0000",behaviorTree, unit);
    SortMoveCandidatesByInfMapNode sortMoveCandidatesByInfMapNode_1 = new SortMoveCandidatesByInfMapNode("sortMoveCandidatesByInfMap0001",behaviorTree, unit);
    MoveTowardsHighestPriorityMoveCandidateNode moveTowardsHighestPriorityMoveCandidateNode_6 = new MoveTowardsHighestPriorityMoveCandidateNode("moveTowardsHighestPriorityMoveCandidate0006",behaviorTree, unit, true);
    SequenceNode sequenceNode_56 = new SequenceNode("move_to_defensive_position",behaviorTree, unit);

    sequenceNode_56.AddChild(clearMoveCandidatesNode_5);
    sequenceNode_56.AddChild(generateMoveCandidatesNode_0);
    sequenceNode_56.AddChild(sortMoveCandidatesByInfMapNode_1);
    sequenceNode_56.AddChild(moveTowardsHighestPriorityMoveCandidateNode_6);
    SelectorNode selectorNode_18 = new SelectorNode("selector0018",behaviorTree, unit);

    selectorNode_18.AddChild(sequenceNode_55);
    selectorNode_18.AddChild(sequenceNode_56);
    SequenceNode sequenceNode_57 = new SequenceNode("defensive_Move",behaviorTree, unit);

    sequenceNode_57.AddChild(debugLogNode_0);
    sequenceNode_57.AddChild(inverterNode_26);
    sequenceNode_57.AddChild(setMoodNode_3);
    sequenceNode_57.AddChild(selectorNode_18);
    // Options are tried in this order: overheated brace, offensive move, defensive move. The first
    // success decides how the unit moves this tick.
    SelectorNode selectorNode_19 = new SelectorNode("offense___defense",behaviorTree, unit);

    selectorNode_19.AddChild(sequenceNode_12);
    selectorNode_19.AddChild(sequenceNode_54);
    selectorNode_19.AddChild(sequenceNode_57);
    // "canMove" is the first option in selectorNode_24. A unit that can move tries its move here,
    // including any sensor lock recorded by evalSensorLock. The sensor-lock, probe and attack
    // branches after it are used only when "canMove" fails.
    SequenceNode sequenceNode_58 = new SequenceNode("canMove",behaviorTree, unit);

    sequenceNode_58.AddChild(isMovementAvailableForUnitNode_5);
    sequenceNode_58.AddChild(blockUntilPathfindingReadyNode_4);
    sequenceNode_58.AddChild(successDecoratorNode_2);
    sequenceNode_58.AddChild(successDecoratorNode_3);
    sequenceNode_58.AddChild(selectorNode_19);
    // This second chance runs only when no lock target is recorded. It repeats the ability,
    // target, sort and record steps, sets Aggressive mood, uses the lock and then clears it, so a
    // unit that did not move can still lock.
    HasRecordedSensorLockTargetNode hasRecordedSensorLockTargetNode_5 = new HasRecordedSensorLockTargetNode("hasRecordedSensorLockTarget0005",behaviorTree, unit);
    InverterNode inverterNode_29 = new InverterNode("inverter0027",behaviorTree, unit);
    inverterNode_29.AddChild(hasRecordedSensorLockTargetNode_5);
    HasSensorLockAbilityNode hasSensorLockAbilityNode_1 = new HasSensorLockAbilityNode("hasSensorLockAbility0001",behaviorTree, unit);
    HasSensorLockTargetNode hasSensorLockTargetNode_1 = new HasSensorLockTargetNode("hasSensorLockTarget0001",behaviorTree, unit);
    SortEnemiesBySensorLockQualityNode sortEnemiesBySensorLockQualityNode_1 = new SortEnemiesBySensorLockQualityNode("sortEnemiesBySensorLockQuality0001",behaviorTree, unit);
    RecordHighestPriorityEnemyAsSensorLockTargetNode recordHighestPriorityEnemyAsSensorLockTargetNode_1 = new RecordHighestPriorityEnemyAsSensorLockTargetNode("recordHighestPriorityEnemyAsSensorLockTarget0001",behaviorTree, unit);
    SetMoodNode setMoodNode_4 = new SetMoodNode("setMood0004",behaviorTree, unit, AIMood.Aggressive);
    SensorLockRecordedSensorLockTargetNode sensorLockRecordedSensorLockTargetNode_1 = new SensorLockRecordedSensorLockTargetNode("sensorLockRecordedSensorLockTarget0001",behaviorTree, unit);
    ClearSensorLockNode clearSensorLockNode_3 = new ClearSensorLockNode("clearSensorLock0003",behaviorTree, unit);
    SequenceNode sequenceNode_59 = new SequenceNode("sensor_Lock_Second_Chance",behaviorTree, unit);

    sequenceNode_59.AddChild(inverterNode_29);
    sequenceNode_59.AddChild(hasSensorLockAbilityNode_1);
    sequenceNode_59.AddChild(hasSensorLockTargetNode_1);
    sequenceNode_59.AddChild(sortEnemiesBySensorLockQualityNode_1);
    sequenceNode_59.AddChild(recordHighestPriorityEnemyAsSensorLockTargetNode_1);
    sequenceNode_59.AddChild(setMoodNode_4);
    sequenceNode_59.AddChild(sensorLockRecordedSensorLockTargetNode_1);
    sequenceNode_59.AddChild(clearSensorLockNode_3);
    // This branch uses a lock target that was recorded but not yet used, for example one recorded
    // by evalSensorLock when "canMove" then failed. It sets Aggressive mood, locks, and clears the
    // record afterwards.
    HasSensorLockAbilityNode hasSensorLockAbilityNode_2 = new HasSensorLockAbilityNode("hasSensorLockAbility0002",behaviorTree, unit);
    HasRecordedSensorLockTargetNode hasRecordedSensorLockTargetNode_6 = new HasRecordedSensorLockTargetNode("hasRecordedSensorLockTarget0006",behaviorTree, unit);
    SetMoodNode setMoodNode_5 = new SetMoodNode("setMood0005",behaviorTree, unit, AIMood.Aggressive);
    SensorLockRecordedSensorLockTargetNode sensorLockRecordedSensorLockTargetNode_2 = new SensorLockRecordedSensorLockTargetNode("sensorLockRecordedSensorLockTarget0002",behaviorTree, unit);
    ClearSensorLockNode clearSensorLockNode_4 = new ClearSensorLockNode("clearSensorLock0004",behaviorTree, unit);
    SequenceNode sequenceNode_60 = new SequenceNode("choseToSensorLockDuringMove",behaviorTree, unit);

    sequenceNode_60.AddChild(hasSensorLockAbilityNode_2);
    sequenceNode_60.AddChild(hasRecordedSensorLockTargetNode_6);
    sequenceNode_60.AddChild(setMoodNode_5);
    sequenceNode_60.AddChild(sensorLockRecordedSensorLockTargetNode_2);
    sequenceNode_60.AddChild(clearSensorLockNode_4);
    // The probe fires only when DoesActiveProbeHaveTargetsNode already passes, and the has-targets
    // state is cleared after firing so the next turn starts fresh.
    HasActiveProbeAbilityNode hasActiveProbeAbilityNode_1 = new HasActiveProbeAbilityNode("hasActiveProbeAbility0001",behaviorTree, unit);
    DoesActiveProbeHaveTargetsNode doesActiveProbeHaveTargetsNode_0 = new DoesActiveProbeHaveTargetsNode("doesActiveProbeHaveTargets0000",behaviorTree, unit);
    FireActiveProbeNode fireActiveProbeNode_0 = new FireActiveProbeNode("fireActiveProbe0000",behaviorTree, unit);
    ClearActiveProbeHasTargetsNode clearActiveProbeHasTargetsNode_2 = new ClearActiveProbeHasTargetsNode("clearActiveProbeHasTargets0002",behaviorTree, unit);
    SequenceNode sequenceNode_61 = new SequenceNode("fireActiveProbeIfWeHaveTargets",behaviorTree, unit);

    sequenceNode_61.AddChild(hasActiveProbeAbilityNode_1);
    sequenceNode_61.AddChild(doesActiveProbeHaveTargetsNode_0);
    sequenceNode_61.AddChild(fireActiveProbeNode_0);
    sequenceNode_61.AddChild(clearActiveProbeHasTargetsNode_2);
    // This branch runs when the cached state said no targets. It refreshes the cache with
    // CacheHasActiveProbeTargetsNode and checks again, and fires only if the fresh check finds
    // targets. The first check makes sure this path runs only when the cached state says no
    // targets.
    HasActiveProbeAbilityNode hasActiveProbeAbilityNode_2 = new HasActiveProbeAbilityNode("hasActiveProbeAbility0002",behaviorTree, unit);
    DoesActiveProbeHaveTargetsNode doesActiveProbeHaveTargetsNode_1 = new DoesActiveProbeHaveTargetsNode("doesActiveProbeHaveTargets0001",behaviorTree, unit);
    InverterNode inverterNode_30 = new InverterNode("inverter0028",behaviorTree, unit);
    inverterNode_30.AddChild(doesActiveProbeHaveTargetsNode_1);
    CacheHasActiveProbeTargetsNode cacheHasActiveProbeTargetsNode_0 = new CacheHasActiveProbeTargetsNode("cacheHasActiveProbeTargets0000",behaviorTree, unit);
    DoesActiveProbeHaveTargetsNode doesActiveProbeHaveTargetsNode_2 = new DoesActiveProbeHaveTargetsNode("doesActiveProbeHaveTargets0002",behaviorTree, unit);
    FireActiveProbeNode fireActiveProbeNode_1 = new FireActiveProbeNode("fireActiveProbe0001",behaviorTree, unit);
    ClearActiveProbeHasTargetsNode clearActiveProbeHasTargetsNode_3 = new ClearActiveProbeHasTargetsNode("clearActiveProbeHasTargets0003",behaviorTree, unit);
    SequenceNode sequenceNode_62 = new SequenceNode("chooseToActiveProbe",behaviorTree, unit);

    sequenceNode_62.AddChild(hasActiveProbeAbilityNode_2);
    sequenceNode_62.AddChild(inverterNode_30);
    sequenceNode_62.AddChild(cacheHasActiveProbeTargetsNode_0);
    sequenceNode_62.AddChild(doesActiveProbeHaveTargetsNode_2);
    sequenceNode_62.AddChild(fireActiveProbeNode_1);
    sequenceNode_62.AddChild(clearActiveProbeHasTargetsNode_3);
    // Attacking without moving requires Bool_AllowAttack and an available attack. Everything below
    // runs inside a Shoot log context.
    IsBVTrueNode isBVTrueNode_15 = new IsBVTrueNode("isBVTrue0015",behaviorTree, unit, BehaviorVariableName.Bool_AllowAttack);
    IsAttackAvailableForUnitNode isAttackAvailableForUnitNode_3 = new IsAttackAvailableForUnitNode("attackAvailable0003",behaviorTree, unit);
    // Bracing instead of shooting needs all of these: the unit is unsteady, expected damage to it
    // is below Float_UnsteadyOverkillThreshold, the Float_UnsteadyCausesBracePercentage roll
    // succeeds, and no hostile is behind it. The log nodes between the checks show how far the
    // sequence got.
    DebugLogToContextNode debugLogToContextNode_0 = new DebugLogToContextNode("debugLogToContext0000",behaviorTree, unit, "checking unsteady", AIDebugContext.Shoot);
    IsUnsteadyNode isUnsteadyNode_1 = new IsUnsteadyNode("isUnsteady0001",behaviorTree, unit);
    DebugLogToContextNode debugLogToContextNode_1 = new DebugLogToContextNode("debugLogToContext0001",behaviorTree, unit, "is unsteady", AIDebugContext.Shoot);
    ExpectedDamageToMeLessThanNode expectedDamageToMeLessThanNode_0 = new ExpectedDamageToMeLessThanNode("expectedDamageToMeLessThan0000",behaviorTree, unit, BehaviorVariableName.Float_UnsteadyOverkillThreshold);
    RandomPercentageLessThanBVNode randomPercentageLessThanBVNode_4 = new RandomPercentageLessThanBVNode("randomPercentageLessThanBV0004",behaviorTree, unit, BehaviorVariableName.Float_UnsteadyCausesBracePercentage);
    DebugLogToContextNode debugLogToContextNode_2 = new DebugLogToContextNode("debugLogToContext0002",behaviorTree, unit, "die roll less than Float_UnsteadyCausesBracePercentage", AIDebugContext.Shoot);
    AnyHostileBehindMeNode anyHostileBehindMeNode_2 = new AnyHostileBehindMeNode("anyHostileBehindMe0002",behaviorTree, unit);
    InverterNode inverterNode_31 = new InverterNode("inverter0029",behaviorTree, unit);
    inverterNode_31.AddChild(anyHostileBehindMeNode_2);
    DebugLogToContextNode debugLogToContextNode_3 = new DebugLogToContextNode("debugLogToContext0003",behaviorTree, unit, "no hostiles behind me", AIDebugContext.Shoot);
    BraceNode braceNode_3 = new BraceNode("brace0003",behaviorTree, unit);
    DebugLogToContextNode debugLogToContextNode_4 = new DebugLogToContextNode("debugLogToContext0004",behaviorTree, unit, "braced", AIDebugContext.Shoot);
    SequenceNode sequenceNode_63 = new SequenceNode("react_to_being_unsteady",behaviorTree, unit);

    sequenceNode_63.AddChild(debugLogToContextNode_0);
    sequenceNode_63.AddChild(isUnsteadyNode_1);
    sequenceNode_63.AddChild(debugLogToContextNode_1);
    sequenceNode_63.AddChild(expectedDamageToMeLessThanNode_0);
    sequenceNode_63.AddChild(randomPercentageLessThanBVNode_4);
    sequenceNode_63.AddChild(debugLogToContextNode_2);
    sequenceNode_63.AddChild(inverterNode_31);
    sequenceNode_63.AddChild(debugLogToContextNode_3);
    sequenceNode_63.AddChild(braceNode_3);
    sequenceNode_63.AddChild(debugLogToContextNode_4);
    // Before shooting, enemies are re-sorted by threat and the normal to-hit threshold is
    // restored. This undoes any preferred threshold or priority ordering left by the movement
    // branches.
    DebugLogToContextNode debugLogToContextNode_5 = new DebugLogToContextNode("debugLogToContext0005",behaviorTree, unit, "sorting enemies by threat", AIDebugContext.Shoot);
    SortEnemiesByThreatNode sortEnemiesByThreatNode_1 = new SortEnemiesByThreatNode("sortEnemiesByThreat0001",behaviorTree, unit);
    DebugLogEnemiesByThreatNode debugLogEnemiesByThreatNode_0 = new DebugLogEnemiesByThreatNode("debugLogEnemiesByThreat0000",behaviorTree, unit);
    UseNormalToHitThreshold useNormalToHitThreshold_1 = new UseNormalToHitThreshold("useNormalToHitThreshold0001",behaviorTree, unit);
    // The priority attack sequence follows the same override pattern as the priority move. The
    // roll here uses Float_PriorityAttackPercentage, and this sequence does not change the to-hit
    // threshold.
    DebugLogToContextNode debugLogToContextNode_6 = new DebugLogToContextNode("debugLogToContext0006",behaviorTree, unit, "checking PriorityAttack", AIDebugContext.Shoot);
    WasTargetedRecentlyNode wasTargetedRecentlyNode_3 = new WasTargetedRecentlyNode("wasTargetedRecently0003",behaviorTree, unit);
    InverterNode inverterNode_32 = new InverterNode("inverter0030",behaviorTree, unit);
    inverterNode_32.AddChild(wasTargetedRecentlyNode_3);
    DebugLogToContextNode debugLogToContextNode_7 = new DebugLogToContextNode("debugLogToContext0007",behaviorTree, unit, "was not targeted recently", AIDebugContext.Shoot);
    RandomPercentageLessThanBVNode randomPercentageLessThanBVNode_5 = new RandomPercentageLessThanBVNode("randomPercentageLessThanBV0005",behaviorTree, unit, BehaviorVariableName.Float_PriorityAttackPercentage);
    DebugLogToContextNode debugLogToContextNode_8 = new DebugLogToContextNode("debugLogToContext0008",behaviorTree, unit, "random number was less than Float_PriorityAttackPercentage", AIDebugContext.Shoot);
    SortEnemiesByPriorityListNode sortEnemiesByPriorityListNode_1 = new SortEnemiesByPriorityListNode("sortEnemiesByPriorityList0001",behaviorTree, unit);
    DebugLogToContextNode debugLogToContextNode_9 = new DebugLogToContextNode("debugLogToContext0009",behaviorTree, unit, "sorted enemies by priority list", AIDebugContext.Shoot);
    DebugLogEnemiesByThreatNode debugLogEnemiesByThreatNode_1 = new DebugLogEnemiesByThreatNode("debugLogEnemiesByThreat0001",behaviorTree, unit);
    SequenceNode sequenceNode_64 = new SequenceNode("sequence0034",behaviorTree, unit);

    sequenceNode_64.AddChild(inverterNode_32);
    sequenceNode_64.AddChild(debugLogToContextNode_7);
    sequenceNode_64.AddChild(randomPercentageLessThanBVNode_5);
    sequenceNode_64.AddChild(debugLogToContextNode_8);
    sequenceNode_64.AddChild(sortEnemiesByPriorityListNode_1);
    sequenceNode_64.AddChild(debugLogToContextNode_9);
    sequenceNode_64.AddChild(debugLogEnemiesByThreatNode_1);
    MaybeFilterOutPriorityTargetsNode maybeFilterOutPriorityTargetsNode_1 = new MaybeFilterOutPriorityTargetsNode("maybeFilterOutPriorityTargets0001",behaviorTree, unit);
    FilterKeepingRecentAttackersNode filterKeepingRecentAttackersNode_1 = new FilterKeepingRecentAttackersNode("filterKeepingRecentAttackers0001",behaviorTree, unit);
    // Unlike "priorityMove", this selector has no SucceedNode fallback. If the override and both
    // filters fail, sequenceNode_69 stops before any shot is issued.
    SelectorNode selectorNode_20 = new SelectorNode("priorityAttack",behaviorTree, unit);

    selectorNode_20.AddChild(sequenceNode_64);
    selectorNode_20.AddChild(maybeFilterOutPriorityTargetsNode_1);
    selectorNode_20.AddChild(filterKeepingRecentAttackersNode_1);
    // The shot uses the same ghosted and not-ghosted split as the skill branches, here with
    // ShootAtHighestPriorityEnemyNode. It targets whatever enemy ordering the priority step left
    // in place.
    DebugLogToContextNode debugLogToContextNode_10 = new DebugLogToContextNode("debugLogToContext0010",behaviorTree, unit, "shooting at highest priority enemy", AIDebugContext.Shoot);
    HasECMGhostedStateNode hasECMGhostedStateNode_6 = new HasECMGhostedStateNode("hasECMGhostState0006",behaviorTree, unit);
    HasMinimumStealthPipsNode hasMinimumStealthPipsNode_3 = new HasMinimumStealthPipsNode("hasMinimumStealthPips0003",behaviorTree, unit);
    ShootAtHighestPriorityEnemyNode shootAtHighestPriorityEnemyNode_3 = new ShootAtHighestPriorityEnemyNode("shootAtHighestPriorityEnemy0003",behaviorTree, unit);
    SequenceNode sequenceNode_65 = new SequenceNode("sequence0036",behaviorTree, unit);

    sequenceNode_65.AddChild(hasMinimumStealthPipsNode_3);
    sequenceNode_65.AddChild(shootAtHighestPriorityEnemyNode_3);
    CanDoSignificantDamageWhileGhostedNode canDoSignificantDamageWhileGhostedNode_3 = new CanDoSignificantDamageWhileGhostedNode("canDoSignificantWhileGhostedDamage0003",behaviorTree, unit);
    ShootAtHighestPriorityEnemyNode shootAtHighestPriorityEnemyNode_4 = new ShootAtHighestPriorityEnemyNode("shootAtHighestPriorityEnemy0004",behaviorTree, unit);
    SequenceNode sequenceNode_66 = new SequenceNode("sequence0037",behaviorTree, unit);

    sequenceNode_66.AddChild(canDoSignificantDamageWhileGhostedNode_3);
    sequenceNode_66.AddChild(shootAtHighestPriorityEnemyNode_4);
    SelectorNode selectorNode_21 = new SelectorNode("selector0021",behaviorTree, unit);

    selectorNode_21.AddChild(sequenceNode_65);
    selectorNode_21.AddChild(sequenceNode_66);
    SequenceNode sequenceNode_67 = new SequenceNode("sequence0035",behaviorTree, unit);

    sequenceNode_67.AddChild(hasECMGhostedStateNode_6);
    sequenceNode_67.AddChild(selectorNode_21);
    HasECMGhostedStateNode hasECMGhostedStateNode_7 = new HasECMGhostedStateNode("hasECMGhostState0007",behaviorTree, unit);
    InverterNode inverterNode_33 = new InverterNode("inverter0031",behaviorTree, unit);
    inverterNode_33.AddChild(hasECMGhostedStateNode_7);
    ShootAtHighestPriorityEnemyNode shootAtHighestPriorityEnemyNode_5 = new ShootAtHighestPriorityEnemyNode("shootAtHighestPriorityEnemy0005",behaviorTree, unit);
    SequenceNode sequenceNode_68 = new SequenceNode("sequence0038",behaviorTree, unit);

    sequenceNode_68.AddChild(inverterNode_33);
    sequenceNode_68.AddChild(shootAtHighestPriorityEnemyNode_5);
    SelectorNode selectorNode_22 = new SelectorNode("selector0020",behaviorTree, unit);

    selectorNode_22.AddChild(sequenceNode_67);
    selectorNode_22.AddChild(sequenceNode_68);
    DebugLogToContextNode debugLogToContextNode_11 = new DebugLogToContextNode("debugLogToContext0011",behaviorTree, unit, "successfully issued shoot order. Complete.", AIDebugContext.Shoot);
    SequenceNode sequenceNode_69 = new SequenceNode("sequence0033",behaviorTree, unit);

    sequenceNode_69.AddChild(debugLogToContextNode_5);
    sequenceNode_69.AddChild(sortEnemiesByThreatNode_1);
    sequenceNode_69.AddChild(debugLogEnemiesByThreatNode_0);
    sequenceNode_69.AddChild(useNormalToHitThreshold_1);
    sequenceNode_69.AddChild(debugLogToContextNode_6);
    sequenceNode_69.AddChild(selectorNode_20);
    sequenceNode_69.AddChild(debugLogToContextNode_10);
    sequenceNode_69.AddChild(selectorNode_22);
    sequenceNode_69.AddChild(debugLogToContextNode_11);
    // Bracing when unsteady is tried before shooting. If "react_to_being_unsteady" succeeds,
    // sequenceNode_69 does not run.
    SelectorNode selectorNode_23 = new SelectorNode("selector0019",behaviorTree, unit);

    selectorNode_23.AddChild(sequenceNode_63);
    selectorNode_23.AddChild(sequenceNode_69);
    // WithLogContextNode wraps selectorNode_23 so that the DebugLogToContextNode calls below log
    // under AIDebugContext.Shoot.
    WithLogContextNode withLogContextNode_0 = new WithLogContextNode("withLogContext0000",behaviorTree, unit, AIDebugContext.Shoot);
    withLogContextNode_0.AddChild(selectorNode_23);
    SequenceNode sequenceNode_70 = new SequenceNode("canAttack",behaviorTree, unit);

    sequenceNode_70.AddChild(isBVTrueNode_15);
    sequenceNode_70.AddChild(isAttackAvailableForUnitNode_3);
    sequenceNode_70.AddChild(withLogContextNode_0);
    // Options are tried in this order: move, then second-chance sensor lock, then a lock chosen
    // during the move, then probes, then a stationary attack. The first that succeeds ends
    // "free_engage" for this tick.
    SelectorNode selectorNode_24 = new SelectorNode("selector0001",behaviorTree, unit);

    selectorNode_24.AddChild(sequenceNode_58);
    selectorNode_24.AddChild(sequenceNode_59);
    selectorNode_24.AddChild(sequenceNode_60);
    selectorNode_24.AddChild(sequenceNode_61);
    selectorNode_24.AddChild(sequenceNode_62);
    selectorNode_24.AddChild(sequenceNode_70);
    // "free_engage" applies only while the lance detects enemies and the unit is alerted. If
    // either check fails, the root goes on to the post-attack move, hunting and patrol.
    SequenceNode sequenceNode_71 = new SequenceNode("free_engage",behaviorTree, unit);

    sequenceNode_71.AddChild(lanceDetectsEnemiesNode_0);
    sequenceNode_71.AddChild(findDetectedEnemiesNode_0);
    sequenceNode_71.AddChild(isAlertedNode_0);
    sequenceNode_71.AddChild(selectorNode_24);
    // The post-attack move mirrors the pre-attack move: movement and pathfinding first, then a
    // lance destination before a unit destination.
    IsMovementAvailableForUnitNode isMovementAvailableForUnitNode_6 = new IsMovementAvailableForUnitNode("movementAvailable0006",behaviorTree, unit);
    BlockUntilPathfindingReadyNode blockUntilPathfindingReadyNode_5 = new BlockUntilPathfindingReadyNode("blockUntilPathfindingReady0005",behaviorTree, unit);
    LanceHasPostAttackDestinationNode lanceHasPostAttackDestinationNode_0 = new LanceHasPostAttackDestinationNode("hasPostAttackLanceMove0000",behaviorTree, unit);
    MoveLanceToPostAttackDestinationNode moveLanceToPostAttackDestinationNode_0 = new MoveLanceToPostAttackDestinationNode("moveLanceToPostAttackDestination0000",behaviorTree, unit);
    SequenceNode sequenceNode_72 = new SequenceNode("post_attack_lance_move",behaviorTree, unit);

    sequenceNode_72.AddChild(lanceHasPostAttackDestinationNode_0);
    sequenceNode_72.AddChild(moveLanceToPostAttackDestinationNode_0);
    UnitHasPostAttackDestinationNode unitHasPostAttackDestinationNode_0 = new UnitHasPostAttackDestinationNode("hasPostAttackUnitMove0000",behaviorTree, unit);
    MoveUnitToPostAttackDestinationNode moveUnitToPostAttackDestinationNode_0 = new MoveUnitToPostAttackDestinationNode("moveUnitToPostAttackDestination0000",behaviorTree, unit);
    SequenceNode sequenceNode_73 = new SequenceNode("post_attack_unit_move",behaviorTree, unit);

    sequenceNode_73.AddChild(unitHasPostAttackDestinationNode_0);
    sequenceNode_73.AddChild(moveUnitToPostAttackDestinationNode_0);
    SelectorNode selectorNode_25 = new SelectorNode("selector0022",behaviorTree, unit);

    selectorNode_25.AddChild(sequenceNode_72);
    selectorNode_25.AddChild(sequenceNode_73);
    SequenceNode sequenceNode_74 = new SequenceNode("post_attack_move",behaviorTree, unit);

    sequenceNode_74.AddChild(isMovementAvailableForUnitNode_6);
    sequenceNode_74.AddChild(blockUntilPathfindingReadyNode_5);
    sequenceNode_74.AddChild(selectorNode_25);
    // Hunting applies to alerted units that no longer have a detected enemy, at least when
    // "free_engage" failed for that reason. Previously seen enemies are gathered and sorted by
    // distance to their last-seen location, and the priority step then runs before the move toward
    // the top one.
    IsAlertedNode isAlertedNode_1 = new IsAlertedNode("isAlerted0001",behaviorTree, unit);
    IsMovementAvailableForUnitNode isMovementAvailableForUnitNode_7 = new IsMovementAvailableForUnitNode("movementAvailable0007",behaviorTree, unit);
    BlockUntilPathfindingReadyNode blockUntilPathfindingReadyNode_6 = new BlockUntilPathfindingReadyNode("blockUntilPathfindingReady0006",behaviorTree, unit);
    FindPreviouslySeenEnemiesNode findPreviouslySeenEnemiesNode_0 = new FindPreviouslySeenEnemiesNode("findPreviouslySeenEnemies0000",behaviorTree, unit);
    SortEnemiesByDistanceToLastSeenLocationNode sortEnemiesByDistanceToLastSeenLocationNode_0 = new SortEnemiesByDistanceToLastSeenLocationNode("sortEnemiesByDistanceToLastSeenLocation0000",behaviorTree, unit);
    WasTargetedRecentlyNode wasTargetedRecentlyNode_4 = new WasTargetedRecentlyNode("wasTargetedRecently0004",behaviorTree, unit);
    InverterNode inverterNode_34 = new InverterNode("inverter0032",behaviorTree, unit);
    inverterNode_34.AddChild(wasTargetedRecentlyNode_4);
    SortEnemiesByPriorityListNode sortEnemiesByPriorityListNode_2 = new SortEnemiesByPriorityListNode("sortEnemiesByPriorityList0002",behaviorTree, unit);
    SequenceNode sequenceNode_75 = new SequenceNode("sequence0039",behaviorTree, unit);

    sequenceNode_75.AddChild(inverterNode_34);
    sequenceNode_75.AddChild(sortEnemiesByPriorityListNode_2);
    FilterKeepingRecentAttackersNode filterKeepingRecentAttackersNode_2 = new FilterKeepingRecentAttackersNode("filterKeepingRecentAttackers0002",behaviorTree, unit);
    SucceedNode succeedNode_1 = new SucceedNode("succeed0001",behaviorTree, unit);
    // "priorityHunt" ends with SucceedNode, so the hunt still moves toward the nearest last-seen
    // enemy when neither the priority sort nor the recent-attackers filter applies.
    SelectorNode selectorNode_26 = new SelectorNode("priorityHunt",behaviorTree, unit);

    selectorNode_26.AddChild(sequenceNode_75);
    selectorNode_26.AddChild(filterKeepingRecentAttackersNode_2);
    selectorNode_26.AddChild(succeedNode_1);
    MoveTowardsHighestPriorityEnemyLastSeenLocationNode moveTowardsHighestPriorityEnemyLastSeenLocationNode_0 = new MoveTowardsHighestPriorityEnemyLastSeenLocationNode("moveTowardsHighestPriorityEnemyLastSeenLocation0000",behaviorTree, unit);
    SequenceNode sequenceNode_76 = new SequenceNode("hunt_previously_seen",behaviorTree, unit);

    sequenceNode_76.AddChild(isAlertedNode_1);
    sequenceNode_76.AddChild(isMovementAvailableForUnitNode_7);
    sequenceNode_76.AddChild(blockUntilPathfindingReadyNode_6);
    sequenceNode_76.AddChild(findPreviouslySeenEnemiesNode_0);
    sequenceNode_76.AddChild(sortEnemiesByDistanceToLastSeenLocationNode_0);
    sequenceNode_76.AddChild(selectorNode_26);
    sequenceNode_76.AddChild(moveTowardsHighestPriorityEnemyLastSeenLocationNode_0);
    // A patrol needs movement, a route, and a lance that has not completed that route.
    // selectorNode_27 starts the route only if LanceHasStartedRouteNode fails, so a route already
    // under way is not restarted.
    IsMovementAvailableForUnitNode isMovementAvailableForUnitNode_8 = new IsMovementAvailableForUnitNode("movementAvailable0008",behaviorTree, unit);
    UnitHasRouteNode unitHasRouteNode_0 = new UnitHasRouteNode("unitHasRoute0000",behaviorTree, unit);
    LanceHasCompletedRouteNode lanceHasCompletedRouteNode_0 = new LanceHasCompletedRouteNode("lanceHasCompletedRoute0000",behaviorTree, unit);
    InverterNode inverterNode_35 = new InverterNode("inverter0033",behaviorTree, unit);
    inverterNode_35.AddChild(lanceHasCompletedRouteNode_0);
    LanceHasStartedRouteNode lanceHasStartedRouteNode_0 = new LanceHasStartedRouteNode("lanceHasStartedRoute0000",behaviorTree, unit);
    LanceStartRouteNode lanceStartRouteNode_0 = new LanceStartRouteNode("lanceStartRoute0000",behaviorTree, unit);
    SelectorNode selectorNode_27 = new SelectorNode("selector0023",behaviorTree, unit);

    selectorNode_27.AddChild(lanceHasStartedRouteNode_0);
    selectorNode_27.AddChild(lanceStartRouteNode_0);
    BlockUntilPathfindingReadyNode blockUntilPathfindingReadyNode_7 = new BlockUntilPathfindingReadyNode("blockUntilPathfindingReady0007",behaviorTree, unit);
    MoveAlongRouteNode moveAlongRouteNode_0 = new MoveAlongRouteNode("moveAlongRoute0000",behaviorTree, unit);
    SequenceNode sequenceNode_77 = new SequenceNode("patrol",behaviorTree, unit);

    sequenceNode_77.AddChild(isMovementAvailableForUnitNode_8);
    sequenceNode_77.AddChild(unitHasRouteNode_0);
    sequenceNode_77.AddChild(inverterNode_35);
    sequenceNode_77.AddChild(selectorNode_27);
    sequenceNode_77.AddChild(blockUntilPathfindingReadyNode_7);
    sequenceNode_77.AddChild(moveAlongRouteNode_0);
    // This brace is the last child of the root, so it runs only when every other top-level branch
    // has failed.
    BraceNode braceNode_4 = new BraceNode("brace0004",behaviorTree, unit);
    // The top-level branches are tried in this priority order: cleanup (which never ends the
    // tick), restart, stand, inspire, bounds, region order, pre-attack move, engage, post-attack
    // move, hunt, patrol, brace. Inserting a branch earlier in this list lets it preempt every
    // branch after it.
    SelectorNode selectorNode_28 = new SelectorNode("core_AI_root",behaviorTree, unit);

    selectorNode_28.AddChild(inverterNode_0);
    selectorNode_28.AddChild(sequenceNode_1);
    selectorNode_28.AddChild(sequenceNode_2);
    selectorNode_28.AddChild(sequenceNode_4);
    selectorNode_28.AddChild(sequenceNode_5);
    selectorNode_28.AddChild(sequenceNode_6);
    selectorNode_28.AddChild(sequenceNode_9);
    selectorNode_28.AddChild(sequenceNode_71);
    selectorNode_28.AddChild(sequenceNode_74);
    selectorNode_28.AddChild(sequenceNode_76);
    selectorNode_28.AddChild(sequenceNode_77);
    selectorNode_28.AddChild(braceNode_4);
    // The caller receives only the root. The rest of the tree is reachable only through the
    // children added above.
    return selectorNode_28;
  }
}
