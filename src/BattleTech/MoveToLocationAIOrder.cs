/*
 * An AI order that sends a unit to a route point, with flags for sprinting, for moving before or
 * after attacks, and for waiting on lancemates. The route point is a reference held by its
 * encounter-object guid. Validate checks it, ReattachReferences resolves it against the
 * encounter's object dictionary, and the binary Save/Load pair writes it followed by the three
 * flags. Size must add up exactly what Save writes, so a new field has to go into Size, Save and
 * Load in the same order.
 */
using System.Collections.Generic;
using UnityEngine;
using ZENVORIA.Util;
using BattleTech.Serialization;
using BattleTech.Framework;

namespace BattleTech
{
	[SerializableContract("MoveToLocationAIOrder")]
	public class MoveToLocationAIOrder : AIOrder
	{
		public override AIOrder.OrderTypeEnum OrderType
		{
			get
			{
				return AIOrder.OrderTypeEnum.MoveToLocation;
			}
		}

		[SerializableMember(SerializationTarget.All)]
		[Tooltip("Destination Route Point.")]
		public RoutePointRef routePoint = new RoutePointRef();

		[SerializableMember(SerializationTarget.All)]
		[Tooltip("Whether the unit should sprint (if available).")]
		public bool shouldSprint;

		[SerializableMember(SerializationTarget.All)]
		[Tooltip("True: execute this move before considering attack actions. False: do attacks first, then move at a lower priority, if possible.")]
		public bool beforeAttack;

		[SerializableMember(SerializationTarget.All)]
		[Tooltip("True: wait for slowest lancemates, if any exist. Probably not a good idea if you're issuing this order to units directly. False: do not wait for lancemates.")]
		public bool withLance;

        /// <summary>
        /// routePoint is created inline, so this returns its stored guid without any null check on
        /// a fresh order.
        /// </summary>
        public string routePointGUID => routePoint.EncounterObjectGuid;

        public MoveToLocationAIOrder() { }

        public override List<EncounterObjectValidationEntry> Validate(Dictionary<string, EncounterObjectGameLogic> encounterObjectDict, EncounterObjectGameLogic containingObject)
		{
			List<EncounterObjectValidationEntry> results = base.Validate(encounterObjectDict, containingObject);
			results.AddRange(routePoint.Validate(encounterObjectDict, containingObject, containingObject.DisplayName, "MoveToLocationAIOrder.RoutePoint"));
			return results;
		}

		public override int Size()
		{
			// One route point block, plus one bool slot each for shouldSprint, beforeAttack and
			// withLance.
			return base.Size() + routePoint.Size() + ZENVORIA.Util.Serialization.STORAGE_SPACE_BOOL + ZENVORIA.Util.Serialization.STORAGE_SPACE_BOOL + ZENVORIA.Util.Serialization.STORAGE_SPACE_BOOL;
		}

		public override void Save(SerializationStream stream)
		{
			base.Save(stream);
			routePoint.Save(stream);
			stream.PutBool(shouldSprint);
			stream.PutBool(beforeAttack);
			stream.PutBool(withLance);
		}

		public override void Load(SerializationStream stream)
		{
			base.Load(stream);
			// Fields are read in the exact order Save wrote them; reordering either side corrupts
			// every value that follows.
			routePoint.Load(stream);
			shouldSprint = stream.GetBool();
			beforeAttack = stream.GetBool();
			withLance = stream.GetBool();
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
			return JSONSerializationUtility.ToJSON(ScriptableObject.CreateInstance<MoveToLocationAIOrder>());
		}

		public override void ReattachReferences(Dictionary<string, EncounterObjectGameLogic> encounterObjectDictionary)
		{
			base.ReattachReferences(encounterObjectDictionary);
			routePoint.ReattachReference(encounterObjectDictionary);
		}
	}
}
