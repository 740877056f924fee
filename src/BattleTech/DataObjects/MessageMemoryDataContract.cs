/*
 * Holds an owner identifier string and three FlattenedArray sub-messages, and converts them to and
 * from the protocol buffer wire format. Writing goes through CalculateSize and WriteTo. Both skip
 * an empty OwnerID1 and any null sub-message, so those fields take no bytes. Reading goes through
 * Parser or MergeFrom(CodedInputStream), which loops over tags until the input ends. Clone, Equals
 * and GetHashCode all treat a null sub-message as absent, and the two MergeFrom overloads combine
 * data field by field instead of replacing the whole object.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
namespace BattleTech.DataObjects {

  #region Messages
  /// <summary>
  /// MessageMemory.cs
  ///  Data used to Serialize/Deserialize data in the MessageMemory.cs
  /// </summary>
  public sealed partial class MessageMemoryDataContract : pb::IMessage<MessageMemoryDataContract> {
    /// <summary>
    /// Shared parser whose factory gives each parse a fresh empty instance, which
    /// MergeFrom(CodedInputStream) then fills. Fields missing from the input therefore keep their
    /// defaults of empty or null.
    /// </summary>
    private static readonly pb::MessageParser<MessageMemoryDataContract> _parser = new pb::MessageParser<MessageMemoryDataContract>(() => new MessageMemoryDataContract());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<MessageMemoryDataContract> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Finds this type's descriptor by its position in the reflection data's message list. The
      // index has to stay in step with the order of messages there, or reflection and JSON output
      // would describe another type's fields.
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[6]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public MessageMemoryDataContract() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public MessageMemoryDataContract(MessageMemoryDataContract other) : this() {
      ownerID1_ = other.ownerID1_;
      SMessageTypes1 = other.sMessageTypes1_ != null ? other.SMessageTypes1.Clone() : null;
      SNumMessageTypes1 = other.sNumMessageTypes1_ != null ? other.SNumMessageTypes1.Clone() : null;
      SMessageNames1 = other.sMessageNames1_ != null ? other.SMessageNames1.Clone() : null;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public MessageMemoryDataContract Clone() {
      return new MessageMemoryDataContract(this);
    }

    /// <summary>Field number for the "OwnerID1" field.</summary>
    public const int OwnerID1FieldNumber = 1;
    /// <summary>
    /// Starts empty rather than null, and the setter throws ArgumentNullException on null. That
    /// keeps every OwnerID1.Length check below from failing.
    /// </summary>
    private string ownerID1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string OwnerID1 {
      get { return ownerID1_; }
      set {
        ownerID1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "SMessageTypes1" field.</summary>
    public const int SMessageTypes1FieldNumber = 2;
    /// <summary>
    /// Null means the field is absent, and the setter accepts null to clear it. An absent field is
    /// left out of the wire output, the size and the hash.
    /// </summary>
    private global::BattleTech.DataObjects.FlattenedArray sMessageTypes1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.FlattenedArray SMessageTypes1 {
      get { return sMessageTypes1_; }
      set {
        sMessageTypes1_ = value;
      }
    }

    /// <summary>Field number for the "SNumMessageTypes1" field.</summary>
    public const int SNumMessageTypes1FieldNumber = 3;
    private global::BattleTech.DataObjects.FlattenedArray sNumMessageTypes1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.FlattenedArray SNumMessageTypes1 {
      get { return sNumMessageTypes1_; }
      set {
        sNumMessageTypes1_ = value;
      }
    }

    /// <summary>Field number for the "SMessageNames1" field.</summary>
    public const int SMessageNames1FieldNumber = 4;
    private global::BattleTech.DataObjects.FlattenedArray sMessageNames1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.FlattenedArray SMessageNames1 {
      get { return sMessageNames1_; }
      set {
        sMessageNames1_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as MessageMemoryDataContract);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(MessageMemoryDataContract other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // Strings compare by value. The object.Equals calls below count two null sub-messages as
      // equal, a null one as different from any instance, and otherwise defer to FlattenedArray's
      // own Equals.
      if (OwnerID1 != other.OwnerID1) return false;
      if (!object.Equals(SMessageTypes1, other.SMessageTypes1)) return false;
      if (!object.Equals(SNumMessageTypes1, other.SNumMessageTypes1)) return false;
      if (!object.Equals(SMessageNames1, other.SMessageNames1)) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      // Starts at 1 and XORs in only non-default fields, so an instance with every field at its
      // default hashes to 1. Because Equals compares the same fields, equal instances give equal
      // hashes.
      int hash = 1;
      if (OwnerID1.Length != 0) hash ^= OwnerID1.GetHashCode();
      if (sMessageTypes1_ != null) hash ^= SMessageTypes1.GetHashCode();
      if (sNumMessageTypes1_ != null) hash ^= SNumMessageTypes1.GetHashCode();
      if (sMessageNames1_ != null) hash ^= SMessageNames1.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // Tag 10 is field 1 with wire type 2 (length-delimited): (1 << 3) | 2 = 10. Tags 18, 26 and
      // 34 follow the same rule for fields 2, 3 and 4, and fields go out in field-number order.
      if (OwnerID1.Length != 0) {
        output.WriteRawTag(10);
        output.WriteString(OwnerID1);
      }
      if (sMessageTypes1_ != null) {
        output.WriteRawTag(18);
        output.WriteMessage(SMessageTypes1);
      }
      if (sNumMessageTypes1_ != null) {
        output.WriteRawTag(26);
        output.WriteMessage(SNumMessageTypes1);
      }
      if (sMessageNames1_ != null) {
        output.WriteRawTag(34);
        output.WriteMessage(SMessageNames1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (OwnerID1.Length != 0) {
        // Each field costs one tag byte, since field numbers up to 15 fit in one varint byte, plus
        // the length prefix and the UTF-8 bytes. For example, an OwnerID1 of "abc" adds 1 + (1 +
        // 3) = 5. The total must match what WriteTo emits.
        size += 1 + pb::CodedOutputStream.ComputeStringSize(OwnerID1);
      }
      if (sMessageTypes1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(SMessageTypes1);
      }
      if (sNumMessageTypes1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(SNumMessageTypes1);
      }
      if (sMessageNames1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(SMessageNames1);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(MessageMemoryDataContract other) {
      if (other == null) {
        return;
      }
      // A scalar field is copied only when the source holds a non-default value, so merging can
      // never reset OwnerID1 back to empty.
      if (other.OwnerID1.Length != 0) {
        OwnerID1 = other.OwnerID1;
      }
      if (other.sMessageTypes1_ != null) {
        // A missing target sub-message is first created empty, so the source's contents are merged
        // into an object this instance owns instead of the reference being taken over.
        if (sMessageTypes1_ == null) {
          sMessageTypes1_ = new global::BattleTech.DataObjects.FlattenedArray();
        }
        SMessageTypes1.MergeFrom(other.SMessageTypes1);
      }
      if (other.sNumMessageTypes1_ != null) {
        if (sNumMessageTypes1_ == null) {
          sNumMessageTypes1_ = new global::BattleTech.DataObjects.FlattenedArray();
        }
        SNumMessageTypes1.MergeFrom(other.SNumMessageTypes1);
      }
      if (other.sMessageNames1_ != null) {
        if (sMessageNames1_ == null) {
          sMessageNames1_ = new global::BattleTech.DataObjects.FlattenedArray();
        }
        SMessageNames1.MergeFrom(other.SMessageNames1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // ReadTag returns 0 at the end of the input, which ends the loop.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Unrecognised tags are skipped and their data dropped, because the class keeps no
            // store for unknown fields.
            input.SkipLastField();
            break;
          case 10: {
            // If tag 10 appears more than once, the last string read wins.
            OwnerID1 = input.ReadString();
            break;
          }
          case 18: {
            // A repeated field 2 merges into the existing FlattenedArray rather than replacing it,
            // following protobuf's rule for embedded messages. Tags 26 and 34 behave the same way.
            if (sMessageTypes1_ == null) {
              sMessageTypes1_ = new global::BattleTech.DataObjects.FlattenedArray();
            }
            input.ReadMessage(sMessageTypes1_);
            break;
          }
          case 26: {
            if (sNumMessageTypes1_ == null) {
              sNumMessageTypes1_ = new global::BattleTech.DataObjects.FlattenedArray();
            }
            input.ReadMessage(sNumMessageTypes1_);
            break;
          }
          case 34: {
            if (sMessageNames1_ == null) {
              sMessageNames1_ = new global::BattleTech.DataObjects.FlattenedArray();
            }
            input.ReadMessage(sMessageNames1_);
            break;
          }
        }
      }
    }

  }
  #endregion

}

#endregion Designer generated code
