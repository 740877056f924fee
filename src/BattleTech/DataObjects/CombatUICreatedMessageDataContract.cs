/*
 * Holds a single 32-bit integer, MessageIndex1, as a protocol buffer message and converts it to
 * and from the binary wire format with Google.Protobuf. Writing goes through CalculateSize and
 * WriteTo, while reading goes through Parser, which builds an empty instance and fills it with
 * MergeFrom(CodedInputStream). A zero value is treated as absent throughout: it is not written,
 * not counted in the size, not hashed and not copied by MergeFrom, so a message holding zero
 * serializes to zero bytes.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace BattleTech.DataObjects {

  #region Messages
  public sealed class CombatUICreatedMessageDataContract : pb::IMessage<CombatUICreatedMessageDataContract> {
    /// <summary>
    /// The factory gives the parser a fresh empty instance, which it then fills from the input
    /// stream.
    /// </summary>
    private static readonly pb::MessageParser<CombatUICreatedMessageDataContract> _parser = new pb::MessageParser<CombatUICreatedMessageDataContract>(() => new CombatUICreatedMessageDataContract());

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<CombatUICreatedMessageDataContract> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // The descriptor is looked up by position in the shared reflection data, so this index must
      // match this message's place in that list.
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[492]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public CombatUICreatedMessageDataContract() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public CombatUICreatedMessageDataContract(CombatUICreatedMessageDataContract other) : this() {
      // The only field is a value type, so the copy shares no state with the original, which is
      // what Clone relies on.
      messageIndex1_ = other.messageIndex1_;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public CombatUICreatedMessageDataContract Clone() {
      return new CombatUICreatedMessageDataContract(this);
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
      return Equals(other as CombatUICreatedMessageDataContract);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(CombatUICreatedMessageDataContract other) {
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
      // Int32.GetHashCode returns the value itself, so MessageIndex1 = 6 gives 1 ^ 6 = 7, and a
      // zero leaves the hash at 1.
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
        // Tag 8 is field number 1 shifted left by three with wire type 0 (varint), the same value
        // MergeFrom(CodedInputStream) matches.
        output.WriteRawTag(8);
        output.WriteInt32(MessageIndex1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (MessageIndex1 != 0) {
        // One byte for the tag plus the varint length, so 300 takes 1 + 2 = 3 bytes and a negative
        // value takes 1 + 10.
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(MessageIndex1);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(CombatUICreatedMessageDataContract other) {
      if (other == null) {
        return;
      }
      // Since zero counts as unset, merging a message whose value is zero leaves this one
      // unchanged.
      if (other.MessageIndex1 != 0) {
        MessageIndex1 = other.MessageIndex1;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // ReadTag returns 0 at the end of the input, which ends the loop; fields with any other tag
      // are skipped and not kept.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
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
