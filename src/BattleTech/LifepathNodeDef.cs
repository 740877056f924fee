/*
 * Holds one lifepath node definition: its description, tags, duration, entry requirements, result
 * sets and the endings that lead onward. JSON conversion goes through JSONSerializationUtility.
 * The save methods reuse it: they write the whole node as one string and rebuild it with FromJSON
 * on load, so save data follows the JSON shape.
 */
using ZENVORIA.Collections;
using ZENVORIA.Util;

namespace BattleTech
{
	public partial class LifepathNodeDef : IJsonTemplated, ISaveable
	{
		public DescriptionDef Description { get; private set; }

		public TagSet NodeTags { get; private set; }

		public int Duration { get; private set; }

		public RequirementDef Requirements { get; private set; }

		public SimGameEventResultSet[] ResultSets { get; private set; }

		public LifepathNodeEnding[] Endings { get; private set; }

		public bool ForceNode;

		public LifepathNodeDef()
		{
		}

		public LifepathNodeDef(DescriptionDef def, TagSet nodeTags, int dur, RequirementDef reqs, SimGameEventResultSet[] results, LifepathNodeEnding[] endings)
		{
			this.Description = def;
			this.NodeTags = nodeTags;
			this.Duration = dur;
			this.Requirements = reqs;
			this.ResultSets = results;
			this.Endings = endings;
		}

		public void FromJSON(string json)
		{
			JSONSerializationUtility.FromJSON<LifepathNodeDef>(this, json);
		}

		public string ToJSON()
		{
			return JSONSerializationUtility.ToJSON<LifepathNodeDef>(this);
		}

		public string GenerateJSONTemplate()
		{
			// Serializes a freshly built default node rather than this one, so the template shows
			// each field's shape with default values.
			return JSONSerializationUtility.ToJSON<LifepathNodeDef>(new LifepathNodeDef());
		}

		// Saved as its own JSON text and read back with FromJSON.
		public int Size() { return ZENVORIA.Util.Serialization.StorageSpaceString(ToJSON()); }

		/// <summary>
		/// Every node is written and none is skipped.
		/// </summary>
		public bool ShouldSave() { return true; }

		public void Save(ZENVORIA.Util.SerializationStream stream) { stream.PutString(ToJSON()); }

		public void Load(ZENVORIA.Util.SerializationStream stream) { FromJSON(stream.GetString()); }

		/// <summary>
		/// There is nothing to finish here, since Load rebuilds all state through FromJSON in one
		/// step.
		/// </summary>
		public void LoadComplete() { }
	}
}
