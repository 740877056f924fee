/*
 * Gives the shared move-toward-distant-hostile candidate generator a sprinting answer taken from
 * the unit.
 */
using BattleTech;

internal class GenerateSprintMoveTowardDistantHostileCandidatesNode : GenerateMoveTowardDistantHostileCandidatesNode {

	public GenerateSprintMoveTowardDistantHostileCandidatesNode(string name, BehaviorTree tree, AbstractActor unit) : base(name, tree, unit) {
	}

	/// <summary>
	/// Mirrors CanSprint, so a unit unable to sprint counts as not sprinting.
	/// </summary>
	protected override bool IsSprinting() {
		return this.unit.CanSprint;
	}
}
