/*
 * Lifecycle hooks (item registry, contract init, message subscription, active, inactive and
 * finished state changes, triggers) all defer to DesignedChunkGameLogic, so runtime behavior
 * matches the base chunk. Only serialization is specialized, and it binds JSON reads and writes to
 * the TemplatedChunk type.
 */
using ZENVORIA;
using ZENVORIA.Util;
using BattleTech.Framework;
using BattleTech;
using Harmony;
using UnityEngine;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace BattleTech.Framework
{
	[Serialization.SerializableContract("TemplatedChunk")]
	public class TemplatedChunk : DesignedChunkGameLogic
	{
		public override void BuildItemRegistry(CombatGameState combat)
		{
			base.BuildItemRegistry(combat);
		}

		public override void ContractInitialize()
		{
			base.ContractInitialize();
		}

		public override void AlwaysInit(CombatGameState combat)
		{
			base.AlwaysInit(combat);
		}

		protected override void SubscribeToMessages(bool shouldAdd)
		{
			base.SubscribeToMessages(shouldAdd);
		}

		public override void OnEnterActive()
		{
			base.OnEnterActive();
		}

		public override void OnExitActive()
		{
			base.OnExitActive();
		}

		public override void OnEnterInactive()
		{
			base.OnEnterInactive();
		}

		public override void OnEnterFinished()
		{
			base.OnEnterFinished();
		}

		public override void Trigger(MessageCenterMessage message)
		{
			base.Trigger(message);
		}

		public override string ToJSON()
		{
			// Passing TemplatedChunk as the type argument makes the JSON shape follow this class
			// rather than the base type.
			return JSONSerializationUtility.ToJSON<TemplatedChunk>(this);
		}

		public override void FromJSON(string json)
		{
			JSONSerializationUtility.FromJSON<TemplatedChunk>(this, json);
		}

		public override string GenerateJSONTemplate()
		{
			// Serializes a newly constructed instance, so the template holds default field values
			// and not this object's state.
			return JSONSerializationUtility.ToJSON<TemplatedChunk>(new TemplatedChunk());
		}
	}
}
