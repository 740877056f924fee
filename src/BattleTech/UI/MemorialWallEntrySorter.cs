/*
 * Sorts pilots by DateOfDeath descending, then DateOfHire descending, then Callsign descending;
 * the two date keys are used only when both pilots have a pilotDef.
 */
using System.Collections.Generic;

namespace BattleTech.UI;

public class MemorialWallEntrySorter : IComparer<Pilot>
{
	public int Compare(Pilot x, Pilot y)
	{
		int result = 0;
		bool hasDefs = x.pilotDef != null && y.pilotDef != null;
		if (hasDefs)
		{
			result = y.pilotDef.DateOfDeath.CompareTo(x.pilotDef.DateOfDeath);
		}
		if (result == 0 && hasDefs)
		{
			result = y.pilotDef.DateOfHire.CompareTo(x.pilotDef.DateOfHire);
		}
		if (result == 0)
		{
			result = y.Callsign.CompareTo(x.Callsign);
		}
		return result;
	}
}
