/*
 * Message tagged GameInstanceLoadStart with one success flag, fixed at construction because its
 * setter is private.
 */
namespace BattleTech;


public class GameInstanceLoadStart : MessageCenterMessage
{
    public bool Success { get; private set; }
    public override MessageCenterMessageType MessageType => MessageCenterMessageType.GameInstanceLoadStart;

    public GameInstanceLoadStart(bool success)
    {
        Success = success;
    }
}
