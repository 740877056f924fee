/*
 * Defines a protobuf message that carries a single int under field number 1. Parser starts from an
 * empty instance and runs MergeFrom(CodedInputStream) on it. WriteTo and CalculateSize include the
 * field only when it is nonzero, so after serialization a value of 0 cannot be told apart from an
 * absent field.
 */
using pb = global::Google.Protobuf;
using pbr = global::Google.Protobuf.Reflection;

namespace BattleTech.DataObjects;

public sealed class ReportMechOverheatedMessageDataContract : pb::IMessage<ReportMechOverheatedMessageDataContract>, pb::IMessage, global::System.IEquatable<ReportMechOverheatedMessageDataContract>, pb::IDeepCloneable<ReportMechOverheatedMessageDataContract>
{
	private static readonly pb::MessageParser<ReportMechOverheatedMessageDataContract> _parser = new pb::MessageParser<ReportMechOverheatedMessageDataContract>(() => new ReportMechOverheatedMessageDataContract());

	private int messageIndex1_;

	public const int MessageIndex1FieldNumber = 1;

	[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
	public static pb::MessageParser<ReportMechOverheatedMessageDataContract> Parser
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
			// Selects the descriptor by its index in the shared reflection list, so the index has
			// to track the message's position in the schema.
			return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[692];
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
	public ReportMechOverheatedMessageDataContract()
	{
	}

	[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
	public ReportMechOverheatedMessageDataContract(ReportMechOverheatedMessageDataContract other)
		: this()
	{
		messageIndex1_ = other.messageIndex1_;
	}

	[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
	public ReportMechOverheatedMessageDataContract Clone()
	{
		return new global::BattleTech.DataObjects.ReportMechOverheatedMessageDataContract(this);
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
		return Equals(other as global::BattleTech.DataObjects.ReportMechOverheatedMessageDataContract);
	}

	[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
	public bool Equals(global::BattleTech.DataObjects.ReportMechOverheatedMessageDataContract other)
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
		// An int's hash is its own value, so 7 yields 1 ^ 7 = 6. A zero field leaves the hash at
		// 1.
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
			// Tag 8 encodes field 1 with wire type 0 (varint): (1 << 3) | 0.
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
			// Adds one tag byte to the varint length. For example, 100 totals 2 and 200 totals 3,
			// while a negative value needs ten varint bytes, for 11.
			size += 1 + pb::CodedOutputStream.ComputeInt32Size(MessageIndex1);
		}
		return size;
	}

	[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
	public void MergeFrom(global::BattleTech.DataObjects.ReportMechOverheatedMessageDataContract other)
	{
		// Ignores a null source and a zero value, so merging can set the field but never reset it
		// to 0.
		if (other != null && other.MessageIndex1 != 0)
		{
			MessageIndex1 = other.MessageIndex1;
		}
	}

	[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
	public void MergeFrom(pb::CodedInputStream input)
	{
		uint tag;
		// ReadTag yields 0 once the input is exhausted, which stops the loop. A repeated field 1
		// ends with its last value.
		while ((tag = input.ReadTag()) != 0)
		{
			// Any other tag is skipped and lost, and so is field 1 sent with a wire type other
			// than varint.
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
