/*
 * Narrows the tree's movement candidates to destinations within sensor range of the recorded
 * sensor-lock target. It always succeeds. With no recorded GUID, or a GUID that no actor matches,
 * the list is left as it was. Range is measured for this unit against that target. For example,
 * with a range of 300, destinations 250 and 310 away keep only the one at 250.
 */
using System.Collections.Generic;
using BattleTech;
using UnityEngine;

internal class FilterNonSensorLockMovesNode : LeafBehaviorNode
{
	public FilterNonSensorLockMovesNode(string name, BehaviorTree tree, AbstractActor unit) : base(name, tree, unit)
	{
	}

	protected override BehaviorTreeResults Tick()
	{
		// The GUID comes through the full scope lookup, so a value set at lance, team or global
		// level is used too.
		string stringVal = this.unit.BehaviorTree.GetBehaviorVariableValue(BehaviorVariableName.String_SensorLockedTargetGUID).StringVal;
		if (string.IsNullOrEmpty(stringVal))
		{
			return BehaviorTreeResults.BehaviorTreeResultsFromBoolean(true);
		}
		AbstractActor abstractActor = this.unit.Combat.ItemRegistry.GetItemByGUID<AbstractActor>(stringVal);
		if (abstractActor == null)
		{
			Debug.LogError("Can't find sensor locked target with GUID " + stringVal);
			return BehaviorTreeResults.BehaviorTreeResultsFromBoolean(true);
		}
		float adjustedSensorRange = this.unit.Combat.LOS.GetAdjustedSensorRange(this.unit, abstractActor);
		List<MoveDestination> list = new List<MoveDestination>();
		float farthestDistance = float.MinValue;
		for (int i = 0; i < this.tree.movementCandidateLocations.Count; i++)
		{
			MoveDestination moveDestination = this.tree.movementCandidateLocations[i];
			float magnitude = (moveDestination.PathNode.Position - abstractActor.CurrentPosition).magnitude;
			// Distance is measured from the target's current position. The bound is inclusive.
			if (magnitude <= adjustedSensorRange)
			{
				list.Add(moveDestination);
			}
			farthestDistance = Mathf.Max(magnitude, farthestDistance);
		}
		this.tree.movementCandidateLocations = list;
		return BehaviorTreeResults.BehaviorTreeResultsFromBoolean(true);
	}
}
