/*
 * Holds player lance unit overrides for play tests and round-trips them through JSON by filling in
 * this existing instance.
 */
using ZENVORIA.Util;
using System.Collections.Generic;

namespace BattleTech
{
	public class PlayTestOverride : IJsonTemplated
	{
		public List<LanceDef.Unit> playerOverrides;

		public PlayTestOverride()
		{
			playerOverrides = new List<LanceDef.Unit>();
		}

		public PlayTestOverride(List<LanceDef.Unit> playerUnits)
		{
			// A null argument leaves playerOverrides null, whereas the parameterless constructor
			// gives an empty list; otherwise the new list is a separate copy of the given units.
			if (playerUnits != null)
			{
				playerOverrides = new List<LanceDef.Unit>(playerUnits);
			}
		}

		public string ToJSON()
		{
			return JSONSerializationUtility.ToJSON<PlayTestOverride>(this);
		}

		public void FromJSON(string json)
		{
			JSONSerializationUtility.FromJSON<PlayTestOverride>(this, json);
		}

		public string GenerateJSONTemplate()
		{
			return JSONSerializationUtility.ToJSON<LanceDef>(new LanceDef());
		}
	}
}
