/*
 * Message of type SynchronizedTurnDirectorTurnActorActivateMessage carrying an int turn-actor
 * index. The index has a private setter, so only the constructor fills it and it stays fixed
 * afterward.
 */
namespace BattleTech
{
    public class SynchronizedTurnDirectorTurnActorActivateMessage : MessageCenterMessage
    {
        public override MessageCenterMessageType MessageType
        {
            get
            {
                return MessageCenterMessageType.SynchronizedTurnDirectorTurnActorActivateMessage;
            }
        }

        public int TurnActorIndex { get; private set; }

        public SynchronizedTurnDirectorTurnActorActivateMessage(int turnActorIndex) : base()
        {
            TurnActorIndex = turnActorIndex;
        }
    }
}
