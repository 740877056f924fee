/*
 * Defines a protobuf message whose only field is an int under field number 1. Parser creates an
 * empty instance and fills it with MergeFrom(CodedInputStream). WriteTo and CalculateSize emit the
 * field only when it is nonzero, so a 0 and a missing field look the same after a round trip.
 */
using pb = global::Google.Protobuf;
using pbr = global::Google.Protobuf.Reflection;

namespace BattleTech.DataObjects;

public sealed class ReportFirstContactMessageDataContract : pb::IMessage<ReportFirstContactMessageDataContract>, pb::IMessage, global::System.IEquatable<ReportFirstContactMessageDataContract>, pb::IDeepCloneable<ReportFirstContactMessageDataContract>
{
	private static readonly pb::MessageParser<ReportFirstContactMessageDataContract> _parser = new pb::MessageParser<ReportFirstContactMessageDataContract>(() => new ReportFirstContactMessageDataContract());

	private int messageIndex1_;

	public const int MessageIndex1FieldNumber = 1;

	[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
	public static pb::MessageParser<ReportFirstContactMessageDataContract> Parser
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
			// Looks up the descriptor by position in the shared reflection list, so the index must
			// match this message's place in the schema.
			return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[691];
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
	public ReportFirstContactMessageDataContract()
	{
	}

	[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
	public ReportFirstContactMessageDataContract(ReportFirstContactMessageDataContract other)
		: this()
	{
		messageIndex1_ = other.messageIndex1_;
	}

	[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
	public ReportFirstContactMessageDataContract Clone()
	{
		return new global::BattleTech.DataObjects.ReportFirstContactMessageDataContract(this);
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
		return Equals(other as global::BattleTech.DataObjects.ReportFirstContactMessageDataContract);
	}

	[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
	public bool Equals(global::BattleTech.DataObjects.ReportFirstContactMessageDataContract other)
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
		// An int hashes to its own value, so 5 gives 1 ^ 5 = 4. An instance holding 0 keeps the
		// starting value of 1.
		if (MessageIndex1 != 0)
		{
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
			// Tag 8 is field 1 with the varint wire type: (1 << 3) | 0.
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
			// One tag byte plus the varint. 5 gives 2, 300 gives 3, and any negative value gives
			// 11 because it is sign-extended to ten bytes.
			size += 1 + pb::CodedOutputStream.ComputeInt32Size(MessageIndex1);
		}
		return size;
	}

	[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
	public void MergeFrom(global::BattleTech.DataObjects.ReportFirstContactMessageDataContract other)
	{
		// A null source or a zero value leaves this instance unchanged, so a merge cannot clear
		// the field back to 0.
		if (other != null && other.MessageIndex1 != 0)
		{
			MessageIndex1 = other.MessageIndex1;
		}
	}

	[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
	public void MergeFrom(pb::CodedInputStream input)
	{
		uint tag;
		// The loop runs until ReadTag returns 0 at the end of input. If field 1 appears more than
		// once, the last value is kept.
		while ((tag = input.ReadTag()) != 0)
		{
			// Every other tag is skipped and discarded, including field 1 sent with a non-varint
			// wire type.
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
