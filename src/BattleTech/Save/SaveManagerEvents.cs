/*
 * Defines the messages that report save-system events through a message center: a finished
 * request, deleted save data, a saved block, loaded or saved bytes, and changes in the save
 * manager's availability or busy state. Each class overrides MessageType with its own enum value
 * so the message center can route it. Payload values are set once in the constructor and have
 * private setters, so receivers can read them but not change them. The RequestID lets a listener
 * match a result to the request that produced it.
 */
using BattleTech.Save;
using BattleTech.Save.Core;

namespace BattleTech.Save
{
    public class SaveManagerRequestComplete : MessageCenterMessage
    {
        /// <summary>
        /// Listeners registered for this enum value receive the message; the completion carries
        /// only the request ID.
        /// </summary>
        public override MessageCenterMessageType MessageType => MessageCenterMessageType.SaveManagerRequestComplete;

        public int RequestID { get; private set; }

        public SaveManagerRequestComplete(int requestID)
        {
            RequestID = requestID;
        }
    }

    public class SaveDataDeletedMessage : MessageCenterMessage
    {
        /// <summary>
        /// Has no payload, so the message type alone is the signal.
        /// </summary>
        public override MessageCenterMessageType MessageType => MessageCenterMessageType.FileDelete;
    }

    public class BlockSavedMessage : MessageCenterMessage
    {
        public override MessageCenterMessageType MessageType => MessageCenterMessageType.BlockSaved;

        public int RequestID { get; private set; }
        public string Path { get; private set; }
        /// <summary>
        /// Outcome of writing the block to Path; check this before treating the save as done.
        /// </summary>
        public SaveManagerResult Result { get; private set; }

        public BlockSavedMessage(int requestID, string path, SaveManagerResult result)
        {
            RequestID = requestID;
            Path = path;
            Result = result;
        }
    }

    public class BytesLoadedMessage : MessageCenterMessage
    {
        public override MessageCenterMessageType MessageType => MessageCenterMessageType.SaveManagerBytesLoaded;

        public int RequestID { get; private set; }
        public string Path { get; private set; }
        public SaveManagerResult Result { get; private set; }
        /// <summary>
        /// Holds the same array reference passed to the constructor, so the sender and every
        /// receiver share one array.
        /// </summary>
        public byte[] Bytes { get; private set; }

        public BytesLoadedMessage(int requestID, string path, SaveManagerResult result, byte[] bytes)
        {
            RequestID = requestID;
            Path = path;
            Result = result;
            Bytes = bytes;
        }
    }

    public class BytesSavedMessage : MessageCenterMessage
    {
        public override MessageCenterMessageType MessageType => MessageCenterMessageType.SaveManagerBytesSaved;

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

    public class SaveManagerAvailable : MessageCenterMessage
    {
        public override MessageCenterMessageType MessageType => MessageCenterMessageType.SaveManagerAvailable;

        /// <summary>
        /// Carries the new availability state.
        /// </summary>
        public bool Available { get; private set; }

        public SaveManagerAvailable(bool available)
        {
            Available = available;
        }
    }
    public class SaveManagerBusy : MessageCenterMessage
    {
        public override MessageCenterMessageType MessageType => MessageCenterMessageType.SaveManagerBusy;

        /// <summary>
        /// Carries the new busy state.
        /// </summary>
        public bool Busy { get; private set; }

        public SaveManagerBusy(bool busy)
        {
            Busy = busy;
        }
    }
}
