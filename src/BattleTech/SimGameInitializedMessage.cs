/*
 * Declares two message-center messages with no payload, one for when the sim game finishes
 * initializing and one for when it is destroyed. Each one only names its message type and routes
 * JSON conversion through the shared serialization utility. Each builds its template from a fresh
 * instance.
 */
using ZENVORIA.Util;

namespace BattleTech
{
	/// <summary>
	/// Is published when the SimGame is done initializing
	/// </summary>
	public class SimGameInitializedMessage : MessageCenterMessage
	{
		public override MessageCenterMessageType MessageType { get { return MessageCenterMessageType.OnSimGameInitialized; } }

		public override string ToJSON()
		{
			return JSONSerializationUtility.ToJSON<SimGameInitializedMessage>(this);
		}

		public override void FromJSON(string json)
		{
			JSONSerializationUtility.FromJSON<SimGameInitializedMessage>(this, json);
		}

		public override string GenerateJSONTemplate()
		{
			return JSONSerializationUtility.ToJSON<SimGameInitializedMessage>(new SimGameInitializedMessage());
		}
	}

    /// <summary>
    /// Counterpart to the initialized message that reports the destroyed message type. It has no
    /// fields of its own.
    /// </summary>
    public class SimGameDestroyedMessage : MessageCenterMessage
    {
        public override MessageCenterMessageType MessageType { get { return MessageCenterMessageType.OnSimGameDestroyed; } }

        public override string ToJSON()
        {
            return JSONSerializationUtility.ToJSON<SimGameDestroyedMessage>(this);
        }

        public override void FromJSON(string json)
        {
            JSONSerializationUtility.FromJSON<SimGameDestroyedMessage>(this, json);
        }

        public override string GenerateJSONTemplate()
        {
            return JSONSerializationUtility.ToJSON<SimGameDestroyedMessage>(new SimGameDestroyedMessage());
        }
    }
}
