/*
 * Holds one optional sub-message, Objective1, and converts it between object form and the protobuf
 * binary wire format. Parser creates an empty instance and fills it through
 * MergeFrom(CodedInputStream), while WriteTo writes it back out. WriteTo and CalculateSize must
 * agree byte for byte, because embedding this message with a length prefix uses CalculateSize
 * before WriteTo. A null Objective1 means the field is absent: it is not written, adds nothing to
 * size or hash, and equals only another null.
 */
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace BattleTech.DataObjects {
  public sealed class ObjectiveMatchesConditionalDataContract : pb::IMessage<ObjectiveMatchesConditionalDataContract> {
    private static readonly pb::MessageParser<ObjectiveMatchesConditionalDataContract> _parser = new pb::MessageParser<ObjectiveMatchesConditionalDataContract>(() => new ObjectiveMatchesConditionalDataContract());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<ObjectiveMatchesConditionalDataContract> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Looks up the descriptor by position 62 in the reflection descriptor's message list, so it
      // depends on that list's order.
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[62]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ObjectiveMatchesConditionalDataContract() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ObjectiveMatchesConditionalDataContract(ObjectiveMatchesConditionalDataContract other) : this() {
      // Deep copy: the sub-message is cloned rather than shared, so edits to the copy leave the
      // source untouched, and null stays null.
      objective1_ = other.objective1_ != null ? other.objective1_.Clone() : null;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ObjectiveMatchesConditionalDataContract Clone() {
      return new ObjectiveMatchesConditionalDataContract(this);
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

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as ObjectiveMatchesConditionalDataContract);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(ObjectiveMatchesConditionalDataContract other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // object.Equals treats two nulls as equal and null against a set value as unequal, and
      // otherwise defers to the sub-message's own Equals.
      if (!object.Equals(Objective1, other.Objective1)) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      // Starts from 1 and XORs in the field's hash only when it is set, so a message with nothing
      // set hashes to 1.
      if (objective1_ != null) hash ^= Objective1.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (objective1_ != null) {
        // Tag 10 is the field number shifted left three bits, combined with wire type 2
        // (length-delimited): (1 << 3) | 2 = 10.
        output.WriteRawTag(10);
        output.WriteMessage(Objective1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (objective1_ != null) {
        // One byte for tag 10, plus the length prefix and body that ComputeMessageSize counts.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Objective1);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(ObjectiveMatchesConditionalDataContract other) {
      if (other == null) {
        return;
      }
      if (other.objective1_ != null) {
        // Merges into the existing sub-message field by field instead of replacing it, and creates
        // an empty one first when none exists.
        if (objective1_ == null) {
          Objective1 = new global::BattleTech.DataObjects.NestedClass();
        }
        Objective1.MergeFrom(other.Objective1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // Reads until ReadTag returns 0, which marks the end of the input or of the enclosing
      // length-limited message.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Unrecognised tags are skipped and not kept, so writing the message out again leaves
            // them out.
            input.SkipLastField();
            break;
          case 10: {
            // If field 1 appears more than once, each later occurrence merges into the instance
            // built for the first.
            if (objective1_ == null) {
              Objective1 = new global::BattleTech.DataObjects.NestedClass();
            }
            input.ReadMessage(Objective1);
            break;
          }
        }
      }
    }
  }

}
