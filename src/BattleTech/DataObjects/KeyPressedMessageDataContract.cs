/*
 * Holds a protobuf message with one int32 field, MessageIndex1, and serializes it to and parses it
 * from the wire format. The field is written under tag 8 only when nonzero, CalculateSize must
 * report exactly those bytes, and MergeFrom(CodedInputStream) decodes them. The static Parser
 * creates a blank instance for each parse and fills it via MergeFrom; equality, hashing, cloning
 * and object merging all cover that single field.
 */
using System;
using System.Diagnostics;
using Google.Protobuf;
using Google.Protobuf.Collections;
using Google.Protobuf.Reflection;

namespace BattleTech.DataObjects {
  #region Messages
  public sealed class KeyPressedMessageDataContract : IMessage<KeyPressedMessageDataContract>, IEquatable<KeyPressedMessageDataContract>, IDeepCloneable<KeyPressedMessageDataContract> {
    private static readonly MessageParser<KeyPressedMessageDataContract> _parser = new MessageParser<KeyPressedMessageDataContract>(() => new KeyPressedMessageDataContract());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static MessageParser<KeyPressedMessageDataContract> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static MessageDescriptor Descriptor {
      // The descriptor comes from a fixed index into MessageTypes, which has to stay aligned with
      // this message's place in that list.
      get { return DataObjectsReflection.Descriptor.MessageTypes[249]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    MessageDescriptor IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public KeyPressedMessageDataContract() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public KeyPressedMessageDataContract(KeyPressedMessageDataContract other) : this() {
      // Only an int is copied, so the clone shares nothing with the original.
      messageIndex1_ = other.messageIndex1_;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public KeyPressedMessageDataContract Clone() {
      return new KeyPressedMessageDataContract(this);
    }

    /// <summary>
    /// Combined with varint wire type 0, field number 1 gives the tag 8 used in WriteTo and
    /// MergeFrom.
    /// </summary>
    public const int MessageIndex1FieldNumber = 1;
    private int messageIndex1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int MessageIndex1 {
      get { return messageIndex1_; }
      set {
        messageIndex1_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override bool Equals(object other) {
      // Passing something that is not this type produces null through 'as' and thus false.
      return Equals(other as KeyPressedMessageDataContract);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool Equals(KeyPressedMessageDataContract other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (MessageIndex1 != other.MessageIndex1) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override int GetHashCode() {
      int hash = 1;
      // The field only affects the hash when nonzero, so a default instance hashes to 1,
      // consistent with Equals.
      if (MessageIndex1 != 0) hash ^= MessageIndex1.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override string ToString() {
      return JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void WriteTo(CodedOutputStream output) {
      // The default 0 is omitted, so such an instance writes no bytes at all.
      if (MessageIndex1 != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(MessageIndex1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int CalculateSize() {
      int size = 0;
      if (MessageIndex1 != 0) {
        // One tag byte plus the varint: 1 yields 2, 128 yields 3, and a negative value yields 11
        // because it is sign-extended to 10 bytes.
        size += 1 + CodedOutputStream.ComputeInt32Size(MessageIndex1);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void MergeFrom(KeyPressedMessageDataContract other) {
      if (other == null) {
        return;
      }
      // A zero source value is ignored, so merging never clears a value set here.
      if (other.MessageIndex1 != 0) {
        MessageIndex1 = other.MessageIndex1;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void MergeFrom(CodedInputStream input) {
      uint tag;
      // The loop ends when ReadTag returns 0 at end of input; a duplicated tag 8 leaves the last
      // value read.
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            // Every other tag is skipped and not kept.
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
