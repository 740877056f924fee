/*
 * Carries the outcome of reading one file in a LoadBytesTask: the request's ID, the path read, the
 * result, and the bytes, which default to null.
 */
namespace BattleTech.Save.Core
{
    public class BytesLoadedMessage : MessageCenterMessage
    {
        public int RequestID { get; private set; }
        public string Path { get; private set; }
        public SaveManagerResult Result { get; private set; }
        public byte[] Bytes { get; private set; }

        public BytesLoadedMessage(int requestID, string path, SaveManagerResult result, byte[] bytes = null)
        {
            RequestID = requestID;
            Path = path;
            Result = result;
            Bytes = bytes;
        }
    }
}
