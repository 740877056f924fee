/*
 * Message of type PlayerDisconnected describing who left and why: the player's NetworkPlayerInfo,
 * a reason string and a LocalDisconnection flag. All three are settable properties with no
 * constructor arguments. A new instance therefore starts with a null reason, a null player and a
 * false flag until the sender assigns them.
 */
using BattleTech.Common.Models;

namespace BattleTech
{
	public class PlayerDisconnectedMessage : MessageCenterMessage
	{
        public override MessageCenterMessageType MessageType
		{
			get
			{
				return MessageCenterMessageType.PlayerDisconnected;
			}
		}

        public string DisconnectReason
		{
			get;
			set;
		}
            
		public NetworkPlayerInfo Player
		{
			get;
			set;
		}

        public bool LocalDisconnection
        {
            get;
            set;
        }
        
		public override string ToJSON()
		{
		    return ZENVORIA.Util.JSONSerializationUtility.ToJSON<PlayerDisconnectedMessage>(this);
		}

		public override void FromJSON(string json)
		{
		    ZENVORIA.Util.JSONSerializationUtility.FromJSON<PlayerDisconnectedMessage>(this, json);
		}

		public override string GenerateJSONTemplate()
		{
		    return ZENVORIA.Util.JSONSerializationUtility.ToJSON<PlayerDisconnectedMessage>(new PlayerDisconnectedMessage());
		}
	}
}
