using BattleTech.Serialization;
using ProtoBuf;
using UnityEngine;
using BattleTech;

/// <summary>
/// Starts at Route = 1, so the default value 0 matches no member. The explicit 22 and 23 equal what
/// implicit numbering would give, so inserting a member before them makes two members share a
/// value, which C# allows without any error.
/// </summary>
public enum TaggedObjectType
{
	Route = 1,
	UnitSpawner,
	Region,
	Unit,
	WorldPoint,
	LanceSpawner,
	Chunk,
	Layer,
	Objective,
	BuildingSpawner,
	TeamDefinition,
	Building,
	Lance,
	Team,
	ObstructionGameLogic,
	Logic,
	ContractObjective,
	TriggerSpawnTimer,
	Dialogue,
	EncounterBoundaryRect,
	AudioEvent,
	DropshipLandingSpot = 22,
	BuildingTeamAssignment = 23,
	AutoComplete,
	VisualEffects,
	DialogueSequence
}
