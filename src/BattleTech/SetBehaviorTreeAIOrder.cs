/*
 * An AI order that assigns a behavior tree by its ID. The ID starts as INVALID_UNSET, which
 * Validate reports, so a freshly created order fails validation until a tree is chosen. Save/Load
 * store the ID as one int after the base data.
 */
using System.Collections.Generic;
using UnityEngine;
using ZENVORIA.Util;
using BattleTech.Serialization;

namespace BattleTech
{
	[SerializableContract("SetBehaviorTreeAIOrder")]
	public class SetBehaviorTreeAIOrder : AIOrder
	{
		public override AIOrder.OrderTypeEnum OrderType
		{
			get
			{
				return AIOrder.OrderTypeEnum.SetBehaviorTree;
			}
		}

		[SerializableMember(SerializationTarget.All)]
		[Tooltip("Behavior Tree")]
		public BehaviorTreeIDEnum BehaviorTreeID = BehaviorTreeIDEnum.INVALID_UNSET;

		public SetBehaviorTreeAIOrder() { }

		public SetBehaviorTreeAIOrder(BehaviorTreeIDEnum behaviorTreeID)
		{
			BehaviorTreeID = behaviorTreeID;
		}

		public override List<EncounterObjectValidationEntry> Validate(Dictionary<string, EncounterObjectGameLogic> encounterObjectDict, EncounterObjectGameLogic containingObject)
		{
			List<EncounterObjectValidationEntry> list = base.Validate(encounterObjectDict, containingObject);
			if (BehaviorTreeID == BehaviorTreeIDEnum.INVALID_UNSET)
			{
				EncounterObjectValidationEntry item = EncounterObjectValidationEntry.CanNotBeInvalidUnset(containingObject, base.name, "Behavior Tree");
				list.Add(item);
			}
			return list;
		}

		public override int Size()
		{
			// One int slot, matching the single PutInt in Save.
			return base.Size() + ZENVORIA.Util.Serialization.STORAGE_SPACE_INT;
		}

		public override void Save(SerializationStream stream)
		{
			base.Save(stream);
			// Stored by numeric value, so reordering BehaviorTreeIDEnum would change which tree an
			// existing stream loads as.
			stream.PutInt((int) BehaviorTreeID);
		}

		public override void Load(SerializationStream stream)
		{
			base.Load(stream);
			BehaviorTreeID = (BehaviorTreeIDEnum)stream.GetInt();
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
			// The template comes from a fresh instance, so it shows BehaviorTreeID as
			// INVALID_UNSET.
			return JSONSerializationUtility.ToJSON(ScriptableObject.CreateInstance<SetBehaviorTreeAIOrder>());
		}
	}
}
