/*
 * Message of type PlayerJoined carrying the joining player's NetworkPlayerInfo, with JSON
 * conversion through JSONSerializationUtility.
 */
namespace BattleTech
{
    public class PlayerJoinedMessage : MessageCenterMessage
	{
		public override MessageCenterMessageType MessageType
	    {
	        get
	        {
	            return MessageCenterMessageType.PlayerJoined;
	        }
	    }

	    public BattleTech.Common.Models.NetworkPlayerInfo PlayerInfo
	    {
	        get;
	        set;
	    }

	    /// <summary>
	    /// The parameterless constructor leaves PlayerInfo null; GenerateJSONTemplate uses it for
	    /// the blank template.
	    /// </summary>
	    public PlayerJoinedMessage()
		{
        }

		/// <summary>
		/// Stores the given player info exactly as passed, including null.
		/// </summary>
		public PlayerJoinedMessage(BattleTech.Common.Models.NetworkPlayerInfo playerInfo)
		{
		    this.PlayerInfo = playerInfo;       
		}

		public override string ToJSON()
		{
		    return ZENVORIA.Util.JSONSerializationUtility.ToJSON<PlayerJoinedMessage>(this);
		}

		public override void FromJSON(string json)
		{
		    ZENVORIA.Util.JSONSerializationUtility.FromJSON<PlayerJoinedMessage>(this, json);
		}

		public override string GenerateJSONTemplate()
		{
		    return ZENVORIA.Util.JSONSerializationUtility.ToJSON<PlayerJoinedMessage>(new PlayerJoinedMessage());
		}
	}
}
