using System.Collections.Generic;
using System.Linq;
using BattleTech.Common.Events;
using BattleTech.Common.Events.Types;
using BattleTech.Common.Messages;
using BattleTech.Network.Services.Pipeline;

namespace BattleTech.Network.Services
{
	/// <summary>
	/// Provides access to the the PlayByPost consumer facing calls.
	/// </summary>
	public class BattleTechPlayByPostAPI : BaseServiceAPI
	{
		/// <summary>
		///  Create a new BattleTechPlayByPostAPI instance.
		/// </summary>
		/// <param name="serverPool">An instance of a ServicesServerPool that will provide server locations to connect to for
		/// each request that is sent from within this service.</param>
		public BattleTechPlayByPostAPI(ServicesServerPool serverPool)
			: base(serverPool)
		{
		}

		/// <summary>
		/// Reads from play by post mailboxes specified in readRequest
		/// </summary>
		/// <param name="readRequests">holds the channel reads as well as optional max messages to return per channel</param>
		public void Read(params PlayByPostReadAsync.ReadRequest[] readRequests)
		{
			// Calling with no arguments sends an empty request list. Each ReadRequest may carry
			// its own per-channel message limit.
			PlayByPostReadAsync playByPostValidateAsync = new PlayByPostReadAsync
			{
				Requests = readRequests.ToList()
			};

			// Reads and sends go reliably on separate channels, PlayByPostRead and PlayByPostSend.
			Request<PlayByPostReadAsync,PlayByPostReadResponse>(playByPostValidateAsync, reliable: true, null, ChannelEnum.PlayByPostRead);
		}

		/// <summary>
		/// Sends a play by post message to the specified lobbyId/socket destination
		/// </summary>
		public void Send(string socketId, BTLobbyID lobbyId, IEnumerable<PBPPacket> messages, string destinationSocketId)
		{
			// The first parameter is the sender and the last is the destination, the reverse of
			// the order the fields are set in.
			PlayByPostSendAsync playByPostValidateAsync = new PlayByPostSendAsync
			{
				LobbyId = lobbyId,
				DestinationSocketToken = destinationSocketId,
				SenderSocketToken = socketId
			};

			playByPostValidateAsync.Messages.AddRange(messages);

			Request<PlayByPostSendAsync, PlayByPostSendResponse>(playByPostValidateAsync, reliable: true, null, ChannelEnum.PlayByPostSend);
		}
		
		protected override void ConfigurePipeline(IPipeline pipeline)
		{
			// Messages sent to the server are signed to ensure they are not tampered with
			BattleTechAuth.Enable(pipeline);

			// Messages received from the server are checked for signatures and security
			SHA256HMACValidation.Enable(pipeline);

			// Do all the stuff needed for standard BattleTech service responses
			BattleTechErrorEscalation.Enable(pipeline);
		}
	}
}
