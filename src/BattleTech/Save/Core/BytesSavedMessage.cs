/*
 * Reports the outcome of one SaveBytesTask write: the request's ID, the path written and the
 * result, with no data attached.
 */
namespace BattleTech.Save.Core
{
    public class BytesSavedMessage : MessageCenterMessage
    {
        public int RequestID { get; private set; }
        public string Path { get; private set; }
        public SaveManagerResult Result { get; private set; }

        public BytesSavedMessage(int requestID, string path, SaveManagerResult result)
        {
            RequestID = requestID;
            Path = path;
            Result = result;
        }
    }
}
