/*
 * Loads map logic constants from a JSON file in streaming assets and converts them to and from
 * JSON through JSONSerializationUtility.
 */
using ZENVORIA.Util;
using System.IO;
using UnityEngine;
namespace BattleTech
{
	public class MapLogicConstants : IJsonTemplated
	{
		public float DefaultInterruptCameraFocusTime { get; private set; }
		/// <summary>
		/// The path is rebuilt on every access from Application.streamingAssetsPath.
		/// </summary>
		public static string MAP_LOGIC_CONSTANTS_FILE => Path.Combine(Application.streamingAssetsPath, "data/constants/MapLogicConstants.json");
		public static MapLogicConstants LoadFromJson()
		{
			MapLogicConstants mapLogicConstants = new MapLogicConstants();
			// File.ReadAllText throws if the file is missing, so loading fails instead of
			// returning defaults.
			string json = File.ReadAllText(MAP_LOGIC_CONSTANTS_FILE);
			mapLogicConstants.FromJSON(json);
			return mapLogicConstants;
		}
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
			// The template is a freshly constructed instance, so it shows default values.
			return JSONSerializationUtility.ToJSON(new MapLogicConstants());
		}
	}
}
