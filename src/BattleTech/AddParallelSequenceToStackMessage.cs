/*
 * Stack-sequence message that reports the AddParallelSequenceToStackMessage type instead of its
 * base's type. A static helper builds one around a sequence and publishes it through the given
 * MessageCenter in a single call.
 */
namespace BattleTech
{
    public class AddParallelSequenceToStackMessage : AddSequenceToStackMessage
    {
        public override MessageCenterMessageType MessageType
        {
            get
            {
                return MessageCenterMessageType.AddParallelSequenceToStackMessage;
            }
        }

        public AddParallelSequenceToStackMessage(IStackSequence sequence) : base(sequence)
        {
        }

        public static void PublishParallel(MessageCenter messageCenter, IStackSequence sequence)
        {
            AddParallelSequenceToStackMessage msg = new AddParallelSequenceToStackMessage(sequence);
            messageCenter.PublishMessage(msg);
        }
    }

}
