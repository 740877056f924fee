/*
 * Holds one integer and two strings as a protobuf message and converts it to and from the wire
 * format. MergeFrom(CodedInputStream) fills an instance tag by tag, and WriteTo emits the same
 * tags in field-number order. Fields left at zero or an empty string are never written, so a
 * default instance serializes to zero bytes.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace BattleTech.DataObjects {

  public sealed class AutoCompleteDataContract : pb::IMessage<AutoCompleteDataContract> {
    /// <summary>
    /// Shared parser whose factory makes a fresh empty instance for each parse, which
    /// MergeFrom(CodedInputStream) then fills.
    /// </summary>
    private static readonly pb::MessageParser<AutoCompleteDataContract> _parser = new pb::MessageParser<AutoCompleteDataContract>(() => new AutoCompleteDataContract());

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pb::MessageParser<AutoCompleteDataContract> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pbr::MessageDescriptor Descriptor {
      // Finds the message by position in the reflection descriptor's type list, so the index must
      // match the order DataObjectsReflection registers its types in.
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[561]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public AutoCompleteDataContract() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public AutoCompleteDataContract(AutoCompleteDataContract other) : this() {
      // Direct assignment suffices because the int is a value and strings are immutable.
      messageIndex1_ = other.messageIndex1_;
      actingObjectGuid1_ = other.actingObjectGuid1_;
      affectedObjectGuid1_ = other.affectedObjectGuid1_;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public AutoCompleteDataContract Clone() {
      return new AutoCompleteDataContract(this);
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

    /// <summary>Field number for the "ActingObjectGuid1" field.</summary>
    public const int ActingObjectGuid1FieldNumber = 2;
    private string actingObjectGuid1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public string ActingObjectGuid1 {
      get { return actingObjectGuid1_; }
      set {
        // Null throws ArgumentNullException, so the field is never null and the Length checks
        // below cannot fail; "absent" is the empty string.
        actingObjectGuid1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "AffectedObjectGuid1" field.</summary>
    public const int AffectedObjectGuid1FieldNumber = 3;
    private string affectedObjectGuid1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public string AffectedObjectGuid1 {
      get { return affectedObjectGuid1_; }
      set {
        affectedObjectGuid1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override bool Equals(object other) {
      return Equals(other as AutoCompleteDataContract);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool Equals(AutoCompleteDataContract other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // Equal means all three fields match, whether they were set explicitly or left at their
      // defaults.
      if (MessageIndex1 != other.MessageIndex1) return false;
      if (ActingObjectGuid1 != other.ActingObjectGuid1) return false;
      if (AffectedObjectGuid1 != other.AffectedObjectGuid1) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override int GetHashCode() {
      // Starts at 1 and XORs in each non-default field's hash, so a default instance hashes to 1.
      int hash = 1;
      if (MessageIndex1 != 0) hash ^= MessageIndex1.GetHashCode();
      if (ActingObjectGuid1.Length != 0) hash ^= ActingObjectGuid1.GetHashCode();
      if (AffectedObjectGuid1.Length != 0) hash ^= AffectedObjectGuid1.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void WriteTo(pb::CodedOutputStream output) {
      // Each tag is the field number shifted left three bits plus the wire type: 8 is field 1 as a
      // varint (1<<3|0), 18 is field 2 length-delimited (2<<3|2), 26 is field 3 (3<<3|2).
      if (MessageIndex1 != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(MessageIndex1);
      }
      if (ActingObjectGuid1.Length != 0) {
        output.WriteRawTag(18);
        output.WriteString(ActingObjectGuid1);
      }
      if (AffectedObjectGuid1.Length != 0) {
        output.WriteRawTag(26);
        output.WriteString(AffectedObjectGuid1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int CalculateSize() {
      // Must mirror WriteTo. Each present field costs a one-byte tag plus its value; for example,
      // MessageIndex1 = 5 adds 1 + 1 = 2 bytes.
      int size = 0;
      if (MessageIndex1 != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(MessageIndex1);
      }
      if (ActingObjectGuid1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(ActingObjectGuid1);
      }
      if (AffectedObjectGuid1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(AffectedObjectGuid1);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void MergeFrom(AutoCompleteDataContract other) {
      // A null source changes nothing, and only non-default values overwrite, so a merge cannot
      // reset a field to zero or empty.
      if (other == null) {
        return;
      }
      if (other.MessageIndex1 != 0) {
        MessageIndex1 = other.MessageIndex1;
      }
      if (other.ActingObjectGuid1.Length != 0) {
        ActingObjectGuid1 = other.ActingObjectGuid1;
      }
      if (other.AffectedObjectGuid1.Length != 0) {
        AffectedObjectGuid1 = other.AffectedObjectGuid1;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // ReadTag returns 0 at the end of input. Other tags are skipped and dropped, since no
      // unknown-field store exists; a repeated tag keeps the last value read.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            input.SkipLastField();
            break;
          case 8: {
            MessageIndex1 = input.ReadInt32();
            break;
          }
          case 18: {
            ActingObjectGuid1 = input.ReadString();
            break;
          }
          case 26: {
            AffectedObjectGuid1 = input.ReadString();
            break;
          }
        }
      }
    }

  }

}

#endregion Designer generated code
