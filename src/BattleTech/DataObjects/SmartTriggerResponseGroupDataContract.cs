/*
 * Wraps a single FlattenedArray sub-message, field 1, holding a trigger list, as a protobuf
 * message that can be parsed, serialized, cloned, merged and compared. A null list writes nothing
 * and sizes to 0. Both the object MergeFrom and the stream MergeFrom create the array on demand
 * and merge into it, so merging adds to an existing list instead of replacing it.
 */
using System;

using pb = global::Google.Protobuf;

namespace BattleTech.DataObjects {
  public sealed class SmartTriggerResponseGroupDataContract : pb::IMessage<SmartTriggerResponseGroupDataContract> {
    /// <summary>
    /// The factory gives each parse a new empty instance for the stream MergeFrom to fill.
    /// </summary>
    private static readonly pb::MessageParser<SmartTriggerResponseGroupDataContract> _parser = new pb::MessageParser<SmartTriggerResponseGroupDataContract>(() => new SmartTriggerResponseGroupDataContract());
    public const int TriggerList1FieldNumber = 1;
    private FlattenedArray triggerList1_;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<SmartTriggerResponseGroupDataContract> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::Reflection.MessageDescriptor Descriptor {
      // Position in the shared descriptor's MessageTypes list; it must match that list's order.
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[51]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pb::Reflection.MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public SmartTriggerResponseGroupDataContract() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public SmartTriggerResponseGroupDataContract(SmartTriggerResponseGroupDataContract other) : this() {
      // Deep copy: the clone owns its own FlattenedArray, so changing one instance's list leaves
      // the other's untouched.
      TriggerList1 = other.triggerList1_ != null ? other.TriggerList1.Clone() : null;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public SmartTriggerResponseGroupDataContract Clone() {
      return new SmartTriggerResponseGroupDataContract(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public FlattenedArray TriggerList1 {
      get { return triggerList1_; }
      set {
        triggerList1_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as SmartTriggerResponseGroupDataContract);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(SmartTriggerResponseGroupDataContract other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // Compares the lists by value through FlattenedArray's Equals; a null list equals only
      // another null list.
      if (!object.Equals(TriggerList1, other.TriggerList1)) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      // Seeded with 1, so an instance without a list hashes to 1, and one with a list hashes to 1
      // XOR the list's hash.
      if (triggerList1_ != null) hash ^= TriggerList1.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (triggerList1_ != null) {
        // Tag 10 is (1 << 3) | 2, field 1 as a length-delimited sub-message.
        output.WriteRawTag(10);
        output.WriteMessage(TriggerList1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (triggerList1_ != null) {
        // One tag byte plus the length prefix and body of the list.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(TriggerList1);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(SmartTriggerResponseGroupDataContract other) {
      if (other == null) {
        return;
      }
      // When other has no list, this instance is left unchanged.
      if (other.triggerList1_ != null) {
        if (triggerList1_ == null) {
          triggerList1_ = new global::BattleTech.DataObjects.FlattenedArray();
        }
        TriggerList1.MergeFrom(other.TriggerList1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // Reads until ReadTag returns 0 at end of input; a second occurrence of field 1 merges into
      // the list already read.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Unknown fields are skipped and not stored, so a re-write drops them.
            input.SkipLastField();
            break;
          case 10: {
            if (triggerList1_ == null) {
              triggerList1_ = new global::BattleTech.DataObjects.FlattenedArray();
            }
            input.ReadMessage(triggerList1_);
            break;
          }
        }
      }
    }

  }
}
