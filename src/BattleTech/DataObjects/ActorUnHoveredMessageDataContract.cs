/*
 * Holds a protobuf message with one int32 and three string fields and converts it to and from the
 * protobuf wire format. WriteTo and CalculateSize emit or count only fields that differ from their
 * defaults (0 or empty), so the two must stay in step. MergeFrom(CodedInputStream) reads the same
 * tags back, and the static Parser creates an empty instance and fills it through that method.
 * Equals, GetHashCode, Clone and MergeFrom(other) all walk the same four fields, so a new field
 * has to be handled in every one of them.
 */
using System;
using System.Diagnostics;
using Google.Protobuf;
using Google.Protobuf.Collections;
using Google.Protobuf.Reflection;

namespace BattleTech.DataObjects {
  #region Messages
  public sealed class ActorUnHoveredMessageDataContract : IMessage<ActorUnHoveredMessageDataContract>, IEquatable<ActorUnHoveredMessageDataContract>, IDeepCloneable<ActorUnHoveredMessageDataContract> {
    /// <summary>
    /// One shared parser whose factory makes a fresh empty instance for each parse; the parser
    /// itself holds no per-message state.
    /// </summary>
    private static readonly MessageParser<ActorUnHoveredMessageDataContract> _parser = new MessageParser<ActorUnHoveredMessageDataContract>(() => new ActorUnHoveredMessageDataContract());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static MessageParser<ActorUnHoveredMessageDataContract> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static MessageDescriptor Descriptor {
      // The descriptor is looked up by its position in the MessageTypes list, so this index must
      // match where the message sits in that list.
      get { return DataObjectsReflection.Descriptor.MessageTypes[247]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    MessageDescriptor IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public ActorUnHoveredMessageDataContract() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public ActorUnHoveredMessageDataContract(ActorUnHoveredMessageDataContract other) : this() {
      // Strings are immutable in .NET, so copying the references gives a clone that later setter
      // calls on either object cannot affect.
      messageIndex1_ = other.messageIndex1_;
      objectGUID1_ = other.objectGUID1_;
      actingObjectGuid1_ = other.actingObjectGuid1_;
      affectedObjectGuid1_ = other.affectedObjectGuid1_;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public ActorUnHoveredMessageDataContract Clone() {
      return new ActorUnHoveredMessageDataContract(this);
    }

    /// <summary>
    /// Field numbers drive the wire tags used below: tag = (field number &lt;&lt; 3) | wire type,
    /// so field 1 as a varint (type 0) gives 8, and fields 2, 3 and 4 as length-delimited strings
    /// (type 2) give 18, 26 and 34.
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

    public const int ObjectGUID1FieldNumber = 2;
    /// <summary>
    /// String fields start as empty rather than null, which lets every .Length check below run
    /// without a null test.
    /// </summary>
    private string objectGUID1_ = "";
    /// <summary>
    /// Marked obsolete, so code that uses ObjectGUID1 gets a compiler warning; it still takes part
    /// in equality, hashing and serialization like the other fields.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.ObsoleteAttribute()]
    public string ObjectGUID1 {
      get { return objectGUID1_; }
      set {
        // Null is rejected by CheckNotNull with an ArgumentNullException, keeping the never-null
        // rule the Length checks depend on; assign "" to clear the field.
        objectGUID1_ = ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    public const int ActingObjectGuid1FieldNumber = 3;
    private string actingObjectGuid1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public string ActingObjectGuid1 {
      get { return actingObjectGuid1_; }
      set {
        actingObjectGuid1_ = ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    public const int AffectedObjectGuid1FieldNumber = 4;
    private string affectedObjectGuid1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public string AffectedObjectGuid1 {
      get { return affectedObjectGuid1_; }
      set {
        affectedObjectGuid1_ = ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override bool Equals(object other) {
      // An object of any other type becomes null through 'as' and therefore compares unequal.
      return Equals(other as ActorUnHoveredMessageDataContract);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool Equals(ActorUnHoveredMessageDataContract other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // String fields are compared with ==, which is ordinal and case-sensitive.
      if (MessageIndex1 != other.MessageIndex1) return false;
      if (ObjectGUID1 != other.ObjectGUID1) return false;
      if (ActingObjectGuid1 != other.ActingObjectGuid1) return false;
      if (AffectedObjectGuid1 != other.AffectedObjectGuid1) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override int GetHashCode() {
      // Default-valued fields add nothing, so an empty message hashes to 1; equal messages hold
      // equal values and so always get equal hashes.
      int hash = 1;
      if (MessageIndex1 != 0) hash ^= MessageIndex1.GetHashCode();
      if (ObjectGUID1.Length != 0) hash ^= ObjectGUID1.GetHashCode();
      if (ActingObjectGuid1.Length != 0) hash ^= ActingObjectGuid1.GetHashCode();
      if (AffectedObjectGuid1.Length != 0) hash ^= AffectedObjectGuid1.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override string ToString() {
      return JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void WriteTo(CodedOutputStream output) {
      // A zero or empty field writes no bytes, so after a round trip it cannot be told apart from
      // a field that was never set.
      if (MessageIndex1 != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(MessageIndex1);
      }
      if (ObjectGUID1.Length != 0) {
        output.WriteRawTag(18);
        output.WriteString(ObjectGUID1);
      }
      if (ActingObjectGuid1.Length != 0) {
        output.WriteRawTag(26);
        output.WriteString(ActingObjectGuid1);
      }
      if (AffectedObjectGuid1.Length != 0) {
        output.WriteRawTag(34);
        output.WriteString(AffectedObjectGuid1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int CalculateSize() {
      // Must count exactly the bytes WriteTo emits, using the same default checks, because a
      // buffer sized from this total has to fit the written output.
      int size = 0;
      if (MessageIndex1 != 0) {
        // One tag byte plus the varint: 5 gives 1 + 1 = 2, 300 gives 1 + 2 = 3, and a negative
        // value is sign-extended to 10 bytes, giving 11.
        size += 1 + CodedOutputStream.ComputeInt32Size(MessageIndex1);
      }
      if (ObjectGUID1.Length != 0) {
        // ComputeStringSize counts the length prefix plus the UTF-8 bytes, so "abc" gives 1 + (1 +
        // 3) = 5.
        size += 1 + CodedOutputStream.ComputeStringSize(ObjectGUID1);
      }
      if (ActingObjectGuid1.Length != 0) {
        size += 1 + CodedOutputStream.ComputeStringSize(ActingObjectGuid1);
      }
      if (AffectedObjectGuid1.Length != 0) {
        size += 1 + CodedOutputStream.ComputeStringSize(AffectedObjectGuid1);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void MergeFrom(ActorUnHoveredMessageDataContract other) {
      // A null source is ignored instead of throwing.
      if (other == null) {
        return;
      }
      // Only non-default source values overwrite, so a merge can never reset a field here to 0 or
      // ""; assign the property directly for that.
      if (other.MessageIndex1 != 0) {
        MessageIndex1 = other.MessageIndex1;
      }
      if (other.ObjectGUID1.Length != 0) {
        ObjectGUID1 = other.ObjectGUID1;
      }
      if (other.ActingObjectGuid1.Length != 0) {
        ActingObjectGuid1 = other.ActingObjectGuid1;
      }
      if (other.AffectedObjectGuid1.Length != 0) {
        AffectedObjectGuid1 = other.AffectedObjectGuid1;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void MergeFrom(CodedInputStream input) {
      uint tag;
      // ReadTag returns 0 at the end of the input, which ends the loop; a tag that appears twice
      // just overwrites, so the last value wins.
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            // Tags this class does not know are skipped, and their data is dropped because no
            // unknown-field store is kept.
            input.SkipLastField();
            break;
          case 8: {
            MessageIndex1 = input.ReadInt32();
            break;
          }
          case 18: {
            ObjectGUID1 = input.ReadString();
            break;
          }
          case 26: {
            ActingObjectGuid1 = input.ReadString();
            break;
          }
          case 34: {
            AffectedObjectGuid1 = input.ReadString();
            break;
          }
        }
      }
    }

  }

  #endregion

}
