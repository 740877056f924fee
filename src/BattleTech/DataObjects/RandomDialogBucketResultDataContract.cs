#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace BattleTech.DataObjects {

  public sealed class RandomDialogBucketResultDataContract : pb::IMessage<RandomDialogBucketResultDataContract> {
    /// <summary>
    /// Each parse starts from a new empty instance made by this factory.
    /// </summary>
    private static readonly pb::MessageParser<RandomDialogBucketResultDataContract> _parser = new pb::MessageParser<RandomDialogBucketResultDataContract>(() => new RandomDialogBucketResultDataContract());

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<RandomDialogBucketResultDataContract> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // The index selects this type's schema from the reflection file's message list by position
      // and must match the type's place in that list.
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[445]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public RandomDialogBucketResultDataContract() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public RandomDialogBucketResultDataContract(RandomDialogBucketResultDataContract other) : this() {
      // Nested fields are set to what their own Clone returns, or stay null when absent. The bool
      // copies by value.
      DialogueRefs1 = other.dialogueRefs1_ != null ? other.DialogueRefs1.Clone() : null;
      isInterrupt1_ = other.isInterrupt1_;
      TransmissionList1 = other.transmissionList1_ != null ? other.TransmissionList1.Clone() : null;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public RandomDialogBucketResultDataContract Clone() {
      return new RandomDialogBucketResultDataContract(this);
    }

    /// <summary>Field number for the "dialogueRefs1" field.</summary>
    public const int DialogueRefs1FieldNumber = 1;
    /// <summary>
    /// Null means absent; every serialization, hashing and merge path checks for null before
    /// touching it.
    /// </summary>
    private global::BattleTech.DataObjects.FlattenedArray dialogueRefs1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.ObsoleteAttribute]
    public global::BattleTech.DataObjects.FlattenedArray DialogueRefs1 {
      get { return dialogueRefs1_; }
      set {
        dialogueRefs1_ = value;
      }
    }

    /// <summary>Field number for the "isInterrupt1" field.</summary>
    public const int IsInterrupt1FieldNumber = 2;
    /// <summary>
    /// False is the default, and WriteTo omits it, so a false flag and a never-set flag look
    /// identical on the wire.
    /// </summary>
    private bool isInterrupt1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.ObsoleteAttribute]
    public bool IsInterrupt1 {
      get { return isInterrupt1_; }
      set {
        isInterrupt1_ = value;
      }
    }

    /// <summary>Field number for the "transmissionList1" field.</summary>
    public const int TransmissionList1FieldNumber = 3;
    private global::BattleTech.DataObjects.NestedClass transmissionList1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.ObsoleteAttribute]
    public global::BattleTech.DataObjects.NestedClass TransmissionList1 {
      get { return transmissionList1_; }
      set {
        transmissionList1_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as RandomDialogBucketResultDataContract);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(RandomDialogBucketResultDataContract other) {
      // Null never equals an instance. The same reference is equal without comparing fields.
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // object.Equals treats two nulls as equal and otherwise calls the nested type's Equals.
      if (!object.Equals(DialogueRefs1, other.DialogueRefs1)) return false;
      if (IsInterrupt1 != other.IsInterrupt1) return false;
      if (!object.Equals(TransmissionList1, other.TransmissionList1)) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      // Starts at 1 and XORs in only non-default fields. An empty instance hashes to 1, and a true
      // flag is mixed in only when it is set.
      int hash = 1;
      if (dialogueRefs1_ != null) hash ^= DialogueRefs1.GetHashCode();
      if (IsInterrupt1 != false) hash ^= IsInterrupt1.GetHashCode();
      if (transmissionList1_ != null) hash ^= TransmissionList1.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // Tag 10 is field 1 with wire type 2, (1 << 3) | 2, for a length-delimited nested message.
      if (dialogueRefs1_ != null) {
        output.WriteRawTag(10);
        output.WriteMessage(DialogueRefs1);
      }
      if (IsInterrupt1 != false) {
        // Tag 16 is field 2 with wire type 0 (varint), (2 << 3) | 0, for the bool.
        output.WriteRawTag(16);
        output.WriteBool(IsInterrupt1);
      }
      if (transmissionList1_ != null) {
        output.WriteRawTag(26);
        output.WriteMessage(TransmissionList1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      // Must stay in step with WriteTo. For example, an instance with only IsInterrupt1 true gives
      // 2 bytes in total.
      int size = 0;
      if (dialogueRefs1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(DialogueRefs1);
      }
      if (IsInterrupt1 != false) {
        // One tag byte plus one byte for the varint-encoded bool, which is always 0 or 1 here.
        size += 1 + 1;
      }
      if (transmissionList1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(TransmissionList1);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(RandomDialogBucketResultDataContract other) {
      // A null source leaves this instance unchanged.
      if (other == null) {
        return;
      }
      if (other.dialogueRefs1_ != null) {
        if (dialogueRefs1_ == null) {
          DialogueRefs1 = new global::BattleTech.DataObjects.FlattenedArray();
        }
        DialogueRefs1.MergeFrom(other.DialogueRefs1);
      }
      // Only true propagates. A source whose flag is false leaves this one's flag as it was, so a
      // merge cannot clear it.
      if (other.IsInterrupt1 != false) {
        IsInterrupt1 = other.IsInterrupt1;
      }
      // The existing nested message is kept and merged into, created empty first if missing, so
      // its own set fields survive.
      if (other.transmissionList1_ != null) {
        if (transmissionList1_ == null) {
          TransmissionList1 = new global::BattleTech.DataObjects.NestedClass();
        }
        TransmissionList1.MergeFrom(other.TransmissionList1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // Reading stops when ReadTag returns 0 at the end of the input or the current length limit.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          // Unrecognised tags, or a known field number with another wire type, are skipped and
          // dropped.
          default:
            input.SkipLastField();
            break;
          case 10: {
            if (dialogueRefs1_ == null) {
              // Assigns the backing field directly. Since the setter only stores the value, the
              // result matches going through DialogueRefs1.
              dialogueRefs1_ = new global::BattleTech.DataObjects.FlattenedArray();
            }
            input.ReadMessage(dialogueRefs1_);
            break;
          }
          case 16: {
            // If the flag appears more than once, the last value read wins.
            IsInterrupt1 = input.ReadBool();
            break;
          }
          case 26: {
            // Repeated occurrences of field 3 all merge into this one instance.
            if (transmissionList1_ == null) {
              transmissionList1_ = new global::BattleTech.DataObjects.NestedClass();
            }
            input.ReadMessage(transmissionList1_);
            break;
          }
        }
      }
    }

  }

}

#endregion Designer generated code
