/*
 * Carries a single string, EncounterObjectGuid1, as a Protocol Buffers message with field number 1
 * for the Google.Protobuf runtime. An instance is built empty by the shared Parser's factory and
 * filled by MergeFrom(CodedInputStream); serialization pairs CalculateSize with WriteTo, and both
 * emit the field only when it is non-empty. The empty string is the default and means unset, so it
 * is never written, adds nothing to the hash, and never overwrites a value during a merge.
 * Copying, equality and hashing all depend on that one field alone.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace BattleTech.DataObjects {

  public sealed class EnsureAllUnitsSurviveObjectiveRefDataContract : pb::IMessage<EnsureAllUnitsSurviveObjectiveRefDataContract> {
    /// <summary>
    /// A single static parser serves all parses; the lambda creates a new empty message each time,
    /// so results never share instances.
    /// </summary>
    private static readonly pb::MessageParser<EnsureAllUnitsSurviveObjectiveRefDataContract> _parser = new pb::MessageParser<EnsureAllUnitsSurviveObjectiveRefDataContract>(() => new EnsureAllUnitsSurviveObjectiveRefDataContract());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<EnsureAllUnitsSurviveObjectiveRefDataContract> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // The schema is taken from position 668 of the message list in DataObjectsReflection, and
      // that position has to line up with this message for reflection and JSON formatting to
      // describe it correctly.
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[668]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public EnsureAllUnitsSurviveObjectiveRefDataContract() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public EnsureAllUnitsSurviveObjectiveRefDataContract(EnsureAllUnitsSurviveObjectiveRefDataContract other) : this() {
      // Strings are immutable, so sharing the reference gives an independent copy.
      encounterObjectGuid1_ = other.encounterObjectGuid1_;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public EnsureAllUnitsSurviveObjectiveRefDataContract Clone() {
      return new EnsureAllUnitsSurviveObjectiveRefDataContract(this);
    }

    /// <summary>Field number for the "EncounterObjectGuid1" field.</summary>
    public const int EncounterObjectGuid1FieldNumber = 1;
    private string encounterObjectGuid1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string EncounterObjectGuid1 {
      get { return encounterObjectGuid1_; }
      set {
        // Rejecting null with an exception keeps the field non-null, which the Length checks in
        // hashing, writing, sizing and merging rely on.
        encounterObjectGuid1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as EnsureAllUnitsSurviveObjectiveRefDataContract);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(EnsureAllUnitsSurviveObjectiveRefDataContract other) {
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
      // Begins at 1 and XORs in the string's hash only when it is non-empty, so two empty
      // instances, which Equals calls equal, also hash alike.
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
        // Tag 10 encodes field 1 with the length-delimited wire type: (1 << 3) | 2 = 10.
        output.WriteRawTag(10);
        output.WriteString(EncounterObjectGuid1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (EncounterObjectGuid1.Length != 0) {
        // Adds one tag byte to the string's length prefix and UTF-8 bytes; a 36-character ASCII
        // value gives 1 + 1 + 36 = 38.
        size += 1 + pb::CodedOutputStream.ComputeStringSize(EncounterObjectGuid1);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(EnsureAllUnitsSurviveObjectiveRefDataContract other) {
      if (other == null) {
        return;
      }
      // Merging copies the value only when the source has one, so an empty source cannot wipe an
      // existing value.
      if (other.EncounterObjectGuid1.Length != 0) {
        EncounterObjectGuid1 = other.EncounterObjectGuid1;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // The loop stops when ReadTag returns 0 at end of input; any tag other than 10 is skipped so
      // extra fields do not stop parsing, and a repeated field 1 keeps the last string read.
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
