/*
 * Holds a protobuf message with a NestedClass submessage SetTagEnums1 (field 1) and a string GUID1
 * (field 2), and converts it to and from the binary wire format. Parser creates an empty instance
 * that MergeFrom(CodedInputStream) fills, and WriteTo and CalculateSize must cover the same fields
 * in the same order. The submessage is absent when null and the string when empty. GUID1 starts as
 * an empty string and its setter rejects null, so the Length checks throughout never meet null.
 */
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;

namespace BattleTech.DataObjects {

  public sealed class StarSystemHandlerDataContract : pb::IMessage<StarSystemHandlerDataContract> {
    /// <summary>
    /// Shared parser; its factory supplies the empty instance that parsing fills.
    /// </summary>
    private static readonly pb::MessageParser<StarSystemHandlerDataContract> _parser = new pb::MessageParser<StarSystemHandlerDataContract>(() => new StarSystemHandlerDataContract());
    public const int SetTagEnums1FieldNumber = 1;
    private global::BattleTech.DataObjects.NestedClass setTagEnums1_;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<StarSystemHandlerDataContract> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Looked up by position in the shared file descriptor, so the index must match this
      // message's place there.
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[507]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    /// <summary>
    /// Starts empty rather than null; an empty string counts as unset and is never written.
    /// </summary>
    private string gUID1_ = "";

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public StarSystemHandlerDataContract() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public StarSystemHandlerDataContract(StarSystemHandlerDataContract other) : this() {
      // The submessage goes through its own Clone, while the string is assigned directly because
      // strings are immutable.
      SetTagEnums1 = other.setTagEnums1_ != null ? other.SetTagEnums1.Clone() : null;
      gUID1_ = other.gUID1_;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public StarSystemHandlerDataContract Clone() {
      return new StarSystemHandlerDataContract(this);
    }

    public const int GUID1FieldNumber = 2;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.NestedClass SetTagEnums1 {
      get { return setTagEnums1_; }
      set {
        setTagEnums1_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string GUID1 {
      get { return gUID1_; }
      set {
        // Throws ArgumentNullException on null, which leaves the empty string as the only unset
        // value.
        gUID1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as StarSystemHandlerDataContract);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(StarSystemHandlerDataContract other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (!object.Equals(SetTagEnums1, other.SetTagEnums1)) return false;
      // Uses ordinal string comparison, and an empty GUID1 compares equal to another empty one.
      if (GUID1 != other.GUID1) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      if (setTagEnums1_ != null) hash ^= SetTagEnums1.GetHashCode();
      // Only a non-empty string adds to the hash, which matches empty meaning unset.
      if (GUID1.Length != 0) hash ^= GUID1.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (setTagEnums1_ != null) {
        output.WriteRawTag(10);
        output.WriteMessage(SetTagEnums1);
      }
      // Tag 18 is field 2 with wire type 2; WriteString emits a length prefix followed by the
      // UTF-8 bytes.
      if (GUID1.Length != 0) {
        output.WriteRawTag(18);
        output.WriteString(GUID1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (setTagEnums1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(SetTagEnums1);
      }
      if (GUID1.Length != 0) {
        // ComputeStringSize counts the length prefix plus the UTF-8 bytes, so a 36-character ASCII
        // string costs 1 + 1 + 36 = 38 bytes.
        size += 1 + pb::CodedOutputStream.ComputeStringSize(GUID1);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(StarSystemHandlerDataContract other) {
      if (other == null) {
        return;
      }
      if (other.setTagEnums1_ != null) {
        // The submessage is merged into an existing instance rather than replaced; an empty one is
        // created first when absent.
        if (setTagEnums1_ == null) {
          setTagEnums1_ = new global::BattleTech.DataObjects.NestedClass();
        }
        SetTagEnums1.MergeFrom(other.SetTagEnums1);
      }
      // An empty GUID1 in other never clears this message's GUID1.
      if (other.GUID1.Length != 0) {
        GUID1 = other.GUID1;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // The loop ends when ReadTag returns 0 at the end of the input or of the current limit.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Unrecognized tags are skipped and discarded.
            input.SkipLastField();
            break;
          case 10: {
            if (setTagEnums1_ == null) {
              setTagEnums1_ = new global::BattleTech.DataObjects.NestedClass();
            }
            input.ReadMessage(setTagEnums1_);
            break;
          }
          case 18: {
            // A repeated field 2 overwrites, so the last string read wins.
            GUID1 = input.ReadString();
            break;
          }
        }
      }
    }
  }
}
