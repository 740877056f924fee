/*
 * Holds the AI state of one combat unit and answers the questions its behavior-tree nodes ask. A
 * BehaviorTree is built for one unit with a tree ID, which selects which root node is built. It
 * can also be restored from a save by Hydrate and then InitFromSave. Each AI tick calls Update,
 * which runs the root node and then records the unit's armor. Nodes read settings through
 * GetBehaviorVariableValue, which searches the unit, pilot personality, lance, team, role, skill
 * and global scopes in turn. Target priority and ignore records are merged across the team, lance
 * and unit scopes.
 */
using System.Collections.Generic;
using System.Text;
using BattleTech;
using BattleTech.Save.Test;
using BattleTech.Serialization;
using ZENVORIA.Collections;
using UnityEngine;
using fastJSON;

/// <summary>
/// Pairs a path node with the way the unit would move to reach it; lists of these are what the
/// move-filter nodes narrow down.
/// </summary>
public class MoveDestination
{
	public PathNode PathNode;

	public MoveType MoveType;

	public MoveDestination(PathNode pathNode, MoveType moveType)
	{
		this.PathNode = pathNode;
		this.MoveType = moveType;
	}
}
/// <summary>
/// A destination whose MoveType is always Melee, with Target naming the actor the melee is aimed
/// at.
/// </summary>
public class MeleeMoveDestination : MoveDestination
{
	public AbstractActor Target;

	public MeleeMoveDestination(PathNode pathNode, AbstractActor target) : base(pathNode, MoveType.Melee)
	{
		this.Target = target;
	}
}

[SerializableContract("BehaviorTree")]
public class BehaviorTree : IGuid
{
	[SerializableMember(SerializationTarget.SaveGame)]
	private BehaviorTreeIDEnum behaviorTreeIDEnum;

	[JsonIgnore]
	public AbstractActor unit;

	/// <summary>
	/// Created empty here and again in InitFromSave; the sensor-lock and line-of-fire nodes read it
	/// as the current enemy list.
	/// </summary>
	public List<ICombatant> enemyUnits;

	public List<ICombatant> activeProbeTargets;

	/// <summary>
	/// Never created in this class; filter nodes replace it with a new, narrowed list rather than
	/// editing it in place.
	/// </summary>
	public List<MoveDestination> movementCandidateLocations;

	[SerializableMember(SerializationTarget.SaveGame)]
	public Dictionary<string, int> preferredTargetPriorities;

	public float weaponToHitThreshold;
		
	[SerializableMember(SerializationTarget.SaveGame)]
    public BehaviorVariableScope unitBehaviorVariables;

	[SerializableMember(SerializationTarget.SaveGame)]
	public List<string> ExcludedRegionGUIDs;

	public string lastOrderDebugString;

	[SerializableMember(SerializationTarget.SaveGame)]
	public AIMood mood;

	[JsonIgnore]
	public InfluenceMapEvaluator influenceMapEvaluator;

	/// <summary>
	/// Refreshed in the constructor, InitFromSave and after every Update, so it holds the armor as
	/// of the end of the last tick.
	/// </summary>
	public float previousAverageArmor;

	/// <summary>
	/// Starts at 1; DecreaseSprintHysteresisLevel scales it by a multiplier and
	/// IncreaseSprintHysteresisLevel raises it back toward a cap of 1.
	/// </summary>
	[SerializableMember(SerializationTarget.SaveGame)]
    public float sprintHysteresisLevel;

	[SerializableMember(SerializationTarget.SaveGame)]
	public float ghostStateHysteresisMultiplier;

	/// <summary>
	/// Null between calls in this class; AddMessageToDebugContext creates it, writes out its text
	/// and nulls it again within one call.
	/// </summary>
	public StringBuilder debugLogShootContextStringBuilder;

	public StringBuilder behaviorTraceStringBuilder;

	[SerializableMember(SerializationTarget.SaveGame)]
	public int issuedOrdersOnRound;

	[SerializableMember(SerializationTarget.SaveGame)]
	public int issuedOrdersOnPhase;

	[SerializableMember(SerializationTarget.SaveGame)]
	public string GUID { get; private set; }

	[JsonIgnore]
	public GameInstance battleTechGame { get; private set; }

	public BehaviorNode RootNode { get; private set; }

	/// <summary>
	/// Order matters here: unit must be assigned before InitBehaviorTraceStringBuilder and
	/// InitRootNode, because both read from it.
	/// </summary>
	public BehaviorTree(AbstractActor unit, GameInstance game, BehaviorTreeIDEnum behaviorTreeIDEnum)
	{
		this.battleTechGame = game;
		this.behaviorTreeIDEnum = behaviorTreeIDEnum;
		this.enemyUnits = new List<ICombatant>();
		this.activeProbeTargets = new List<ICombatant>();
		this.preferredTargetPriorities = new Dictionary<string, int>();
		this.unit = unit;
		this.unitBehaviorVariables = new BehaviorVariableScope();
		this.mood = AIMood.Undefined;
		this.influenceMapEvaluator = new InfluenceMapEvaluator();
		// Armor is evaluated first so previousAverageArmor starts from the unit's current value
		// rather than zero.
		unit.EvaluateExpectedArmor();
		this.previousAverageArmor = unit.averageArmor;
		this.sprintHysteresisLevel = 1f;
		this.ghostStateHysteresisMultiplier = 1f;
		this.InitBehaviorTraceStringBuilder();
		this.issuedOrdersOnRound = -1;
		this.issuedOrdersOnPhase = -1;
		this.InitRootNode();
	}

	/// <summary>
	/// Leaves every field at its default, so an instance made this way needs Hydrate, which sets
	/// unit, and then InitFromSave before use.
	/// </summary>
	private BehaviorTree()
	{
	}

	/// <summary>
	/// Rebuilds the runtime-only state that the save does not hold. It reads this.unit, so Hydrate
	/// must already have run.
	/// </summary>
	public void InitFromSave()
	{
		this.enemyUnits = new List<ICombatant>();
		this.influenceMapEvaluator = new InfluenceMapEvaluator();
		this.unit.EvaluateExpectedArmor();
		this.previousAverageArmor = this.unit.averageArmor;
		this.activeProbeTargets = new List<ICombatant>();
		this.InitBehaviorTraceStringBuilder();
		this.InitRootNode();
	}

	/// <summary>
	/// Maps the tree ID to the builder of its root node. For any ID not listed, RootNode is left
	/// unchanged, which is null on a new or loaded tree.
	/// </summary>
	private void InitRootNode()
	{
		switch (this.behaviorTreeIDEnum)
		{
		case BehaviorTreeIDEnum.CoreAITree:
			this.RootNode = CoreAI_BT.InitRootNode(this, this.unit, this.battleTechGame);
			break;
		case BehaviorTreeIDEnum.DoNothingTree:
			this.RootNode = AlwaysPass_BT.InitRootNode(this, this.unit, this.battleTechGame);
			break;
		case BehaviorTreeIDEnum.FollowRouteAITree:
			this.RootNode = PatrolAI_BT.InitRootNode(this, this.unit, this.battleTechGame);
			break;
		case BehaviorTreeIDEnum.FleeAITree:
			this.RootNode = FleeAI_BT.InitRootNode(this, this.unit, this.battleTechGame);
			break;
		case BehaviorTreeIDEnum.PatrolAndShootAITree:
			this.RootNode = PatrolAndShoot_BT.InitRootNode(this, this.unit, this.battleTechGame);
			break;
		case BehaviorTreeIDEnum.TutorialSprintAITree:
			this.RootNode = TutorialSprint_BT.InitRootNode(this, this.unit, this.battleTechGame);
			break;
		case BehaviorTreeIDEnum.FollowRouteOppFireAITree:
			this.RootNode = PatrolOppAI_BT.InitRootNode(this, this.unit, this.battleTechGame);
			break;
		case BehaviorTreeIDEnum.PanzyrAITree:
			this.RootNode = PanzyrAI_BT.InitRootNode(this, this.unit, this.battleTechGame);
			break;
		}
	}

	public void SetGuid(string guid)
	{
		this.GUID = guid;
	}

	/// <summary>
	/// Resets the node tree and starts a fresh trace whose header shows the current round and
	/// phase.
	/// </summary>
	public void Reset()
	{
		this.RootNode.Reset();
		this.InitBehaviorTraceStringBuilder();
	}

	/// <summary>
	/// Replaces the trace with a header describing the unit. A null pilot, lance or team is written
	/// as NULL rather than throwing, but unit.Combat and its TurnDirector must be set.
	/// </summary>
	public void InitBehaviorTraceStringBuilder()
	{
		this.behaviorTraceStringBuilder = new StringBuilder();
		this.behaviorTraceStringBuilder.AppendLine("Round: " + this.unit.Combat.TurnDirector.CurrentRound);
		this.behaviorTraceStringBuilder.AppendLine("Phase: " + this.unit.Combat.TurnDirector.CurrentPhase);
		this.behaviorTraceStringBuilder.AppendLine("Unit: " + this.unit.DisplayName);
		this.behaviorTraceStringBuilder.AppendLine("Unit GUID: " + this.unit.GUID);
		Pilot pilot = this.unit.GetPilot();
		if (pilot == null)
		{
			this.behaviorTraceStringBuilder.AppendLine("NULL Pilot");
		}
		else
		{
			this.behaviorTraceStringBuilder.AppendLine("Pilot Callsign: " + pilot.Callsign);
		}
		if (this.unit.lance != null)
		{
			this.behaviorTraceStringBuilder.AppendLine("Lance: " + this.unit.lance.DisplayName);
		}
		else
		{
			this.behaviorTraceStringBuilder.AppendLine("Lance: NULL");
		}
		if (this.unit.team != null)
		{
			this.behaviorTraceStringBuilder.AppendLine("Team: " + this.unit.team.DisplayName);
		}
		else
		{
			this.behaviorTraceStringBuilder.AppendLine("Team: NULL");
		}
		this.behaviorTraceStringBuilder.AppendLine("Role: " + this.unit.DynamicUnitRole);
	}

	/// <summary>
	/// Runs one tick of the root node and returns its result unchanged. Armor is evaluated only
	/// after the nodes have run.
	/// </summary>
	public BehaviorTreeResults Update()
	{
		BehaviorTreeResults result = this.RootNode.Update();
		this.unit.EvaluateExpectedArmor();
		this.previousAverageArmor = this.unit.averageArmor;
		return result;
	}

	/// <summary>
	/// Resolves a behavior variable by checking scopes from most to least specific and returning
	/// the first hit. The order is: the unit's own scope, the pilot's AI personality, the lance,
	/// the team, the unit role, the Reckless skill if the unit can move after shooting, and then
	/// global. Personality, role, skill and global lookups take the tree's mood into account; unit,
	/// lance and team lookups do not. It never returns null: if nothing matches, it returns the
	/// shared default value.
	/// </summary>
	internal BehaviorVariableValue GetBehaviorVariableValue(BehaviorVariableName name)
	{
		BehaviorVariableValue variable = this.unitBehaviorVariables.GetVariable(name);
		if (variable != null)
		{
			return variable;
		}
		Pilot pilot = this.unit.GetPilot();
		if (pilot != null)
		{
			BehaviorVariableScope scopeForAIPersonality = this.unit.Combat.BattleTechGame.BehaviorVariableScopeManager.GetScopeForAIPersonality(pilot.pilotDef.AIPersonality);
			if (scopeForAIPersonality != null)
			{
				variable = scopeForAIPersonality.GetVariableWithMood(name, this.unit.BehaviorTree.mood);
				if (variable != null)
				{
					return variable;
				}
			}
		}
		if (this.unit.lance != null)
		{
			variable = this.unit.lance.BehaviorVariables.GetVariable(name);
			if (variable != null)
			{
				return variable;
			}
		}
		if (this.unit.team != null)
		{
			variable = this.unit.team.BehaviorVariables.GetVariable(name);
			if (variable != null)
			{
				return variable;
			}
		}
		// A dynamic role of Undefined falls back to the static role, so the role scope is always
		// looked up for some role.
		UnitRole unitRole = this.unit.DynamicUnitRole;
		if (unitRole == UnitRole.Undefined)
		{
			unitRole = this.unit.StaticUnitRole;
		}
		BehaviorVariableScope scopeForRole = this.unit.Combat.BattleTechGame.BehaviorVariableScopeManager.GetScopeForRole(unitRole);
		if (scopeForRole != null)
		{
			variable = scopeForRole.GetVariableWithMood(name, this.unit.BehaviorTree.mood);
			if (variable != null)
			{
				return variable;
			}
		}
		if (this.unit.CanMoveAfterShooting)
		{
			BehaviorVariableScope scopeForAISkill = this.unit.Combat.BattleTechGame.BehaviorVariableScopeManager.GetScopeForAISkill(AISkillID.Reckless);
			if (scopeForAISkill != null)
			{
				variable = scopeForAISkill.GetVariableWithMood(name, this.unit.BehaviorTree.mood);
				if (variable != null)
				{
					return variable;
				}
			}
		}
		variable = this.unit.Combat.BattleTechGame.BehaviorVariableScopeManager.GetGlobalScope().GetVariableWithMood(name, this.unit.BehaviorTree.mood);
		if (variable != null)
		{
			return variable;
		}
		return DefaultBehaviorVariableValue.GetSingleton();
	}

	/// <summary>
	/// Removes the variable only from the first of the unit, lance or team scopes that holds it.
	/// Personality, role, skill and global values are never touched, so a later lookup may still
	/// find one of those.
	/// </summary>
	internal void RemoveBehaviorVariableValue(BehaviorVariableName name)
	{
		if (this.unitBehaviorVariables.GetVariable(name) != null)
		{
			this.unitBehaviorVariables.RemoveVariable(name);
		}
		else if (this.unit.lance != null && this.unit.lance.BehaviorVariables.GetVariable(name) != null)
		{
			this.unit.lance.BehaviorVariables.RemoveVariable(name);
		}
		else if (this.unit.team != null && this.unit.team.BehaviorVariables.GetVariable(name) != null)
		{
			this.unit.team.BehaviorVariables.RemoveVariable(name);
		}
	}

	/// <summary>
	/// Collects living actors on every team friendly to this unit's team, which includes its own
	/// team, but excludes this unit itself.
	/// </summary>
	public List<AbstractActor> GetAllyUnits()
	{
		List<AbstractActor> list = new List<AbstractActor>();
		for (int i = 0; i < this.unit.Combat.Teams.Count; i++)
		{
			Team team = this.unit.Combat.Teams[i];
			if (team.IsFriendly(this.unit.team))
			{
				for (int j = 0; j < team.units.Count; j++)
				{
					AbstractActor abstractActor = team.units[j];
					if (abstractActor != this.unit && !abstractActor.IsDead)
					{
						list.Add(abstractActor);
					}
				}
			}
		}
		return list;
	}

	public void IssueAIOrder(AIOrder order)
	{
		this.unitBehaviorVariables.IssueAIOrder(order);
	}

	/// <summary>
	/// A target is ignored if any ignore record in the team, lance or unit scope matches it. The
	/// priority a record outputs is not used, only whether it matched.
	/// </summary>
	public bool IsTargetIgnored(ICombatant targetUnit)
	{
		if (this.unit.team != null)
		{
			List<ITargetPriorityRecord> teamIgnoreTargetRecords = this.unit.team.BehaviorVariables.IgnoreTargetRecords;
			for (int i = 0; i < teamIgnoreTargetRecords.Count; i++)
			{
				int priority;
				if (teamIgnoreTargetRecords[i].GetTargetPriorityForUnit(targetUnit, out priority))
				{
					return true;
				}
			}
		}
		if (this.unit.lance != null)
		{
			List<ITargetPriorityRecord> lanceIgnoreTargetRecords = this.unit.lance.BehaviorVariables.IgnoreTargetRecords;
			for (int j = 0; j < lanceIgnoreTargetRecords.Count; j++)
			{
				int priority;
				if (lanceIgnoreTargetRecords[j].GetTargetPriorityForUnit(targetUnit, out priority))
				{
					return true;
				}
			}
		}

		for (int k = 0; k < this.unitBehaviorVariables.IgnoreTargetRecords.Count; k++)
		{
			int priority;
			if (this.unitBehaviorVariables.IgnoreTargetRecords[k].GetTargetPriorityForUnit(targetUnit, out priority))
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Returns 0 for ignored targets. Otherwise, later matches overwrite earlier ones: team records
	/// first, then lance, then unit, so the last matching unit-level record wins. For example, a
	/// team match of 5 and a unit match of 2 give 2. A target with no match gets 0.
	/// </summary>
	public int TargetPriorityForUnit(ICombatant targetUnit)
	{
		if (this.IsTargetIgnored(targetUnit))
		{
			return 0;
		}
		int priority = 0;
		if (this.unit.team != null)
		{
			List<ITargetPriorityRecord> teamTargetPriorityRecords = this.unit.team.BehaviorVariables.TargetPriorityRecords;
			for (int i = 0; i < teamTargetPriorityRecords.Count; i++)
			{
				int recordPriority;
				if (teamTargetPriorityRecords[i].GetTargetPriorityForUnit(targetUnit, out recordPriority))
				{
					priority = recordPriority;
				}
			}
		}
		if (this.unit.lance != null)
		{
			List<ITargetPriorityRecord> lanceTargetPriorityRecords = this.unit.lance.BehaviorVariables.TargetPriorityRecords;
			for (int j = 0; j < lanceTargetPriorityRecords.Count; j++)
			{
				int recordPriority;
				if (lanceTargetPriorityRecords[j].GetTargetPriorityForUnit(targetUnit, out recordPriority))
				{
					priority = recordPriority;
				}
			}
		}
		for (int k = 0; k < this.unitBehaviorVariables.TargetPriorityRecords.Count; k++)
		{
			int recordPriority;
			if (this.unitBehaviorVariables.TargetPriorityRecords[k].GetTargetPriorityForUnit(targetUnit, out recordPriority))
			{
				priority = recordPriority;
			}
		}
		return priority;
	}

	/// <summary>
	/// Returns true as soon as one record yields a target. A region record counts immediately. An
	/// actor counts only if it is alive, not friendly, matched by the record and in full LOS for
	/// the team. A misc combatant only needs to be alive, matched and have a priority above 0. A
	/// null list gives false.
	/// </summary>
	private bool AnyRecordsHaveKnownTargets(List<ITargetPriorityRecord> targetRecords)
	{
		if (targetRecords == null)
		{
			return false;
		}
		for (int i = 0; i < targetRecords.Count; i++)
		{
			ITargetPriorityRecord targetPriorityRecord = targetRecords[i];
			if (targetPriorityRecord is RegionTargetPriorityRecord)
			{
				return true;
			}
			for (int j = 0; j < this.unit.Combat.AllActors.Count; j++)
			{
				AbstractActor abstractActor = this.unit.Combat.AllActors[j];
				int priority;
				if (!abstractActor.IsDead)
				{
					Hostility hostility = this.unit.Combat.HostilityMatrix.GetHostility(this.unit.team.GUID, abstractActor.team.GUID);
					if (hostility != Hostility.FRIENDLY)
					{
						if (targetPriorityRecord.GetTargetPriorityForUnit(abstractActor, out priority))
						{
							VisibilityLevel visibilityLevel = this.unit.team.VisibilityToTarget(abstractActor);
							if (visibilityLevel == VisibilityLevel.LOSFull)
							{
								return true;
							}
						}
					}
				}
			}
			List<ICombatant> allMiscCombatants = this.unit.Combat.GetAllMiscCombatants();
			for (int k = 0; k < allMiscCombatants.Count; k++)
			{
				ICombatant combatant = allMiscCombatants[k];
				int priority;
				if (!combatant.IsDead)
				{
					if (targetPriorityRecord.GetTargetPriorityForUnit(combatant, out priority))
					{
						if (priority > 0)
						{
							return true;
						}
					}
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Always false while the unit was targeted recently. Otherwise it checks the team, then lance,
	/// then unit records, stopping at the first scope with a known target.
	/// </summary>
	public bool HasPriorityTargets()
	{
		return !this.WasUnitTargetedRecently(this.unit) && ((this.unit.team != null && this.AnyRecordsHaveKnownTargets(this.unit.team.BehaviorVariables.TargetPriorityRecords)) || (this.unit.lance != null && this.AnyRecordsHaveKnownTargets(this.unit.lance.BehaviorVariables.TargetPriorityRecords)) || this.AnyRecordsHaveKnownTargets(this.unitBehaviorVariables.TargetPriorityRecords));
	}

	/// <summary>
	/// Uses the same acceptance rules as AnyRecordsHaveKnownTargets, except that region records add
	/// nothing here. A combatant matched by several records is added once per record.
	/// </summary>
	private List<ICombatant> GetPriorityTargetsForRecords(List<ITargetPriorityRecord> targetRecords)
	{
		List<ICombatant> list = new List<ICombatant>();
		if (targetRecords == null || targetRecords.Count == 0)
		{
			return list;
		}
		for (int i = 0; i < targetRecords.Count; i++)
		{
			ITargetPriorityRecord targetPriorityRecord = targetRecords[i];
			for (int j = 0; j < this.unit.Combat.AllActors.Count; j++)
			{
				AbstractActor abstractActor = this.unit.Combat.AllActors[j];
				int priority;
				if (!abstractActor.IsDead)
				{
					Hostility hostility = this.unit.Combat.HostilityMatrix.GetHostility(this.unit.team.GUID, abstractActor.team.GUID);
					if (hostility != Hostility.FRIENDLY)
					{
						if (targetPriorityRecord.GetTargetPriorityForUnit(abstractActor, out priority))
						{
							VisibilityLevel visibilityLevel = this.unit.team.VisibilityToTarget(abstractActor);
							if (visibilityLevel == VisibilityLevel.LOSFull)
							{
								list.Add(abstractActor);
							}
						}
					}
				}
			}
			List<ICombatant> allMiscCombatants = this.unit.Combat.GetAllMiscCombatants();
			for (int k = 0; k < allMiscCombatants.Count; k++)
			{
				ICombatant combatant = allMiscCombatants[k];
				int priority;
				if (!combatant.IsDead)
				{
					if (targetPriorityRecord.GetTargetPriorityForUnit(combatant, out priority))
					{
						if (priority > 0)
						{
							list.Add(combatant);
						}
					}
				}
			}
		}
		return list;
	}

	/// <summary>
	/// Gives an empty list while the unit was targeted recently. Otherwise it concatenates the
	/// team, lance and unit results, so duplicates across scopes are kept.
	/// </summary>
	public List<ICombatant> GetPriorityTargets()
	{
		List<ICombatant> list = new List<ICombatant>();
		if (!this.WasUnitTargetedRecently(this.unit))
		{
			if (this.unit.team != null)
			{
				List<ITargetPriorityRecord> teamTargetPriorityRecords = this.unit.team.BehaviorVariables.TargetPriorityRecords;
				list.AddRange(this.GetPriorityTargetsForRecords(teamTargetPriorityRecords));
			}
			if (this.unit.lance != null)
			{
				List<ITargetPriorityRecord> lanceTargetPriorityRecords = this.unit.lance.BehaviorVariables.TargetPriorityRecords;
				list.AddRange(this.GetPriorityTargetsForRecords(lanceTargetPriorityRecords));
			}
			list.AddRange(this.GetPriorityTargetsForRecords(this.unitBehaviorVariables.TargetPriorityRecords));
		}
		return list;
	}

	/// <summary>
	/// A negative LastTargetedPhaseNumber means never targeted. For example, with a threshold of 2,
	/// 10 elapsed phases and a last targeted phase of 8, the gap of 2 is not above the threshold,
	/// so the result is true.
	/// </summary>
	public bool WasUnitTargetedRecently(AbstractActor unit)
	{
		if (unit.LastTargetedPhaseNumber < 0)
		{
			return false;
		}
		int intVal = this.GetBehaviorVariableValue(BehaviorVariableName.Int_RecentTargetThresholdPhases).IntVal;
		return unit.Combat.TurnDirector.TotalElapsedPhases - unit.LastTargetedPhaseNumber <= intVal;
	}

	public float GetSprintHysteresisLevel()
	{
		return this.sprintHysteresisLevel;
	}

	/// <summary>
	/// For example, a level of 1 with a multiplier of 0.5 becomes 0.5.
	/// </summary>
	public void DecreaseSprintHysteresisLevel()
	{
		float floatVal = this.GetBehaviorVariableValue(BehaviorVariableName.Float_SprintHysteresisMultiplier).FloatVal;
		this.sprintHysteresisLevel *= floatVal;
	}

	/// <summary>
	/// Each call adds 1/recoveryTurns, capped at 1. For example, with 4 recovery turns, a level of
	/// 0.5 becomes 0.75 and then 1. A recovery setting of 1 or less restores the level to 1 at
	/// once.
	/// </summary>
	public void IncreaseSprintHysteresisLevel()
	{
		float floatVal = this.GetBehaviorVariableValue(BehaviorVariableName.Float_SprintHysteresisRecoveryTurns).FloatVal;
		if (floatVal <= 1f)
		{
			this.sprintHysteresisLevel = 1f;
		}
		else
		{
			this.sprintHysteresisLevel = Mathf.Min(this.sprintHysteresisLevel + 1f / floatVal, 1f);
		}
	}

	/// <summary>
	/// Only the Shoot context is handled; any other context just logs an error.
	/// </summary>
	public void AddMessageToDebugContext(AIDebugContext context, string msg)
	{
		if (context == AIDebugContext.Shoot)
		{
			// With no builder open, a header line and the message are written out as one log entry
			// under the shoot_sp key, and the builder is nulled again. The else branch appends
			// only if a builder is already open.
			if (this.debugLogShootContextStringBuilder == null)
			{
				this.debugLogShootContextStringBuilder = new StringBuilder();
				Pilot pilot = this.unit.GetPilot();
				string str = (pilot == null) ? "???" : pilot.Description.Name;
				this.debugLogShootContextStringBuilder.AppendLine(string.Format("Shooting Log for {0} {1} {2} {3} {4}", new object[]
				{
					this.unit.DisplayName,
					this.unit.UnitName,
					this.unit.VariantName,
					this.unit.Nickname,
					str
				}));
				this.debugLogShootContextStringBuilder.AppendLine(msg);
				string data = this.debugLogShootContextStringBuilder.ToString();
				this.debugLogShootContextStringBuilder = null;
				string key = "shoot_sp";
				string filename = this.unit.Combat.AILogCache.MakeFilename(key);
				this.unit.Combat.AILogCache.AddLogData(filename, data);
			}
			else
			{
				this.debugLogShootContextStringBuilder.AppendLine(msg);
			}
		}
		else
		{
			Debug.LogError("unknown debug log context: " + context);
		}
	}

	/// <summary>
	/// Looks up one tag taken from a behavior variable and keeps only the living registry items
	/// that are combatants.
	/// </summary>
	private List<ICombatant> GetProximityTargets()
	{
		List<ICombatant> list = new List<ICombatant>();
		string[] tags = new string[1];
		string stringVal = this.unit.BehaviorTree.GetBehaviorVariableValue(BehaviorVariableName.String_PreferProximityToTaggedTargetFactorTag).StringVal;
		tags[0] = stringVal;
		TagSet inTags = new TagSet(tags);
		List<ITaggedItem> objectsWithTagSet = this.unit.Combat.ItemRegistry.GetObjectsWithTagSet(inTags);
		for (int i = 0; i < objectsWithTagSet.Count; i++)
		{
			ICombatant combatant = objectsWithTagSet[i] as ICombatant;
			if (combatant != null && !combatant.IsDead)
			{
				list.Add(combatant);
			}
		}
		return list;
	}

	public bool HasProximityTaggedTargets()
	{
		return this.GetProximityTargets().Count > 0;
	}

	/// <summary>
	/// True if any tagged target is strictly farther than the configured distance. With no tagged
	/// targets, the result is false.
	/// </summary>
	public bool IsOutsideProximityTargetDistance()
	{
		float floatVal = this.unit.BehaviorTree.GetBehaviorVariableValue(BehaviorVariableName.Float_PreferProximityToTaggedTargetFactorDistance).FloatVal;
		List<ICombatant> proximityTargets = this.GetProximityTargets();
		for (int i = 0; i < proximityTargets.Count; i++)
		{
			if ((proximityTargets[i].CurrentPosition - this.unit.CurrentPosition).magnitude > floatVal)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Restores the game and the unit reference stored under the unit key; the unit must be
	/// resolvable before InitFromSave runs.
	/// </summary>
	public void Hydrate(CombatGameState combat, SerializableReferenceContainer references)
	{
		this.battleTechGame = combat.BattleTechGame;
		this.unit = references.GetItem<AbstractActor>(this, "unit");
		if (this.unitBehaviorVariables != null)
		{
			this.unitBehaviorVariables.Hydrate(references);
		}
	}

	/// <summary>
	/// Stores the unit under the same unit key that Hydrate reads back.
	/// </summary>
	public void Dehydrate(SerializableReferenceContainer references)
	{
		references.AddItem<AbstractActor>(this, "unit", this.unit);
		if (this.unitBehaviorVariables != null)
		{
			this.unitBehaviorVariables.Dehydrate(references);
		}
	}
}

public static class BehaviorTreeFactory
{
	public static BehaviorTree MakeBehaviorTree(GameInstance game, AbstractActor unit, BehaviorTreeIDEnum treeID)
	{
		return new BehaviorTree(unit, game, treeID);
	}
}
