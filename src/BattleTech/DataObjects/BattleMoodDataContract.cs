/*
 * Stores three strings as one protobuf message, where each property rejects null and an empty
 * string counts as unset. WriteTo and CalculateSize skip the same unset fields, so the size they
 * report always matches the bytes written. MergeFrom(CodedInputStream) reads fields back by their
 * wire tag and drops tags it does not know. MergeFrom(other) copies only the fields that are set.
 * Equality and hashing compare the three strings, and Parser and Descriptor let the protobuf
 * library create and describe instances.
 */
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace BattleTech.DataObjects;

public sealed class BattleMoodDataContract : pb::IMessage<BattleMoodDataContract>
{
    /// <summary>
    /// Field numbers fix the wire tags, where tag = (number &lt;&lt; 3) | 2 for a length-delimited
    /// string, so 1, 2 and 3 become 10, 18 and 26 in WriteTo and MergeFrom; renumbering makes
    /// earlier data unreadable.
    /// </summary>
    public const int Name1FieldNumber = 1;
    public const int FriendlyName1FieldNumber = 2;
    public const int Path1FieldNumber = 3;

    /// <summary>
    /// Backing fields start as "" and the setters refuse null, so the Length checks in the
    /// serialization methods never see null.
    /// </summary>
    private string name1_ = "";
    private string friendlyName1_ = "";
    private string path1_ = "";

    public string Name1
    {
        get
        {
            return name1_;
        }
        set
        {
            // Passing null throws ArgumentNullException; assign "" to clear the field instead.
            name1_ = pb::ProtoPreconditions.CheckNotNull<string>(value, "value");
        }
    }

    public string FriendlyName1
    {
        get
        {
            return friendlyName1_;
        }
        set
        {
            friendlyName1_ = pb::ProtoPreconditions.CheckNotNull<string>(value, "value");
        }
    }

    public string Path1
    {
        get
        {
            return path1_;
        }
        set
        {
            path1_ = pb::ProtoPreconditions.CheckNotNull<string>(value, "value");
        }
    }

    public override bool Equals(object other)
    {
        return this.Equals(other as BattleMoodDataContract);
    }

    public bool Equals(BattleMoodDataContract other)
    {
        if (other == null)
        {
            return false;
        }

        if (object.ReferenceEquals(other, this))
        {
            return true;
        }

        // String == compares contents ordinally, so two distinct instances holding equal text are
        // equal.
        return this.Name1 == other.Name1 && this.FriendlyName1 == other.FriendlyName1 && this.Path1 == other.Path1;
    }

    public override int GetHashCode()
    {
        // The hash starts at 1 and XORs in each non-empty string; empty strings are left out,
        // which keeps it consistent with Equals because equal empty fields contribute nothing on
        // either side.
        int hash = 1;
        if (this.Name1.Length != 0)
        {
            hash ^= this.Name1.GetHashCode();
        }
        if (this.FriendlyName1.Length != 0)
        {
            hash ^= this.FriendlyName1.GetHashCode();
        }
        if (this.Path1.Length != 0)
        {
            hash ^= this.Path1.GetHashCode();
        }
        return hash;
    }

    public override string ToString()
    {
        return pb::JsonFormatter.ToDiagnosticString(this);
    }

    public void WriteTo(pb::CodedOutputStream output)
    {
        // Empty strings are not written at all, so a fresh instance serializes to zero bytes and
        // reads back as empty.
        if (this.Name1.Length != 0)
        {
            output.WriteRawTag(10);
            output.WriteString(this.Name1);
        }
        if (this.FriendlyName1.Length != 0)
        {
            output.WriteRawTag(18);
            output.WriteString(this.FriendlyName1);
        }
        if (this.Path1.Length != 0)
        {
            output.WriteRawTag(26);
            output.WriteString(this.Path1);
        }
    }

    public int CalculateSize()
    {
        int size = 0;
        if (this.Name1.Length != 0)
        {
            // Each set field costs one tag byte plus a length prefix plus its UTF-8 bytes, e.g.
            // "abc" gives 1 + 1 + 3 = 5; this sum must stay in step with WriteTo.
            size += 1 + pb::CodedOutputStream.ComputeStringSize(this.Name1);
        }
        if (this.FriendlyName1.Length != 0)
        {
            size += 1 + pb::CodedOutputStream.ComputeStringSize(this.FriendlyName1);
        }
        if (this.Path1.Length != 0)
        {
            size += 1 + pb::CodedOutputStream.ComputeStringSize(this.Path1);
        }
        return size;
    }

    public void MergeFrom(BattleMoodDataContract other)
    {
        if (other == null)
        {
            return;
        }
        // Only non-empty values overwrite, so a merge can never reset a field back to empty.
        if (other.Name1.Length != 0)
        {
            this.Name1 = other.Name1;
        }
        if (other.FriendlyName1.Length != 0)
        {
            this.FriendlyName1 = other.FriendlyName1;
        }
        if (other.Path1.Length != 0)
        {
            this.Path1 = other.Path1;
        }
    }

    public void MergeFrom(pb::CodedInputStream input)
    {
        uint tag;
        // ReadTag returns 0 at the end of input, which ends the loop; if a field appears twice,
        // the later value replaces the earlier one.
        while ((tag = input.ReadTag()) != 0U)
        {
            switch (tag)
            {
                case 10U:
                    {
                        this.Name1 = input.ReadString();
                        break;
                    }
                case 18U:
                    {
                        this.FriendlyName1 = input.ReadString();
                        break;
                    }
                case 26U:
                    {
                        this.Path1 = input.ReadString();
                        break;
                    }
                default:
                    {
                        // Unrecognized fields are skipped without being stored, so they vanish if
                        // this message is written out again.
                        input.SkipLastField();
                        break;
                    }
            }
        }
    }

    /// <summary>
    /// A single shared parser whose factory hands each parse a new empty instance to fill.
    /// </summary>
    private static readonly pb::MessageParser<BattleMoodDataContract> _parser = new pb::MessageParser<BattleMoodDataContract>(() => new BattleMoodDataContract());

    public static pb::MessageParser<BattleMoodDataContract> Parser
    {
        get
        {
            return _parser;
        }
    }

    public static MessageDescriptor Descriptor
    {
        get
        {
            // Looks up this message's descriptor by position in the DataObjectsReflection file
            // descriptor, so the index must match where this message sits in that list.
            return DataObjectsReflection.Descriptor.MessageTypes[320];
        }
    }

    MessageDescriptor pb::IMessage.Descriptor
    {
        get
        {
            return Descriptor;
        }
    }

    public BattleMoodDataContract Clone()
    {
        return new BattleMoodDataContract(this);
    }

    public BattleMoodDataContract()
    {
    }

    /// <summary>
    /// Strings are immutable, so copying the references yields an independent copy; other must not
    /// be null.
    /// </summary>
    public BattleMoodDataContract(BattleMoodDataContract other) : this()
    {
        this.name1_ = other.name1_;
        this.friendlyName1_ = other.friendlyName1_;
        this.path1_ = other.path1_;
    }
}
