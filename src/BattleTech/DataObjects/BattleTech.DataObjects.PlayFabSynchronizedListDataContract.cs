/*
 * Carries one FlattenedArray sub-message and one string name as a Protocol Buffers message, and
 * reads and writes it in the wire format. WriteTo, CalculateSize and GetHashCode all skip a null
 * sub-message or an empty name, which keeps the size count in step with the bytes written.
 * MergeFrom(CodedInputStream) reads tags until the end of input: it merges field 1 into an
 * existing instance and lets the last field 2 win. The copy constructor clones the sub-message and
 * copies the string reference.
 */
namespace BattleTech.DataObjects
{
	[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
	public sealed class PlayFabSynchronizedListDataContract : global::Google.Protobuf.IMessage<global::BattleTech.DataObjects.PlayFabSynchronizedListDataContract>, global::System.IEquatable<global::BattleTech.DataObjects.PlayFabSynchronizedListDataContract>, global::Google.Protobuf.IMessage, global::Google.Protobuf.IDeepCloneable<global::BattleTech.DataObjects.PlayFabSynchronizedListDataContract>
	{
		public const int BackingData1FieldNumber = 1;

		/// <summary>
		/// Null means field 1 is absent. It is created lazily by either MergeFrom overload when the
		/// source has the field.
		/// </summary>
		private global::BattleTech.DataObjects.FlattenedArray backingData1_;

		public const int UserDataName1FieldNumber = 2;

		/// <summary>
		/// Never null, because the setter rejects null. Empty is the proto3 default, so it is not
		/// serialized.
		/// </summary>
		private string userDataName1_ = "";

		/// <summary>
		/// Parser factory that yields an empty instance to be filled by
		/// MergeFrom(CodedInputStream).
		/// </summary>
		private static readonly global::Google.Protobuf.MessageParser<global::BattleTech.DataObjects.PlayFabSynchronizedListDataContract> _parser = new global::Google.Protobuf.MessageParser<global::BattleTech.DataObjects.PlayFabSynchronizedListDataContract>(() => new global::BattleTech.DataObjects.PlayFabSynchronizedListDataContract());

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public static global::Google.Protobuf.MessageParser<global::BattleTech.DataObjects.PlayFabSynchronizedListDataContract> Parser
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
				// Position of this message in DataObjectsReflection's shared list. It must match
				// this type for reflection and diagnostic JSON to be right.
				return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[536];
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
		public PlayFabSynchronizedListDataContract()
		{
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public PlayFabSynchronizedListDataContract(global::BattleTech.DataObjects.PlayFabSynchronizedListDataContract other)
			: this()
		{
			// Cloning the sub-message keeps the copy independent. The string needs no copy because
			// it is immutable.
			BackingData1 = ((other.backingData1_ != null) ? other.BackingData1.Clone() : null);
			userDataName1_ = other.userDataName1_;
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public global::BattleTech.DataObjects.PlayFabSynchronizedListDataContract Clone()
		{
			return new global::BattleTech.DataObjects.PlayFabSynchronizedListDataContract(this);
		}

		/// <summary>
		/// Obsolete only makes callers get a compiler warning. The field is still written, read,
		/// compared and hashed like any other.
		/// </summary>
		[global::System.Obsolete]
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public global::BattleTech.DataObjects.FlattenedArray BackingData1
		{
			get
			{
				return backingData1_;
			}
			set
			{
				backingData1_ = value;
			}
		}

		[global::System.Obsolete]
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public string UserDataName1
		{
			get
			{
				return userDataName1_;
			}
			set
			{
				// Rejecting null here keeps UserDataName1.Length safe to call everywhere else in
				// the class.
				userDataName1_ = global::Google.Protobuf.ProtoPreconditions.CheckNotNull(value, "value");
			}
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public override bool Equals(object other)
		{
			return Equals(other as global::BattleTech.DataObjects.PlayFabSynchronizedListDataContract);
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public bool Equals(global::BattleTech.DataObjects.PlayFabSynchronizedListDataContract other)
		{
			if (other == null)
			{
				return false;
			}
			if (other == this)
			{
				return true;
			}
			// Null-tolerant comparison: two absent sub-messages are equal, while an absent one and
			// a present empty one are not.
			if (!object.Equals(BackingData1, other.BackingData1))
			{
				return false;
			}
			if (UserDataName1 != other.UserDataName1)
			{
				return false;
			}
			return true;
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public override int GetHashCode()
		{
			// XOR of the hashes of the non-default fields, seeded with 1. An instance with nothing
			// set hashes to 1.
			int hash = 1;
			if (backingData1_ != null)
			{
				hash ^= BackingData1.GetHashCode();
			}
			if (UserDataName1.Length != 0)
			{
				hash ^= UserDataName1.GetHashCode();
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
			if (backingData1_ != null)
			{
				// Tag 10 is (1 << 3) | 2, field 1 length-delimited. The 18 below is (2 << 3) | 2
				// for field 2.
				output.WriteRawTag(10);
				output.WriteMessage(BackingData1);
			}
			if (UserDataName1.Length != 0)
			{
				output.WriteRawTag(18);
				output.WriteString(UserDataName1);
			}
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public int CalculateSize()
		{
			int size = 0;
			if (backingData1_ != null)
			{
				size += 1 + global::Google.Protobuf.CodedOutputStream.ComputeMessageSize(BackingData1);
			}
			if (UserDataName1.Length != 0)
			{
				// A 1-byte tag plus the length-prefixed UTF-8 bytes. For example, a 10-character
				// ASCII name adds 1 + 1 + 10 = 12.
				size += 1 + global::Google.Protobuf.CodedOutputStream.ComputeStringSize(UserDataName1);
			}
			return size;
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public void MergeFrom(global::BattleTech.DataObjects.PlayFabSynchronizedListDataContract other)
		{
			if (other != null)
			{
				// A sub-message is merged into, not replaced, so fields already set here survive
				// unless the source sets them.
				if (other.backingData1_ != null)
				{
					if (backingData1_ == null)
					{
						backingData1_ = new global::BattleTech.DataObjects.FlattenedArray();
					}
					BackingData1.MergeFrom(other.BackingData1);
				}
				// An empty source name is treated as unset and leaves the current name in place.
				if (other.UserDataName1.Length != 0)
				{
					UserDataName1 = other.UserDataName1;
				}
			}
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public void MergeFrom(global::Google.Protobuf.CodedInputStream input)
		{
			uint tag;
			// The loop stops when ReadTag returns 0, meaning the input is exhausted.
			while ((tag = input.ReadTag()) != 0)
			{
				switch (tag)
				{
				default:
					// Fields this message does not define are skipped and dropped.
					input.SkipLastField();
					continue;
				case 10u:
					if (backingData1_ == null)
					{
						backingData1_ = new global::BattleTech.DataObjects.FlattenedArray();
					}
					// Reading into the existing object merges repeated occurrences of field 1
					// rather than keeping only the last.
					input.ReadMessage(backingData1_);
					continue;
				case 18u:
					// Tag 18 is the only case that exits the switch with break. Every other case
					// continues, so only field 2 reaches the read below.
					break;
				}
				// A later field 2 overwrites an earlier one.
				UserDataName1 = input.ReadString();
			}
		}
	}
}
