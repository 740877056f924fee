/*
 * Serializable enum of contract message kinds: StartGame (0), GameUpdate (1) and LanceUpdate (2).
 */
using BattleTech.Serialization;

namespace BattleTech.Network.Models.Messages
{
    [SerializableEnum("Contract Message Type")]
    public enum ContractMessageType
    {
        StartGame,
        GameUpdate,
        LanceUpdate
    }
}
