/*
 * Holds one chat line sent through the message center. The constructor strips angle brackets from
 * the sender name, stamps the current UTC Unix time and records whether the message came from this
 * side. The local-only, system and player id fields are left for callers to set.
 */
using ZENVORIA.Extensions;
using ZENVORIA.Util;
using System;
using System.Text;

namespace BattleTech
{
	public class ChatMessage : MessageCenterMessage
	{
		public override MessageCenterMessageType MessageType
		{
			get { return MessageCenterMessageType.OnChatMessage; }
		}

		public Int64 Timestamp { get; set; }
		public String SenderName { get; set; }
		public String Message { get; set; }
		public Boolean LocalOrigin { get; private set; }

		public Boolean LocalOnly { get; set; }
		public Boolean SystemMessage { get; set; }
		public String PlayerID { get; set; }

		public ChatMessage(String sender, String message, Boolean localOrigin = true)
		{
			// Every '<' and '>' is dropped, so a sender of "<b>Bob</b>" is stored as "bBob/b". A
			// null sender throws when its Length is read.
			StringBuilder cleanSenderName = new StringBuilder();
			for(int i = 0; i < sender.Length; i++)
			{
				if (sender[i] != '<' && sender[i] != '>')
				{
                    cleanSenderName.Append(sender[i]);
				}
			}
			this.SenderName = cleanSenderName.ToString();

			this.Message = message;
			this.LocalOrigin = localOrigin;
			this.Timestamp = DateTime.UtcNow.ToUnixTime();
		}

		/// <summary>
		/// Used by GenerateJSONTemplate. It leaves SenderName, Message and PlayerID null and
		/// Timestamp 0.
		/// </summary>
		protected ChatMessage() { }

		public override String ToJSON()
		{
			return JSONSerializationUtility.ToJSON(this);
		}

		public override void FromJSON(String json)
		{
			JSONSerializationUtility.FromJSON(this, json);
		}

		public override String GenerateJSONTemplate()
		{
			// The template is an empty ChatMessage.
			return JSONSerializationUtility.ToJSON(new ChatMessage());
		}
	}
}
