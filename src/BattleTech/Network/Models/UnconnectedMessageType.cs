/*
 * Byte-sized codes Ping (1) and Pong (2); the value 0 has no member.
 */
namespace BattleTech.Network.Models {
    public enum UnconnectedMessageType : byte {
        Ping = 1,
        Pong = 2
    }
}
