/*
 * Byte-sized codes Ping (1) and Pong (2), the same values UnconnectedMessageType uses.
 */
namespace BattleTech.Network
{
    public enum LidgrenUnconnectedData : byte
    {
        Ping = 1,
        Pong = 2
    }
}
