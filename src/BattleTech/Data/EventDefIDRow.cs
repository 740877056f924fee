/*
 * Holds a single event definition ID as a plain data row.
 */
using System;
using Random = UnityEngine.Random;

namespace BattleTech.Data
{
	public class EventDefIDRow
	{
		public string eventDefID;
	}
}
