/*
 * Represents one string, EncounterObjectGuid1, as a Protocol Buffers message with field number 1,
 * giving the Google.Protobuf runtime what it needs to parse, serialize, compare, clone and merge
 * it. The shared Parser makes an empty instance and MergeFrom(CodedInputStream) reads the field
 * into it. Serialization uses CalculateSize and WriteTo, which check the same condition so their
 * byte counts agree. The empty string is the default and stands for unset, so it is not written,
 * not hashed, and not copied over a present value when merging.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace BattleTech.DataObjects {

  public sealed class OccupyRegionObjectiveRefDataContract : pb::IMessage<OccupyRegionObjectiveRefDataContract> {
    /// <summary>
    /// One parser is reused for every parse, while its lambda builds a fresh empty message for each
    /// one.
    /// </summary>
    private static readonly pb::MessageParser<OccupyRegionObjectiveRefDataContract> _parser = new pb::MessageParser<OccupyRegionObjectiveRefDataContract>(() => new OccupyRegionObjectiveRefDataContract());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<OccupyRegionObjectiveRefDataContract> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Reads the schema from position 670 of the message list in DataObjectsReflection;
      // reflection and diagnostic JSON use whatever message sits at that position.
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[670]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public OccupyRegionObjectiveRefDataContract() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public OccupyRegionObjectiveRefDataContract(OccupyRegionObjectiveRefDataContract other) : this() {
      // Sharing the string reference is a safe copy since strings are immutable.
      encounterObjectGuid1_ = other.encounterObjectGuid1_;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public OccupyRegionObjectiveRefDataContract Clone() {
      return new OccupyRegionObjectiveRefDataContract(this);
    }

    /// <summary>Field number for the "EncounterObjectGuid1" field.</summary>
    public const int EncounterObjectGuid1FieldNumber = 1;
    private string encounterObjectGuid1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string EncounterObjectGuid1 {
      get { return encounterObjectGuid1_; }
      set {
        // The null check throws on null, so the field is always a real string and Length can be
        // read without a guard.
        encounterObjectGuid1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as OccupyRegionObjectiveRefDataContract);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(OccupyRegionObjectiveRefDataContract other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (EncounterObjectGuid1 != other.EncounterObjectGuid1) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      // Seeded with 1, the hash includes the value only when it is non-empty, which keeps it
      // consistent with Equals for empty instances.
      if (EncounterObjectGuid1.Length != 0) hash ^= EncounterObjectGuid1.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (EncounterObjectGuid1.Length != 0) {
        // Tag 10 marks field 1 as length-delimited: (1 << 3) | 2 = 10.
        output.WriteRawTag(10);
        output.WriteString(EncounterObjectGuid1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (EncounterObjectGuid1.Length != 0) {
        // One tag byte plus the length prefix and UTF-8 bytes; a 200-byte value needs a two-byte
        // varint length, so 1 + 2 + 200 = 203.
        size += 1 + pb::CodedOutputStream.ComputeStringSize(EncounterObjectGuid1);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(OccupyRegionObjectiveRefDataContract other) {
      if (other == null) {
        return;
      }
      // Copies only a present value, so merging an unset source keeps what is already here.
      if (other.EncounterObjectGuid1.Length != 0) {
        EncounterObjectGuid1 = other.EncounterObjectGuid1;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // ReadTag yields 0 at end of input and ends the loop; tags other than 10 are skipped, and a
      // repeated field 1 ends with the last value read.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            input.SkipLastField();
            break;
          case 10: {
            EncounterObjectGuid1 = input.ReadString();
            break;
          }
        }
      }
    }

  }

}

#endregion Designer generated code
