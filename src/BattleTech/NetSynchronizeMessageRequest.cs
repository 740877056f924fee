/*
 * Wraps another message-center message so it can be published as a request to synchronize that
 * message. The wrapped message is set only in the constructor.
 */
using ZENVORIA.Util;

namespace BattleTech
{
	public class NetSynchronizeMessageRequest : MessageCenterMessage
	{
		public MessageCenterMessage MessageToSynchronize { get; private set; }

		public override MessageCenterMessageType MessageType
		{
			get { return MessageCenterMessageType.NetSynchronizeMessageRequest; }
		}

		public NetSynchronizeMessageRequest(MessageCenterMessage messageToSynchornize)
		{
			this.MessageToSynchronize = messageToSynchornize;
		}
	}
}
