/*
 * Holds one int and three strings and moves them to and from the protobuf binary format; its
 * layout matches ActorDeselectedMessageDataContract field for field. Properties guard the four
 * private fields against null strings, and the serializer, size calculation and stream reader all
 * use the same tags 8, 18, 26 and 34. WriteTo and CalculateSize both leave out fields still at 0
 * or "", and they must agree for the size to be right. Equals and GetHashCode work field by field
 * on values, and Clone copies them through the copy constructor.
 */
using Google.Protobuf;
using Google.Protobuf.Collections;
using Google.Protobuf.Reflection;
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

namespace BattleTech.DataObjects {

  public sealed class ActorSelectedMessageDataContract : pb::IMessage<ActorSelectedMessageDataContract> {
    /// <summary>
    /// Each parse starts from a fresh empty instance made by this factory, then merges the stream
    /// into it.
    /// </summary>
    private static readonly pb::MessageParser<ActorSelectedMessageDataContract> _parser = new pb::MessageParser<ActorSelectedMessageDataContract>(() => new ActorSelectedMessageDataContract());

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<ActorSelectedMessageDataContract> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Index 238 selects this message's entry in the shared reflection descriptor. It must not be
      // swapped with 239, which belongs to the deselection message with an identical field set.
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[238]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ActorSelectedMessageDataContract() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ActorSelectedMessageDataContract(ActorSelectedMessageDataContract other) : this() {
      // Copying the string references is enough because strings cannot be changed after creation.
      messageIndex1_ = other.messageIndex1_;
      objectGUID1_ = other.objectGUID1_;
      actingObjectGuid1_ = other.actingObjectGuid1_;
      affectedObjectGuid1_ = other.affectedObjectGuid1_;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ActorSelectedMessageDataContract Clone() {
      return new ActorSelectedMessageDataContract(this);
    }

    /// <summary>Field number for the "messageIndex1" field.</summary>
    public const int MessageIndex1FieldNumber = 1;
    /// <summary>
    /// The int defaults to 0 and a 0 is never written out, so a receiver cannot tell an unset index
    /// from a zero one.
    /// </summary>
    private int messageIndex1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int MessageIndex1 {
      get { return messageIndex1_; }
      set {
        messageIndex1_ = value;
      }
    }

    /// <summary>Field number for the "objectGUID1" field.</summary>
    public const int ObjectGUID1FieldNumber = 2;
    private string objectGUID1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.ObsoleteAttribute()]
    public string ObjectGUID1 {
      get { return objectGUID1_; }
      set {
        // A null value throws here rather than being stored, which guarantees the Length checks in
        // the other methods are always safe to make.
        objectGUID1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "actingObjectGuid1" field.</summary>
    public const int ActingObjectGuid1FieldNumber = 3;
    private string actingObjectGuid1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string ActingObjectGuid1 {
      get { return actingObjectGuid1_; }
      set {
        actingObjectGuid1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "affectedObjectGuid1" field.</summary>
    public const int AffectedObjectGuid1FieldNumber = 4;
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
      return Equals(other as ActorSelectedMessageDataContract);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(ActorSelectedMessageDataContract other) {
      // Returns false for null and for objects of another type, which the object overload has
      // already cast to null.
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (MessageIndex1 != other.MessageIndex1) return false;
      // Strings are compared by content, so two separately built strings with the same text are
      // equal.
      if (ObjectGUID1 != other.ObjectGUID1) return false;
      if (ActingObjectGuid1 != other.ActingObjectGuid1) return false;
      if (AffectedObjectGuid1 != other.AffectedObjectGuid1) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      // Fields at their default are left out of the XOR, matching Equals, so two equal messages
      // always give the same hash. An all-default message hashes to 1.
      int hash = 1;
      if (MessageIndex1 != 0) hash ^= MessageIndex1.GetHashCode();
      if (ObjectGUID1.Length != 0) hash ^= ObjectGUID1.GetHashCode();
      if (ActingObjectGuid1.Length != 0) hash ^= ActingObjectGuid1.GetHashCode();
      if (AffectedObjectGuid1.Length != 0) hash ^= AffectedObjectGuid1.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      // Returns JSON text meant for diagnostics; use WriteTo for the binary form.
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (MessageIndex1 != 0) {
        // 8 is field 1 with wire type 0 (varint). The value is written as a varint, so -1 takes
        // ten bytes while 1 takes one.
        output.WriteRawTag(8);
        output.WriteInt32(MessageIndex1);
      }
      if (ObjectGUID1.Length != 0) {
        // 18 is field 2 with wire type 2 (length-delimited), so the string goes out as a byte
        // length then its UTF-8 bytes.
        output.WriteRawTag(18);
        output.WriteString(ObjectGUID1);
      }
      if (ActingObjectGuid1.Length != 0) {
        output.WriteRawTag(26);
        output.WriteString(ActingObjectGuid1);
      }
      if (AffectedObjectGuid1.Length != 0) {
        output.WriteRawTag(34);
        output.WriteString(AffectedObjectGuid1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (MessageIndex1 != 0) {
        // Size per field is one tag byte plus the encoded value. For example, MessageIndex1 = 5
        // adds 1 + 1 = 2, and an ActingObjectGuid1 of 36 ASCII characters adds 1 + 1 + 36 = 38.
        // These conditions must mirror WriteTo exactly.
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(MessageIndex1);
      }
      if (ObjectGUID1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(ObjectGUID1);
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
    public void MergeFrom(ActorSelectedMessageDataContract other) {
      if (other == null) {
        return;
      }
      // Default values in the source never overwrite, so merging only adds or replaces, never
      // clears.
      if (other.MessageIndex1 != 0) {
        MessageIndex1 = other.MessageIndex1;
      }
      if (other.ObjectGUID1.Length != 0) {
        ObjectGUID1 = other.ObjectGUID1;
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
      // The loop runs until ReadTag returns 0 at end of input. A duplicate field just replaces the
      // earlier value.
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            // Fields this class does not know are skipped and discarded, so they do not survive a
            // round trip.
            input.SkipLastField();
            break;
          case 8: {
            MessageIndex1 = input.ReadInt32();
            break;
          }
          case 18: {
            ObjectGUID1 = input.ReadString();
            break;
          }
          case 26: {
            ActingObjectGuid1 = input.ReadString();
            break;
          }
          case 34: {
            AffectedObjectGuid1 = input.ReadString();
            break;
          }
        }
      }
    }

  }

}

#endregion Designer generated code
