/*
 * Reports the end of a mission with a MissionResult and a good-faith-effort flag, both marked for
 * networking serialization. Save and Load forward to the base and write neither field to the
 * stream, while JSON conversion runs through JSONSerializationUtility.
 */
using BattleTech.Serialization;
using ZENVORIA.Util;

namespace BattleTech
{
	[SerializableContract("MissionEndingMessage")]
	public class MissionEndingMessage : MessageCenterMessage
	{
		public override MessageCenterMessageType MessageType
		{
			get
			{
				return MessageCenterMessageType.OnMissionEnding;
			}
		}

		[SerializableMember(SerializationTarget.Networking)]
		public MissionResult theMissionResult;

		[SerializableMember(SerializationTarget.Networking)]
		public bool isGoodFaithEffort;

		// returns an empty message for deserialization
		private MissionEndingMessage()
		{
		}

		/// <summary>
		/// Stores the result and the flag unchanged, with no validation.
		/// </summary>
		public MissionEndingMessage(MissionResult result, bool isGoodFaithEffort)
		{
			theMissionResult = result;
			this.isGoodFaithEffort = isGoodFaithEffort;
		}

		public override int Size()
		{
			return base.Size();
		}

		public override bool ShouldSave()
		{
			return base.ShouldSave();
		}

		public override void Save(SerializationStream stream)
		{
			base.Save(stream);
		}

		public override void Load(SerializationStream stream)
		{
			base.Load(stream);
		}

		public override void LoadComplete()
		{
			base.LoadComplete();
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
			// The template uses the private empty constructor, so both fields hold their type
			// defaults; for example, isGoodFaithEffort is false.
			return JSONSerializationUtility.ToJSON(new MissionEndingMessage());
		}
	}
}
