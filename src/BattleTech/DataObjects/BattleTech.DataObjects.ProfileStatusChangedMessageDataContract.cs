/*
 * Holds one int32 as a Protocol Buffers message. Zero is the default and is never written, hashed
 * or merged. WriteTo and CalculateSize agree on the varint encoding of a non-zero value.
 * MergeFrom(CodedInputStream) keeps the last field-1 value it reads and skips every other tag.
 */
namespace BattleTech.DataObjects
{
	[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
	public sealed class ProfileStatusChangedMessageDataContract : global::Google.Protobuf.IMessage<global::BattleTech.DataObjects.ProfileStatusChangedMessageDataContract>, global::System.IEquatable<global::BattleTech.DataObjects.ProfileStatusChangedMessageDataContract>, global::Google.Protobuf.IMessage, global::Google.Protobuf.IDeepCloneable<global::BattleTech.DataObjects.ProfileStatusChangedMessageDataContract>
	{
		public const int MessageIndex1FieldNumber = 1;

		/// <summary>
		/// Defaults to 0, the proto3 default, so an instance holding 0 serializes to zero bytes.
		/// </summary>
		private int messageIndex1_;

		private static readonly global::Google.Protobuf.MessageParser<global::BattleTech.DataObjects.ProfileStatusChangedMessageDataContract> _parser = new global::Google.Protobuf.MessageParser<global::BattleTech.DataObjects.ProfileStatusChangedMessageDataContract>(() => new global::BattleTech.DataObjects.ProfileStatusChangedMessageDataContract());

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public static global::Google.Protobuf.MessageParser<global::BattleTech.DataObjects.ProfileStatusChangedMessageDataContract> Parser
		{
			[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
			get
			{
				return _parser;
			}
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public static global::Google.Protobuf.Reflection.MessageDescriptor Descriptor
		{
			[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
			get
			{
				return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[537];
			}
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		global::Google.Protobuf.Reflection.MessageDescriptor global::Google.Protobuf.IMessage.Descriptor
		{
			[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
			get
			{
				return Descriptor;
			}
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public ProfileStatusChangedMessageDataContract()
		{
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public ProfileStatusChangedMessageDataContract(global::BattleTech.DataObjects.ProfileStatusChangedMessageDataContract other)
			: this()
		{
			// A value copy is complete, since there is nothing nested to clone.
			messageIndex1_ = other.messageIndex1_;
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public global::BattleTech.DataObjects.ProfileStatusChangedMessageDataContract Clone()
		{
			return new global::BattleTech.DataObjects.ProfileStatusChangedMessageDataContract(this);
		}

		/// <summary>
		/// The Obsolete attribute only warns callers. The value is still read and written on the
		/// wire.
		/// </summary>
		[global::System.Obsolete]
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public int MessageIndex1
		{
			get
			{
				return messageIndex1_;
			}
			set
			{
				messageIndex1_ = value;
			}
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public override bool Equals(object other)
		{
			return Equals(other as global::BattleTech.DataObjects.ProfileStatusChangedMessageDataContract);
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public bool Equals(global::BattleTech.DataObjects.ProfileStatusChangedMessageDataContract other)
		{
			if (other == null)
			{
				return false;
			}
			if (other == this)
			{
				return true;
			}
			// Plain integer comparison; two instances are equal exactly when their values match.
			if (MessageIndex1 != other.MessageIndex1)
			{
				return false;
			}
			return true;
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public override int GetHashCode()
		{
			int hash = 1;
			// Hash is 1 for 0, otherwise 1 XOR the int's hash. For example, 5 gives 1 ^ 5 = 4.
			if (MessageIndex1 != 0)
			{
				hash ^= MessageIndex1.GetHashCode();
			}
			return hash;
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public override string ToString()
		{
			return global::Google.Protobuf.JsonFormatter.ToDiagnosticString(this);
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public void WriteTo(global::Google.Protobuf.CodedOutputStream output)
		{
			if (MessageIndex1 != 0)
			{
				// Tag 8 is (1 << 3) | 0, field 1 with wire type 0 (varint).
				output.WriteRawTag(8);
				output.WriteInt32(MessageIndex1);
			}
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public int CalculateSize()
		{
			int size = 0;
			if (MessageIndex1 != 0)
			{
				// 1 tag byte plus the varint length. For example, 5 takes 1 + 1 = 2 bytes, 300
				// takes 1 + 2 = 3, and a negative value such as -1 takes 1 + 10 = 11, because
				// negative int32 is sign-extended to 64 bits.
				size += 1 + global::Google.Protobuf.CodedOutputStream.ComputeInt32Size(MessageIndex1);
			}
			return size;
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public void MergeFrom(global::BattleTech.DataObjects.ProfileStatusChangedMessageDataContract other)
		{
			// A zero source value counts as unset, so merging can never reset a non-zero value to
			// 0.
			if (other != null && other.MessageIndex1 != 0)
			{
				MessageIndex1 = other.MessageIndex1;
			}
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public void MergeFrom(global::Google.Protobuf.CodedInputStream input)
		{
			uint tag;
			while ((tag = input.ReadTag()) != 0)
			{
				// Tags other than 8 are skipped and their data is dropped.
				if (tag != 8)
				{
					input.SkipLastField();
				}
				else
				{
					// Each occurrence overwrites the previous one, so the last value read wins.
					MessageIndex1 = input.ReadInt32();
				}
			}
		}
	}
}
