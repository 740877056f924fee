/*
 * An AI order naming one behavior variable to remove, reported as RemoveBehaviorValue. Validate
 * rejects the INVALID_UNSET name, and Save/Load store the name as a single int after the base
 * data.
 */
using System.Collections.Generic;
using UnityEngine;
using ZENVORIA.Util;
using BattleTech.Serialization;

namespace BattleTech
{
	[SerializableContract("RemoveBehaviorVariableAIOrder")]
	public class RemoveBehaviorVariableAIOrder : AIOrder
	{
		public override AIOrder.OrderTypeEnum OrderType
		{
			get
			{
				return AIOrder.OrderTypeEnum.RemoveBehaviorValue;
			}
		}

		[SerializableMember(SerializationTarget.All)]
		[Tooltip("Behavior Variable Name")]
		public BehaviorVariableName VariableName;

		public RemoveBehaviorVariableAIOrder(BehaviorVariableName variableName)
		{
			VariableName = variableName;
		}

		public RemoveBehaviorVariableAIOrder() { }

		public override List<EncounterObjectValidationEntry> Validate(Dictionary<string, EncounterObjectGameLogic> encounterObjectDict, EncounterObjectGameLogic containingObject)
		{
			List<EncounterObjectValidationEntry> list = base.Validate(encounterObjectDict, containingObject);
			// Only INVALID_UNSET is rejected; any other value passes, including ints cast from
			// unknown numbers.
			if (VariableName == BehaviorVariableName.INVALID_UNSET)
			{
				EncounterObjectValidationEntry item = EncounterObjectValidationEntry.CanNotBeInvalidUnset(containingObject, base.name, "VariableName");
				list.Add(item);
			}
			return list;
		}

		public override int Size()
		{
			return base.Size() + ZENVORIA.Util.Serialization.STORAGE_SPACE_INT;
		}

		public override void Save(SerializationStream stream)
		{
			base.Save(stream);
			// The enum is written by its numeric value, so renumbering BehaviorVariableName
			// changes what existing saved streams load as.
			stream.PutInt((int)VariableName);
		}

		public override void Load(SerializationStream stream)
		{
			base.Load(stream);
			// The cast does not check the int, so an out-of-range number loads as an unnamed enum
			// value and does not fail.
			VariableName = (BehaviorVariableName)stream.GetInt();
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
			return JSONSerializationUtility.ToJSON(ScriptableObject.CreateInstance<RemoveBehaviorVariableAIOrder>());
		}
	}
}
