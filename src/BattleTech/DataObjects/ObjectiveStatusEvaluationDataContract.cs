/*
 * Couples an optional Objective1 (a NestedClass message) with an optional ObjectiveStatus1 (an
 * EnumMember message) and converts them to and from the protobuf wire format. Writing goes through
 * WriteTo, which puts field 1 before field 2. CalculateSize must count exactly the bytes WriteTo
 * produces. Reading goes through Parser or MergeFrom(CodedInputStream), which dispatches on each
 * tag and merges into whatever is already set. A null field counts as absent everywhere: it is not
 * serialised, not hashed, and equals only null.
 */
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace BattleTech.DataObjects {
  public sealed class ObjectiveStatusEvaluationDataContract : pb::IMessage<ObjectiveStatusEvaluationDataContract> {
    private static readonly pb::MessageParser<ObjectiveStatusEvaluationDataContract> _parser = new pb::MessageParser<ObjectiveStatusEvaluationDataContract>(() => new ObjectiveStatusEvaluationDataContract());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<ObjectiveStatusEvaluationDataContract> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Looks up the descriptor by position 63 in the reflection descriptor's message list. The
      // index must match this type's place in that list.
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[63]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ObjectiveStatusEvaluationDataContract() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ObjectiveStatusEvaluationDataContract(ObjectiveStatusEvaluationDataContract other) : this() {
      // Clones both sub-messages, so later changes to either instance never show through in the
      // other.
      objective1_ = other.objective1_ != null ? other.objective1_.Clone() : null;
      objectiveStatus1_ = other.objectiveStatus1_ != null ? other.objectiveStatus1_.Clone() : null;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ObjectiveStatusEvaluationDataContract Clone() {
      return new ObjectiveStatusEvaluationDataContract(this);
    }

    /// <summary>Field number for the "objective1" field.</summary>
    public const int Objective1FieldNumber = 1;
    private global::BattleTech.DataObjects.NestedClass objective1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.NestedClass Objective1 {
      get { return objective1_; }
      set {
        objective1_ = value;
      }
    }

    /// <summary>Field number for the "objectiveStatus1" field.</summary>
    public const int ObjectiveStatus1FieldNumber = 2;
    /// <summary>
    /// Null means unset. Assigning null through the setter removes the field from output.
    /// </summary>
    private global::BattleTech.DataObjects.EnumMember objectiveStatus1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.EnumMember ObjectiveStatus1 {
      get { return objectiveStatus1_; }
      set {
        objectiveStatus1_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as ObjectiveStatusEvaluationDataContract);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(ObjectiveStatusEvaluationDataContract other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // Both fields must match for equality. Through object.Equals, two nulls match and null
      // against a set value does not.
      if (!object.Equals(Objective1, other.Objective1)) return false;
      if (!object.Equals(ObjectiveStatus1, other.ObjectiveStatus1)) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      // For example, with only Objective1 set the result is 1 XOR that field's hash. With both
      // unset it is 1.
      if (objective1_ != null) hash ^= Objective1.GetHashCode();
      if (objectiveStatus1_ != null) hash ^= ObjectiveStatus1.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (objective1_ != null) {
        // Tag 10 = (1 << 3) | 2: field 1, length-delimited.
        output.WriteRawTag(10);
        output.WriteMessage(Objective1);
      }
      if (objectiveStatus1_ != null) {
        // Tag 18 = (2 << 3) | 2: field 2, length-delimited.
        output.WriteRawTag(18);
        output.WriteMessage(ObjectiveStatus1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (objective1_ != null) {
        // Each set field adds one tag byte plus ComputeMessageSize, which counts the varint length
        // prefix and the body.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Objective1);
      }
      if (objectiveStatus1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(ObjectiveStatus1);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(ObjectiveStatusEvaluationDataContract other) {
      // A null other leaves this instance unchanged.
      if (other == null) {
        return;
      }
      if (other.objective1_ != null) {
        if (objective1_ == null) {
          Objective1 = new global::BattleTech.DataObjects.NestedClass();
        }
        // Merges recursively into the existing Objective1 rather than replacing it, so fields set
        // only here survive.
        Objective1.MergeFrom(other.Objective1);
      }
      if (other.objectiveStatus1_ != null) {
        if (objectiveStatus1_ == null) {
          ObjectiveStatus1 = new global::BattleTech.DataObjects.EnumMember();
        }
        // The same pattern for field 2: create the target if absent, then merge.
        ObjectiveStatus1.MergeFrom(other.ObjectiveStatus1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // Continues until ReadTag returns 0 at the end of the input.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Tags other than 10 and 18 are skipped and not kept.
            input.SkipLastField();
            break;
          case 10: {
            if (objective1_ == null) {
              Objective1 = new global::BattleTech.DataObjects.NestedClass();
            }
            // ReadMessage reads a length prefix and merges exactly that many bytes into
            // Objective1. A repeated field 1 therefore combines with the earlier data.
            input.ReadMessage(Objective1);
            break;
          }
          case 18: {
            if (objectiveStatus1_ == null) {
              ObjectiveStatus1 = new global::BattleTech.DataObjects.EnumMember();
            }
            // Field 2 follows the same rule, merging into any EnumMember already present.
            input.ReadMessage(ObjectiveStatus1);
            break;
          }
        }
      }
    }
  }

}
