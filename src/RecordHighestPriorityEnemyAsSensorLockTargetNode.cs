/*
 * Chooses the sensor-lock target and stores its GUID in the unit's own behavior scope. Later
 * lookups check that scope first, where the sensor-lock nodes read it. The chosen target is the
 * first enemy, in enemyUnits order, whose lock quality is strictly above the configured minimum.
 * If none qualifies, the node logs an error and fails, leaving any earlier recorded GUID in place.
 */
using System;
using BattleTech;
using UnityEngine;

internal class RecordHighestPriorityEnemyAsSensorLockTargetNode : LeafBehaviorNode
{
	public RecordHighestPriorityEnemyAsSensorLockTargetNode(string name, BehaviorTree tree, AbstractActor unit) : base(name, tree, unit)
	{
	}

	protected override BehaviorTreeResults Tick()
	{
		// Computed once over all enemies and passed to every quality evaluation.
		bool isGhostedTarget = AIUtil.IsEveryEnemyGhosted(this.unit, this.tree.enemyUnits);
		int i;
		for (i = 0; i < this.unit.BehaviorTree.enemyUnits.Count; i++)
		{
			ICombatant combatant = this.unit.BehaviorTree.enemyUnits[i];
			float sensorLockQuality;
			if (AIUtil.EvaluateSensorLockQuality(this.unit, combatant, out sensorLockQuality, isGhostedTarget) && sensorLockQuality > this.unit.BehaviorTree.GetBehaviorVariableValue(BehaviorVariableName.Float_MinimumSensorLockQuality).FloatVal)
			{
				break;
			}
		}
		// The loop index reaching the count means no enemy met the bar.
		if (i >= this.unit.BehaviorTree.enemyUnits.Count)
		{
			Debug.LogError("RecordHighestPriorityEnemyAsSensorLockTargetNode: failing because no targets are acceptable");
			return BehaviorTreeResults.BehaviorTreeResultsFromBoolean(false);
		}
		ICombatant abstractActor = this.unit.BehaviorTree.enemyUnits[i];
		this.unit.BehaviorTree.unitBehaviorVariables.SetVariable(BehaviorVariableName.String_SensorLockedTargetGUID, new BehaviorVariableValue(abstractActor.GUID));
		return BehaviorTreeResults.BehaviorTreeResultsFromBoolean(true);
	}
}
