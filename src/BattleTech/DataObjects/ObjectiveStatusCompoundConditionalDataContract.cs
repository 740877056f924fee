/*
 * Pairs an optional WhichMustBeTrue1 (an EnumMember message) with an optional ObjectiveList1 (a
 * FlattenedArray message) and converts both to and from the protobuf wire format. Each field can
 * be null on its own, and null means absent: WriteTo, CalculateSize and GetHashCode all leave it
 * out. WriteTo writes field 1 before field 2. MergeFrom(CodedInputStream) accepts the fields in
 * any order and merges repeats. Clone and the copy constructor give deep copies, and
 * MergeFrom(other) folds in another instance field by field.
 */
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace BattleTech.DataObjects {
  public sealed class ObjectiveStatusCompoundConditionalDataContract : pb::IMessage<ObjectiveStatusCompoundConditionalDataContract> {
    private static readonly pb::MessageParser<ObjectiveStatusCompoundConditionalDataContract> _parser = new pb::MessageParser<ObjectiveStatusCompoundConditionalDataContract>(() => new ObjectiveStatusCompoundConditionalDataContract());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<ObjectiveStatusCompoundConditionalDataContract> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Looks up the descriptor by position 64 in the reflection descriptor's message list.
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[64]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ObjectiveStatusCompoundConditionalDataContract() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ObjectiveStatusCompoundConditionalDataContract(ObjectiveStatusCompoundConditionalDataContract other) : this() {
      // Each field is cloned separately, so the copy shares no sub-message with the source.
      whichMustBeTrue1_ = other.whichMustBeTrue1_ != null ? other.whichMustBeTrue1_.Clone() : null;
      objectiveList1_ = other.objectiveList1_ != null ? other.objectiveList1_.Clone() : null;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ObjectiveStatusCompoundConditionalDataContract Clone() {
      return new ObjectiveStatusCompoundConditionalDataContract(this);
    }

    /// <summary>Field number for the "whichMustBeTrue1" field.</summary>
    public const int WhichMustBeTrue1FieldNumber = 1;
    /// <summary>
    /// Null means unset. The setter stores whatever it is given, including null, without copying
    /// it.
    /// </summary>
    private global::BattleTech.DataObjects.EnumMember whichMustBeTrue1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.EnumMember WhichMustBeTrue1 {
      get { return whichMustBeTrue1_; }
      set {
        whichMustBeTrue1_ = value;
      }
    }

    /// <summary>Field number for the "objectiveList1" field.</summary>
    public const int ObjectiveList1FieldNumber = 2;
    private global::BattleTech.DataObjects.FlattenedArray objectiveList1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.FlattenedArray ObjectiveList1 {
      get { return objectiveList1_; }
      set {
        objectiveList1_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as ObjectiveStatusCompoundConditionalDataContract);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(ObjectiveStatusCompoundConditionalDataContract other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // Compares fields in declaration order and stops at the first mismatch. A null field never
      // equals a set one.
      if (!object.Equals(WhichMustBeTrue1, other.WhichMustBeTrue1)) return false;
      if (!object.Equals(ObjectiveList1, other.ObjectiveList1)) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      // Unset fields add nothing, so the hash stays 1 only when both fields are null.
      if (whichMustBeTrue1_ != null) hash ^= WhichMustBeTrue1.GetHashCode();
      if (objectiveList1_ != null) hash ^= ObjectiveList1.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (whichMustBeTrue1_ != null) {
        // Tag 10 = (1 << 3) | 2: field 1, length-delimited.
        output.WriteRawTag(10);
        output.WriteMessage(WhichMustBeTrue1);
      }
      if (objectiveList1_ != null) {
        // Tag 18 = (2 << 3) | 2: field 2, length-delimited.
        output.WriteRawTag(18);
        output.WriteMessage(ObjectiveList1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (whichMustBeTrue1_ != null) {
        // Each present field costs one tag byte, because 10 and 18 are below 128 and fit in a
        // single varint byte, plus its length-prefixed size.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(WhichMustBeTrue1);
      }
      if (objectiveList1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(ObjectiveList1);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(ObjectiveStatusCompoundConditionalDataContract other) {
      if (other == null) {
        return;
      }
      if (other.whichMustBeTrue1_ != null) {
        // Creates an empty target before merging, so the incoming values land on an object that is
        // not null.
        if (whichMustBeTrue1_ == null) {
          WhichMustBeTrue1 = new global::BattleTech.DataObjects.EnumMember();
        }
        WhichMustBeTrue1.MergeFrom(other.WhichMustBeTrue1);
      }
      // A null ObjectiveList1 in other leaves this one unchanged, so merging never clears a field.
      if (other.objectiveList1_ != null) {
        if (objectiveList1_ == null) {
          ObjectiveList1 = new global::BattleTech.DataObjects.FlattenedArray();
        }
        ObjectiveList1.MergeFrom(other.ObjectiveList1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // Loops until ReadTag returns 0 at the end of the available input.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Unknown fields are skipped over and not stored.
            input.SkipLastField();
            break;
          case 10: {
            if (whichMustBeTrue1_ == null) {
              WhichMustBeTrue1 = new global::BattleTech.DataObjects.EnumMember();
            }
            input.ReadMessage(WhichMustBeTrue1);
            break;
          }
          // Field 2 may come before field 1 on the wire. Each case handles only its own field.
          case 18: {
            if (objectiveList1_ == null) {
              ObjectiveList1 = new global::BattleTech.DataObjects.FlattenedArray();
            }
            input.ReadMessage(ObjectiveList1);
            break;
          }
        }
      }
    }
  }

}
