/*
 * Supplies first names, surnames and callsigns from the data manager's SimGameStringLists. The
 * lists are indexed by ID once at construction, and the list IDs named in the sim's pilot
 * constants select which list serves each kind of name.
 */
using BattleTech;
using ZENVORIA;
using System.Collections.Generic;

namespace BattleTech
{
public class PilotNameGenerator
{
	/// <summary>
	/// Both properties resolve through the game singleton on every access rather than caching.
	/// </summary>
	private SimGameState Sim { get { return LazySingletonBehavior<UnityGameInstance>.Instance.Game.Simulation; } }
	private BattleTech.Data.DataManager dataManager { get { return LazySingletonBehavior<UnityGameInstance>.Instance.Game.DataManager; } }

	private Dictionary<string, SimGameStringList> names;

	public PilotNameGenerator()
	{
		names = new Dictionary<string, SimGameStringList>();

		List<SimGameStringList> lists = new List<SimGameStringList>();
		foreach (string key in dataManager.SimGameStringLists.Keys)
		{
			lists.Add(dataManager.SimGameStringLists.Get(key));
		}

		foreach (SimGameStringList list in lists)
		{
			// Dictionary.Add throws if two lists share an ID, and later lookups throw if a
			// constant names a missing list.
			names.Add(list.ID, list);
		}
	}

	public string GetFirstName(Gender gender)
	{
		List<string> possibilities = new List<string>();
		// Female draws only from the female list, Male only from the male list, and NonBinary from
		// both combined.
		if (gender != Gender.Male)
		{
			possibilities.AddRange(names[Sim.Constants.Pilot.FemaleNameList].ToList());
		}
		if (gender != Gender.Female)
		{
			possibilities.AddRange(names[Sim.Constants.Pilot.MaleNameList].ToList());
		}

		Utilities.Shuffle<string>(possibilities);

		return possibilities[0];
	}

	public string GetLastName()
	{
		return names[Sim.Constants.Pilot.SurnameNameList].GetRandom();
	}

	public string GetCallsign()
	{
		return names[Sim.Constants.Pilot.CallsignNameList].GetRandom();
	}

	public List<string> GetAllCallsigns()
	{
		return names[Sim.Constants.Pilot.CallsignNameList].ToList();
	}
}
}
