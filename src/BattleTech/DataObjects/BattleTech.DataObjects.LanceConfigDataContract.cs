/*
 * Holds two FlattenedArray sub-messages and a string key as a Protocol Buffers message, and
 * converts it to and from the wire format. WriteTo emits fields 1, 2 and 3 in that order and skips
 * a null sub-message or an empty key. CalculateSize must count exactly the bytes WriteTo produces,
 * so both apply the same skips. MergeFrom(CodedInputStream) reverses WriteTo: it reads tags until
 * input ends, merges sub-messages into existing instances and overwrites the key. The copy
 * constructor clones the sub-messages, so a copy does not share FlattenedArray instances with its
 * source.
 */
namespace BattleTech.DataObjects
{
	[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
	public sealed class SerializableLanceConfigDataContract : global::Google.Protobuf.IMessage<global::BattleTech.DataObjects.SerializableLanceConfigDataContract>, global::System.IEquatable<global::BattleTech.DataObjects.SerializableLanceConfigDataContract>, global::Google.Protobuf.IMessage, global::Google.Protobuf.IDeepCloneable<global::BattleTech.DataObjects.SerializableLanceConfigDataContract>
	{
		public const int PlayerKeys1FieldNumber = 1;

		/// <summary>
		/// Null means field 1 is absent: WriteTo, CalculateSize and GetHashCode all skip it, and
		/// Equals treats two nulls as equal.
		/// </summary>
		private global::BattleTech.DataObjects.FlattenedArray playerKeys1_;

		public const int Units1FieldNumber = 2;

		private global::BattleTech.DataObjects.FlattenedArray units1_;

		public const int Key1FieldNumber = 3;

		/// <summary>
		/// Starts as the empty string and cannot become null, because the setter rejects null. The
		/// empty value is the proto3 default, so it is neither written nor hashed.
		/// </summary>
		private string key1_ = "";

		/// <summary>
		/// The factory hands the parser a fresh, empty instance, which it then fills through
		/// MergeFrom(CodedInputStream).
		/// </summary>
		private static readonly global::Google.Protobuf.MessageParser<global::BattleTech.DataObjects.SerializableLanceConfigDataContract> _parser = new global::Google.Protobuf.MessageParser<global::BattleTech.DataObjects.SerializableLanceConfigDataContract>(() => new global::BattleTech.DataObjects.SerializableLanceConfigDataContract());

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public static global::Google.Protobuf.MessageParser<global::BattleTech.DataObjects.SerializableLanceConfigDataContract> Parser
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
				// Looked up by position in DataObjectsReflection's shared message list. The index
				// has to point at this message's entry, or descriptor-driven code such as the
				// JsonFormatter in ToString would describe the wrong type.
				return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[534];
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
		public SerializableLanceConfigDataContract()
		{
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public SerializableLanceConfigDataContract(global::BattleTech.DataObjects.SerializableLanceConfigDataContract other)
			: this()
		{
			// Sub-messages are cloned so the copy can change without touching other. The string is
			// copied by reference, which is harmless because strings are immutable. A null other
			// throws NullReferenceException here.
			PlayerKeys1 = ((other.playerKeys1_ != null) ? other.PlayerKeys1.Clone() : null);
			Units1 = ((other.units1_ != null) ? other.Units1.Clone() : null);
			key1_ = other.key1_;
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public global::BattleTech.DataObjects.SerializableLanceConfigDataContract Clone()
		{
			return new global::BattleTech.DataObjects.SerializableLanceConfigDataContract(this);
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public global::BattleTech.DataObjects.FlattenedArray PlayerKeys1
		{
			get
			{
				return playerKeys1_;
			}
			set
			{
				playerKeys1_ = value;
			}
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public global::BattleTech.DataObjects.FlattenedArray Units1
		{
			get
			{
				return units1_;
			}
			set
			{
				units1_ = value;
			}
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public string Key1
		{
			get
			{
				return key1_;
			}
			set
			{
				// CheckNotNull throws on null. This keeps the invariant that the Length checks in
				// hashing, writing, sizing and merging rely on.
				key1_ = global::Google.Protobuf.ProtoPreconditions.CheckNotNull(value, "value");
			}
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public override bool Equals(object other)
		{
			return Equals(other as global::BattleTech.DataObjects.SerializableLanceConfigDataContract);
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public bool Equals(global::BattleTech.DataObjects.SerializableLanceConfigDataContract other)
		{
			if (other == null)
			{
				return false;
			}
			if (other == this)
			{
				return true;
			}
			// object.Equals handles null on either side and otherwise defers to FlattenedArray's
			// own Equals.
			if (!object.Equals(PlayerKeys1, other.PlayerKeys1))
			{
				return false;
			}
			if (!object.Equals(Units1, other.Units1))
			{
				return false;
			}
			if (Key1 != other.Key1)
			{
				return false;
			}
			return true;
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public override int GetHashCode()
		{
			// Starts at 1 and XORs in only the fields that would be serialized, so a null
			// sub-message or empty key contributes nothing.
			int hash = 1;
			if (playerKeys1_ != null)
			{
				hash ^= PlayerKeys1.GetHashCode();
			}
			if (units1_ != null)
			{
				hash ^= Units1.GetHashCode();
			}
			if (Key1.Length != 0)
			{
				hash ^= Key1.GetHashCode();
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
			if (playerKeys1_ != null)
			{
				// Tag 10 is field 1 with wire type 2 (length-delimited): (1 << 3) | 2 = 10.
				// Likewise 18 and 26 below are fields 2 and 3.
				output.WriteRawTag(10);
				output.WriteMessage(PlayerKeys1);
			}
			if (units1_ != null)
			{
				output.WriteRawTag(18);
				output.WriteMessage(Units1);
			}
			if (Key1.Length != 0)
			{
				output.WriteRawTag(26);
				output.WriteString(Key1);
			}
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public int CalculateSize()
		{
			int size = 0;
			if (playerKeys1_ != null)
			{
				size += 1 + global::Google.Protobuf.CodedOutputStream.ComputeMessageSize(PlayerKeys1);
			}
			if (units1_ != null)
			{
				size += 1 + global::Google.Protobuf.CodedOutputStream.ComputeMessageSize(Units1);
			}
			if (Key1.Length != 0)
			{
				// One byte for the tag, since field numbers below 16 fit in a single tag byte,
				// plus a length prefix and the UTF-8 body. For example, a Key1 of "abc" adds 1 +
				// (1 + 3) = 5.
				size += 1 + global::Google.Protobuf.CodedOutputStream.ComputeStringSize(Key1);
			}
			return size;
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public void MergeFrom(global::BattleTech.DataObjects.SerializableLanceConfigDataContract other)
		{
			if (other != null)
			{
				// A null source field leaves this one untouched. Otherwise the target is created
				// if missing and merged into rather than replaced.
				if (other.playerKeys1_ != null)
				{
					if (playerKeys1_ == null)
					{
						playerKeys1_ = new global::BattleTech.DataObjects.FlattenedArray();
					}
					PlayerKeys1.MergeFrom(other.PlayerKeys1);
				}
				if (other.units1_ != null)
				{
					if (units1_ == null)
					{
						units1_ = new global::BattleTech.DataObjects.FlattenedArray();
					}
					Units1.MergeFrom(other.Units1);
				}
				// An empty source key counts as unset, so it never overwrites a non-empty key
				// here.
				if (other.Key1.Length != 0)
				{
					Key1 = other.Key1;
				}
			}
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public void MergeFrom(global::Google.Protobuf.CodedInputStream input)
		{
			uint tag;
			// ReadTag returns 0 at the end of input, which ends the loop.
			while ((tag = input.ReadTag()) != 0)
			{
				switch (tag)
				{
				default:
					// Unknown tags are skipped and not kept anywhere, so they are lost if this
					// instance is written again. That includes a known field number arriving with
					// a different wire type.
					input.SkipLastField();
					continue;
				case 10u:
					if (playerKeys1_ == null)
					{
						playerKeys1_ = new global::BattleTech.DataObjects.FlattenedArray();
					}
					// Reads into the existing instance, so if field 1 appears twice in the stream,
					// both occurrences are merged.
					input.ReadMessage(playerKeys1_);
					continue;
				case 18u:
					if (units1_ == null)
					{
						units1_ = new global::BattleTech.DataObjects.FlattenedArray();
					}
					input.ReadMessage(units1_);
					continue;
				case 26u:
					// Only tag 26 leaves the switch through break. Every other branch uses
					// continue, so the Key1 read below runs for field 3 alone.
					break;
				}
				// A repeated field 3 simply overwrites the previous value, so the last occurrence
				// wins.
				Key1 = input.ReadString();
			}
		}
	}
}
