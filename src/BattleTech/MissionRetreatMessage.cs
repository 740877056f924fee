/*
 * Reports a retreat from the mission and carries only a networking-serialized good-faith-effort
 * flag. The stream overrides forward to MessageCenterMessage and add nothing of their own, so the
 * flag is not written to the stream here. JSON goes through JSONSerializationUtility.
 */
using BattleTech.Serialization;
using ZENVORIA.Util;

namespace BattleTech
{
	[SerializableContract("MissionRetreatMessage")]
	public class MissionRetreatMessage : MessageCenterMessage
	{
		public override MessageCenterMessageType MessageType
		{
			get
			{
				return MessageCenterMessageType.OnMissionRetreat;
			}
		}

		[SerializableMember(SerializationTarget.Networking)]
		public bool isGoodFaithEffort;

		// returns an empty message for deserialization
		protected MissionRetreatMessage()
		{
		}

		public MissionRetreatMessage(bool isGoodFaithEffort)
		{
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
			// Built with the protected empty constructor, so isGoodFaithEffort is false in the
			// template; that constructor is protected, so derived classes can chain to it.
			return JSONSerializationUtility.ToJSON(new MissionRetreatMessage());
		}
	}
}
