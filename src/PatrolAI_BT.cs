/*
 * Builds a patrol behavior tree for one unit and returns its root selector, which tries the patrol
 * branch first and falls back to bracing.
 */
using BattleTech;

public static class PatrolAI_BT {

    public static BehaviorNode InitRootNode(BehaviorTree behaviorTree, global::BattleTech.AbstractActor unit, global::BattleTech.GameInstance game) {
            UnitHasRouteNode unitHasRouteNode = new UnitHasRouteNode("unitHasRoute0000", behaviorTree, unit);
            LanceHasStartedRouteNode lanceHasStartedRouteNode = new LanceHasStartedRouteNode("lanceHasStartedRoute0000", behaviorTree, unit);
            LanceStartRouteNode lanceStartRouteNode = new LanceStartRouteNode("lanceStartRoute0000", behaviorTree, unit);
            // Passes if the lance already started its route, otherwise tries to start it.
            SelectorNode selectorNode_0 = new SelectorNode("selector0000", behaviorTree, unit);
            selectorNode_0.AddChild(lanceHasStartedRouteNode);
            selectorNode_0.AddChild(lanceStartRouteNode);
            LanceHasCompletedRouteNode lanceHasCompletedRouteNode = new LanceHasCompletedRouteNode("lanceHasCompletedRoute0000", behaviorTree, unit);
            InverterNode inverterNode = new InverterNode("inverter0000", behaviorTree, unit);
            inverterNode.AddChild(lanceHasCompletedRouteNode);
            MoveAlongRouteNode moveAlongRouteNode = new MoveAlongRouteNode("moveAlongRoute0000", behaviorTree, unit);
            // Children run in the order added: the unit must have a route, the route must be
            // started, the inverter fails once the route is completed so a finished route stops
            // patrolling, then the unit moves along it.
            SequenceNode sequenceNode_0 = new SequenceNode("incrementally_patrol", behaviorTree, unit);
            sequenceNode_0.AddChild(unitHasRouteNode);
            sequenceNode_0.AddChild(selectorNode_0);
            sequenceNode_0.AddChild(inverterNode);
            sequenceNode_0.AddChild(moveAlongRouteNode);
            BraceNode braceNode = new BraceNode("brace0000", behaviorTree, unit);
            // If any patrol step fails, the root falls through to the brace node.
            SelectorNode selectorNode_1 = new SelectorNode("route_AI_root", behaviorTree, unit);
            selectorNode_1.AddChild(sequenceNode_0);
            selectorNode_1.AddChild(braceNode);
            return selectorNode_1;
    }
}
