/*
 * Wraps a single int32 field, MessageIndex1, as a protobuf message and converts it to and from the
 * wire format. When MessageIndex1 is zero nothing is written, so an encoded default message is
 * zero bytes long and decodes back to zero. Equals, GetHashCode, WriteTo, CalculateSize and both
 * MergeFrom overloads all read that one field.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace BattleTech.DataObjects {

  #region Messages
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public sealed class LanguageChangedMessageDataContract : pb::IMessage<LanguageChangedMessageDataContract> {
    /// <summary>
    /// The parser is shared, and each parse starts from a new instance made by the lambda.
    /// </summary>
    private static readonly pb::MessageParser<LanguageChangedMessageDataContract> _parser = new pb::MessageParser<LanguageChangedMessageDataContract>(() => new LanguageChangedMessageDataContract());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<LanguageChangedMessageDataContract> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // The constant index picks this message's descriptor out of DataObjectsReflection's list.
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[651]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public LanguageChangedMessageDataContract() {
    }
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public LanguageChangedMessageDataContract(LanguageChangedMessageDataContract other) : this() {
      messageIndex1_ = other.messageIndex1_;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public LanguageChangedMessageDataContract Clone() {
      return new LanguageChangedMessageDataContract(this);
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

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as LanguageChangedMessageDataContract);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(LanguageChangedMessageDataContract other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // Plain value comparison. The reference checks above only settle the null and same-instance
      // cases.
      if (MessageIndex1 != other.MessageIndex1) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      // Seeds the hash with 1 and XORs in the field only when it is non-zero. For example,
      // MessageIndex1 = 7 gives 1 ^ 7 = 6, and zero leaves 1.
      int hash = 1;
      if (MessageIndex1 != 0) hash ^= MessageIndex1.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    /// <summary>
    /// Tag 8 is field 1 with wire type 0 (varint): (1 &lt;&lt; 3) | 0. The value follows as a
    /// varint.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (MessageIndex1 != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(MessageIndex1);
      }
    }

    /// <summary>
    /// One tag byte plus the varint length. For example, 5 gives 1 + 1 = 2, 200 gives 1 + 2 = 3,
    /// and any negative value gives 1 + 10 = 11.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (MessageIndex1 != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(MessageIndex1);
      }
      return size;
    }

    /// <summary>
    /// Takes other's value only when it is non-zero, so merging can never reset this field to 0. A
    /// null other changes nothing.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(LanguageChangedMessageDataContract other) {
      if (other == null) {
        return;
      }
      if (other.MessageIndex1 != 0) {
        MessageIndex1 = other.MessageIndex1;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      // Reads tags until 0 marks the end of input. If tag 8 appears more than once, the last value
      // is kept.
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            // Skips tags it does not recognise instead of failing.
            input.SkipLastField();
            break;
          case 8: {
            MessageIndex1 = input.ReadInt32();
            break;
          }
        }
      }
    }
  }

  #endregion

}

#endregion Designer generated code
