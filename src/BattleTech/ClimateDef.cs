/*
 * Describes climates for JSON loading: a ClimateList wraps ClimateDef entries, each pairing a
 * climate tag with a set of supported biome tags, and both types round-trip through the shared
 * JSON utility.
 */
using System.Collections.Generic;
using ZENVORIA.Collections;
using ZENVORIA.Util;

namespace BattleTech
{
	public class ClimateList : IJsonTemplated
	{
		public List<ClimateDef> climateDefList = new List<ClimateDef>();

		public string ToJSON()
		{
			return JSONSerializationUtility.ToJSON(this);
		}

		public void FromJSON(string json)
		{
			JSONSerializationUtility.FromJSON(this, json);
		}

		public string GenerateJSONTemplate()
		{
			// The template is the JSON of a fresh instance, so it shows an empty list.
			return JSONSerializationUtility.ToJSON(new ClimateList());
		}
	}

	public class ClimateDef : IJsonTemplated
	{
		public TagSet supportedBiomeTags = new TagSet();
		public string climateTag;

		public string ToJSON()
		{
			return JSONSerializationUtility.ToJSON(this);
		}

		public void FromJSON(string json)
		{
			JSONSerializationUtility.FromJSON(this, json);
		}

		public string GenerateJSONTemplate()
		{
			return JSONSerializationUtility.ToJSON(new ClimateDef());
		}
	}
}
