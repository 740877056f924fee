/*
 * Message of type NetworkMatchBegin that declares no fields of its own; ToJSON, FromJSON and the
 * template all delegate to JSONSerializationUtility for this type.
 */
namespace BattleTech
{
	public class BeginGameMessage : MessageCenterMessage
	{
		public override MessageCenterMessageType MessageType
	    {
	        get
	        {
	            return MessageCenterMessageType.NetworkMatchBegin;
	        }
	    }

	    public override string ToJSON()
	    {
	        return ZENVORIA.Util.JSONSerializationUtility.ToJSON<BeginGameMessage>(this);
	    }

	    public override void FromJSON(string json)
	    {
	        ZENVORIA.Util.JSONSerializationUtility.FromJSON<BeginGameMessage>(this, json);
	    }

	    public override string GenerateJSONTemplate()
	    {
	        return ZENVORIA.Util.JSONSerializationUtility.ToJSON<BeginGameMessage>(new BeginGameMessage());
	    }
	}
}
