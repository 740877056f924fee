using fastJSON;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using BattleTech.Serialization;

namespace BattleTech
{
	[SerializableContract("Lance Configuration")]
	public class LanceConfiguration
	{
		[SerializableMember(SerializationTarget.All)]
		[JsonSerialized]
		private Dictionary<string, List<SpawnableUnit>> lanceConfigurations = new Dictionary<string, List<SpawnableUnit>>();



		public bool LanceValid
		{
			get
			{
				// Any unit that cannot load fails the whole configuration, even if it sits in an
				// otherwise empty-looking lance.
				foreach (string key in this.lanceConfigurations.Keys)
				{
					foreach (SpawnableUnit unit in this.lanceConfigurations[key])
						if (!unit.CanLoad()) return false;
				}
				// A lance key with an empty list still counts here, so Clear(team) alone does not
				// make this false; ClearEmptyLances removes such keys.
				return (this.lanceConfigurations.Count > 0);
			}
		}


		/// <summary>
		/// Only mech units are checked for the "unit_custom" tag, and unit.Unit is touched only for
		/// them; a missing key counts as no custom units.
		/// </summary>
		public bool LanceContainsCustomUnits(string key)
		{
			if (!this.lanceConfigurations.ContainsKey(key))
				return false;

			foreach (SpawnableUnit unit in this.lanceConfigurations[key])
			{
				if (unit.unitType == UnitType.Mech && unit.Unit.MechTags.Contains("unit_custom"))
					return true;
			}
			return false;
		}


		/// <summary>
		/// The property hands out the live dictionary, not a copy; it is kept out of JSON so the
		/// field above is the only thing written.
		/// </summary>
		[JsonIgnore]
		public Dictionary<string, List<SpawnableUnit>> Lances
		{
			get
			{
				return this.lanceConfigurations;
			}
		}


		/// <summary>
		/// Returns all live units in specified lance, or all if no guid is specified
		/// </summary>
		/// <returns>SpawnableUnit []. Returns empty array if guid is not null and a lance with the guid does not exist</returns>
		/// <param name="teamDefinition">Team definition.</param>
		public SpawnableUnit[] GetLanceUnits(string teamDefinition = "")
		{
			if (string.IsNullOrEmpty(teamDefinition))
			{
				// Slots of UnitType.UNDEFINED are dropped from the flattened list;
				// GetLanceUnitsIncludeEmptySlots keeps them.
				return this.lanceConfigurations.SelectMany(lc => lc.Value).Where(u => u.unitType != UnitType.UNDEFINED).ToArray();
			}
			else
			{
				if (!this.lanceConfigurations.ContainsKey(teamDefinition))
					return new SpawnableUnit[0];
				return this.lanceConfigurations[teamDefinition].Where(u => u.unitType != UnitType.UNDEFINED).ToArray();
			}
		}


		/// <summary>
		/// Returns all unit slots in specified lance, or all if no guid is specified
		/// </summary>
		/// <returns>SpawnableUnit []. Returns empty array if guid is not null and a lance with the guid does not exist</returns>
		/// <param name="teamDefinition">Team definition.</param>
		public SpawnableUnit[] GetLanceUnitsIncludeEmptySlots(string teamDefinition = "")
		{
			if (string.IsNullOrEmpty(teamDefinition))
			{
				return this.lanceConfigurations.SelectMany(lc => lc.Value).ToArray();
			}
			else
			{
				if (!this.lanceConfigurations.ContainsKey(teamDefinition))
					return new SpawnableUnit[0];
				return this.lanceConfigurations[teamDefinition].ToArray();
			}
		}


		/// <summary>
		/// Returns the number of live units in specified lance definition, or whole LanceConfiguration if no guid is specified
		/// </summary>
		/// <returns>Count of units in specified lance. Returns 0 if guid is not null and a lance with the guid does not exist</returns>
		/// <param name="teamDefinition">Team definition.</param>
		public int LanceCount(string teamDefinition = "")
		{
			if (string.IsNullOrEmpty(teamDefinition))
			{
				return this.lanceConfigurations.Select(lc => lc.Value.Where(u => u.unitType != UnitType.UNDEFINED).Count()).Sum();
			}
			else
			{
				if (!this.lanceConfigurations.ContainsKey(teamDefinition))
					return 0;
				return this.lanceConfigurations[teamDefinition].Where(u => u.unitType != UnitType.UNDEFINED).Count();
			}
		}


		public int LanceValue
		{
			get
			{
				int lanceValue = 0;
				foreach (string teamID in this.lanceConfigurations.Keys)
				{
					foreach (SpawnableUnit unit in this.lanceConfigurations[teamID])
						lanceValue += unit.Value;
				}
				return lanceValue;
			}
		}


		public int GetLanceValueByTeam(string teamID)
		{
			int retVal = 0;
			// A null, empty or unknown team falls back to the total over every lance rather than
			// returning 0.
			if (string.IsNullOrEmpty(teamID) || !lanceConfigurations.ContainsKey(teamID))
			{
				return LanceValue;
			}
			else
			{
				foreach (SpawnableUnit unit in this.lanceConfigurations[teamID])
				{
					// Null entries are skipped in the per-team sum.
					if (unit != null)
					{
						retVal += unit.Value;
					}
				}
				return retVal;
			}

			
		}


		public void AddUnit(string teamDefinitionGuid, string mechId, string pilotId, UnitType unitType)
		{
			if (!this.lanceConfigurations.ContainsKey(teamDefinitionGuid))
				this.lanceConfigurations.Add(teamDefinitionGuid, new List<SpawnableUnit>());
			this.lanceConfigurations[teamDefinitionGuid].Add(new SpawnableUnit(teamDefinitionGuid, mechId, pilotId, unitType));
		}
		public void AddUnit(string teamDefinitionGuid, PilotableActorDef unitDef, PilotDef pilot)
		{
			if (!this.lanceConfigurations.ContainsKey(teamDefinitionGuid))
				this.lanceConfigurations.Add(teamDefinitionGuid, new List<SpawnableUnit>());
			this.lanceConfigurations[teamDefinitionGuid].Add(new SpawnableUnit(teamDefinitionGuid, unitDef, pilot));
		}

		public void AddUnit(SpawnableUnit unit)
		{
			if (!this.lanceConfigurations.ContainsKey(unit.TeamDefinitionGuid))
				this.lanceConfigurations.Add(unit.TeamDefinitionGuid, new List<SpawnableUnit>());
			this.lanceConfigurations[unit.TeamDefinitionGuid].Add(unit);
		}

		public void AddUnits(IEnumerable<SpawnableUnit> units)
		{
			// The first pass creates every missing key so the indexer in the second pass never
			// throws; units is enumerated twice and must yield the same items both times.
			foreach (SpawnableUnit u in units.Where(u => !this.lanceConfigurations.ContainsKey(u.TeamDefinitionGuid)))
				this.lanceConfigurations.Add(u.TeamDefinitionGuid, new List<SpawnableUnit>());
			foreach (SpawnableUnit u in units)
				this.lanceConfigurations[u.TeamDefinitionGuid].Add(u);
		}

		public bool RemoveUnit(string teamDefinitionGuid, SpawnableUnit toRemove)
		{
			if (teamDefinitionGuid == null || toRemove == null)
				return false;
			if (!this.lanceConfigurations.ContainsKey(teamDefinitionGuid))
				return false;
			// The result only says the lance exists; it is true even when toRemove was not in the
			// list.
			this.lanceConfigurations[teamDefinitionGuid].Remove(toRemove);
			return true;
		}

		public bool ClearEmptyLances()
		{
			// Keys are collected first because removing from a Dictionary while enumerating its
			// Keys throws.
			List<string> toRemove = new List<string>();
			foreach (string guid in this.Lances.Keys)
				if (this.Lances[guid].Count <= 0)
					toRemove.Add(guid);
			if (toRemove.Count <= 0)
				return false;
			foreach (string guid in toRemove)
				this.Lances.Remove(guid);
			return true;
		}


		/// <summary>
		/// Clear the specified guid.
		/// Clears everything or a lance, depending on the teamDefinitionGuid argument exists and is not null
		/// </summary>
		/// <param name="teamDefinition">If set to<c> null</c> it Clears everything.</param>
		public void Clear(string teamDefinition = "")
		{
			if (string.IsNullOrEmpty(teamDefinition))
			{
				this.lanceConfigurations.Clear();
			}
			else
			{
				if (!this.lanceConfigurations.ContainsKey(teamDefinition))
					return;
				// The key stays with an empty list; only the no-argument form removes keys.
				this.lanceConfigurations[teamDefinition].Clear();
			}
		}

		public string ToFormattedString()
		{
			StringBuilder builder = new StringBuilder();
			builder.AppendLine("LanceConfiguration:");
			foreach (string key in this.lanceConfigurations.Keys)
			{
				builder.AppendFormat("LanceID: {0}\n", key);
				foreach (SpawnableUnit unit in this.lanceConfigurations[key])
					builder.AppendFormat("Unit: {0}, Type: {1}, Pilot: {2}\n", unit.UnitId, unit.unitType.ToString(), unit.PilotId);
				builder.AppendLine();
			}
			return builder.ToString();
		}
	}
}
