/*
 * Encodes and decodes a message of three fields (an integer index and two strings) in protobuf
 * wire format. Reading goes through the static Parser, which creates an empty instance and fills
 * it with MergeFrom(CodedInputStream). Writing uses CalculateSize for the byte count and WriteTo
 * for the bytes, and both leave out any field still at 0 or "". The copy constructor, Equals,
 * GetHashCode, WriteTo, CalculateSize and both MergeFrom methods each list every field, so a new
 * field has to be added to all of them.
 */
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

namespace BattleTech.DataObjects {

  public sealed class AddRelativeStabilityMessageDataContract : pb::IMessage<AddRelativeStabilityMessageDataContract> {
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<AddRelativeStabilityMessageDataContract> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // The descriptor is looked up by its position in the shared DataObjectsReflection message
      // list, so this index must match that list's order.
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[203]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public AddRelativeStabilityMessageDataContract() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public AddRelativeStabilityMessageDataContract(AddRelativeStabilityMessageDataContract other) : this() {
      messageIndex1_ = other.messageIndex1_;
      gUID1_ = other.gUID1_;
      amount1_ = other.amount1_;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public AddRelativeStabilityMessageDataContract Clone() {
      return new AddRelativeStabilityMessageDataContract(this);
    }

    public const int MessageIndex1FieldNumber = 1;
    private int messageIndex1_;
    [global::System.ObsoleteAttribute]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int MessageIndex1 {
      get { return messageIndex1_; }
      set {
        messageIndex1_ = value;
      }
    }

    public const int GUID1FieldNumber = 2;
    /// <summary>
    /// The field starts as "" and the setter throws ArgumentNullException on null, so the rest of
    /// the class reads GUID1.Length without a null test.
    /// </summary>
    private string gUID1_ = "";
    [global::System.ObsoleteAttribute]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string GUID1 {
      get { return gUID1_; }
      set {
        gUID1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    public const int Amount1FieldNumber = 3;
    private string amount1_ = "";
    [global::System.ObsoleteAttribute]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string Amount1 {
      get { return amount1_; }
      set {
        amount1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as AddRelativeStabilityMessageDataContract);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(AddRelativeStabilityMessageDataContract other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // Strings are compared with the string != operator, which is ordinal and case-sensitive, so
      // "a" and "A" count as different.
      if (MessageIndex1 != other.MessageIndex1) return false;
      if (GUID1 != other.GUID1) return false;
      if (Amount1 != other.Amount1) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      // The hash starts at 1 and XORs in only the fields that are not at their defaults, so an
      // all-default message hashes to 1. Equal messages get equal hashes because Equals compares
      // the same fields.
      int hash = 1;
      if (MessageIndex1 != 0) hash ^= MessageIndex1.GetHashCode();
      if (GUID1.Length != 0) hash ^= GUID1.GetHashCode();
      if (Amount1.Length != 0) hash ^= Amount1.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // Tag 8 is (1 << 3) | 0, meaning field 1 as a varint. A zero index is not written at all,
      // and a reader gets 0 for it anyway.
      if (MessageIndex1 != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(MessageIndex1);
      }
      if (GUID1.Length != 0) {
        // Tag 18 is (2 << 3) | 2, a length-delimited field: a length varint followed by the UTF-8
        // bytes. Tag 26 encodes field 3 the same way.
        output.WriteRawTag(18);
        output.WriteString(GUID1);
      }
      if (Amount1.Length != 0) {
        output.WriteRawTag(26);
        output.WriteString(Amount1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      // The result must match what WriteTo emits. Each tag costs 1 byte because the field numbers
      // are below 16. For example, MessageIndex1 = 300 adds 1 + 2 and GUID1 = "abc" adds 1 + 1 +
      // 3, for 8 in total. A negative index takes 10 varint bytes.
      int size = 0;
      if (MessageIndex1 != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(MessageIndex1);
      }
      if (GUID1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(GUID1);
      }
      if (Amount1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Amount1);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(AddRelativeStabilityMessageDataContract other) {
      // A null source leaves this message unchanged. Only non-default fields are copied, so a
      // merge can never set a field back to 0 or "".
      if (other == null) {
        return;
      }
      if (other.MessageIndex1 != 0) {
        MessageIndex1 = other.MessageIndex1;
      }
      if (other.GUID1.Length != 0) {
        GUID1 = other.GUID1;
      }
      if (other.Amount1.Length != 0) {
        Amount1 = other.Amount1;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // ReadTag returns 0 at the end of the input, which ends the loop. If a field appears twice,
      // the last value read wins.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // An unknown tag is skipped, not rejected. This includes a known field number arriving
            // with a different wire type, because the switch matches the whole tag.
            input.SkipLastField();
            break;
          case 8: {
            MessageIndex1 = input.ReadInt32();
            break;
          }
          case 18: {
            GUID1 = input.ReadString();
            break;
          }
          case 26: {
            Amount1 = input.ReadString();
            break;
          }
        }
      }
    }

    private static readonly pb::MessageParser<AddRelativeStabilityMessageDataContract> _parser = new pb::MessageParser<AddRelativeStabilityMessageDataContract>(() => new AddRelativeStabilityMessageDataContract());
  }

}

#endregion Designer generated code
