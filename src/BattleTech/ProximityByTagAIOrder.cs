/*
 * An AI order that makes a unit prefer to stay within a distance of whatever carries the target
 * tag, with separate weights for normal and sprint moves. Validate requires the tag set to hold
 * exactly one tag. The binary Save/Load pair writes the tag set and then the three floats, and
 * Size must match what Save writes.
 */
using System.Collections.Generic;
using UnityEngine;
using ZENVORIA.Collections;
using ZENVORIA.Util;
using BattleTech.Serialization;

namespace BattleTech
{
	[SerializableContract("ProximityByTagAIOrder")]
	public class ProximityByTagAIOrder : AIOrder
	{
		public override AIOrder.OrderTypeEnum OrderType
		{
			get
			{
				return AIOrder.OrderTypeEnum.ProximityByTag;
			}
		}

		[SerializableMember(SerializationTarget.All)]
		[Tooltip("Tagset to prefer to stand next to. (only one tag, please)")]
		public TagSet TargetTagSet;

		[SerializableMember(SerializationTarget.All)]
		[Tooltip("Distance to the target.")]
		public float Distance;

		[SerializableMember(SerializationTarget.All)]
		[Tooltip("Normal Influence weight.")]
		public float InfluenceWeight;

		[SerializableMember(SerializationTarget.All)]
		[Tooltip("Sprint Influence weight.")]
		public float SprintInfluenceWeight;

		public ProximityByTagAIOrder(TagSet targetTagSet, float distance, float weight, float sprintWeight)
		{
			this.TargetTagSet = targetTagSet;
			this.Distance = distance;
			this.InfluenceWeight = weight;
			this.SprintInfluenceWeight = sprintWeight;
		}

		/// <summary>
		/// TargetTagSet stays null here until it is assigned, loaded or filled from JSON, and
		/// Distance stays at zero.
		/// </summary>
		public ProximityByTagAIOrder()
		{
			this.InfluenceWeight = 0f;
			this.SprintInfluenceWeight = 0f;
		}

		public override List<EncounterObjectValidationEntry> Validate(Dictionary<string, EncounterObjectGameLogic> encounterObjectDict, EncounterObjectGameLogic containingObject)
		{
			List<EncounterObjectValidationEntry> list = base.Validate(encounterObjectDict, containingObject);
			// The checks are exclusive: a null set reports only a missing field, so Count is never
			// read on null, and e.g. a set with two tags yields one TagSetCanOnlyHaveOneEntry
			// entry.
			if (this.TargetTagSet == null)
			{
				list.Add(EncounterObjectValidationEntry.MissingRequiredField(containingObject, base.name, "TargetTagSet"));
			}
			else if (this.TargetTagSet.Count == 0)
			{
				list.Add(EncounterObjectValidationEntry.TagSetCantBeEmpty(containingObject, base.name, "TargetTagSet"));
			}
			else if (this.TargetTagSet.Count > 1)
			{
				list.Add(EncounterObjectValidationEntry.TagSetCanOnlyHaveOneEntry(containingObject, base.name, "TargetTagSet"));
			}
			return list;
		}

		public override int Size()
		{
			// Size and Save read TargetTagSet directly, so it must be non-null before either is
			// called.
			return base.Size() + this.TargetTagSet.Size() + ZENVORIA.Util.Serialization.STORAGE_SPACE_FLOAT + ZENVORIA.Util.Serialization.STORAGE_SPACE_FLOAT + ZENVORIA.Util.Serialization.STORAGE_SPACE_FLOAT;
		}

		public override void Save(SerializationStream stream)
		{
			base.Save(stream);
			this.TargetTagSet.Save(stream);
			stream.PutFloat(this.Distance);
			stream.PutFloat(this.InfluenceWeight);
			stream.PutFloat(this.SprintInfluenceWeight);
		}

		public override void Load(SerializationStream stream)
		{
			base.Load(stream);
			// Load builds a fresh TagSet instead of loading into the existing one, so a null field
			// before loading is fine.
			this.TargetTagSet = new TagSet();
			this.TargetTagSet.Load(stream);
			this.Distance = stream.GetFloat();
			this.InfluenceWeight = stream.GetFloat();
			this.SprintInfluenceWeight = stream.GetFloat();
		}

		public override string ToJSON()
		{
			return JSONSerializationUtility.ToJSON(this);
		}

		public override void FromJSON(string json)
		{
			JSONSerializationUtility.FromJSON(this, json);
		}

		public override string GenerateJSONTemplate()
		{
			return JSONSerializationUtility.ToJSON(ScriptableObject.CreateInstance<ProximityByTagAIOrder>());
		}
	}
}
