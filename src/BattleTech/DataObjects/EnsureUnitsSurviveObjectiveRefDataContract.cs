/*
 * Stores one string, EncounterObjectGuid1, as a Protocol Buffers message whose only field is
 * number 1, exposing the parse, write, size, equality, clone and merge operations the
 * Google.Protobuf runtime calls. Parsing goes through the static Parser, which creates an empty
 * instance and fills it with MergeFrom(CodedInputStream). Before WriteTo runs, CalculateSize
 * reports the byte count, and both apply the same non-empty test. Because the empty string is both
 * the default and the unset marker, it is dropped from output, from the hash and from merges.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace BattleTech.DataObjects {

  public sealed class EnsureUnitsSurviveObjectiveRefDataContract : pb::IMessage<EnsureUnitsSurviveObjectiveRefDataContract> {
    /// <summary>
    /// The static parser is shared, but each parse gets its own empty message from the factory
    /// lambda, so no state leaks between parses.
    /// </summary>
    private static readonly pb::MessageParser<EnsureUnitsSurviveObjectiveRefDataContract> _parser = new pb::MessageParser<EnsureUnitsSurviveObjectiveRefDataContract>(() => new EnsureUnitsSurviveObjectiveRefDataContract());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<EnsureUnitsSurviveObjectiveRefDataContract> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Finds this message's schema at position 669 in the message list of DataObjectsReflection;
      // that position must belong to this message for descriptor-based code such as JSON
      // formatting to work.
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[669]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public EnsureUnitsSurviveObjectiveRefDataContract() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public EnsureUnitsSurviveObjectiveRefDataContract(EnsureUnitsSurviveObjectiveRefDataContract other) : this() {
      // Copying the string reference suffices because strings cannot be changed in place.
      encounterObjectGuid1_ = other.encounterObjectGuid1_;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public EnsureUnitsSurviveObjectiveRefDataContract Clone() {
      return new EnsureUnitsSurviveObjectiveRefDataContract(this);
    }

    /// <summary>Field number for the "EncounterObjectGuid1" field.</summary>
    public const int EncounterObjectGuid1FieldNumber = 1;
    private string encounterObjectGuid1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string EncounterObjectGuid1 {
      get { return encounterObjectGuid1_; }
      set {
        // Null is refused with an exception, so the field stays non-null and every Length check on
        // it is safe.
        encounterObjectGuid1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as EnsureUnitsSurviveObjectiveRefDataContract);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(EnsureUnitsSurviveObjectiveRefDataContract other) {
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
      // The hash seed is 1 and an empty value contributes nothing, matching Equals, under which
      // all empty instances are equal.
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
        // Tag 10 is field 1 with wire type 2 for length-delimited data: (1 << 3) | 2 = 10.
        output.WriteRawTag(10);
        output.WriteString(EncounterObjectGuid1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (EncounterObjectGuid1.Length != 0) {
        // Counts one byte for the tag plus the varint length and the UTF-8 bytes; "ab" costs 1 + 1
        // + 2 = 4.
        size += 1 + pb::CodedOutputStream.ComputeStringSize(EncounterObjectGuid1);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(EnsureUnitsSurviveObjectiveRefDataContract other) {
      if (other == null) {
        return;
      }
      // Only a non-empty source value is copied, so an unset source leaves the current value
      // unchanged.
      if (other.EncounterObjectGuid1.Length != 0) {
        EncounterObjectGuid1 = other.EncounterObjectGuid1;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // Reading ends when ReadTag returns 0; unknown tags are passed over with SkipLastField, and
      // a second occurrence of field 1 replaces the first.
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
