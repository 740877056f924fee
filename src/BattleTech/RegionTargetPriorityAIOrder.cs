/*
 * An AI order that shifts targeting priority for targets inside a region, reported as a
 * PreferTarget order. The region is a reference held by guid. Validate checks it,
 * ReattachReferences resolves it against the encounter's objects, and Save/Load write it followed
 * by the integer priority. Size adds up the same parts.
 */
using System.Collections.Generic;
using UnityEngine;
using ZENVORIA.Collections;
using ZENVORIA.Util;
using BattleTech.Serialization;
using BattleTech.Framework;

namespace BattleTech
{
	[SerializableContract("RegionTargetPriorityAIOrder")]
	public class RegionTargetPriorityAIOrder : AIOrder
	{
		public override AIOrder.OrderTypeEnum OrderType
		{
			get
			{
				return AIOrder.OrderTypeEnum.PreferTarget;
			}
		}

        /// <summary>
        /// Region is created inline, so this returns the stored guid without a null check.
        /// </summary>
        public string RegionGUID => Region.EncounterObjectGuid;

        [SerializableMember(SerializationTarget.All)]
        [Tooltip("Region to apply priority to.")]
        public RegionRef Region = new RegionRef();

		[SerializableMember(SerializationTarget.All)]
		[Tooltip("Priority to apply to targets in this region. Positive numbers will be preferred over 0 (default) which will be preferred over negative numbers.")]
		public int Priority;

        public RegionTargetPriorityAIOrder() { }

		public override List<EncounterObjectValidationEntry> Validate(Dictionary<string, EncounterObjectGameLogic> encounterObjectDict, EncounterObjectGameLogic containingObject)
		{
			List<EncounterObjectValidationEntry> results = base.Validate(encounterObjectDict, containingObject);
            // Appends whatever the region reference's own Validate reports after the base entries.
            results.AddRange(Region.Validate(encounterObjectDict, containingObject, containingObject.DisplayName, "RegionTargetPriorityOrder.Region"));
			return results;
		}

		public override int Size()
		{
			return base.Size() + Region.Size() + ZENVORIA.Util.Serialization.STORAGE_SPACE_INT;
		}

		public override void Save(SerializationStream stream)
		{
			base.Save(stream);
            Region.Save(stream);
			stream.PutInt(Priority);
		}

		public override void Load(SerializationStream stream)
		{
			base.Load(stream);
            // Read order mirrors Save: base data, then region, then priority.
            Region.Load(stream);
			Priority = stream.GetInt();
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
			return JSONSerializationUtility.ToJSON(ScriptableObject.CreateInstance<RegionTargetPriorityAIOrder>());
		}

        public override void ReattachReferences(Dictionary<string, EncounterObjectGameLogic> encounterObjectDictionary)
        {
            base.ReattachReferences(encounterObjectDictionary);
            // Resolves the region reference against the supplied encounter-object dictionary,
            // after the base class reattaches its own references.
            Region.ReattachReference(encounterObjectDictionary);
        }

    }
}
