/*
 * Carries four int32 values and a byte payload as a Google.Protobuf message, with parsing,
 * copying, equality, hashing, sizing, writing and merging. Every method applies the proto3 rule
 * that a zero number or an empty payload is a default. Such a default is left out of the wire data
 * and the hash, and a merge never copies it. PayloadSize1 is stored separately from Payload1, and
 * this class never compares it with Payload1.Length.
 */
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
#pragma warning disable 1591, 0612, 3021
namespace BattleTech.DataObjects {
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed partial class TestGamePayloadDataContract : pb::IMessage<TestGamePayloadDataContract> {
    private static readonly pb::MessageParser<TestGamePayloadDataContract> _parser = new pb::MessageParser<TestGamePayloadDataContract>(() => new TestGamePayloadDataContract());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pb::MessageParser<TestGamePayloadDataContract> Parser { get { return _parser; } }
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pbr::MessageDescriptor Descriptor {
      // The descriptor is taken from a hard-coded position in the reflection message list.
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[529]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public TestGamePayloadDataContract() {
      OnConstruction();
    }

    partial void OnConstruction();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public TestGamePayloadDataContract(TestGamePayloadDataContract other) : this() {
      messageIndex1_ = other.messageIndex1_;
      iD1_ = other.iD1_;
      messageGap1_ = other.messageGap1_;
      payloadSize1_ = other.payloadSize1_;
      // ByteString is immutable, so sharing the payload reference between the copy and the source
      // cannot let a change to one show up in the other.
      payload1_ = other.payload1_;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public TestGamePayloadDataContract Clone() {
      return new TestGamePayloadDataContract(this);
    }

    /// <summary>Field number for the "MessageIndex1" field.</summary>
    public const int MessageIndex1FieldNumber = 1;
    private int messageIndex1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int MessageIndex1 {
      get { return messageIndex1_; }
      set {
        messageIndex1_ = value;
      }
    }

    /// <summary>Field number for the "ID1" field.</summary>
    public const int ID1FieldNumber = 2;
    private int iD1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int ID1 {
      get { return iD1_; }
      set {
        iD1_ = value;
      }
    }

    /// <summary>Field number for the "MessageGap1" field.</summary>
    public const int MessageGap1FieldNumber = 3;
    private int messageGap1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int MessageGap1 {
      get { return messageGap1_; }
      set {
        messageGap1_ = value;
      }
    }

    /// <summary>Field number for the "PayloadSize1" field.</summary>
    public const int PayloadSize1FieldNumber = 4;
    private int payloadSize1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int PayloadSize1 {
      get { return payloadSize1_; }
      set {
        payloadSize1_ = value;
      }
    }

    /// <summary>Field number for the "Payload1" field.</summary>
    public const int Payload1FieldNumber = 5;
    /// <summary>
    /// The payload starts as ByteString.Empty instead of null, so the Payload1.Length checks below
    /// never meet null.
    /// </summary>
    private pb::ByteString payload1_ = pb::ByteString.Empty;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public pb::ByteString Payload1 {
      get { return payload1_; }
      set {
        // CheckNotNull throws ArgumentNullException on null. To clear the payload, assign
        // ByteString.Empty instead.
        payload1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override bool Equals(object other) {
      return Equals(other as TestGamePayloadDataContract);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool Equals(TestGamePayloadDataContract other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (MessageIndex1 != other.MessageIndex1) return false;
      if (ID1 != other.ID1) return false;
      if (MessageGap1 != other.MessageGap1) return false;
      if (PayloadSize1 != other.PayloadSize1) return false;
      // ByteString's != compares contents, not references, so two payloads read separately with
      // the same bytes are equal.
      if (Payload1 != other.Payload1) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override int GetHashCode() {
      int hash = 1;
      // Collisions are possible: MessageIndex1 = 3 with ID1 = 3 gives 1 ^ 3 ^ 3 = 1, the same as
      // an all-default message. Equals still separates the two.
      if (MessageIndex1 != 0) hash ^= MessageIndex1.GetHashCode();
      if (ID1 != 0) hash ^= ID1.GetHashCode();
      if (MessageGap1 != 0) hash ^= MessageGap1.GetHashCode();
      if (PayloadSize1 != 0) hash ^= PayloadSize1.GetHashCode();
      if (Payload1.Length != 0) hash ^= Payload1.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void WriteTo(pb::CodedOutputStream output) {
      if (MessageIndex1 != 0) {
        // Tags 8, 16, 24 and 32 are fields 1 to 4 with the varint wire type, and 42 is field 5 (5
        // << 3 | 2), which is length-delimited. Fields are written in field-number order.
        output.WriteRawTag(8);
        output.WriteInt32(MessageIndex1);
      }
      if (ID1 != 0) {
        output.WriteRawTag(16);
        output.WriteInt32(ID1);
      }
      if (MessageGap1 != 0) {
        output.WriteRawTag(24);
        output.WriteInt32(MessageGap1);
      }
      if (PayloadSize1 != 0) {
        output.WriteRawTag(32);
        output.WriteInt32(PayloadSize1);
      }
      if (Payload1.Length != 0) {
        output.WriteRawTag(42);
        // The payload is written as its byte count followed by the raw bytes.
        output.WriteBytes(Payload1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int CalculateSize() {
      int size = 0;
      if (MessageIndex1 != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(MessageIndex1);
      }
      if (ID1 != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(ID1);
      }
      if (MessageGap1 != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(MessageGap1);
      }
      if (PayloadSize1 != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(PayloadSize1);
      }
      if (Payload1.Length != 0) {
        // ComputeBytesSize counts the length varint plus the bytes, so a 200-byte payload costs 1
        // + 2 + 200 = 203.
        size += 1 + pb::CodedOutputStream.ComputeBytesSize(Payload1);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void MergeFrom(TestGamePayloadDataContract other) {
      if (other == null) {
        return;
      }
      // Each number is copied only when non-zero, so a merge can set fields but never clear them.
      if (other.MessageIndex1 != 0) {
        MessageIndex1 = other.MessageIndex1;
      }
      if (other.ID1 != 0) {
        ID1 = other.ID1;
      }
      if (other.MessageGap1 != 0) {
        MessageGap1 = other.MessageGap1;
      }
      if (other.PayloadSize1 != 0) {
        PayloadSize1 = other.PayloadSize1;
      }
      // An empty payload in the other leaves this one unchanged. When the other's payload is
      // non-empty, it replaces this one whole and is not appended.
      if (other.Payload1.Length != 0) {
        Payload1 = other.Payload1;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // Fields may arrive in any order. A repeated field overwrites the earlier value, so the last
      // one read wins.
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            // A known field sent with an unexpected wire type has a different tag, such as 10 for
            // field 1 length-delimited, and is skipped here as unknown.
            input.SkipLastField();
            break;
          case 8: {
            MessageIndex1 = input.ReadInt32();
            break;
          }
          case 16: {
            ID1 = input.ReadInt32();
            break;
          }
          case 24: {
            MessageGap1 = input.ReadInt32();
            break;
          }
          case 32: {
            PayloadSize1 = input.ReadInt32();
            break;
          }
          case 42: {
            // ReadBytes yields a new ByteString that replaces any payload read earlier.
            Payload1 = input.ReadBytes();
            break;
          }
        }
      }
    }

  }
}
