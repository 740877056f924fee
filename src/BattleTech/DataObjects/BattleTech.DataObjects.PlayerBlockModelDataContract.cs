/*
 * Holds three strings as a Protocol Buffers message and converts them to and from the wire format.
 * Each field is written only when non-empty, and CalculateSize applies the same rule so the
 * computed size matches WriteTo's output. MergeFrom(CodedInputStream) reads fields 1 to 3 until
 * input ends, with the last occurrence of each winning. MergeFrom(other) copies only the source's
 * non-empty strings. Because all fields are immutable strings, the copy constructor's plain
 * assignments already give an independent copy.
 */
namespace BattleTech.DataObjects
{
	[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
	public sealed class PlayerBlockModelDataContract : global::Google.Protobuf.IMessage<global::BattleTech.DataObjects.PlayerBlockModelDataContract>, global::System.IEquatable<global::BattleTech.DataObjects.PlayerBlockModelDataContract>, global::Google.Protobuf.IMessage, global::Google.Protobuf.IDeepCloneable<global::BattleTech.DataObjects.PlayerBlockModelDataContract>
	{
		public const int PlayerId1FieldNumber = 1;

		/// <summary>
		/// Each of the three backing strings starts empty and is kept non-null by its setter.
		/// </summary>
		private string playerId1_ = "";

		public const int PlayerHandle1FieldNumber = 2;

		private string playerHandle1_ = "";

		public const int PlayerCallsign1FieldNumber = 3;

		private string playerCallsign1_ = "";

		/// <summary>
		/// Factory used by the parser to start from an empty instance before merging in parsed
		/// bytes.
		/// </summary>
		private static readonly global::Google.Protobuf.MessageParser<global::BattleTech.DataObjects.PlayerBlockModelDataContract> _parser = new global::Google.Protobuf.MessageParser<global::BattleTech.DataObjects.PlayerBlockModelDataContract>(() => new global::BattleTech.DataObjects.PlayerBlockModelDataContract());

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public static global::Google.Protobuf.MessageParser<global::BattleTech.DataObjects.PlayerBlockModelDataContract> Parser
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
				// Index of this type in DataObjectsReflection's message list. It must stay aligned
				// with this class for descriptor-based formatting.
				return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[535];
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
		public PlayerBlockModelDataContract()
		{
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public PlayerBlockModelDataContract(global::BattleTech.DataObjects.PlayerBlockModelDataContract other)
			: this()
		{
			// The fields are assigned directly, bypassing the setters. This is fine because
			// other's fields already hold non-null values.
			playerId1_ = other.playerId1_;
			playerHandle1_ = other.playerHandle1_;
			playerCallsign1_ = other.playerCallsign1_;
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public global::BattleTech.DataObjects.PlayerBlockModelDataContract Clone()
		{
			return new global::BattleTech.DataObjects.PlayerBlockModelDataContract(this);
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public string PlayerId1
		{
			get
			{
				return playerId1_;
			}
			set
			{
				// Null throws ArgumentNullException. Use the empty string to clear the field,
				// which also drops it from serialization.
				playerId1_ = global::Google.Protobuf.ProtoPreconditions.CheckNotNull(value, "value");
			}
		}

		/// <summary>
		/// Marked Obsolete, which only warns callers. The value still takes part in Equals,
		/// GetHashCode, WriteTo and both MergeFrom overloads.
		/// </summary>
		[global::System.Obsolete]
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public string PlayerHandle1
		{
			get
			{
				return playerHandle1_;
			}
			set
			{
				playerHandle1_ = global::Google.Protobuf.ProtoPreconditions.CheckNotNull(value, "value");
			}
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public string PlayerCallsign1
		{
			get
			{
				return playerCallsign1_;
			}
			set
			{
				playerCallsign1_ = global::Google.Protobuf.ProtoPreconditions.CheckNotNull(value, "value");
			}
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public override bool Equals(object other)
		{
			return Equals(other as global::BattleTech.DataObjects.PlayerBlockModelDataContract);
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public bool Equals(global::BattleTech.DataObjects.PlayerBlockModelDataContract other)
		{
			if (other == null)
			{
				return false;
			}
			if (other == this)
			{
				return true;
			}
			// String != compares ordinally, so values differing only in case or Unicode
			// normalization are unequal.
			if (PlayerId1 != other.PlayerId1)
			{
				return false;
			}
			if (PlayerHandle1 != other.PlayerHandle1)
			{
				return false;
			}
			if (PlayerCallsign1 != other.PlayerCallsign1)
			{
				return false;
			}
			return true;
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public override int GetHashCode()
		{
			// Seeded with 1; each non-empty string XORs in its hash. An empty field and an unset
			// field are the same value and hash alike.
			int hash = 1;
			if (PlayerId1.Length != 0)
			{
				hash ^= PlayerId1.GetHashCode();
			}
			if (PlayerHandle1.Length != 0)
			{
				hash ^= PlayerHandle1.GetHashCode();
			}
			if (PlayerCallsign1.Length != 0)
			{
				hash ^= PlayerCallsign1.GetHashCode();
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
			if (PlayerId1.Length != 0)
			{
				// Tags 10, 18 and 26 are fields 1, 2 and 3, each with wire type 2
				// (length-delimited): (n << 3) | 2.
				output.WriteRawTag(10);
				output.WriteString(PlayerId1);
			}
			if (PlayerHandle1.Length != 0)
			{
				output.WriteRawTag(18);
				output.WriteString(PlayerHandle1);
			}
			if (PlayerCallsign1.Length != 0)
			{
				output.WriteRawTag(26);
				output.WriteString(PlayerCallsign1);
			}
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public int CalculateSize()
		{
			int size = 0;
			if (PlayerId1.Length != 0)
			{
				// The tag byte plus the string's length prefix and UTF-8 bytes. For example, a
				// 4-character ASCII id adds 1 + 1 + 4 = 6.
				size += 1 + global::Google.Protobuf.CodedOutputStream.ComputeStringSize(PlayerId1);
			}
			if (PlayerHandle1.Length != 0)
			{
				size += 1 + global::Google.Protobuf.CodedOutputStream.ComputeStringSize(PlayerHandle1);
			}
			if (PlayerCallsign1.Length != 0)
			{
				size += 1 + global::Google.Protobuf.CodedOutputStream.ComputeStringSize(PlayerCallsign1);
			}
			return size;
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public void MergeFrom(global::BattleTech.DataObjects.PlayerBlockModelDataContract other)
		{
			if (other != null)
			{
				// Only non-empty source strings are copied, so merging can set a field but never
				// clear one.
				if (other.PlayerId1.Length != 0)
				{
					PlayerId1 = other.PlayerId1;
				}
				if (other.PlayerHandle1.Length != 0)
				{
					PlayerHandle1 = other.PlayerHandle1;
				}
				if (other.PlayerCallsign1.Length != 0)
				{
					PlayerCallsign1 = other.PlayerCallsign1;
				}
			}
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public void MergeFrom(global::Google.Protobuf.CodedInputStream input)
		{
			uint tag;
			while ((tag = input.ReadTag()) != 0)
			{
				switch (tag)
				{
				// Any other tag is skipped, and its data is not kept.
				default:
					input.SkipLastField();
					continue;
				case 10u:
					// Field 1 overwrites on each occurrence, so the last value in the stream wins;
					// field 2 behaves the same.
					PlayerId1 = input.ReadString();
					continue;
				case 18u:
					PlayerHandle1 = input.ReadString();
					continue;
				case 26u:
					// Tag 26 alone breaks out of the switch. Every other case continues, so the
					// PlayerCallsign1 read below runs only for field 3.
					break;
				}
				PlayerCallsign1 = input.ReadString();
			}
		}
	}
}
