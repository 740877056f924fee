/*
 * Holds a single integer field, MessageIndex1, and serializes, parses, compares and copies it
 * under the Google.Protobuf IMessage and IDeepCloneable contracts. Parser creates blank instances
 * that MergeFrom(CodedInputStream) populates tag by tag. A zero value is treated as absent: it is
 * not written, adds no bytes in CalculateSize, and is not copied by MergeFrom(other).
 */
using System;
using System.Diagnostics;
using Google.Protobuf;
namespace BattleTech.DataObjects {
  public sealed class DataManagerRequestCompleteMessageDataContract : IMessage<DataManagerRequestCompleteMessageDataContract>, IDeepCloneable<DataManagerRequestCompleteMessageDataContract> {
    [DebuggerNonUserCode]
    public static MessageParser<DataManagerRequestCompleteMessageDataContract> Parser { get { return _parser; } }
    /// <summary>
    /// The factory is called for each parse, so parsed messages never share an instance.
    /// </summary>
    private static readonly MessageParser<DataManagerRequestCompleteMessageDataContract> _parser = new MessageParser<DataManagerRequestCompleteMessageDataContract>(() => new DataManagerRequestCompleteMessageDataContract());

    [DebuggerNonUserCode]
    public static Google.Protobuf.Reflection.MessageDescriptor Descriptor {
      // Fetches this type's descriptor from a fixed slot of DataObjectsReflection's message list;
      // the slot number must match this message's position there.
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[217]; }
    }

    [DebuggerNonUserCode]
    Google.Protobuf.Reflection.MessageDescriptor IMessage.Descriptor {
      get { return Descriptor; }
    }
        public const int MessageIndex1FieldNumber = 1;
        private int messageIndex1_;
        [DebuggerNonUserCode]
        public DataManagerRequestCompleteMessageDataContract() {
        }

    [DebuggerNonUserCode]
    public DataManagerRequestCompleteMessageDataContract(DataManagerRequestCompleteMessageDataContract other) : this() {
      // Only one value-type field exists, so this single assignment completes the deep copy that
      // Clone returns.
      messageIndex1_ = other.messageIndex1_;
    }

    [DebuggerNonUserCode]
    public DataManagerRequestCompleteMessageDataContract Clone() {
      return new DataManagerRequestCompleteMessageDataContract(this);
    }

    /// <summary>
    /// Despite the Obsolete mark, the getter and setter remain the only path the other members use
    /// to reach the field.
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
      return Equals(other as DataManagerRequestCompleteMessageDataContract);
    }

    [DebuggerNonUserCode]
    public bool Equals(DataManagerRequestCompleteMessageDataContract other) {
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
      // When the value is non-zero it is XORed with the start value 1, so 6 yields 1 ^ 6 = 7; zero
      // yields 1.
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
        // Tag 8 is field number 1 with wire type 0 (varint).
        output.WriteRawTag(8);
        output.WriteInt32(MessageIndex1);
      }
    }

    [DebuggerNonUserCode]
    public int CalculateSize() {
      int size = 0;
      if (MessageIndex1 != 0) {
        // For example, a value of -1 is sign-extended to a ten-byte varint, so this adds 11.
        size += 1 + CodedOutputStream.ComputeInt32Size(MessageIndex1);
      }
      return size;
    }

    [DebuggerNonUserCode]
    public void MergeFrom(DataManagerRequestCompleteMessageDataContract other) {
      if (other == null) {
        return;
      }
      // The merge copies only a non-zero source value, so it overwrites but never clears.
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
            // Unrecognized fields are discarded, so data carrying extra fields still reads
            // cleanly.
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
