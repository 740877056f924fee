/*
 * Keeps only the move destinations from which at least one weapon would fire at at least one
 * enemy. Each destination is tested with the facing stored in its path node. It always succeeds,
 * and with no weapons or no enemies the candidate list becomes empty.
 */
using System.Collections.Generic;
using BattleTech;
using UnityEngine;

internal class FilterOutNonLOFMovesNode : LeafBehaviorNode
{
	public FilterOutNonLOFMovesNode(string name, BehaviorTree tree, AbstractActor unit) : base(name, tree, unit)
	{
	}

	protected override BehaviorTreeResults Tick()
	{
		List<MoveDestination> list = new List<MoveDestination>();
		for (int i = 0; i < this.tree.movementCandidateLocations.Count; i++)
		{
			MoveDestination moveDestination = this.tree.movementCandidateLocations[i];
			bool willFire = false;
			for (int j = 0; j < this.unit.Weapons.Count; j++)
			{
				Weapon weapon = this.unit.Weapons[j];
				for (int k = 0; k < this.unit.BehaviorTree.enemyUnits.Count; k++)
				{
					ICombatant combatant = this.unit.BehaviorTree.enemyUnits[k];
					// Converts the node's eight-way facing index to a yaw in degrees, because the
					// firing test depends on orientation.
					Quaternion rotation = Quaternion.Euler(0f, PathingUtil.FloatAngleFrom8Angle(moveDestination.PathNode.Angle), 0f);
					if (weapon.WillFireAtTargetFromPosition(combatant, moveDestination.PathNode.Position, rotation))
					{
						willFire = true;
						break;
					}
				}
				// Stops checking the remaining weapons after the first firing solution, since one
				// is enough to keep the destination.
				if (willFire)
				{
					break;
				}
			}
			if (willFire)
			{
				list.Add(moveDestination);
			}
		}
		this.tree.movementCandidateLocations = list;
		return BehaviorTreeResults.BehaviorTreeResultsFromBoolean(true);
	}
}
