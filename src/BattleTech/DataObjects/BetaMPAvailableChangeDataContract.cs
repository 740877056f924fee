/*
 * Wraps one int32, MessageIndex1, as a protobuf message that is parsed from and written to the
 * binary format. Zero is the default and is never written. WriteTo and CalculateSize skip it under
 * the same test, so their sizes agree, and MergeFrom(CodedInputStream) reads tag 8 back into the
 * property while skipping any other tag.
 */
using pb = global::Google.Protobuf;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;

#region Messages
namespace BattleTech.DataObjects {
  public sealed class BetaMPAvailableChangeDataContract : pb::IMessage<BetaMPAvailableChangeDataContract> {
    private static readonly pb::MessageParser<BetaMPAvailableChangeDataContract> _parser = new pb::MessageParser<BetaMPAvailableChangeDataContract>(() => new BetaMPAvailableChangeDataContract());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<BetaMPAvailableChangeDataContract> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Reads this message's schema from the reflection descriptor by position, so the index has
      // to follow the order of messages there.
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[358]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public BetaMPAvailableChangeDataContract() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public BetaMPAvailableChangeDataContract(BetaMPAvailableChangeDataContract other) : this() {
      // Copies the single int, so the clone is fully independent of the source.
      messageIndex1_ = other.messageIndex1_;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public BetaMPAvailableChangeDataContract Clone() {
      return new BetaMPAvailableChangeDataContract(this);
    }

    public const int MessageIndex1FieldNumber = 1;
    private int messageIndex1_;
    /// <summary>
    /// Code that reads or sets this property gets an obsolete-member warning from the compiler, but
    /// the value is still stored, compared and serialized as normal.
    /// </summary>
    [global::System.ObsoleteAttribute()]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int MessageIndex1 {
      get { return messageIndex1_; }
      set {
        messageIndex1_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as BetaMPAvailableChangeDataContract);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(BetaMPAvailableChangeDataContract other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (MessageIndex1 != other.MessageIndex1) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      // A zero value leaves the hash at 1, the same as a new instance, which matches Equals
      // treating them as equal.
      if (MessageIndex1 != 0) hash ^= MessageIndex1.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (MessageIndex1 != 0) {
        // Tag 8 means field 1 with wire type 0 (varint). For example, a value of 5 is written as
        // the bytes 8, 5.
        output.WriteRawTag(8);
        output.WriteInt32(MessageIndex1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (MessageIndex1 != 0) {
        // A one-byte tag plus the varint length of the value; negative values take ten varint
        // bytes.
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(MessageIndex1);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(BetaMPAvailableChangeDataContract other) {
      if (other == null) {
        return;
      }
      // Copies the value only when it is nonzero, so a merge cannot clear the field back to 0.
      if (other.MessageIndex1 != 0) {
        MessageIndex1 = other.MessageIndex1;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Any tag other than 8 is skipped and its data discarded.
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
}
#endregion
