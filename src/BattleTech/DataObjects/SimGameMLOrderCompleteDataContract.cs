/*
 * Holds a single int32 field as a protobuf message and converts it to and from the binary wire
 * format. WriteTo and CalculateSize emit the field only when it is non-zero, and
 * MergeFrom(CodedInputStream) reads it back from tag 8. Clone, Equals and GetHashCode all reduce
 * to comparing or copying that one int.
 */
using pb = global::Google.Protobuf;
using pbr = global::Google.Protobuf.Reflection;

namespace BattleTech.DataObjects {
	public sealed class SimGameMLOrderCompleteDataContract : pb::IMessage<SimGameMLOrderCompleteDataContract>, pb::IMessage, System.IEquatable<SimGameMLOrderCompleteDataContract>, pb::IDeepCloneable<SimGameMLOrderCompleteDataContract> {
		private static readonly pb::MessageParser<SimGameMLOrderCompleteDataContract> _parser = new pb::MessageParser<SimGameMLOrderCompleteDataContract>(() => new SimGameMLOrderCompleteDataContract());

		[System.Diagnostics.DebuggerNonUserCode]
		public static pb::MessageParser<SimGameMLOrderCompleteDataContract> Parser { get { return _parser; } }

		[System.Diagnostics.DebuggerNonUserCode]
		public static pbr::MessageDescriptor Descriptor {
			// Position 614 in the DataObjectsReflection list must match this message's schema for
			// reflection and JSON output to be right.
			get { return DataObjectsReflection.Descriptor.MessageTypes[614]; }
		}

		[System.Diagnostics.DebuggerNonUserCode]
		pbr::MessageDescriptor pb::IMessage.Descriptor {
			get { return Descriptor; }
		}

		[System.Diagnostics.DebuggerNonUserCode]
		public SimGameMLOrderCompleteDataContract() {
		}

		[System.Diagnostics.DebuggerNonUserCode]
		public SimGameMLOrderCompleteDataContract(SimGameMLOrderCompleteDataContract other) : this() {
			// Only an int is copied, so this copy is complete.
			messageIndex1_ = other.messageIndex1_;
		}

		[System.Diagnostics.DebuggerNonUserCode]
		public SimGameMLOrderCompleteDataContract Clone() {
			return new SimGameMLOrderCompleteDataContract(this);
		}

		public const int MessageIndex1FieldNumber = 1;
		private int messageIndex1_;
		/// <summary>
		/// The Obsolete attribute makes compiler warnings for code that uses this accessor. The
		/// value still travels on the wire as field 1 with tag 8.
		/// </summary>
		[System.Obsolete]
		[System.Diagnostics.DebuggerNonUserCode]
		public int MessageIndex1 {
			get { return messageIndex1_; }
			set { messageIndex1_ = value; }
		}

		[System.Diagnostics.DebuggerNonUserCode]
		public override bool Equals(object other) {
			return Equals(other as SimGameMLOrderCompleteDataContract);
		}

		[System.Diagnostics.DebuggerNonUserCode]
		public bool Equals(SimGameMLOrderCompleteDataContract other) {
			if (ReferenceEquals(other, null)) return false;
			if (ReferenceEquals(other, this)) return true;
			if (MessageIndex1 != other.MessageIndex1) return false;
			return true;
		}

		[System.Diagnostics.DebuggerNonUserCode]
		public override int GetHashCode() {
			int hash = 1;
			// Zero contributes nothing, so a default instance hashes to 1.
			if (MessageIndex1 != 0) hash ^= MessageIndex1.GetHashCode();
			return hash;
		}

		[System.Diagnostics.DebuggerNonUserCode]
		public override string ToString() {
			return pb::JsonFormatter.ToDiagnosticString(this);
		}

		[System.Diagnostics.DebuggerNonUserCode]
		public void WriteTo(pb::CodedOutputStream output) {
			// Zero is the default and is not written, so a default instance serializes to zero
			// bytes. For example, MessageIndex1 = 7 writes the two bytes 8 and 7.
			if (MessageIndex1 != 0) {
				output.WriteRawTag(8);
				output.WriteInt32(MessageIndex1);
			}
		}

		[System.Diagnostics.DebuggerNonUserCode]
		public int CalculateSize() {
			int size = 0;
			if (MessageIndex1 != 0) {
				// One tag byte plus the varint length of the value. A negative value takes ten
				// bytes, so it costs 11.
				size += 1 + pb::CodedOutputStream.ComputeInt32Size(MessageIndex1);
			}
			return size;
		}

		[System.Diagnostics.DebuggerNonUserCode]
		public void MergeFrom(SimGameMLOrderCompleteDataContract other) {
			if (other == null) {
				return;
			}
			// A zero in the source counts as unset and never overwrites a value here.
			if (other.MessageIndex1 != 0) {
				MessageIndex1 = other.MessageIndex1;
			}
		}

		[System.Diagnostics.DebuggerNonUserCode]
		public void MergeFrom(pb::CodedInputStream input) {
			uint tag;
			while ((tag = input.ReadTag()) != 0) {
				switch (tag) {
					default:
						// Any tag other than 8 is skipped, and its data is lost.
						input.SkipLastField();
						break;
					case 8: {
						MessageIndex1 = input.ReadInt32();
						break;
					}
				}
			}
		}
	}
}
