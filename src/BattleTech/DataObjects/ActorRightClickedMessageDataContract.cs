/*
 * Holds one message made of an integer index and three string identifiers, and converts it to and
 * from the protobuf binary wire format. Values come in through the property setters, through
 * MergeFrom on another instance, or through MergeFrom on a CodedInputStream. The static Parser
 * drives that last path after creating a fresh instance with its constructor lambda. WriteTo and
 * CalculateSize walk the same four fields in field-number order and skip any field still at its
 * default of 0 or an empty string, so the two must stay in step. Equality, hashing and merging
 * treat those same defaults as "not set".
 */
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace BattleTech.DataObjects {

  #region Messages
  public sealed class ActorRightClickedMessageDataContract : pb::IMessage<ActorRightClickedMessageDataContract> {
    /// <summary>
    /// Shared parser whose factory lambda creates a new empty instance for each parse, which
    /// MergeFrom(CodedInputStream) then fills.
    /// </summary>
    private static readonly pb::MessageParser<ActorRightClickedMessageDataContract> _parser = new pb::MessageParser<ActorRightClickedMessageDataContract>(() => new ActorRightClickedMessageDataContract());
    /// <summary>
    /// These field numbers build the wire tags as field number * 8 + wire type. Field 1 as a varint
    /// gives 8, and fields 2 to 4 as length-delimited strings give 18, 26 and 34.
    /// </summary>
    public const int MessageIndex1FieldNumber = 1;
    private int messageIndex1_;
    public const int ObjectGUID1FieldNumber = 2;
    public const int ActingObjectGuid1FieldNumber = 3;
    public const int AffectedObjectGuid1FieldNumber = 4;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<ActorRightClickedMessageDataContract> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Looks up the schema by its position in the reflection descriptor's message list. Index 283
      // must stay this type's place there, or reflection and ToString would use the wrong field
      // layout.
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[283]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ActorRightClickedMessageDataContract() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ActorRightClickedMessageDataContract(ActorRightClickedMessageDataContract other) : this() {
      // Copies all four fields. The strings can be shared because .NET strings are immutable, so
      // Clone still yields an independent message.
      messageIndex1_ = other.messageIndex1_;
      objectGUID1_ = other.objectGUID1_;
      actingObjectGuid1_ = other.actingObjectGuid1_;
      affectedObjectGuid1_ = other.affectedObjectGuid1_;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ActorRightClickedMessageDataContract Clone() {
      return new ActorRightClickedMessageDataContract(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int MessageIndex1 {
      get { return messageIndex1_; }
      set {
        messageIndex1_ = value;
      }
    }

    /// <summary>
    /// Strings start as empty rather than null. The not-null check in each setter keeps it that
    /// way, so the Length tests below never meet null.
    /// </summary>
    private string objectGUID1_ = "";
    /// <summary>Obsolete</summary>
    [global::System.ObsoleteAttribute]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string ObjectGUID1 {
      get { return objectGUID1_; }
      set {
        // Marked obsolete, yet still compared, hashed, written and read exactly like the other two
        // strings. A null value throws instead of being stored.
        objectGUID1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    private string actingObjectGuid1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string ActingObjectGuid1 {
      get { return actingObjectGuid1_; }
      set {
        actingObjectGuid1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    private string affectedObjectGuid1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string AffectedObjectGuid1 {
      get { return affectedObjectGuid1_; }
      set {
        affectedObjectGuid1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as ActorRightClickedMessageDataContract);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(ActorRightClickedMessageDataContract other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // Fields are compared by value in field order, and string != is an ordinal comparison.
      if (MessageIndex1 != other.MessageIndex1) return false;
      if (ObjectGUID1 != other.ObjectGUID1) return false;
      if (ActingObjectGuid1 != other.ActingObjectGuid1) return false;
      if (AffectedObjectGuid1 != other.AffectedObjectGuid1) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      // Starts at 1 and XORs in only non-default fields, so a field left at 0 or empty adds
      // nothing. For example, MessageIndex1 = 5 with all strings empty gives 1 ^ 5 = 4. Equal
      // messages get equal hashes because equal fields contribute equal values.
      int hash = 1;
      if (MessageIndex1 != 0) hash ^= MessageIndex1.GetHashCode();
      if (ObjectGUID1.Length != 0) hash ^= ObjectGUID1.GetHashCode();
      if (ActingObjectGuid1.Length != 0) hash ^= ActingObjectGuid1.GetHashCode();
      if (AffectedObjectGuid1.Length != 0) hash ^= AffectedObjectGuid1.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      // Renders the fields as JSON text for logs and debugging; this is not the wire format.
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // A field at its default is left out entirely, which a reader treats the same as absent.
      // Each present field is its tag byte followed by its value.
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

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      // Mirrors WriteTo field for field: one byte per tag plus the encoded value. MessageIndex1 =
      // 300 needs a two-byte varint, so it costs 3. A negative value takes 10 varint bytes, so it
      // costs 11. A string adds its length prefix and UTF-8 bytes, so "abc" costs 1 + 1 + 3 = 5.
      if (MessageIndex1 != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(MessageIndex1);
      }
      if (ObjectGUID1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(ObjectGUID1);
      }
      if (ActingObjectGuid1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(ActingObjectGuid1);
      }
      if (AffectedObjectGuid1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(AffectedObjectGuid1);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(ActorRightClickedMessageDataContract other) {
      // A null source is ignored rather than treated as an error.
      if (other == null) {
        return;
      }
      // Only non-default source values overwrite this instance, so merging can never reset a field
      // to 0 or empty.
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

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // ReadTag returns 0 at the end of input, which ends the loop. A field that appears twice
      // keeps the last value read.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          // Unknown tags are skipped and dropped, so re-serializing loses them. This includes a
          // known field number that arrives with a different wire type.
          default:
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
