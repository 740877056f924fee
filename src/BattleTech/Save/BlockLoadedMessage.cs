/*
 * Carries the outcome of one block load through the message center: the request ID it answers, the
 * resulting save data, the raw bytes it came from and a result code. Every JSON method throws
 * NotSupportedException, so this message can't be written to or read from JSON.
 */
using System;
using BattleTech.Save.Core;

namespace BattleTech.Save
{
	public class BlockLoadedMessage : MessageCenterMessage
	{
		public override MessageCenterMessageType MessageType
		{
			get { return MessageCenterMessageType.BlockLoaded; }
		}

		public int RequestID { get; private set; }
		public byte[] OriginalBytes { get; private set; }
		public ISaveData SaveData { get; private set; }
		public SaveManagerResult Result { get; private set; }

		public BlockLoadedMessage(int requestID, ISaveData saveData, byte[] originalBytes, SaveManagerResult result)
		{
			this.RequestID = requestID;
			this.SaveData = saveData;
			this.OriginalBytes = originalBytes;
			this.Result = result;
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
