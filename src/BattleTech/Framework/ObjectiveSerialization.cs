/*
 * Declares three empty subclasses of EncounterObjectRef, each closing it over one objective type
 * and tagging it with a named serializable contract.
 */
using System;
using BattleTech.Serialization;

namespace BattleTech.Framework
{
	/// <summary>
	/// The contract string equals the class name, and the other two classes follow the same
	/// pattern.
	/// </summary>
	[SerializableContract("OccupyRegionObjectiveRef")]
	[Serializable]
	public class OccupyRegionObjectiveRef : EncounterObjectRef<Designed.OccupyRegionObjective> { }

	[SerializableContract("EnsureUnitsSurviveObjectiveRef")]
	[Serializable]
	public class EnsureUnitsSurviveObjectiveRef : EncounterObjectRef<Designed.EnsureUnitsSurviveObjective> { }

	[SerializableContract("EnsureAllUnitsSurviveObjectiveRef")]
	[Serializable]
	public class EnsureAllUnitsSurviveObjectiveRef : EncounterObjectRef<Designed.EnsureAllUnitsSurviveObjective> { }
    
}
