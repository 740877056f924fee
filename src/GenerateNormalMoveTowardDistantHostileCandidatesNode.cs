/*
 * Gives the shared move-toward-distant-hostile candidate generator a fixed non-sprinting answer.
 */
using BattleTech;

internal class GenerateNormalMoveTowardDistantHostileCandidatesNode : GenerateMoveTowardDistantHostileCandidatesNode {

	public GenerateNormalMoveTowardDistantHostileCandidatesNode(string name, BehaviorTree tree, AbstractActor unit) : base(name, tree, unit) {
	}

	/// <summary>
	/// Constant false, even for units that could sprint.
	/// </summary>
	protected override bool IsSprinting() {
		return false;
	}
}
