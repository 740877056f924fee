/*
 * Holds one protobuf message with five fields (a map path string, a map version, an EnumMember
 * message and two integers) and converts it to and from the protobuf wire format. A caller fills
 * the properties, then CalculateSize and WriteTo encode it. Parser or MergeFrom(CodedInputStream)
 * decode it back field by field. Every encoding and merging step skips a field at its default
 * value (empty string, zero or null message), so such values cost no bytes and read back the same
 * as absent ones. Equals, GetHashCode, the copy constructor and both merges all touch the same
 * five fields, so a field added to one needs adding to all.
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
  public sealed class CombatSaveVersionDataContract : pb::IMessage<CombatSaveVersionDataContract> {
    /// <summary>
    /// One parser is shared by every caller, and its factory lambda gives each parse a fresh, empty
    /// instance to merge the bytes into.
    /// </summary>
    private static readonly pb::MessageParser<CombatSaveVersionDataContract> _parser = new pb::MessageParser<CombatSaveVersionDataContract>(() => new CombatSaveVersionDataContract());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<CombatSaveVersionDataContract> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // The fixed index ties this class to one entry in the descriptor list built by
      // DataObjectsReflection. Reflection-based code, such as the JSON formatter behind ToString,
      // reads field names and types from that entry.
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[648]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public CombatSaveVersionDataContract() {
    }
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public CombatSaveVersionDataContract(CombatSaveVersionDataContract other) : this() {
      mapPath1_ = other.mapPath1_;
      mapVersion1_ = other.mapVersion1_;
      // A null ContractType1 stays null rather than becoming an empty message, which keeps the
      // copy's encoding, hash and Equals result the same as the source's.
      ContractType1 = other.contractType1_ != null ? other.ContractType1.Clone() : null;
      contractTypeVersion1_ = other.contractTypeVersion1_;
      contractTypeID1_ = other.contractTypeID1_;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public CombatSaveVersionDataContract Clone() {
      return new CombatSaveVersionDataContract(this);
    }

    /// <summary>Field number for the "MapPath1" field.</summary>
    public const int MapPath1FieldNumber = 1;
    /// <summary>
    /// Starts as the empty string and never holds null, so the Length checks in the methods below
    /// need no null test.
    /// </summary>
    private string mapPath1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string MapPath1 {
      get { return mapPath1_; }
      set {
        // Throws on null, so an unset path has to be written as the empty string.
        mapPath1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "MapVersion1" field.</summary>
    public const int MapVersion1FieldNumber = 2;
    private int mapVersion1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int MapVersion1 {
      get { return mapVersion1_; }
      set {
        mapVersion1_ = value;
      }
    }

    /// <summary>Field number for the "ContractType1" field.</summary>
    public const int ContractType1FieldNumber = 3;
    /// <summary>
    /// Null means the field is absent. Unlike the string setters, this setter accepts null, and
    /// null is the value that WriteTo, CalculateSize and GetHashCode test for.
    /// </summary>
    private global::BattleTech.DataObjects.EnumMember contractType1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.EnumMember ContractType1 {
      get { return contractType1_; }
      set {
        contractType1_ = value;
      }
    }

    /// <summary>Field number for the "ContractTypeVersion1" field.</summary>
    public const int ContractTypeVersion1FieldNumber = 4;
    private int contractTypeVersion1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int ContractTypeVersion1 {
      get { return contractTypeVersion1_; }
      set {
        contractTypeVersion1_ = value;
      }
    }

    /// <summary>Field number for the "ContractTypeID1" field.</summary>
    public const int ContractTypeID1FieldNumber = 5;
    private int contractTypeID1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int ContractTypeID1 {
      get { return contractTypeID1_; }
      set {
        contractTypeID1_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as CombatSaveVersionDataContract);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(CombatSaveVersionDataContract other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      // Returns early for the same instance, before any field is compared.
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (MapPath1 != other.MapPath1) return false;
      if (MapVersion1 != other.MapVersion1) return false;
      // object.Equals covers the cases where one or both nested messages are null, then defers to
      // EnumMember's own Equals.
      if (!object.Equals(ContractType1, other.ContractType1)) return false;
      if (ContractTypeVersion1 != other.ContractTypeVersion1) return false;
      if (ContractTypeID1 != other.ContractTypeID1) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      // Starts at 1 and XORs in only the fields that are not at their default. Because two Equal
      // messages have the same defaults, they also get the same hash.
      int hash = 1;
      if (MapPath1.Length != 0) hash ^= MapPath1.GetHashCode();
      if (MapVersion1 != 0) hash ^= MapVersion1.GetHashCode();
      if (contractType1_ != null) hash ^= ContractType1.GetHashCode();
      if (ContractTypeVersion1 != 0) hash ^= ContractTypeVersion1.GetHashCode();
      if (ContractTypeID1 != 0) hash ^= ContractTypeID1.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      // Gives a JSON rendering for logs and debugging, not the binary wire form.
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    /// <summary>
    /// Emits fields in field-number order, each as a one-byte tag followed by its value. A tag is
    /// (field number &lt;&lt; 3) | wire type, so 10 is field 1 length-delimited, 16 is field 2
    /// varint, 26 is field 3 length-delimited, 32 is field 4 varint and 40 is field 5 varint.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (MapPath1.Length != 0) {
        output.WriteRawTag(10);
        output.WriteString(MapPath1);
      }
      if (MapVersion1 != 0) {
        output.WriteRawTag(16);
        output.WriteInt32(MapVersion1);
      }
      if (contractType1_ != null) {
        output.WriteRawTag(26);
        // Writes a length prefix and then the nested message's own fields.
        output.WriteMessage(ContractType1);
      }
      if (ContractTypeVersion1 != 0) {
        output.WriteRawTag(32);
        output.WriteInt32(ContractTypeVersion1);
      }
      if (ContractTypeID1 != 0) {
        output.WriteRawTag(40);
        output.WriteInt32(ContractTypeID1);
      }
    }

    /// <summary>
    /// Has to match WriteTo byte for byte. Each present field costs one tag byte, because every
    /// field number is below 16, plus its encoded value. For example, MapVersion1 = 300 is a
    /// two-byte varint and adds 1 + 2 = 3, while any negative int32 takes ten bytes.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (MapPath1.Length != 0) {
        // String size counts a varint length prefix plus the UTF-8 bytes, so a three-letter ASCII
        // path adds 1 + 1 + 3 = 5.
        size += 1 + pb::CodedOutputStream.ComputeStringSize(MapPath1);
      }
      if (MapVersion1 != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(MapVersion1);
      }
      if (contractType1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(ContractType1);
      }
      if (ContractTypeVersion1 != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(ContractTypeVersion1);
      }
      if (ContractTypeID1 != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(ContractTypeID1);
      }
      return size;
    }

    /// <summary>
    /// Copies over only the other message's non-default values and leaves the rest as they are. A
    /// zero or empty value in other therefore can never clear a field here.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(CombatSaveVersionDataContract other) {
      // A null source is ignored rather than raising an error.
      if (other == null) {
        return;
      }
      if (other.MapPath1.Length != 0) {
        MapPath1 = other.MapPath1;
      }
      if (other.MapVersion1 != 0) {
        MapVersion1 = other.MapVersion1;
      }
      if (other.contractType1_ != null) {
        // Creates an empty nested message first, so the other's contents are merged into an
        // instance this message owns instead of sharing the other's reference.
        if (contractType1_ == null) {
          contractType1_ = new global::BattleTech.DataObjects.EnumMember();
        }
        ContractType1.MergeFrom(other.ContractType1);
      }
      if (other.ContractTypeVersion1 != 0) {
        ContractTypeVersion1 = other.ContractTypeVersion1;
      }
      if (other.ContractTypeID1 != 0) {
        ContractTypeID1 = other.ContractTypeID1;
      }
    }

    /// <summary>
    /// Reads tags until ReadTag returns 0 at the end of input. A scalar field that appears twice
    /// keeps its last value, while a repeated nested message is merged into the one already held.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            // Unknown tags, including a known field number with an unexpected wire type, are
            // skipped instead of failing, so input with extra fields still loads.
            input.SkipLastField();
            break;
          case 10: {
            MapPath1 = input.ReadString();
            break;
          }
          case 16: {
            MapVersion1 = input.ReadInt32();
            break;
          }
          case 26: {
            // Reuses any ContractType1 already present, so the incoming bytes merge into it rather
            // than replacing it.
            if (contractType1_ == null) {
              contractType1_ = new global::BattleTech.DataObjects.EnumMember();
            }
            input.ReadMessage(contractType1_);
            break;
          }
          case 32: {
            ContractTypeVersion1 = input.ReadInt32();
            break;
          }
          case 40: {
            ContractTypeID1 = input.ReadInt32();
            break;
          }
        }
      }
    }
  }

  #endregion

}

#endregion Designer generated code
