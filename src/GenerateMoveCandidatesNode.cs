/*
 * Fills the tree's shared movementCandidateLocations list with one MoveDestination per sampled
 * path node for walking, backward, jumping and sprinting, so later nodes can sort, filter or score
 * them. Jump nodes come only from mechs with working jumpjets, and each is kept only when that
 * jump's heat plus current heat stays within the acceptable heat level.
 */
using System.Collections.Generic;
using BattleTech;

internal class GenerateMoveCandidatesNode : LeafBehaviorNode {
    public GenerateMoveCandidatesNode(string name, BehaviorTree tree, AbstractActor unit) : base(name, tree, unit) {
    }

    protected override BehaviorTreeResults Tick() {
        MoveType[] moveTypesToEvaluate = {
            MoveType.Walking,
            MoveType.Backward,
            MoveType.Jumping,
            MoveType.Sprinting,
        };
        foreach (MoveType moveType in moveTypesToEvaluate) {
            List<PathNode> sampledPath;
            if (moveType == MoveType.Jumping) {
                Mech mech = unit as Mech;
                if (mech == null || mech.WorkingJumpjets == 0) {
                    continue;
                }

                sampledPath = new List<PathNode>();
                List<PathNode> assumedPath = mech.JumpPathing.GetSampledPathNodes();
                for (int j = 0; j < assumedPath.Count; j++) {
                    PathNode node = assumedPath[j];
                    // Jump heat is based on straight-line distance from the current position; e.g.
                    // a jump costing 20 heat with current heat 30 is kept only if the acceptable
                    // level is at least 50.
                    if (mech.CalcJumpHeat((node.Position - unit.CurrentPosition).magnitude) + (float)mech.CurrentHeat <= AIUtil.GetAcceptableHeatLevelForMech(mech)) {
                        sampledPath.Add(node);
                    }
                }
            } else {
                sampledPath = unit.Pathing.getGrid(moveType).GetSampledPathNodes();
            }

            for (int i = 0; i < sampledPath.Count; i++) {
                PathNode node = sampledPath[i];
                if (node == null) {
                    continue;
                }

                // Appends rather than replaces, so candidates already in the list stay there.
                tree.movementCandidateLocations.Add(new MoveDestination(node, moveType));
            }
        }

        return new BehaviorTreeResults(BehaviorNodeState.Success);
    }
}
