/*
 * Holds a single 32-bit integer, MessageIndex1, as a Google.Protobuf message and provides what the
 * runtime needs to carry it over the wire: a shared parser, a descriptor lookup, cloning, value
 * equality and hashing, and the size, write and read methods. CalculateSize and WriteTo both skip
 * the field when it is zero, so the reported size always matches the bytes written.
 * MergeFrom(CodedInputStream) reverses WriteTo.
 */
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
#pragma warning disable 1591, 0612, 3021
namespace BattleTech.DataObjects {
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed partial class CombatGameCreatedMessageDataContract : pb::IMessage<CombatGameCreatedMessageDataContract> {
    /// <summary>
    /// One parser is shared by all callers, and its factory gives each parse a fresh instance for
    /// MergeFrom(CodedInputStream) to fill.
    /// </summary>
    private static readonly pb::MessageParser<CombatGameCreatedMessageDataContract> _parser = new pb::MessageParser<CombatGameCreatedMessageDataContract>(() => new CombatGameCreatedMessageDataContract());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pb::MessageParser<CombatGameCreatedMessageDataContract> Parser { get { return _parser; } }
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pbr::MessageDescriptor Descriptor {
      // The descriptor is looked up by a hard-coded position in the reflection descriptor's
      // message list, so the index is right only while that list keeps its order.
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[530]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public CombatGameCreatedMessageDataContract() {
      // OnConstruction is a partial hook; if it has no implementation the call is dropped, and the
      // field keeps its default of 0.
      OnConstruction();
    }

    partial void OnConstruction();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public CombatGameCreatedMessageDataContract(CombatGameCreatedMessageDataContract other) : this() {
      // Copying the backing field is enough because an int has nothing to deep-copy.
      messageIndex1_ = other.messageIndex1_;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public CombatGameCreatedMessageDataContract Clone() {
      return new CombatGameCreatedMessageDataContract(this);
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

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override bool Equals(object other) {
      return Equals(other as CombatGameCreatedMessageDataContract);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool Equals(CombatGameCreatedMessageDataContract other) {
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
      // Zero is skipped, and int's GetHashCode returns the value itself, so MessageIndex1 = 5
      // gives 1 ^ 5 = 4 and 0 leaves 1.
      if (MessageIndex1 != 0) hash ^= MessageIndex1.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void WriteTo(pb::CodedOutputStream output) {
      // Zero is the proto3 default and is not written, so a zero index encodes as an empty message
      // and reads back as 0. Tag 8 is field 1 with the varint wire type (1 << 3 | 0).
      if (MessageIndex1 != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(MessageIndex1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int CalculateSize() {
      int size = 0;
      if (MessageIndex1 != 0) {
        // One tag byte plus the varint length of the value: 300 costs 1 + 2 = 3 bytes, and any
        // negative value costs 1 + 10 = 11 because int32 varints are sign-extended to 64 bits.
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(MessageIndex1);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void MergeFrom(CombatGameCreatedMessageDataContract other) {
      if (other == null) {
        return;
      }
      // Only a non-zero value overwrites, so a merge cannot reset this field to 0, and a null
      // argument changes nothing.
      if (other.MessageIndex1 != 0) {
        MessageIndex1 = other.MessageIndex1;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // ReadTag returns 0 at the end of the input, which ends the loop. If field 1 appears more
      // than once, each read overwrites the last, so the final value wins.
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            // Unknown tags are skipped instead of rejected, so input that carries extra fields
            // still parses.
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
