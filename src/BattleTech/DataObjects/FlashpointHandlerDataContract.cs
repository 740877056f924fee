/*
 * Holds a protobuf message with two fields, a NestedClass message and a GUID1 string, and encodes
 * and decodes it in the protobuf wire format. WriteTo and CalculateSize cover only set fields (a
 * non-null message or a non-empty string), and MergeFrom(CodedInputStream) or Parser read them
 * back. Both properties are marked obsolete. Turning off warning 0612 above lets Equals, the
 * encoders and the merges use them without warnings.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace BattleTech.DataObjects {

  #region Messages
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public sealed class FlashpointHandlerDataContract : pb::IMessage<FlashpointHandlerDataContract> {
    /// <summary>
    /// A single static parser whose factory lambda supplies a blank instance for every message it
    /// reads.
    /// </summary>
    private static readonly pb::MessageParser<FlashpointHandlerDataContract> _parser = new pb::MessageParser<FlashpointHandlerDataContract>(() => new FlashpointHandlerDataContract());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<FlashpointHandlerDataContract> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // The fixed index links this class to its entry in DataObjectsReflection's descriptor list.
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[650]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public FlashpointHandlerDataContract() {
    }
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public FlashpointHandlerDataContract(FlashpointHandlerDataContract other) : this() {
      SetTagEnums1 = other.setTagEnums1_ != null ? other.SetTagEnums1.Clone() : null;
      gUID1_ = other.gUID1_;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public FlashpointHandlerDataContract Clone() {
      return new FlashpointHandlerDataContract(this);
    }

    /// <summary>Field number for the "SetTagEnums1" field.</summary>
    public const int SetTagEnums1FieldNumber = 1;
    /// <summary>
    /// Holds null when the field is absent, and the setter does not reject null.
    /// </summary>
    private global::BattleTech.DataObjects.NestedClass setTagEnums1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.ObsoleteAttribute]
    public global::BattleTech.DataObjects.NestedClass SetTagEnums1 {
      get { return setTagEnums1_; }
      set {
        setTagEnums1_ = value;
      }
    }

    /// <summary>Field number for the "GUID1" field.</summary>
    public const int GUID1FieldNumber = 2;
    private string gUID1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.ObsoleteAttribute]
    public string GUID1 {
      get { return gUID1_; }
      set {
        // Rejects null by throwing; an empty string is the only way to express no GUID1.
        gUID1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as FlashpointHandlerDataContract);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(FlashpointHandlerDataContract other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // object.Equals copes with null on either side before calling NestedClass's Equals.
      if (!object.Equals(SetTagEnums1, other.SetTagEnums1)) return false;
      if (GUID1 != other.GUID1) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      // Begins at 1 and XORs in each field that is not at its default, so two Equal messages hash
      // alike.
      int hash = 1;
      if (setTagEnums1_ != null) hash ^= SetTagEnums1.GetHashCode();
      if (GUID1.Length != 0) hash ^= GUID1.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    /// <summary>
    /// Tags 10 and 18 are fields 1 and 2, each with wire type 2 (length-delimited), computed as
    /// (number &lt;&lt; 3) | 2.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (setTagEnums1_ != null) {
        output.WriteRawTag(10);
        output.WriteMessage(SetTagEnums1);
      }
      if (GUID1.Length != 0) {
        output.WriteRawTag(18);
        output.WriteString(GUID1);
      }
    }

    /// <summary>
    /// Adds one tag byte per present field plus its length-prefixed body, matching what WriteTo
    /// writes.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (setTagEnums1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(SetTagEnums1);
      }
      if (GUID1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(GUID1);
      }
      return size;
    }

    /// <summary>
    /// Takes only the other's non-default values. The nested message is merged field by field, and
    /// an empty GUID1 cannot clear a value already here.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(FlashpointHandlerDataContract other) {
      if (other == null) {
        return;
      }
      if (other.setTagEnums1_ != null) {
        // Creates this message's own NestedClass before merging, so no reference to other's
        // instance is kept.
        if (setTagEnums1_ == null) {
          setTagEnums1_ = new global::BattleTech.DataObjects.NestedClass();
        }
        SetTagEnums1.MergeFrom(other.SetTagEnums1);
      }
      if (other.GUID1.Length != 0) {
        GUID1 = other.GUID1;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      // Reads until ReadTag returns 0 at the end of input. A repeated GUID1 tag leaves the last
      // value.
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            // Fields with an unknown tag are skipped, so input carrying additional fields still
            // parses.
            input.SkipLastField();
            break;
          case 10: {
            // An existing nested message is reused, and the incoming bytes merge into it.
            if (setTagEnums1_ == null) {
              setTagEnums1_ = new global::BattleTech.DataObjects.NestedClass();
            }
            input.ReadMessage(setTagEnums1_);
            break;
          }
          case 18: {
            GUID1 = input.ReadString();
            break;
          }
        }
      }
    }
  }

  #endregion

}

#endregion Designer generated code
