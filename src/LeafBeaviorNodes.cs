/*
 * Leaf nodes that test what the acting unit's lance can sense, or that fill and reorder the tree's
 * shared enemyUnits list. The check nodes pair each unit on the unit's own team with each unit on
 * every other team and succeed on the first match. The sort nodes reorder tree.enemyUnits in
 * place. FindPreferredEnemiesNode and SortEnemiesByPriorityListNode clear and rebuild the list
 * instead, so running either after a sort discards that order.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using BattleTech;

class LanceHasLOSNode : LeafBehaviorNode {
	public LanceHasLOSNode(string name, BehaviorTree tree, AbstractActor unit) : base(name, tree, unit) { }

	protected override BehaviorTreeResults Tick() {
		List<Team> teams = tree.battleTechGame.Combat.Teams;
		// The own team is the one whose GUID equals the unit's TeamId. Every other team in
		// Combat.Teams is scanned as an opponent.
		Team myTeam = teams.Find((Team x) => { return x.GUID == unit.TeamId; });
		for (int i = 0; i < myTeam.units.Count; i++) {
			AbstractActor myUnit = myTeam.units[i];
			// The magically visible GUID list comes from the acting unit, not from myUnit, so it
			// is the same on each pass of the outer loop.
			List<string> guids = unit.GetMagicallyVisibleUnitGUIDs();
			for (int j = 0; j < teams.Count; j++) {
				Team otherTeam = teams[j];
				if (otherTeam != myTeam) {
					for (int k = 0; k < otherTeam.units.Count; k++) {
						AbstractActor otherUnit = otherTeam.units[k];
						// Succeeds on the first enemy that is magically visible or that any lance
						// member has line of sight to. It fails only when no pair matches, which
						// includes the case where the other teams have no units.
						if (guids.Contains(otherUnit.GUID) || myUnit.HasLOSToTargetUnit(otherUnit)) {
							return new BehaviorTreeResults(BehaviorNodeState.Success) {
								debugOrderString = this.name
							};
						}
					}
				}
			}
		}
		return new BehaviorTreeResults(BehaviorNodeState.Failure);
	}
}

class LanceDetectsEnemiesNode : LeafBehaviorNode {
	public LanceDetectsEnemiesNode(string name, BehaviorTree tree, AbstractActor unit) : base(name, tree, unit) { }

	protected override BehaviorTreeResults Tick() {
		List<Team> teams = tree.battleTechGame.Combat.Teams;
		Team myTeam = teams.Find((Team x) => { return x.GUID == unit.TeamId; });
		for (int i = 0; i < myTeam.units.Count; i++) {
			AbstractActor myUnit = myTeam.units[i];
			List<string> guids = unit.GetMagicallyVisibleUnitGUIDs();
			for (int j = 0; j < teams.Count; j++) {
				Team otherTeam = teams[j];
				if (otherTeam != myTeam) {
					for (int k = 0; k < otherTeam.units.Count; k++) {
						AbstractActor otherUnit = otherTeam.units[k];
						// Same scan as the line-of-sight check, but it tests detection instead of
						// line of sight.
						if (guids.Contains(otherUnit.GUID) || myUnit.HasDetectionToTargetUnit(otherUnit)) {
							return new BehaviorTreeResults(BehaviorNodeState.Success) {
								debugOrderString = this.name
							};
						}
					}
				}
			}
		}
		return new BehaviorTreeResults(BehaviorNodeState.Failure);
	}
}

class LanceDetectsNonHackedEnemiesNode : LeafBehaviorNode {
	public LanceDetectsNonHackedEnemiesNode(string name, BehaviorTree tree, AbstractActor unit) : base(name, tree, unit) { }

	protected override BehaviorTreeResults Tick() {
		List<Team> teams = tree.battleTechGame.Combat.Teams;
		Team myTeam = teams.Find((Team x) => { return x.GUID == unit.TeamId; });
		for (int i = 0; i < myTeam.units.Count; i++) {
			AbstractActor myUnit = myTeam.units[i];
			List<string> guids = unit.GetMagicallyVisibleUnitGUIDs();
			for (int j = 0; j < teams.Count; j++) {
				Team otherTeam = teams[j];
				if (otherTeam != myTeam) {
					for (int k = 0; k < otherTeam.units.Count; k++) {
						AbstractActor otherUnit = otherTeam.units[k];
						// Targets the tree reports as ignored are skipped before any visibility
						// test, so a lance that detects only ignored enemies fails.
						if (!tree.IsTargetIgnored(otherUnit)) {
							if (guids.Contains(otherUnit.GUID) || myUnit.HasDetectionToTargetUnit(otherUnit)) {
								return new BehaviorTreeResults(BehaviorNodeState.Success) {
									debugOrderString = this.name
								};
							}
						}
					}
				}
			}
		}
		return new BehaviorTreeResults(BehaviorNodeState.Failure);
	}
}

class SortEnemiesByEffectivenessNode : LeafBehaviorNode {
	public SortEnemiesByEffectivenessNode(string name, BehaviorTree tree, AbstractActor unit) : base(name, tree, unit) { }

	/// <summary>
	/// Scores a target by summing expected damage over weapons that can fire, have line of fire and
	/// will fire from the unit's current position and rotation. A target the unit cannot see scores
	/// 0.
	/// </summary>
	private float ComputeExpectedDamage(ICombatant targetUnit) {
		Mech targetMech = targetUnit as Mech;
		bool targetIsEvasive = targetMech != null && targetMech.IsEvasive;

		if (!AIUtil.UnitHasVisibilityToTargetFromCurrentPosition(unit, targetUnit)) {
			return 0.0f;
		}
		float expectedDamage = 0.0f;
		for (int i = 0; i < unit.Weapons.Count; i++) {
			Weapon weapon = unit.Weapons[i];
			if (weapon.CanFire && unit.Combat.LOFCache.UnitHasLOFToTarget(unit, targetUnit, weapon) && weapon.WillFireAtTargetFromPosition(targetUnit, unit.CurrentPosition, unit.CurrentRotation)) {
				int roundsThisSalvo = weapon.ShotsWhenFired;
				float hitChance = weapon.GetToHitFromPosition(targetUnit, 1, unit.CurrentPosition, targetUnit.CurrentPosition, true, targetIsEvasive, false);
				float salvoDamage = weapon.DamagePerShotFromPosition(MeleeAttackType.NotSet, unit.CurrentPosition, targetUnit);
				float salvoHeat = 1.0f + weapon.HeatDamagePerShot;

				// For each weapon, the score adds shots × hit chance × damage per shot, plus 1 +
				// heat damage per shot, with the heat term not weighted by hit chance. Example: 2
				// shots, 0.5 hit chance, 10 damage and heat 3 give 10 + 4 = 14.
				expectedDamage += roundsThisSalvo * hitChance * salvoDamage + salvoHeat;
			}
		}
		return expectedDamage;
	}

	protected override BehaviorTreeResults Tick() {
		// Sorts in ascending order, then Reverse makes the order descending so the highest
		// expected damage comes first. Scores are recomputed on every comparison.
		tree.enemyUnits.Sort((ICombatant x, ICombatant y) => {
			return ComputeExpectedDamage(x).CompareTo(ComputeExpectedDamage(y));
		});
		tree.enemyUnits.Reverse();
		return new BehaviorTreeResults(BehaviorNodeState.Success);
	}
}

class SortEnemiesByProximityNode : LeafBehaviorNode {
	public SortEnemiesByProximityNode(string name, BehaviorTree tree, AbstractActor unit) : base(name, tree, unit) { }

	private float ComputeProximity(ICombatant enemyUnit) {
		// Squared distance gives the same ordering as distance without a square root. The
		// ascending sort puts the nearest enemy at index 0.
		return (enemyUnit.CurrentPosition - unit.CurrentPosition).sqrMagnitude;
	}

	protected override BehaviorTreeResults Tick() {
		tree.enemyUnits.Sort((ICombatant x, ICombatant y) => {
			return ComputeProximity(x).CompareTo(ComputeProximity(y));
		});
		return new BehaviorTreeResults(BehaviorNodeState.Success);
	}
}

class SortEnemiesByPriorityListNode : LeafBehaviorNode {
	public SortEnemiesByPriorityListNode(string name, BehaviorTree tree, AbstractActor unit) : base(name, tree, unit) { }

	protected override BehaviorTreeResults Tick() {
		// Groups living enemies into buckets by the tree's target priority, including priority 0.
		Dictionary<int, List<ICombatant>> unitsByPriority = new Dictionary<int, List<ICombatant>>();
		for (int i = 0; i < tree.enemyUnits.Count; i++) {
			ICombatant enemyUnit = tree.enemyUnits[i];
			if (!enemyUnit.IsDead) {
				int priority = tree.TargetPriorityForUnit(enemyUnit);
				if (!unitsByPriority.ContainsKey(priority)) {
					unitsByPriority[priority] = new List<ICombatant>();
				}
				unitsByPriority[priority].Add(enemyUnit);
			}
		}
		// Misc combatants join a bucket only when they are alive and their priority is above 0.
		List<ICombatant> allObjs = unit.Combat.GetAllMiscCombatants();
		for (int i = 0; i < allObjs.Count; ++i) {
			ICombatant combatant = allObjs[i];
			int priority = tree.TargetPriorityForUnit(combatant);
			if (priority > 0) {
				if (!combatant.IsDead) {
					if (!unitsByPriority.ContainsKey(priority)) {
						unitsByPriority[priority] = new List<ICombatant>();
					}
					unitsByPriority[priority].Add(combatant);
				}
			}
		}
		List<int> allPriorities = new List<int>(unitsByPriority.Keys);
		allPriorities.Sort();
		allPriorities.Reverse();
		// Returns Failure and leaves enemyUnits unchanged unless the highest priority found is
		// above 0.
		bool hasPriorityTargets = allPriorities.Count > 0 && allPriorities[0] > 0;
		if (!hasPriorityTargets) {
			return new BehaviorTreeResults(BehaviorNodeState.Failure);
		}
		tree.enemyUnits.Clear();
		for (int i = 0; i < allPriorities.Count; i++) {
			// Buckets are emitted from the highest priority down, and the loop stops at a 0
			// bucket, which drops it and any negative buckets after it. Example: keys {3, 0, 1}
			// sort to [3, 1, 0], emitting the 3 list, then the 1 list, then stopping.
			if (allPriorities[i] == 0 && hasPriorityTargets) { break; }
			List<ICombatant> priorityList = unitsByPriority[allPriorities[i]];
			for (int j = 0; j < priorityList.Count; j++) {
				ICombatant priorityCombatant = priorityList[j];
				// The Contains check keeps a combatant from being added twice when it appears in
				// both the enemy list and the misc list.
				if (!tree.enemyUnits.Contains(priorityCombatant)) {
					tree.enemyUnits.Add(priorityCombatant);
				}
			}
		}

		return new BehaviorTreeResults(BehaviorNodeState.Success);
	}
}

class SortEnemiesByDistanceToLastSeenLocationNode : LeafBehaviorNode {
	public SortEnemiesByDistanceToLastSeenLocationNode(string name, BehaviorTree tree, AbstractActor unit) : base(name, tree, unit) { }

	/// <summary>
	/// An actor is ranked by distance to its last detected location. It gets float.MaxValue, and so
	/// sorts last, when no location is recorded or the location lies outside the map bounds. A
	/// combatant that is not an actor uses its current position.
	/// </summary>
	private float ComputeDistance(ICombatant enemyUnit) {
		AbstractActor enemyActor = enemyUnit as AbstractActor;
		if (enemyActor != null) {
			if (unit.team.VisibilityCache.previouslyDetectedEnemyLocations.ContainsKey(enemyActor)) {
				var pos = unit.team.VisibilityCache.previouslyDetectedEnemyLocations[enemyActor];
				if(unit.Combat.MapMetaData.IsWithinBounds(pos))
					return (unit.team.VisibilityCache.previouslyDetectedEnemyLocations[enemyActor] - unit.CurrentPosition).magnitude;
			}
			return float.MaxValue;
		} else {
			return (enemyUnit.CurrentPosition - unit.CurrentPosition).magnitude;
		}
	}

	protected override BehaviorTreeResults Tick() {
		tree.enemyUnits.Sort((ICombatant x, ICombatant y) => {
			return ComputeDistance(x).CompareTo(ComputeDistance(y));
		});
		return new BehaviorTreeResults(BehaviorNodeState.Success);
	}
}


class FindPreferredEnemiesNode : LeafBehaviorNode {
	public FindPreferredEnemiesNode(string name, BehaviorTree tree, AbstractActor unit) : base(name, tree, unit) { }

	protected override BehaviorTreeResults Tick() {
		// Rebuilds enemyUnits from scratch. For each preferred tag key, it searches the item
		// registry for units, buildings and objectives carrying that tag.
		tree.enemyUnits.Clear();
		var keys = new List<string>(tree.preferredTargetPriorities.Keys);
		for (int i = 0; i < keys.Count; ++i) {
			var key = keys[i];
			var enemies = tree.battleTechGame.Combat.ItemRegistry.WithType(TaggedObjectType.Unit).WithTag(key).Search();
			enemies.AddRange(tree.battleTechGame.Combat.ItemRegistry.WithType(TaggedObjectType.Building).WithTag(key).Search());
			enemies.AddRange(tree.battleTechGame.Combat.ItemRegistry.WithType(TaggedObjectType.Objective).WithTag(key).Search());
			for (int j = 0; j < enemies.Count; ++j) {
				// Only living ICombatant results are kept, and a combatant matched by several tags
				// is added once. The node fails if nothing is found.
				var enemy = enemies[j] as ICombatant;
				if (enemy != null) {
					if (!enemy.IsDead) {
						if (!tree.enemyUnits.Contains(enemy)) {
							tree.enemyUnits.Add(enemy);
						}
					}
				}
			}
		}

		return new BehaviorTreeResults(tree.enemyUnits.Count > 0 ? BehaviorNodeState.Success : BehaviorNodeState.Failure);
	}
}

class SortEnemiesByPreferredTargetPriority : LeafBehaviorNode {
	public SortEnemiesByPreferredTargetPriority(string name, BehaviorTree tree, AbstractActor unit) : base(name, tree, unit) { }

	/// <summary>
	/// Returns the highest priority among the target's encounter tags listed in
	/// preferredTargetPriorities, or 0 when none match. hasValue lets a lone negative priority win.
	/// Example: tags worth 2 and 5 give 5, and a single tag worth -3 gives -3.
	/// </summary>
	private int GetPreferredTargetPriority(ICombatant target) {
		var tags = target.EncounterTags;
		var result = 0;
		var hasValue = false;
		for (int i = 0; i < tags.Count; ++i) {
			var tag = tags[i];
			if (tree.preferredTargetPriorities.ContainsKey(tag)) {
				var priority = tree.preferredTargetPriorities[tag];
				if (!hasValue || priority > result) {
					result = priority;
					hasValue = true;
				}
			}
		}
		return result;
	}

	protected override BehaviorTreeResults Tick() {
		// An ascending sort followed by Reverse puts the highest preferred priority first.
		// Untagged targets score 0, so they rank below positive priorities and above negative
		// ones.
		tree.enemyUnits.Sort((ICombatant x, ICombatant y) => {
			return GetPreferredTargetPriority(x).CompareTo(GetPreferredTargetPriority(y));
		});
		tree.enemyUnits.Reverse();
		return new BehaviorTreeResults(BehaviorNodeState.Success);
	}
}
