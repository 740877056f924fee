/*
 * An AI order that adjusts targeting priority for one specific actor, reported as PreferTarget.
 * The actor object is not written to the binary stream. Save stores only a GUID string, and Load
 * keeps the GUID it reads in a private field while leaving TargetUnit unset. A loaded order still
 * yields that GUID through TargetUnitGUID.
 */
using System.Collections.Generic;
using UnityEngine;
using ZENVORIA.Util;
using BattleTech.Serialization;

namespace BattleTech
{
	[SerializableContract("UnitTargetPriorityAIOrder")]
	public class UnitTargetPriorityAIOrder : AIOrder
	{
		public override AIOrder.OrderTypeEnum OrderType
		{
			get
			{
				return AIOrder.OrderTypeEnum.PreferTarget;
			}
		}

		[SerializableMember(SerializationTarget.All)]
		[Tooltip("Target actor.")]
        public AbstractActor TargetUnit;

		/// <summary>
		/// Not marked SerializableMember, unlike the target field, though Save and Load still carry
		/// it in the binary stream.
		/// </summary>
		[Tooltip("Priority to target this actor. Positive is preferred, 0 is no change from default targeting.")]
		public int Priority;

		/// <summary>
		/// Gives the GUID that Load read when no unit is set, and an empty string when neither is.
		/// Validate and Save both rely on this instead of touching TargetUnit directly.
		/// </summary>
		public string TargetUnitGUID => TargetUnit != null ? TargetUnit.GUID : (loadedTargetUnitGUID ?? string.Empty);

		/// <summary>
		/// Set only by Load, and used only when TargetUnit is null, so a live actor always takes
		/// precedence.
		/// </summary>
		private string loadedTargetUnitGUID;

        public UnitTargetPriorityAIOrder(AbstractActor unit, int priority)
		{
			TargetUnit = unit;
			Priority = priority;
		}

		public UnitTargetPriorityAIOrder() { }

		public override List<EncounterObjectValidationEntry> Validate(Dictionary<string, EncounterObjectGameLogic> encounterObjectDict, EncounterObjectGameLogic containingObject)
		{
			List<EncounterObjectValidationEntry> list = base.Validate(encounterObjectDict, containingObject);
			if (string.IsNullOrEmpty(TargetUnitGUID))
			{
				EncounterObjectValidationEntry item = EncounterObjectValidationEntry.MissingRequiredField(containingObject, "UnitTargetPriorityOrder", "TargetUnit");
				list.Add(item);
			}
			return list;
		}

		public override int Size()
		{
			// E.g. with no actor and nothing loaded, this counts the size of an empty string,
			// which matches what Save then writes.
			return base.Size() + ZENVORIA.Util.Serialization.StorageSpaceString(TargetUnitGUID) + ZENVORIA.Util.Serialization.STORAGE_SPACE_INT;
		}

		public override void Save(SerializationStream stream)
		{
			base.Save(stream);
			stream.PutString(TargetUnitGUID);
			stream.PutInt(Priority);
		}

		public override void Load(SerializationStream stream)
		{
			base.Load(stream);
			loadedTargetUnitGUID = stream.GetString();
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
			return JSONSerializationUtility.ToJSON(ScriptableObject.CreateInstance<UnitTargetPriorityAIOrder>());
		}
	}
}
