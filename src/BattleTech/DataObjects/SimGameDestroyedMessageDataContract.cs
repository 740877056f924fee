/*
 * Defines a protobuf message whose single field is an int numbered 1. Parser hands a fresh
 * instance to MergeFrom(CodedInputStream) to read bytes. WriteTo and CalculateSize only emit the
 * field when it is nonzero, so a stored 0 is simply absent on the wire.
 */
using pb = global::Google.Protobuf;
using pbr = global::Google.Protobuf.Reflection;

namespace BattleTech.DataObjects;

public sealed class SimGameDestroyedMessageDataContract : pb::IMessage<SimGameDestroyedMessageDataContract>, pb::IMessage, global::System.IEquatable<SimGameDestroyedMessageDataContract>, pb::IDeepCloneable<SimGameDestroyedMessageDataContract>
{
	private static readonly pb::MessageParser<SimGameDestroyedMessageDataContract> _parser = new pb::MessageParser<SimGameDestroyedMessageDataContract>(() => new SimGameDestroyedMessageDataContract());

	private int messageIndex1_;

	public const int MessageIndex1FieldNumber = 1;

	[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
	public static pb::MessageParser<SimGameDestroyedMessageDataContract> Parser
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
			// Takes the descriptor by position from the shared reflection list, so the index must
			// stay in line with the schema's message order.
			return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[695];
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
	public SimGameDestroyedMessageDataContract()
	{
	}

	[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
	public SimGameDestroyedMessageDataContract(SimGameDestroyedMessageDataContract other)
		: this()
	{
		messageIndex1_ = other.messageIndex1_;
	}

	[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
	public SimGameDestroyedMessageDataContract Clone()
	{
		return new global::BattleTech.DataObjects.SimGameDestroyedMessageDataContract(this);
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
		return Equals(other as global::BattleTech.DataObjects.SimGameDestroyedMessageDataContract);
	}

	[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
	public bool Equals(global::BattleTech.DataObjects.SimGameDestroyedMessageDataContract other)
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
			// An int's hash equals the int itself, so 2 gives 1 ^ 2 = 3. A zero field keeps the
			// hash at 1.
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
			// Tag 8 is field 1 with wire type varint: (1 << 3) | 0.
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
			// The tag byte plus the varint length. 127 totals 2, 128 totals 3, and any negative
			// value totals 11 because of its ten-byte varint.
			size += 1 + pb::CodedOutputStream.ComputeInt32Size(MessageIndex1);
		}
		return size;
	}

	[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
	public void MergeFrom(global::BattleTech.DataObjects.SimGameDestroyedMessageDataContract other)
	{
		// Nothing happens for a null source or a zero value, so merging never clears a value that
		// is already set.
		if (other != null && other.MessageIndex1 != 0)
		{
			MessageIndex1 = other.MessageIndex1;
		}
	}

	[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
	public void MergeFrom(pb::CodedInputStream input)
	{
		uint tag;
		// ReadTag returns 0 at end of input, which ends the loop. When field 1 repeats, the final
		// occurrence wins.
		while ((tag = input.ReadTag()) != 0)
		{
			// Tags other than 8 are skipped and dropped, including field 1 arriving with a
			// non-varint wire type.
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
