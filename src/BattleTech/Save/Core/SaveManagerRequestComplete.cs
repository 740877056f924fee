/*
 * Queued by CompleteTask as a request's final message, carrying only the finished request's ID.
 */
namespace BattleTech.Save.Core
{
    public class SaveManagerRequestComplete : MessageCenterMessage
    {
        public int RequestID { get; private set; }

        public SaveManagerRequestComplete(int requestID)
        {
            RequestID = requestID;
        }
    }
}
