/*
 * Defines a protobuf message with one int field, numbered 1. Parsing creates a blank instance
 * through Parser and merges the bytes in with MergeFrom(CodedInputStream). WriteTo and
 * CalculateSize write the field only when it is nonzero, so 0 and "not present" come back
 * identically.
 */
using pb = global::Google.Protobuf;
using pbr = global::Google.Protobuf.Reflection;

namespace BattleTech.DataObjects;

public sealed class ReportMoraleMaxMessageDataContract : pb::IMessage<ReportMoraleMaxMessageDataContract>, pb::IMessage, global::System.IEquatable<ReportMoraleMaxMessageDataContract>, pb::IDeepCloneable<ReportMoraleMaxMessageDataContract>
{
	private static readonly pb::MessageParser<ReportMoraleMaxMessageDataContract> _parser = new pb::MessageParser<ReportMoraleMaxMessageDataContract>(() => new ReportMoraleMaxMessageDataContract());

	private int messageIndex1_;

	public const int MessageIndex1FieldNumber = 1;

	[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
	public static pb::MessageParser<ReportMoraleMaxMessageDataContract> Parser
	{
		get
		{
			return _parser;
		}
	}

	[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
	public static pbr::MessageDescriptor Descriptor
	{
		get
		{
			// The descriptor is chosen by position in the shared reflection list, so this index
			// must equal the message's place in the schema.
			return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[693];
		}
	}

	[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
	pbr::MessageDescriptor pb::IMessage.Descriptor
	{
		get
		{
			return Descriptor;
		}
	}

	[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
	public ReportMoraleMaxMessageDataContract()
	{
	}

	[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
	public ReportMoraleMaxMessageDataContract(ReportMoraleMaxMessageDataContract other)
		: this()
	{
		messageIndex1_ = other.messageIndex1_;
	}

	[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
	public ReportMoraleMaxMessageDataContract Clone()
	{
		return new global::BattleTech.DataObjects.ReportMoraleMaxMessageDataContract(this);
	}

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
		return Equals(other as global::BattleTech.DataObjects.ReportMoraleMaxMessageDataContract);
	}

	[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
	public bool Equals(global::BattleTech.DataObjects.ReportMoraleMaxMessageDataContract other)
	{
		if (other == null)
		{
			return false;
		}
		if (other == this)
		{
			return true;
		}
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
		if (MessageIndex1 != 0)
		{
			// Int32 hashes to its own value, so 3 gives 1 ^ 3 = 2. A field of 0 leaves the hash at
			// 1.
			hash ^= MessageIndex1.GetHashCode();
		}
		return hash;
	}

	[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
	public override string ToString()
	{
		return pb::JsonFormatter.ToDiagnosticString(this);
	}

	[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
	public void WriteTo(pb::CodedOutputStream output)
	{
		if (MessageIndex1 != 0)
		{
			// Tag 8 means field 1 encoded as a varint: (1 << 3) | 0.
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
			// One tag byte plus the varint size. A value of 1 totals 2, 128 totals 3, and a
			// negative value totals 11.
			size += 1 + pb::CodedOutputStream.ComputeInt32Size(MessageIndex1);
		}
		return size;
	}

	[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
	public void MergeFrom(global::BattleTech.DataObjects.ReportMoraleMaxMessageDataContract other)
	{
		// A null source or a zero value is ignored, so a merge cannot put the field back to 0.
		if (other != null && other.MessageIndex1 != 0)
		{
			MessageIndex1 = other.MessageIndex1;
		}
	}

	[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
	public void MergeFrom(pb::CodedInputStream input)
	{
		uint tag;
		// The loop stops when ReadTag returns 0 at the end of the input. Later copies of field 1
		// overwrite earlier ones.
		while ((tag = input.ReadTag()) != 0)
		{
			// Any other tag, or field 1 with a wire type other than varint, is skipped and not
			// retained.
			if (tag != 8)
			{
				input.SkipLastField();
			}
			else
			{
				MessageIndex1 = input.ReadInt32();
			}
		}
	}
}
