/*
 * Reports only the request ID of a serialized block; as with the load message, all three JSON
 * methods throw NotSupportedException, so it exists only as an in-memory object.
 */
using System;

namespace BattleTech.Save
{
	public class BlockSerializedMessage : MessageCenterMessage
	{
		public override MessageCenterMessageType MessageType
		{
			get { return MessageCenterMessageType.BlockSerialized; }
		}

		public int RequestID { get; private set; }

		public BlockSerializedMessage(int requestID)
		{
			this.RequestID = requestID;
		}

		public override void FromJSON(string json)
		{
			throw new NotSupportedException();
		}

		public override string GenerateJSONTemplate()
		{
			throw new NotSupportedException();
		}

		public override string ToJSON()
		{
			throw new NotSupportedException();
		}
	}
}
