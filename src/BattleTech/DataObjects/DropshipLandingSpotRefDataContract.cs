/*
 * Holds a protobuf message with a single string field, plus its wire encoding, parsing, merging,
 * copying and value equality. The static Parser creates an empty instance, and
 * MergeFrom(CodedInputStream) fills it. WriteTo and CalculateSize both skip the field when it is
 * "", so a message in that state encodes to zero bytes and hashes to 1.
 */
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace BattleTech.DataObjects {
  public sealed class DropshipLandingSpotRefDataContract : pb::IMessage<DropshipLandingSpotRefDataContract>, pb::IDeepCloneable<DropshipLandingSpotRefDataContract> {
    private static readonly pb::MessageParser<DropshipLandingSpotRefDataContract> _parser = new pb::MessageParser<DropshipLandingSpotRefDataContract>(() => new DropshipLandingSpotRefDataContract());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<DropshipLandingSpotRefDataContract> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Found by position in the shared DataObjectsReflection descriptor; the index must match
      // that descriptor's message order.
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[454]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public DropshipLandingSpotRefDataContract() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public DropshipLandingSpotRefDataContract(DropshipLandingSpotRefDataContract other) : this() {
      // Sharing the string reference is enough, since .NET strings are immutable.
      encounterObjectGuid1_ = other.encounterObjectGuid1_;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public DropshipLandingSpotRefDataContract Clone() {
      return new DropshipLandingSpotRefDataContract(this);
    }

    /// <summary>Field number for the "EncounterObjectGuid1" field.</summary>
    public const int EncounterObjectGuid1FieldNumber = 1;
    private string encounterObjectGuid1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string EncounterObjectGuid1 {
      get { return encounterObjectGuid1_; }
      set {
        // Null is rejected by CheckNotNull, so "" is the only way to mean unset.
        encounterObjectGuid1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as DropshipLandingSpotRefDataContract);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(DropshipLandingSpotRefDataContract other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // Ordinal value comparison of the strings, not a reference check.
      if (EncounterObjectGuid1 != other.EncounterObjectGuid1) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      // An empty value leaves the hash at 1; otherwise the string's own hash is XORed in.
      int hash = 1;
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
        // Tag 10 is field 1 (1<<3) with wire type 2, length-delimited; WriteString follows it with
        // a varint byte count and the UTF-8 bytes.
        output.WriteRawTag(10);
        output.WriteString(EncounterObjectGuid1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      // Same test as WriteTo, so the two always agree; e.g. "abcd" costs 1 tag byte + 1 length
      // byte + 4 = 6 bytes.
      if (EncounterObjectGuid1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(EncounterObjectGuid1);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(DropshipLandingSpotRefDataContract other) {
      if (other == null) {
        return;
      }
      // An empty value in other leaves the current value untouched.
      if (other.EncounterObjectGuid1.Length != 0) {
        EncounterObjectGuid1 = other.EncounterObjectGuid1;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // Reads until ReadTag yields 0 at end of input; if field 1 repeats, the last value wins, and
      // any other tag is skipped.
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
