/*
 * Defines a protobuf message that holds one int and two strings, under field numbers 1, 2 and 3.
 * Parsing goes through Parser, which builds an empty instance and fills it with
 * MergeFrom(CodedInputStream). Serializing goes through CalculateSize and WriteTo, and the two
 * must agree on which fields are emitted. A field left at its default (0 or "") is kept off the
 * wire and skipped by hashing and by message merging, so a default field and an absent one read
 * back the same.
 */
using pb = global::Google.Protobuf;
using pbr = global::Google.Protobuf.Reflection;

namespace BattleTech.DataObjects;

public sealed class CombatantSwitchedTeamsDataContract : pb::IMessage<CombatantSwitchedTeamsDataContract>, pb::IMessage, global::System.IEquatable<CombatantSwitchedTeamsDataContract>, pb::IDeepCloneable<CombatantSwitchedTeamsDataContract>
{
	/// <summary>
	/// This parser is shared and holds no state; its factory supplies the blank instance that
	/// parsed bytes are merged into.
	/// </summary>
	private static readonly pb::MessageParser<CombatantSwitchedTeamsDataContract> _parser = new pb::MessageParser<CombatantSwitchedTeamsDataContract>(() => new CombatantSwitchedTeamsDataContract());

	private int messageIndex1_;

	private string actingObjectGuid1_ = "";

	private string affectedObjectGuid1_ = "";

	public const int MessageIndex1FieldNumber = 1;

	public const int ActingObjectGuid1FieldNumber = 2;

	public const int AffectedObjectGuid1FieldNumber = 3;

	[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
	public static pb::MessageParser<CombatantSwitchedTeamsDataContract> Parser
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
			// Looks up this message's descriptor by its position in the shared reflection list, so
			// the index has to match where the message sits in the schema.
			return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[696];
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
	public CombatantSwitchedTeamsDataContract()
	{
	}

	[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
	public CombatantSwitchedTeamsDataContract(CombatantSwitchedTeamsDataContract other)
		: this()
	{
		// Strings are immutable, so copying the references gives Clone an independent copy.
		messageIndex1_ = other.messageIndex1_;
		actingObjectGuid1_ = other.actingObjectGuid1_;
		affectedObjectGuid1_ = other.affectedObjectGuid1_;
	}

	[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
	public CombatantSwitchedTeamsDataContract Clone()
	{
		return new global::BattleTech.DataObjects.CombatantSwitchedTeamsDataContract(this);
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
	public string ActingObjectGuid1
	{
		get
		{
			return actingObjectGuid1_;
		}
		set
		{
			// A null value throws here, and the field starts as "", so neither string field is
			// ever null; GetHashCode, WriteTo and CalculateSize read Length without a check
			// because of this.
			actingObjectGuid1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
		}
	}

	[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
	public string AffectedObjectGuid1
	{
		get
		{
			return affectedObjectGuid1_;
		}
		set
		{
			affectedObjectGuid1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
		}
	}

	[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
	public override bool Equals(object other)
	{
		return Equals(other as global::BattleTech.DataObjects.CombatantSwitchedTeamsDataContract);
	}

	[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
	public bool Equals(global::BattleTech.DataObjects.CombatantSwitchedTeamsDataContract other)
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
		if (ActingObjectGuid1 != other.ActingObjectGuid1)
		{
			return false;
		}
		if (AffectedObjectGuid1 != other.AffectedObjectGuid1)
		{
			return false;
		}
		return true;
	}

	[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
	public override int GetHashCode()
	{
		// Starts at 1 and XORs in only the non-default fields, so an instance with all fields at
		// their defaults hashes to 1, and equal instances hash alike.
		int hash = 1;
		if (MessageIndex1 != 0)
		{
			hash ^= MessageIndex1.GetHashCode();
		}
		if (ActingObjectGuid1.Length != 0)
		{
			hash ^= ActingObjectGuid1.GetHashCode();
		}
		if (AffectedObjectGuid1.Length != 0)
		{
			hash ^= AffectedObjectGuid1.GetHashCode();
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
		// Default values are left out of the output; a reader gets 0 or "" back for a field that
		// was omitted.
		if (MessageIndex1 != 0)
		{
			// Tag 8 is field 1 with wire type 0 (varint): (1 << 3) | 0.
			output.WriteRawTag(8);
			output.WriteInt32(MessageIndex1);
		}
		if (ActingObjectGuid1.Length != 0)
		{
			// Tag 18 is field 2 with wire type 2 (length-delimited): (2 << 3) | 2. Tag 26 below is
			// field 3, built the same way.
			output.WriteRawTag(18);
			output.WriteString(ActingObjectGuid1);
		}
		if (AffectedObjectGuid1.Length != 0)
		{
			output.WriteRawTag(26);
			output.WriteString(AffectedObjectGuid1);
		}
	}

	[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
	public int CalculateSize()
	{
		int size = 0;
		if (MessageIndex1 != 0)
		{
			// One tag byte plus the varint. For example, 300 needs two varint bytes, giving 3, and
			// a negative value takes ten varint bytes.
			size += 1 + pb::CodedOutputStream.ComputeInt32Size(MessageIndex1);
		}
		if (ActingObjectGuid1.Length != 0)
		{
			// Counts the length prefix plus the UTF-8 bytes, so "ab" adds 1 + 1 + 2 = 4.
			size += 1 + pb::CodedOutputStream.ComputeStringSize(ActingObjectGuid1);
		}
		if (AffectedObjectGuid1.Length != 0)
		{
			size += 1 + pb::CodedOutputStream.ComputeStringSize(AffectedObjectGuid1);
		}
		return size;
	}

	[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
	public void MergeFrom(global::BattleTech.DataObjects.CombatantSwitchedTeamsDataContract other)
	{
		// A null source changes nothing. Only non-default source values overwrite, so merging can
		// never reset a field to 0 or "".
		if (other != null)
		{
			if (other.MessageIndex1 != 0)
			{
				MessageIndex1 = other.MessageIndex1;
			}
			if (other.ActingObjectGuid1.Length != 0)
			{
				ActingObjectGuid1 = other.ActingObjectGuid1;
			}
			if (other.AffectedObjectGuid1.Length != 0)
			{
				AffectedObjectGuid1 = other.AffectedObjectGuid1;
			}
		}
	}

	[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
	public void MergeFrom(pb::CodedInputStream input)
	{
		uint tag;
		// ReadTag returns 0 at the end of input, which ends the loop. If a field appears twice,
		// its last value wins.
		while ((tag = input.ReadTag()) != 0)
		{
			switch (tag)
			{
			// Unrecognized tags are skipped and not kept, and so is a known field number that
			// arrives with a different wire type.
			default:
				input.SkipLastField();
				break;
			case 8u:
				MessageIndex1 = input.ReadInt32();
				break;
			case 18u:
				ActingObjectGuid1 = input.ReadString();
				break;
			case 26u:
				AffectedObjectGuid1 = input.ReadString();
				break;
			}
		}
	}
}
