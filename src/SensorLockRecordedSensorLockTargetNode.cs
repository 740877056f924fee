/*
 * Issues a sensor-lock order on the target whose GUID was recorded in behavior variables. It fails
 * with a logged error if the GUID matches no combatant or the combatant is not on an enemy team.
 * On success, it clears the team's list of units attacked by ECM-protected units and returns a
 * SensorLockOrderInfo for this unit and target.
 */
using BattleTech;
using UnityEngine;

internal class SensorLockRecordedSensorLockTargetNode : LeafBehaviorNode
{
	public SensorLockRecordedSensorLockTargetNode(string name, BehaviorTree tree, AbstractActor unit) : base(name, tree, unit)
	{
	}

	protected override BehaviorTreeResults Tick()
	{
		string stringVal = this.unit.BehaviorTree.GetBehaviorVariableValue(BehaviorVariableName.String_SensorLockedTargetGUID).StringVal;
		ICombatant itemByGUID = this.unit.Combat.ItemRegistry.GetItemByGUID<ICombatant>(stringVal);
		if (itemByGUID == null)
		{
			Debug.LogError("missing target for sensor lock: " + stringVal);
			return BehaviorTreeResults.BehaviorTreeResultsFromBoolean(false);
		}
		if (!this.unit.team.IsEnemy(itemByGUID.team))
		{
			Debug.LogError("target isn't an enemy for sensor lock: " + stringVal);
			return BehaviorTreeResults.BehaviorTreeResultsFromBoolean(false);
		}
		if (this.unit.team.attackedByEcmProtectedUnits.Count > 0)
		{
			this.unit.team.attackedByEcmProtectedUnits.Clear();
		}
		return new BehaviorTreeResults(BehaviorNodeState.Success)
		{
			orderInfo = new SensorLockOrderInfo(this.unit, itemByGUID)
		};
	}
}
