/*
 * An AI order that sets one named behavior variable, with a string, float, int and bool slot for
 * the value. Each typed constructor fills the name and one slot and leaves the others at their
 * defaults. Nothing in this class records which slot is meant. Save/Load always write all four
 * slots in a fixed order, and Size sums the same parts.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using ZENVORIA.Util;
using BattleTech.Serialization;

namespace BattleTech
{
	[SerializableContract("SetBehaviorVariableAIOrder")]
	public class SetBehaviorVariableAIOrder : AIOrder
	{
		public override AIOrder.OrderTypeEnum OrderType
		{
			get
			{
				return AIOrder.OrderTypeEnum.SetBehaviorValue;
			}
		}

		[SerializableMember(SerializationTarget.All)]
		[Tooltip("Behavior Variable Name")]
		public BehaviorVariableName VariableName;

		[SerializableMember(SerializationTarget.All)]
		[Tooltip("String Value")]
		public string StringValue;

		[SerializableMember(SerializationTarget.All)]
		[Tooltip("Float Value")]
		public float FloatValue;

		[SerializableMember(SerializationTarget.All)]
		[Tooltip("Int Value")]
		public int IntValue;

		[SerializableMember(SerializationTarget.All)]
		[Tooltip("Bool Value")]
		public bool BoolValue;

		public SetBehaviorVariableAIOrder(BehaviorVariableName variableName, string stringValue)
		{
			VariableName = variableName;
			StringValue = stringValue;
		}

		public SetBehaviorVariableAIOrder(BehaviorVariableName variableName, float floatValue)
		{
			VariableName = variableName;
			FloatValue = floatValue;
		}

		/// <summary>
		/// Overload choice follows the argument's static type: passing 3 lands here and sets
		/// IntValue, while 3f picks the float constructor and sets FloatValue.
		/// </summary>
		public SetBehaviorVariableAIOrder(BehaviorVariableName variableName, int intValue)
		{
			VariableName = variableName;
			IntValue = intValue;
		}

		public SetBehaviorVariableAIOrder(BehaviorVariableName variableName, bool boolValue)
		{
			VariableName = variableName;
			BoolValue = boolValue;
		}

		public SetBehaviorVariableAIOrder() { }

		/// <summary>
		/// Only the name is checked; value slots left at their defaults are accepted.
		/// </summary>
		public override List<EncounterObjectValidationEntry> Validate(Dictionary<string, EncounterObjectGameLogic> encounterObjectDict, EncounterObjectGameLogic containingObject)
		{
			List<EncounterObjectValidationEntry> list = base.Validate(encounterObjectDict, containingObject);
			if (VariableName == BehaviorVariableName.INVALID_UNSET)
			{
				EncounterObjectValidationEntry item = EncounterObjectValidationEntry.CanNotBeInvalidUnset(containingObject, base.name, "VariableName");
				list.Add(item);
			}
			return list;
		}

		public override int Size()
		{
			// Sums the name int, bool, float, value int and the string's variable size, in a
			// different order than Save writes them; only the total has to match.
			return base.Size() + ZENVORIA.Util.Serialization.STORAGE_SPACE_INT + ZENVORIA.Util.Serialization.STORAGE_SPACE_BOOL + ZENVORIA.Util.Serialization.STORAGE_SPACE_FLOAT + ZENVORIA.Util.Serialization.STORAGE_SPACE_INT + ZENVORIA.Util.Serialization.StorageSpaceString(StringValue);
		}

		public override void Save(SerializationStream stream)
		{
			base.Save(stream);
			stream.PutInt((int)VariableName);
			stream.PutBool(BoolValue);
			stream.PutFloat(FloatValue);
			stream.PutInt(IntValue);
			stream.PutString(StringValue);
		}

		public override void Load(SerializationStream stream)
		{
			base.Load(stream);
			// Reads mirror Save exactly: name, bool, float, int, then string; a change must go
			// into Save, Load and Size together.
			VariableName = (BehaviorVariableName)stream.GetInt();
			BoolValue = stream.GetBool();
			FloatValue = stream.GetFloat();
			IntValue = stream.GetInt();
			StringValue = stream.GetString();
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
			return JSONSerializationUtility.ToJSON(ScriptableObject.CreateInstance<SetBehaviorVariableAIOrder>());
		}
	}
}
