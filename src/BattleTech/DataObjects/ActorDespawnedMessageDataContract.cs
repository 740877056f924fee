/*
 * Holds a protobuf message made of one int and two strings, with its wire encoding, parsing,
 * merging, copying and value equality. The static Parser creates an empty instance and fills it
 * from a CodedInputStream through MergeFrom. WriteTo emits the bytes, and CalculateSize must
 * predict their count exactly, so both methods test the same default checks. Fields at their
 * defaults (0 or "") are never written, and the hash and merge code also treat a default as
 * absent.
 */
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace BattleTech.DataObjects {
  public sealed class ActorDespawnedMessageDataContract : pb::IMessage<ActorDespawnedMessageDataContract>, pb::IDeepCloneable<ActorDespawnedMessageDataContract> {
    /// <summary>
    /// Shared parser whose factory yields a fresh empty message for each parse, which
    /// MergeFrom(CodedInputStream) then fills.
    /// </summary>
    private static readonly pb::MessageParser<ActorDespawnedMessageDataContract> _parser = new pb::MessageParser<ActorDespawnedMessageDataContract>(() => new ActorDespawnedMessageDataContract());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<ActorDespawnedMessageDataContract> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Looked up by position in the shared DataObjectsReflection descriptor, so this index has to
      // stay in step with that descriptor's message order.
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[451]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ActorDespawnedMessageDataContract() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ActorDespawnedMessageDataContract(ActorDespawnedMessageDataContract other) : this() {
      // Copies fields directly; strings are immutable in .NET, so sharing the same instances
      // between copies is harmless.
      messageIndex1_ = other.messageIndex1_;
      actingObjectGuid1_ = other.actingObjectGuid1_;
      affectedObjectGuid1_ = other.affectedObjectGuid1_;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ActorDespawnedMessageDataContract Clone() {
      return new ActorDespawnedMessageDataContract(this);
    }

    /// <summary>Field number for the "MessageIndex1" field.</summary>
    public const int MessageIndex1FieldNumber = 1;
    private int messageIndex1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int MessageIndex1 {
      get { return messageIndex1_; }
      set {
        messageIndex1_ = value;
      }
    }

    /// <summary>Field number for the "ActingObjectGuid1" field.</summary>
    public const int ActingObjectGuid1FieldNumber = 2;
    private string actingObjectGuid1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string ActingObjectGuid1 {
      get { return actingObjectGuid1_; }
      set {
        // CheckNotNull throws ArgumentNullException for null, so this field is never null and the
        // Length checks elsewhere cannot fail on it.
        actingObjectGuid1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "AffectedObjectGuid1" field.</summary>
    public const int AffectedObjectGuid1FieldNumber = 3;
    private string affectedObjectGuid1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string AffectedObjectGuid1 {
      get { return affectedObjectGuid1_; }
      set {
        affectedObjectGuid1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as ActorDespawnedMessageDataContract);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(ActorDespawnedMessageDataContract other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // String != is an ordinal value comparison, so distinct instances with the same text count
      // as equal.
      if (MessageIndex1 != other.MessageIndex1) return false;
      if (ActingObjectGuid1 != other.ActingObjectGuid1) return false;
      if (AffectedObjectGuid1 != other.AffectedObjectGuid1) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      // Starts at 1 and XORs in only non-default fields, so an all-default message hashes to 1,
      // consistent with Equals.
      int hash = 1;
      if (MessageIndex1 != 0) hash ^= MessageIndex1.GetHashCode();
      if (ActingObjectGuid1.Length != 0) hash ^= ActingObjectGuid1.GetHashCode();
      if (AffectedObjectGuid1.Length != 0) hash ^= AffectedObjectGuid1.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // Each tag is the field number shifted left three bits OR the wire type: 8 is field 1 as a
      // varint (1<<3|0), and 18 and 26 are fields 2 and 3, length-delimited (2<<3|2, 3<<3|2).
      if (MessageIndex1 != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(MessageIndex1);
      }
      if (ActingObjectGuid1.Length != 0) {
        output.WriteRawTag(18);
        output.WriteString(ActingObjectGuid1);
      }
      if (AffectedObjectGuid1.Length != 0) {
        output.WriteRawTag(26);
        output.WriteString(AffectedObjectGuid1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      // Mirrors WriteTo field by field: each present field costs one tag byte plus its payload,
      // e.g. MessageIndex1 = 5 and ActingObjectGuid1 = "abc" give (1+1) + (1+1+3) = 7 bytes; a
      // negative int32 takes a 10-byte varint.
      int size = 0;
      if (MessageIndex1 != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(MessageIndex1);
      }
      if (ActingObjectGuid1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(ActingObjectGuid1);
      }
      if (AffectedObjectGuid1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(AffectedObjectGuid1);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(ActorDespawnedMessageDataContract other) {
      if (other == null) {
        return;
      }
      // Only non-default values overwrite, so a merge can never reset a field back to 0 or "".
      if (other.MessageIndex1 != 0) {
        MessageIndex1 = other.MessageIndex1;
      }
      if (other.ActingObjectGuid1.Length != 0) {
        ActingObjectGuid1 = other.ActingObjectGuid1;
      }
      if (other.AffectedObjectGuid1.Length != 0) {
        AffectedObjectGuid1 = other.AffectedObjectGuid1;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // ReadTag returns 0 at end of input, which ends the loop; a field that appears twice keeps
      // the last value read.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Tags not matched below are skipped and discarded; this includes a known field number
            // sent with a different wire type.
            input.SkipLastField();
            break;
          case 8: {
            MessageIndex1 = input.ReadInt32();
            break;
          }
          case 18: {
            ActingObjectGuid1 = input.ReadString();
            break;
          }
          case 26: {
            AffectedObjectGuid1 = input.ReadString();
            break;
          }
        }
      }
    }

  }

}
