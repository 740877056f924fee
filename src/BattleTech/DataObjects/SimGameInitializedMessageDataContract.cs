/*
 * Defines a protobuf message holding only an int at field number 1. Parser builds an empty
 * instance and populates it with MergeFrom(CodedInputStream). WriteTo and CalculateSize output the
 * field only when it is nonzero, so 0 and a missing field are equivalent after a round trip.
 */
using pb = global::Google.Protobuf;
using pbr = global::Google.Protobuf.Reflection;

namespace BattleTech.DataObjects;

public sealed class SimGameInitializedMessageDataContract : pb::IMessage<SimGameInitializedMessageDataContract>, pb::IMessage, global::System.IEquatable<SimGameInitializedMessageDataContract>, pb::IDeepCloneable<SimGameInitializedMessageDataContract>
{
	private static readonly pb::MessageParser<SimGameInitializedMessageDataContract> _parser = new pb::MessageParser<SimGameInitializedMessageDataContract>(() => new SimGameInitializedMessageDataContract());

	private int messageIndex1_;

	public const int MessageIndex1FieldNumber = 1;

	[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
	public static pb::MessageParser<SimGameInitializedMessageDataContract> Parser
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
			// The descriptor comes from the shared reflection list by index, so that index must
			// match this message's position in the schema.
			return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[694];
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
	public SimGameInitializedMessageDataContract()
	{
	}

	[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
	public SimGameInitializedMessageDataContract(SimGameInitializedMessageDataContract other)
		: this()
	{
		messageIndex1_ = other.messageIndex1_;
	}

	[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
	public SimGameInitializedMessageDataContract Clone()
	{
		return new global::BattleTech.DataObjects.SimGameInitializedMessageDataContract(this);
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
		return Equals(other as global::BattleTech.DataObjects.SimGameInitializedMessageDataContract);
	}

	[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
	public bool Equals(global::BattleTech.DataObjects.SimGameInitializedMessageDataContract other)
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
			// Int32's hash is its value, so 6 gives 1 ^ 6 = 7. With a zero field the hash stays at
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
			// Tag 8 encodes field 1 as a varint: (1 << 3) | 0.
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
			// One tag byte plus the varint bytes. 10 totals 2, 1000 totals 3, and a negative value
			// totals 11.
			size += 1 + pb::CodedOutputStream.ComputeInt32Size(MessageIndex1);
		}
		return size;
	}

	[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
	public void MergeFrom(global::BattleTech.DataObjects.SimGameInitializedMessageDataContract other)
	{
		// A null source or a zero value changes nothing, so a merge cannot return the field to 0.
		if (other != null && other.MessageIndex1 != 0)
		{
			MessageIndex1 = other.MessageIndex1;
		}
	}

	[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
	public void MergeFrom(pb::CodedInputStream input)
	{
		uint tag;
		// Reading ends when ReadTag returns 0 at the end of input. If field 1 occurs more than
		// once, the last value stays.
		while ((tag = input.ReadTag()) != 0)
		{
			// Every tag except 8 is skipped and discarded, even field 1 when it is sent with a
			// different wire type.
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
