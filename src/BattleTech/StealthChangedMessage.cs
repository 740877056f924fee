/*
 * Tells the message center that an actor's stealth pips changed, passing the actor GUID to the
 * base encounter-object message with a null first argument. Only CurrentPips is marked for
 * networking serialization.
 */
using BattleTech.Serialization;
using ZENVORIA.Util;

namespace BattleTech
{
	[SerializableContract("StealthChangedMessage")]
	public class StealthChangedMessage : EncounterObjectMessage
	{
		public override MessageCenterMessageType MessageType => MessageCenterMessageType.OnStealthChanged;

		[SerializableMember(SerializationTarget.Networking)]
		public int CurrentPips
		{
			get;
			private set;
		}

		public StealthChangedMessage(string ActorGUID)
			: base(null, ActorGUID)
		{
			// A message built without a pip count holds -1 for CurrentPips.
			CurrentPips = -1;
		}

		public StealthChangedMessage(string ActorGUID, int currentStealthPips)
			: base(null, ActorGUID)
		{
			CurrentPips = currentStealthPips;
		}

		private StealthChangedMessage()
		{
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
			// The template uses the GUID "0" and therefore carries -1 pips.
			return JSONSerializationUtility.ToJSON(new StealthChangedMessage("0"));
		}
	}
}
