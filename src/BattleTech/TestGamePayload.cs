/*
 * A net-routed test message that carries an ID, a message gap, a byte payload and the payload's
 * length, all networking-serialized under the contract name TestPayload. The constructor derives
 * PayloadSize from the array and turns on net routing, and ToString prints the three numbers.
 */
using BattleTech;
using BattleTech.Serialization;
using ZENVORIA.Util;

namespace BattleTech
{
	[SerializableContract("TestPayload")]
	public class TestGamePayload : MessageCenterMessage
	{
		public override MessageCenterMessageType MessageType
		{
			get
			{
				return MessageCenterMessageType.TestGamePayload;
			}
		}
		
		public override string ToJSON()
		{
			return JSONSerializationUtility.ToJSON(this);
		}

		public override void FromJSON(string json)
		{
			JSONSerializationUtility.FromJSON(this, json);
		}

		public override string GenerateJSONTemplate()
		{
			return JSONSerializationUtility.ToJSON(new TestGamePayload(0, 0, new byte[0]));
		}

		[SerializableMember(SerializationTarget.Networking)]
		public int ID { get; private set; }

		[SerializableMember(SerializationTarget.Networking)]
		public int MessageGap { get; private set; }

		[SerializableMember(SerializationTarget.Networking)]
		public int PayloadSize { get; private set; }
		
		[SerializableMember(SerializationTarget.Networking)]
		public byte[] Payload { get; private set; }

		public TestGamePayload(int id, int messageGap, byte[] payload)
		{
			this.ID = id;
			this.MessageGap = messageGap;
			// Read from payload.Length, so payload must not be null; for example, a 256-byte array
			// gives PayloadSize 256.
			this.PayloadSize = payload.Length;
			this.Payload = payload;

			IsNetRouted = true;
		}

		// returns an empty message for deserialization
		private TestGamePayload()
		{
			
		}

		public override string ToString()
		{
			// For example, ID 3, gap 10 and a 256-byte payload print as "ID 3 | Gap 10 | Size
			// 256".
			return string.Format("ID {0} | Gap {1} | Size {2}", this.ID, this.MessageGap, this.PayloadSize);
		}
	}
}
