/*
 * Message of type ServerFault carrying an error text, which is given to the constructor and kept
 * in a settable ErrorMessage property. JSON conversion goes through JSONSerializationUtility.
 */
namespace BattleTech
{
	public class ServerFaultMessage : MessageCenterMessage
	{
		public override MessageCenterMessageType MessageType
	    {
	        get
	        {
	            return MessageCenterMessageType.ServerFault;
	        }
	    }

		public string ErrorMessage
		{
			get;
			set;
		}

		public ServerFaultMessage(string error)
		{
			ErrorMessage = error;
		}

	    public override string ToJSON()
	    {
	        return ZENVORIA.Util.JSONSerializationUtility.ToJSON<ServerFaultMessage>(this);
	    }

	    public override void FromJSON(string json)
	    {
	        ZENVORIA.Util.JSONSerializationUtility.FromJSON<ServerFaultMessage>(this, json);
	    }

	    /// <summary>
	    /// The template is built from a copy carrying this instance's ErrorMessage, not from a
	    /// blank one.
	    /// </summary>
	    public override string GenerateJSONTemplate()
	    {
	        return ZENVORIA.Util.JSONSerializationUtility.ToJSON<ServerFaultMessage>(new ServerFaultMessage(this.ErrorMessage));
	    }
	}
}
