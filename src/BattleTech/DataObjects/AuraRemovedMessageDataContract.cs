/*
 * Wraps one int32 field, MessageIndex1, in a protobuf message laid out like the aura-added message
 * but bound to its own descriptor. Values come in through the stream MergeFrom, which the static
 * Parser runs on fresh instances, and go out through WriteTo, whose byte count CalculateSize
 * predicts. A field value of 0 is the default and behaves as absent in writing, sizing, merging
 * and hashing.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace BattleTech.DataObjects {

  /// <summary>
  /// AuraRemovedMessageDataContract
  /// </summary>
  public sealed class AuraRemovedMessageDataContract : pb::IMessage<AuraRemovedMessageDataContract> {
    private static readonly pb::MessageParser<AuraRemovedMessageDataContract> _parser = new pb::MessageParser<AuraRemovedMessageDataContract>(() => new AuraRemovedMessageDataContract());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<AuraRemovedMessageDataContract> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Resolved by index into the message list of the shared reflection descriptor; that index
      // ties this class to its schema entry and differs from the neighbouring messages' indices.
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[666]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public AuraRemovedMessageDataContract() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public AuraRemovedMessageDataContract(AuraRemovedMessageDataContract other) : this() {
      // The backing field is copied directly; with a single int field, Clone yields a fully
      // independent instance.
      messageIndex1_ = other.messageIndex1_;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public AuraRemovedMessageDataContract Clone() {
      return new AuraRemovedMessageDataContract(this);
    }

    /// <summary>Field number for the "messageIndex1" field.</summary>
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
      return Equals(other as AuraRemovedMessageDataContract);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(AuraRemovedMessageDataContract other) {
      // A null argument, or an object of another type after the object overload's as cast, returns
      // false; the same reference returns true without comparing fields.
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
      if (MessageIndex1 != 0) hash ^= MessageIndex1.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      // Produces the JSON form of the message for debugging and logging, not for data exchange.
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (MessageIndex1 != 0) {
        // Written only when nonzero, so an instance at its default serializes to zero bytes,
        // matching CalculateSize returning 0.
        output.WriteRawTag(8);
        output.WriteInt32(MessageIndex1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (MessageIndex1 != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(MessageIndex1);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(AuraRemovedMessageDataContract other) {
      if (other == null) {
        return;
      }
      // Copies the source value only when it is nonzero, so a zero in other leaves this instance
      // unchanged.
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
            input.SkipLastField();
            break;
          // Case 8 matches field 1 sent as a varint; if the tag appears more than once in the
          // stream, each read overwrites the previous one, so the last value wins.
          case 8: {
            MessageIndex1 = input.ReadInt32();
            break;
          }
        }
      }
    }

  }

}

#endregion Designer generated code
