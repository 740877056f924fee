/*
 * Carries a single int32, MessageIndex1, as a protobuf message. It is parsed through Parser and
 * MergeFrom(CodedInputStream) and serialized through WriteTo and CalculateSize. It also supports
 * value equality, hashing, cloning and merging. Zero is the unset value: it is not written, not
 * hashed, and a merge from a zero source keeps the current value.
 */
using pb = global::Google.Protobuf;
using pbr = global::Google.Protobuf.Reflection;

namespace BattleTech.DataObjects {

  /// <summary>Message announcing that key bindings were updated.</summary>
  public sealed class KeyBindingsUpdatedMessageDataContract : pb::IMessage<KeyBindingsUpdatedMessageDataContract> {
    /// <summary>Field number for the "MessageIndex" field.</summary>
    public const int MessageIndex1FieldNumber = 1;
    /// <summary>
    /// Zero by default; there is no separate presence flag, so an explicit zero is
    /// indistinguishable from unset.
    /// </summary>
    private int messageIndex1_;

    private static readonly pb::MessageParser<KeyBindingsUpdatedMessageDataContract> _parser = new pb::MessageParser<KeyBindingsUpdatedMessageDataContract>(() => new KeyBindingsUpdatedMessageDataContract());

    /// <summary>Parser for this message type.</summary>
    public static pb::MessageParser<KeyBindingsUpdatedMessageDataContract> Parser {
      get { return _parser; }
    }

    /// <summary>Descriptor for this message type.</summary>
    public static pbr::MessageDescriptor Descriptor {
      get { return DataObjectsReflection.Descriptor.MessageTypes[610]; }
    }

    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    /// <summary>Empty constructor used by the parser.</summary>
    public KeyBindingsUpdatedMessageDataContract() {
    }

    /// <summary>
    /// Copy constructor to implement deep copying in Clone().
    /// </summary>
    /// <param name="other">The other object being copied.</param>
    public KeyBindingsUpdatedMessageDataContract(KeyBindingsUpdatedMessageDataContract other) : this() {
      // Copying the int is a full copy, since the message has no reference fields.
      messageIndex1_ = other.messageIndex1_;
    }

    /// <summary>
    /// Creates a deep clone of this object.
    /// </summary>
    /// <returns>A deep clone of this object.</returns>
    public KeyBindingsUpdatedMessageDataContract Clone() {
      return new KeyBindingsUpdatedMessageDataContract(this);
    }

    public int MessageIndex1 {
      get { return messageIndex1_; }
      set {
        messageIndex1_ = value;
      }
    }

    /// <inheritdoc />
    public override bool Equals(object other) {
      return Equals(other as KeyBindingsUpdatedMessageDataContract);
    }

    /// <inheritdoc />
    public bool Equals(KeyBindingsUpdatedMessageDataContract other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (MessageIndex1 != other.MessageIndex1) return false;
      return true;
    }

    /// <inheritdoc />
    public override int GetHashCode() {
      int hash = 1;
      // Zero is skipped so a default instance hashes to 1, matching Equals.
      if (MessageIndex1 != 0) hash ^= MessageIndex1.GetHashCode();
      return hash;
    }

    /// <inheritdoc />
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    /// <inheritdoc />
    public void WriteTo(pb::CodedOutputStream output) {
      if (MessageIndex1 != 0) {
        // Tag 8 is field 1 with wire type 0 (varint).
        output.WriteRawTag(8);
        // Negative values are sign-extended and take ten bytes on the wire.
        output.WriteInt32(MessageIndex1);
      }
    }

    /// <inheritdoc />
    public int CalculateSize() {
      int size = 0;
      if (MessageIndex1 != 0) {
        // Varint size depends on the value: 5 gives 1 + 1 = 2 bytes, 300 gives 1 + 2 = 3, and -1
        // gives 1 + 10 = 11.
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(MessageIndex1);
      }
      return size;
    }

    /// <inheritdoc />
    public void MergeFrom(KeyBindingsUpdatedMessageDataContract other) {
      if (other == null) {
        return;
      }
      // A merge cannot reset the index to zero, since zero in the source is treated as unset.
      if (other.MessageIndex1 != 0) {
        MessageIndex1 = other.MessageIndex1;
      }
    }

    /// <inheritdoc />
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Unrecognised tags are skipped and discarded.
            input.SkipLastField();
            break;
          case 8: {
            // The last occurrence of field 1 in the stream wins.
            MessageIndex1 = input.ReadInt32();
            break;
          }
        }
      }
    }

  }

}
