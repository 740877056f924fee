/*
 * Carries four fields as a protobuf message: the int32 values MessageIndex1 and CurrentPips1 and
 * the strings ActingObjectGuid1 and AffectedObjectGuid1. Strings start empty and their setters
 * reject null, so every Length test below runs without a null check. The stream MergeFrom, which
 * the static Parser runs on new instances, accepts fields in any order, while WriteTo emits them
 * in field-number order and CalculateSize mirrors WriteTo field for field. Zero and the empty
 * string are defaults and are left out of output, merges and the hash.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace BattleTech.DataObjects {

  /// <summary>
  /// StealthChangedMessage
  /// </summary>
  public sealed class StealthChangedMessageDataContract : pb::IMessage<StealthChangedMessageDataContract> {
    private static readonly pb::MessageParser<StealthChangedMessageDataContract> _parser = new pb::MessageParser<StealthChangedMessageDataContract>(() => new StealthChangedMessageDataContract());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<StealthChangedMessageDataContract> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[664]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public StealthChangedMessageDataContract() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public StealthChangedMessageDataContract(StealthChangedMessageDataContract other) : this() {
      // All four fields are ints or strings, and strings are immutable, so copying the backing
      // fields gives an independent copy.
      messageIndex1_ = other.messageIndex1_;
      currentPips1_ = other.currentPips1_;
      actingObjectGuid1_ = other.actingObjectGuid1_;
      affectedObjectGuid1_ = other.affectedObjectGuid1_;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public StealthChangedMessageDataContract Clone() {
      return new StealthChangedMessageDataContract(this);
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

    /// <summary>Field number for the "currentPips1" field.</summary>
    public const int CurrentPips1FieldNumber = 2;
    private int currentPips1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CurrentPips1 {
      get { return currentPips1_; }
      set {
        currentPips1_ = value;
      }
    }

    /// <summary>Field number for the "actingObjectGuid1" field.</summary>
    public const int ActingObjectGuid1FieldNumber = 3;
    /// <summary>
    /// Starts as the empty string rather than null; empty is the default, so an unset value reads
    /// as empty.
    /// </summary>
    private string actingObjectGuid1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string ActingObjectGuid1 {
      get { return actingObjectGuid1_; }
      set {
        // ProtoPreconditions.CheckNotNull throws ArgumentNullException for null, keeping the
        // non-null invariant that Equals, GetHashCode and WriteTo rely on.
        actingObjectGuid1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "affectedObjectGuid1" field.</summary>
    public const int AffectedObjectGuid1FieldNumber = 4;
    private string affectedObjectGuid1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string AffectedObjectGuid1 {
      get { return affectedObjectGuid1_; }
      set {
        // The same non-null rule as ActingObjectGuid1 applies; assign an empty string to mark the
        // field unset.
        affectedObjectGuid1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as StealthChangedMessageDataContract);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(StealthChangedMessageDataContract other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (MessageIndex1 != other.MessageIndex1) return false;
      if (CurrentPips1 != other.CurrentPips1) return false;
      // String != compares content ordinally, not references, so two separately read but equal
      // strings match.
      if (ActingObjectGuid1 != other.ActingObjectGuid1) return false;
      if (AffectedObjectGuid1 != other.AffectedObjectGuid1) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      if (MessageIndex1 != 0) hash ^= MessageIndex1.GetHashCode();
      if (CurrentPips1 != 0) hash ^= CurrentPips1.GetHashCode();
      // Strings are tested by Length instead of against null, which the checked setters make safe.
      if (ActingObjectGuid1.Length != 0) hash ^= ActingObjectGuid1.GetHashCode();
      if (AffectedObjectGuid1.Length != 0) hash ^= AffectedObjectGuid1.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (MessageIndex1 != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(MessageIndex1);
      }
      // Fields are written in ascending field-number order; tag 16 is field 2 as a varint.
      if (CurrentPips1 != 0) {
        output.WriteRawTag(16);
        output.WriteInt32(CurrentPips1);
      }
      if (ActingObjectGuid1.Length != 0) {
        // Tag 26 is field 3 with wire type 2: WriteString writes the UTF-8 byte length and then
        // the bytes.
        output.WriteRawTag(26);
        output.WriteString(ActingObjectGuid1);
      }
      if (AffectedObjectGuid1.Length != 0) {
        // Tag 34 is field 4, also length-delimited.
        output.WriteRawTag(34);
        output.WriteString(AffectedObjectGuid1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (MessageIndex1 != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(MessageIndex1);
      }
      if (CurrentPips1 != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(CurrentPips1);
      }
      if (ActingObjectGuid1.Length != 0) {
        // Tag byte plus length prefix plus UTF-8 bytes: a 36-character ASCII value costs 1 + (1 +
        // 36) = 38 bytes.
        size += 1 + pb::CodedOutputStream.ComputeStringSize(ActingObjectGuid1);
      }
      if (AffectedObjectGuid1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(AffectedObjectGuid1);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(StealthChangedMessageDataContract other) {
      if (other == null) {
        return;
      }
      if (other.MessageIndex1 != 0) {
        MessageIndex1 = other.MessageIndex1;
      }
      if (other.CurrentPips1 != 0) {
        CurrentPips1 = other.CurrentPips1;
      }
      // An empty source string is treated as unset and keeps the current value, so a merge cannot
      // clear a string.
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
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Any tag not listed below is skipped and its data dropped, so reading and then
            // writing the message loses it.
            input.SkipLastField();
            break;
          case 8: {
            MessageIndex1 = input.ReadInt32();
            break;
          }
          case 16: {
            CurrentPips1 = input.ReadInt32();
            break;
          }
          case 26: {
            // ReadString decodes the length-prefixed UTF-8 bytes; a zero-length value reads as the
            // empty string, which is the default.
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

}

#endregion Designer generated code
