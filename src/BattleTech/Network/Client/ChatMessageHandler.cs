/*
 * Bridges chat between the local message center and the network in both directions. The
 * constructor subscribes OnChatMessage, which turns locally typed chat into a network message and
 * sends it through the connection controller. HandleMessage does the reverse, turning a received
 * network chat message into a chat message that it publishes on the message center. Dispose
 * removes the subscription.
 */
using System;
using ZENVORIA.Extensions;

namespace BattleTech.Network.Client
{
	public class ChatMessageHandler : INetworkMessageHandler, IDisposable
	{
		private readonly MessageCenter _messageCenter;

		private readonly ConnectionController _controller;

		public ChatMessageHandler(MessageCenter messageCenter, ConnectionController controller)
		{
			this._messageCenter = messageCenter;
			this._controller = controller;
			this._messageCenter.AddSubscriber(MessageCenterMessageType.OnChatMessage, new ReceiveMessageCenterMessage(this.OnChatMessage));
		}

		private void OnChatMessage(MessageCenterMessage message)
		{
			ChatMessage chatMessage = (ChatMessage)message;
			// Only chat that was typed here and is not meant to stay local goes out; everything
			// else is ignored.
			if (!chatMessage.LocalOrigin || chatMessage.LocalOnly)
			{
				return;
			}
			Models.Messages.ChatNetworkMessage networkMessage = this._controller.CreateMessage<Models.Messages.ChatNetworkMessage>();
			networkMessage.SenderName = chatMessage.SenderName;
			networkMessage.Message = chatMessage.Message;
			// The timestamp is taken at send time in UTC, not from the chat message.
			networkMessage.TimeStamp = DateTime.UtcNow.ToUnixTime();
			this._controller.SendMessage(networkMessage);
		}

		public void Dispose()
		{
			this._messageCenter.RemoveSubscriber(MessageCenterMessageType.OnChatMessage, new ReceiveMessageCenterMessage(this.OnChatMessage));
		}

		public void HandleMessage(SocketConnection sender, Models.Messages.NetworkMessage message)
		{
			Models.Messages.ChatNetworkMessage chatNetworkMessage = (Models.Messages.ChatNetworkMessage)message;
			ChatMessage chatMessage = new ChatMessage(chatNetworkMessage.SenderName, chatNetworkMessage.Message, false)
			{
				PlayerID = chatNetworkMessage.PlayerID
			};
			this._messageCenter.PublishMessage(chatMessage);
		}
	}
}
