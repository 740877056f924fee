/*
 * Stores a single int, MessageIndex1, and reads and writes it in Protocol Buffers form through the
 * Google.Protobuf IMessage interface. The static Parser hands out empty instances for
 * MergeFrom(CodedInputStream) to fill. Equals, GetHashCode, Clone and both MergeFrom overloads all
 * work on that one field. WriteTo, CalculateSize and MergeFrom(other) treat zero as unset.
 */
using System;
using System.Diagnostics;
using Google.Protobuf;
namespace BattleTech.DataObjects {
  public sealed class DataManagerAsyncLoadCompleteMessageDataContract : IMessage<DataManagerAsyncLoadCompleteMessageDataContract>, IDeepCloneable<DataManagerAsyncLoadCompleteMessageDataContract> {
    [DebuggerNonUserCode]
    public static MessageParser<DataManagerAsyncLoadCompleteMessageDataContract> Parser { get { return _parser; } }
    /// <summary>
    /// The factory runs once per parse, so every parsed message starts with MessageIndex1 at 0.
    /// </summary>
    private static readonly MessageParser<DataManagerAsyncLoadCompleteMessageDataContract> _parser = new MessageParser<DataManagerAsyncLoadCompleteMessageDataContract>(() => new DataManagerAsyncLoadCompleteMessageDataContract());

    [DebuggerNonUserCode]
    public static Google.Protobuf.Reflection.MessageDescriptor Descriptor {
      // The entry is fetched by fixed position in the DataObjectsReflection message list, and that
      // position has to match this type's place in the list.
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[216]; }
    }

    [DebuggerNonUserCode]
    Google.Protobuf.Reflection.MessageDescriptor IMessage.Descriptor {
      get { return Descriptor; }
    }
        public const int MessageIndex1FieldNumber = 1;
        private int messageIndex1_;
        [DebuggerNonUserCode]
        public DataManagerAsyncLoadCompleteMessageDataContract() {
        }

    [DebuggerNonUserCode]
    public DataManagerAsyncLoadCompleteMessageDataContract(DataManagerAsyncLoadCompleteMessageDataContract other) : this() {
      messageIndex1_ = other.messageIndex1_;
    }

    [DebuggerNonUserCode]
    public DataManagerAsyncLoadCompleteMessageDataContract Clone() {
      return new DataManagerAsyncLoadCompleteMessageDataContract(this);
    }

    /// <summary>
    /// The property is marked Obsolete, yet equality, hashing, serialization and merging still read
    /// and write the field through it.
    /// </summary>
    [Obsolete]
    [DebuggerNonUserCode]
    public int MessageIndex1 {
      get { return messageIndex1_; }
      set {
        messageIndex1_ = value;
      }
    }

    [DebuggerNonUserCode]
    public override bool Equals(object other) {
      return Equals(other as DataManagerAsyncLoadCompleteMessageDataContract);
    }

    [DebuggerNonUserCode]
    public bool Equals(DataManagerAsyncLoadCompleteMessageDataContract other) {
      // A null argument is never equal. The object overload also arrives here with null when the
      // other value is of a different type.
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (MessageIndex1 != other.MessageIndex1) return false;
      return true;
    }

    [DebuggerNonUserCode]
    public override int GetHashCode() {
      int hash = 1;
      if (MessageIndex1 != 0) hash ^= MessageIndex1.GetHashCode();
      return hash;
    }

    [DebuggerNonUserCode]
    public override string ToString() {
      return Google.Protobuf.JsonFormatter.ToDiagnosticString(this);
    }

    [DebuggerNonUserCode]
    public void WriteTo(Google.Protobuf.CodedOutputStream output) {
      if (MessageIndex1 != 0) {
        // Tag 8 encodes field number 1 with varint wire type 0; a zero value writes nothing at
        // all.
        output.WriteRawTag(8);
        output.WriteInt32(MessageIndex1);
      }
    }

    [DebuggerNonUserCode]
    public int CalculateSize() {
      int size = 0;
      if (MessageIndex1 != 0) {
        // A value of 1 fits in one varint byte, giving a total of 2 with the tag byte.
        size += 1 + CodedOutputStream.ComputeInt32Size(MessageIndex1);
      }
      return size;
    }

    [DebuggerNonUserCode]
    public void MergeFrom(DataManagerAsyncLoadCompleteMessageDataContract other) {
      if (other == null) {
        return;
      }
      // Zero in the source is skipped, so a merge can overwrite the value but can never reset it
      // to 0.
      if (other.MessageIndex1 != 0) {
        MessageIndex1 = other.MessageIndex1;
      }
    }

    [DebuggerNonUserCode]
    public void MergeFrom(Google.Protobuf.CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Fields other than number 1 are skipped rather than rejected, so input carrying extra
            // fields still parses.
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
