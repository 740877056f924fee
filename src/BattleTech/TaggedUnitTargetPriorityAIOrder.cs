/*
 * An AI order that raises or lowers targeting priority for units whose tags match a tag set,
 * requiring all tags or any one, reported as PreferTarget. Validate treats a null or empty tag set
 * as missing. Save/Load write the tag set, the priority and the match flag, and Size counts the
 * same parts.
 */
using System.Collections.Generic;
using UnityEngine;
using ZENVORIA.Collections;
using ZENVORIA.Util;
using BattleTech.Serialization;

namespace BattleTech
{
	[SerializableContract("TaggedUnitTargetPriorityAIOrder")]
	public class TaggedUnitTargetPriorityAIOrder : AIOrder
	{
		public override AIOrder.OrderTypeEnum OrderType
		{
			get
			{
				return AIOrder.OrderTypeEnum.PreferTarget;
			}
		}

		[SerializableMember(SerializationTarget.All)]
		[Tooltip("Target TagSet")]
		public TagSet TargetTagSet;

		[SerializableMember(SerializationTarget.All)]
		[Tooltip("Priority to target this actor. Positive means the target is preferred, 0 is no change from default targeting.")]
		public int Priority;

		[SerializableMember(SerializationTarget.All)]
		[Tooltip("If true, all tags must match for this to match. If false, if any tags match, it matches.")]
		public bool MustMatchAllTags;

		public TaggedUnitTargetPriorityAIOrder() { }

		public TaggedUnitTargetPriorityAIOrder(TagSet tagSet, int priority, bool mustMatchAllTags)
		{
			TargetTagSet = tagSet;
			Priority = priority;
			MustMatchAllTags = mustMatchAllTags;
		}

		public override List<EncounterObjectValidationEntry> Validate(Dictionary<string, EncounterObjectGameLogic> encounterObjectDict, EncounterObjectGameLogic containingObject)
		{
			List<EncounterObjectValidationEntry> list = base.Validate(encounterObjectDict, containingObject);
			// Unlike the proximity order, any tag count above zero passes, e.g. a set of three
			// tags is accepted.
			if (TargetTagSet == null || TargetTagSet.Count == 0)
			{
				EncounterObjectValidationEntry item = EncounterObjectValidationEntry.MissingRequiredField(containingObject, base.name, "TargetTagSet");
				list.Add(item);
			}
			return list;
		}

		public override int Size()
		{
			// Reads TargetTagSet directly, as Save does, so both need it non-null; the
			// parameterless constructor leaves it null.
			return base.Size() + TargetTagSet.Size() + ZENVORIA.Util.Serialization.STORAGE_SPACE_INT + ZENVORIA.Util.Serialization.STORAGE_SPACE_BOOL;
		}

		public override void Save(SerializationStream stream)
		{
			base.Save(stream);
			TargetTagSet.Save(stream);
			stream.PutInt(Priority);
			stream.PutBool(MustMatchAllTags);
		}

		public override void Load(SerializationStream stream)
		{
			base.Load(stream);
			// Load reads into a new TagSet instead of the existing field, so any set assigned
			// before Load is replaced, not merged.
			TargetTagSet = new TagSet();
			TargetTagSet.Load(stream);
			Priority = stream.GetInt();
			MustMatchAllTags = stream.GetBool();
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
			return JSONSerializationUtility.ToJSON(ScriptableObject.CreateInstance<TaggedUnitTargetPriorityAIOrder>());
		}
	}
}
