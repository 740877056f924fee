using BattleTech;

/// <summary>
/// The "do nothing" tree: it succeeds without an order, so the unit braces.
/// </summary>
public static class AlwaysPass_BT {

    public static BehaviorNode InitRootNode(BehaviorTree behaviorTree, AbstractActor unit, GameInstance game) {
        return new SucceedNode("succeed0000", behaviorTree, unit);
    }
}

/// <summary>
/// Shared pieces of the small trees: following the unit's route (the patrol tree) and shooting the highest
/// priority visible enemy.
/// </summary>
internal static class SimpleTreeParts {

    public static BehaviorNode Shoot(BehaviorTree behaviorTree, AbstractActor unit) {
        IsBVTrueNode allowAttack = new IsBVTrueNode("isBVTrue0000", behaviorTree, unit, BehaviorVariableName.Bool_AllowAttack);
        IsAttackAvailableForUnitNode attackAvailable = new IsAttackAvailableForUnitNode("attackAvailable0000", behaviorTree, unit);
        FindVisibleEnemiesNode findVisibleEnemies = new FindVisibleEnemiesNode("findVisibleEnemies0000", behaviorTree, unit);
        SortEnemiesByThreatNode sortEnemiesByThreat = new SortEnemiesByThreatNode("sortEnemiesByThreat0000", behaviorTree, unit);
        UseNormalToHitThreshold useNormalToHitThreshold = new UseNormalToHitThreshold("useNormalToHitThreshold0000", behaviorTree, unit);
        ShootAtHighestPriorityEnemyNode shoot = new ShootAtHighestPriorityEnemyNode("shootAtHighestPriorityEnemy0000", behaviorTree, unit);
        SequenceNode sequence = new SequenceNode("shoot_if_possible", behaviorTree, unit);
        sequence.AddChild(allowAttack);
        sequence.AddChild(attackAvailable);
        sequence.AddChild(findVisibleEnemies);
        sequence.AddChild(sortEnemiesByThreat);
        sequence.AddChild(useNormalToHitThreshold);
        sequence.AddChild(shoot);
        return sequence;
    }
}

/// <summary>
/// Fleeing units run along the route they were given (sprinting when the order says so) and brace when there is
/// nothing left to run to.
/// </summary>
public static class FleeAI_BT {

    public static BehaviorNode InitRootNode(BehaviorTree behaviorTree, AbstractActor unit, GameInstance game) {
        IsMovementAvailableForUnitNode movementAvailable = new IsMovementAvailableForUnitNode("movementAvailable0000", behaviorTree, unit);
        BlockUntilPathfindingReadyNode blockUntilPathfindingReady = new BlockUntilPathfindingReadyNode("blockUntilPathfindingReady0000", behaviorTree, unit);
        SequenceNode flee = new SequenceNode("flee", behaviorTree, unit);
        flee.AddChild(movementAvailable);
        flee.AddChild(blockUntilPathfindingReady);
        flee.AddChild(PatrolAI_BT.InitRootNode(behaviorTree, unit, game));
        BraceNode brace = new BraceNode("brace0000", behaviorTree, unit);
        SelectorNode root = new SelectorNode("flee_AI_root", behaviorTree, unit);
        root.AddChild(flee);
        root.AddChild(brace);
        return root;
    }
}

/// <summary>
/// Patrols its route while it may move, then shoots the most threatening visible enemy, else braces.
/// </summary>
public static class PatrolAndShoot_BT {

    public static BehaviorNode InitRootNode(BehaviorTree behaviorTree, AbstractActor unit, GameInstance game) {
        IsMovementAvailableForUnitNode movementAvailable = new IsMovementAvailableForUnitNode("movementAvailable0000", behaviorTree, unit);
        BlockUntilPathfindingReadyNode blockUntilPathfindingReady = new BlockUntilPathfindingReadyNode("blockUntilPathfindingReady0000", behaviorTree, unit);
        UnitHasRouteNode unitHasRoute = new UnitHasRouteNode("unitHasRoute0000", behaviorTree, unit);
        LanceHasStartedRouteNode lanceHasStartedRoute = new LanceHasStartedRouteNode("lanceHasStartedRoute0000", behaviorTree, unit);
        LanceStartRouteNode lanceStartRoute = new LanceStartRouteNode("lanceStartRoute0000", behaviorTree, unit);
        SelectorNode startRoute = new SelectorNode("selector0000", behaviorTree, unit);
        startRoute.AddChild(lanceHasStartedRoute);
        startRoute.AddChild(lanceStartRoute);
        LanceHasCompletedRouteNode lanceHasCompletedRoute = new LanceHasCompletedRouteNode("lanceHasCompletedRoute0000", behaviorTree, unit);
        InverterNode notCompleted = new InverterNode("inverter0000", behaviorTree, unit);
        notCompleted.AddChild(lanceHasCompletedRoute);
        MoveAlongRouteNode moveAlongRoute = new MoveAlongRouteNode("moveAlongRoute0000", behaviorTree, unit);
        SequenceNode patrol = new SequenceNode("patrol", behaviorTree, unit);
        patrol.AddChild(movementAvailable);
        patrol.AddChild(blockUntilPathfindingReady);
        patrol.AddChild(unitHasRoute);
        patrol.AddChild(startRoute);
        patrol.AddChild(notCompleted);
        patrol.AddChild(moveAlongRoute);
        BraceNode brace = new BraceNode("brace0000", behaviorTree, unit);
        SelectorNode root = new SelectorNode("patrol_and_shoot_AI_root", behaviorTree, unit);
        root.AddChild(patrol);
        root.AddChild(SimpleTreeParts.Shoot(behaviorTree, unit));
        root.AddChild(brace);
        return root;
    }
}

/// <summary>
/// The tutorial's sprinting unit: it runs its route with the route's sprint setting and never fights.
/// </summary>
public static class TutorialSprint_BT {

    public static BehaviorNode InitRootNode(BehaviorTree behaviorTree, AbstractActor unit, GameInstance game) {
        return FleeAI_BT.InitRootNode(behaviorTree, unit, game);
    }
}

/// <summary>
/// The tank AI: it plays the core tree, whose checks already skip what vehicles cannot do (stand, jump, melee).
/// </summary>
public static class PanzyrAI_BT {

    public static BehaviorNode InitRootNode(BehaviorTree behaviorTree, AbstractActor unit, GameInstance game) {
        return CoreAI_BT.InitRootNode(behaviorTree, unit, game);
    }
}
