/*
 * Carries a message of one int and three strings and converts it to and from the protobuf binary
 * format. The values live in four private fields that start at 0 and "", and every string setter
 * rejects null, so code that reads a string's Length never meets null. WriteTo and CalculateSize
 * skip the same default-valued fields and must stay in step so the computed size matches the bytes
 * written. MergeFrom reads those same tags back from a stream, and Equals and GetHashCode compare
 * all four fields by value.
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

  public sealed class ActorDeselectedMessageDataContract : pb::IMessage<ActorDeselectedMessageDataContract> {
    /// <summary>
    /// The shared parser creates each message through this factory, so parsing always starts from
    /// an empty instance with all fields at 0 or "" before any bytes are merged in.
    /// </summary>
    private static readonly pb::MessageParser<ActorDeselectedMessageDataContract> _parser = new pb::MessageParser<ActorDeselectedMessageDataContract>(() => new ActorDeselectedMessageDataContract());

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<ActorDeselectedMessageDataContract> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Entry 239 of the reflection descriptor's message list must be this message's own entry.
      // ActorSelectedMessageDataContract has the same four fields and differs only by index 238,
      // so a wrong index would make reflection and JSON output describe the other message.
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[239]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ActorDeselectedMessageDataContract() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ActorDeselectedMessageDataContract(ActorDeselectedMessageDataContract other) : this() {
      // .NET strings are immutable, so sharing the references still leaves the clone independent
      // of its source.
      messageIndex1_ = other.messageIndex1_;
      objectGUID1_ = other.objectGUID1_;
      actingObjectGuid1_ = other.actingObjectGuid1_;
      affectedObjectGuid1_ = other.affectedObjectGuid1_;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ActorDeselectedMessageDataContract Clone() {
      return new ActorDeselectedMessageDataContract(this);
    }

    /// <summary>Field number for the "messageIndex1" field.</summary>
    public const int MessageIndex1FieldNumber = 1;
    /// <summary>
    /// This field starts at 0, which is also the value WriteTo omits, so an unset index and an
    /// explicit 0 look the same on the wire.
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
        // CheckNotNull throws on null. That keeps every string field non-null, which GetHashCode,
        // WriteTo, CalculateSize and MergeFrom rely on when they read Length.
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
      return Equals(other as ActorDeselectedMessageDataContract);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(ActorDeselectedMessageDataContract other) {
      // A null argument ends here as not equal. This includes an object of another type, which the
      // object overload's 'as' cast turns into null.
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (MessageIndex1 != other.MessageIndex1) return false;
      // The string != operator compares text, not references, so separately built strings with the
      // same content count as equal.
      if (ObjectGUID1 != other.ObjectGUID1) return false;
      if (ActingObjectGuid1 != other.ActingObjectGuid1) return false;
      if (AffectedObjectGuid1 != other.AffectedObjectGuid1) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      // The hash starts at 1 and XORs in only non-default fields, so default fields add nothing.
      // Messages that Equals reports as equal therefore always hash alike.
      int hash = 1;
      if (MessageIndex1 != 0) hash ^= MessageIndex1.GetHashCode();
      if (ObjectGUID1.Length != 0) hash ^= ObjectGUID1.GetHashCode();
      if (ActingObjectGuid1.Length != 0) hash ^= ActingObjectGuid1.GetHashCode();
      if (AffectedObjectGuid1.Length != 0) hash ^= AffectedObjectGuid1.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      // Produces JSON text for logs and debugging; it is not the binary format used by WriteTo.
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (MessageIndex1 != 0) {
        // Tag 8 is (field 1 << 3) | wire type 0, a varint. The int follows as a varint, and a
        // negative value takes ten bytes.
        output.WriteRawTag(8);
        output.WriteInt32(MessageIndex1);
      }
      if (ObjectGUID1.Length != 0) {
        // Tag 18 is (2 << 3) | 2, which marks field 2 as length-delimited: a length prefix
        // followed by UTF-8 bytes. Tags 26 and 34 below encode fields 3 and 4 the same way.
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
        // Each present field costs one tag byte plus its payload. For example, MessageIndex1 = 300
        // gives 1 + 2 = 3 bytes, and the string "abc" gives 1 + (1 length byte + 3) = 5.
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
    public void MergeFrom(ActorDeselectedMessageDataContract other) {
      if (other == null) {
        return;
      }
      // Only non-default values overwrite, so a merge can never reset a field to 0 or "". To do
      // that, assign the property directly.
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
      // ReadTag returns 0 at the end of input, which stops the loop. If a tag appears twice, the
      // later value overwrites the earlier one.
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            // Unrecognised tags are skipped and not stored, so writing the message back out drops
            // them.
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
