/*
 * Network message sent between peers, carrying a contract, its lance setup, the sender's owner and
 * player flags, the lobby settings and a contract override ID.
 */
using System.Linq;
using BattleTech.Serialization;

namespace BattleTech.Network.Models.Messages
{
	[SerializableContract("Game Contract Network Message")]
	public class GameContractNetworkMessage : NetworkMessage
	{
		[SerializableMember(SerializationTarget.Networking, 0)]
		public ContractMessageType ContractType { get; set; }

		[SerializableMember(SerializationTarget.Networking, 0)]
		public Contract Contract { get; set; }

		[SerializableMember(SerializationTarget.Networking, 0)]
		public LanceConfiguration LanceConfiguration { get; set; }

		[SerializableMember(SerializationTarget.Networking, 0)]
		public bool IsGameOwner { get; set; }

		[SerializableMember(SerializationTarget.Networking, 0)]
		public bool IsPlayer { get; set; }

		[SerializableMember(SerializationTarget.Networking, 0)]
		public MultiplayerLobbySettings Settings { get; set; }

		[SerializableMember(SerializationTarget.Networking, 0)]
		public string ContractOverrideId { get; set; }

		public GameContractNetworkMessage()
		{
			// A new message starts with a fixed override ID and the GameContract message type. Its
			// default settings use a phase length of 60 and the first default lance size, which is
			// null if that list is empty.
			this.ContractOverrideId = "SimpleSkirmish_Default";
			base.MessageType = NetworkMessageType.GameContract;
			this.Settings = new MultiplayerLobbySettings
			{
				PhaseLength = 60,
				MaxLanceSize = MultiplayerMenuOptions.LanceSizeDefDefaultDefinitions.FirstOrDefault<LanceSizeDef>()
			};
		}
	}
}
