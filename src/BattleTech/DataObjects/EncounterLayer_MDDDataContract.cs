/*
 * Represents one encounter-layer record as a Protocol Buffers message with ten scalar fields:
 * seven strings, two 64-bit integers and one boolean. Values come in through the property setters,
 * through MergeFrom(CodedInputStream) when the shared Parser reads bytes, or through
 * MergeFrom(other) and the copy constructor. They go out through WriteTo, and CalculateSize must
 * predict WriteTo's byte count exactly. Every serialization path treats an empty string, zero or
 * false as unset and skips it, so such values never reach the wire and read back as defaults.
 * Equals compares all ten fields, and GetHashCode mixes in only the non-default ones, which keeps
 * the two consistent.
 */
using pb = global::Google.Protobuf;
using pbr = global::Google.Protobuf.Reflection;

#region Designer generated code
namespace BattleTech.DataObjects {

  #region Messages
  public sealed class EncounterLayer_MDDDataContract : pb::IMessage<EncounterLayer_MDDDataContract> {
    /// <summary>
    /// The factory builds an empty instance for each parse, and the library then fills it through
    /// MergeFrom(CodedInputStream), so every parse starts from all-default fields.
    /// </summary>
    private static readonly pb::MessageParser<EncounterLayer_MDDDataContract> _parser = new pb::MessageParser<EncounterLayer_MDDDataContract>(() => new EncounterLayer_MDDDataContract());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<EncounterLayer_MDDDataContract> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Looks up the message schema by its position in the generated reflection descriptor's
      // message list; this only works while the index matches this type's place in that list.
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[312]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public EncounterLayer_MDDDataContract() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public EncounterLayer_MDDDataContract(EncounterLayer_MDDDataContract other) : this() {
      // Copies all ten backing fields directly and bypasses the null-checking setters; strings are
      // immutable in .NET, so sharing their references still leaves the copy independent of the
      // source.
      encounterLayerID1_ = other.encounterLayerID1_;
      mapID1_ = other.mapID1_;
      name1_ = other.name1_;
      friendlyName1_ = other.friendlyName1_;
      description1_ = other.description1_;
      battleValue1_ = other.battleValue1_;
      contractTypeID1_ = other.contractTypeID1_;
      encounterLayerGUID1_ = other.encounterLayerGUID1_;
      tagSetID1_ = other.tagSetID1_;
      includeInBuild1_ = other.includeInBuild1_;
    }

    /// <summary>
    /// Returns a field-for-field copy made by the copy constructor; later changes to either
    /// instance do not affect the other, because every field is a value type or an immutable
    /// string.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public EncounterLayer_MDDDataContract Clone() {
      return new EncounterLayer_MDDDataContract(this);
    }

    /// <summary>
    /// The field number identifies this value on the wire; combined with the wire type it gives the
    /// tag 10 used in WriteTo and MergeFrom, computed as (1 &lt;&lt; 3) | 2 for a length-delimited
    /// string.
    /// </summary>
    public const int EncounterLayerID1FieldNumber = 1;
    /// <summary>
    /// Strings start as empty rather than null, so the Length checks in GetHashCode, WriteTo,
    /// CalculateSize and MergeFrom do not meet a null in normal use.
    /// </summary>
    private string encounterLayerID1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string EncounterLayerID1 {
      get { return encounterLayerID1_; }
      set {
        // CheckNotNull throws ArgumentNullException for null, which preserves the non-null
        // invariant that every Length check in this class depends on.
        encounterLayerID1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    public const int MapID1FieldNumber = 2;
    private string mapID1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string MapID1 {
      get { return mapID1_; }
      set {
        mapID1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    public const int Name1FieldNumber = 3;
    private string name1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string Name1 {
      get { return name1_; }
      set {
        name1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    public const int FriendlyName1FieldNumber = 4;
    private string friendlyName1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string FriendlyName1 {
      get { return friendlyName1_; }
      set {
        friendlyName1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    public const int Description1FieldNumber = 5;
    private string description1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string Description1 {
      get { return description1_; }
      set {
        description1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    public const int BattleValue1FieldNumber = 6;
    /// <summary>
    /// Zero is the default and means unset: a BattleValue1 of 0 is not written, so after a round
    /// trip it cannot be told apart from a value that was never set.
    /// </summary>
    private long battleValue1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public long BattleValue1 {
      get { return battleValue1_; }
      set {
        battleValue1_ = value;
      }
    }

    public const int ContractTypeID1FieldNumber = 7;
    private long contractTypeID1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public long ContractTypeID1 {
      get { return contractTypeID1_; }
      set {
        contractTypeID1_ = value;
      }
    }

    public const int EncounterLayerGUID1FieldNumber = 8;
    private string encounterLayerGUID1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string EncounterLayerGUID1 {
      get { return encounterLayerGUID1_; }
      set {
        encounterLayerGUID1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    public const int TagSetID1FieldNumber = 9;
    private string tagSetID1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string TagSetID1 {
      get { return tagSetID1_; }
      set {
        tagSetID1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    public const int IncludeInBuild1FieldNumber = 10;
    /// <summary>
    /// False is the default, so this field is serialized only when it is true.
    /// </summary>
    private bool includeInBuild1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool IncludeInBuild1 {
      get { return includeInBuild1_; }
      set {
        includeInBuild1_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as EncounterLayer_MDDDataContract);
    }

    /// <summary>
    /// Compares by value, so two distinct instances with identical fields are equal; null is never
    /// equal, and the same reference is equal without any field being compared.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(EncounterLayer_MDDDataContract other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // The string comparison is ordinal and case-sensitive, so "Map" and "map" make two messages
      // unequal.
      if (EncounterLayerID1 != other.EncounterLayerID1) return false;
      if (MapID1 != other.MapID1) return false;
      if (Name1 != other.Name1) return false;
      if (FriendlyName1 != other.FriendlyName1) return false;
      if (Description1 != other.Description1) return false;
      if (BattleValue1 != other.BattleValue1) return false;
      if (ContractTypeID1 != other.ContractTypeID1) return false;
      if (EncounterLayerGUID1 != other.EncounterLayerGUID1) return false;
      if (TagSetID1 != other.TagSetID1) return false;
      if (IncludeInBuild1 != other.IncludeInBuild1) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      // Starts at 1 and XORs in the hash of each non-default field. Skipping defaults keeps the
      // result in line with Equals, because a default field adds nothing on either side. For
      // example, a message whose only set field is BattleValue1 = 5 hashes to 1 ^
      // 5L.GetHashCode().
      int hash = 1;
      if (EncounterLayerID1.Length != 0) hash ^= EncounterLayerID1.GetHashCode();
      if (MapID1.Length != 0) hash ^= MapID1.GetHashCode();
      if (Name1.Length != 0) hash ^= Name1.GetHashCode();
      if (FriendlyName1.Length != 0) hash ^= FriendlyName1.GetHashCode();
      if (Description1.Length != 0) hash ^= Description1.GetHashCode();
      if (BattleValue1 != 0L) hash ^= BattleValue1.GetHashCode();
      if (ContractTypeID1 != 0L) hash ^= ContractTypeID1.GetHashCode();
      if (EncounterLayerGUID1.Length != 0) hash ^= EncounterLayerGUID1.GetHashCode();
      if (TagSetID1.Length != 0) hash ^= TagSetID1.GetHashCode();
      if (IncludeInBuild1 != false) hash ^= IncludeInBuild1.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      // Renders the message as JSON text for debugging and logs; this is not the binary form that
      // WriteTo produces.
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    /// <summary>
    /// Writes each non-default field in ascending field-number order, as a one-byte tag followed by
    /// its value. Each tag is (field number &lt;&lt; 3) | wire type, so 10, 18, 26, 34, 42, 66 and
    /// 74 mark length-delimited strings, and 48, 56 and 80 mark varints.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (EncounterLayerID1.Length != 0) {
        output.WriteRawTag(10);
        output.WriteString(EncounterLayerID1);
      }
      if (MapID1.Length != 0) {
        output.WriteRawTag(18);
        output.WriteString(MapID1);
      }
      if (Name1.Length != 0) {
        output.WriteRawTag(26);
        output.WriteString(Name1);
      }
      if (FriendlyName1.Length != 0) {
        output.WriteRawTag(34);
        output.WriteString(FriendlyName1);
      }
      if (Description1.Length != 0) {
        output.WriteRawTag(42);
        output.WriteString(Description1);
      }
      // An Int64 is written as a plain varint, so a small positive value takes one or two bytes
      // while any negative value takes ten.
      if (BattleValue1 != 0L) {
        output.WriteRawTag(48);
        output.WriteInt64(BattleValue1);
      }
      if (ContractTypeID1 != 0L) {
        output.WriteRawTag(56);
        output.WriteInt64(ContractTypeID1);
      }
      if (EncounterLayerGUID1.Length != 0) {
        output.WriteRawTag(66);
        output.WriteString(EncounterLayerGUID1);
      }
      if (TagSetID1.Length != 0) {
        output.WriteRawTag(74);
        output.WriteString(TagSetID1);
      }
      // A bool is a one-byte varint, and because false is skipped, the value written here is
      // always 1.
      if (IncludeInBuild1 != false) {
        output.WriteRawTag(80);
        output.WriteBool(IncludeInBuild1);
      }
    }

    /// <summary>
    /// Predicts the exact number of bytes WriteTo will produce and must stay in step with it. Any
    /// field added to or removed from WriteTo needs the same change here, or length prefixes
    /// computed from this size will not match the bytes written.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (EncounterLayerID1.Length != 0) {
        // Each field costs one tag byte, since every field number here is 15 or less, plus the
        // string's length prefix and its UTF-8 bytes; for example, EncounterLayerID1 = "abc" adds
        // 1 + (1 + 3) = 5.
        size += 1 + pb::CodedOutputStream.ComputeStringSize(EncounterLayerID1);
      }
      if (MapID1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(MapID1);
      }
      if (Name1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Name1);
      }
      if (FriendlyName1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(FriendlyName1);
      }
      if (Description1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Description1);
      }
      if (BattleValue1 != 0L) {
        size += 1 + pb::CodedOutputStream.ComputeInt64Size(BattleValue1);
      }
      if (ContractTypeID1 != 0L) {
        size += 1 + pb::CodedOutputStream.ComputeInt64Size(ContractTypeID1);
      }
      if (EncounterLayerGUID1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(EncounterLayerGUID1);
      }
      if (TagSetID1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(TagSetID1);
      }
      if (IncludeInBuild1 != false) {
        // One tag byte plus the single byte of an encoded true.
        size += 1 + 1;
      }
      return size;
    }

    /// <summary>
    /// Overwrites fields only with the other message's non-default values and ignores a null
    /// argument. For example, if this.MapID1 is "a" and other.MapID1 is empty, MapID1 stays "a", so
    /// a merge can never reset a field to its default.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(EncounterLayer_MDDDataContract other) {
      if (other == null) {
        return;
      }
      if (other.EncounterLayerID1.Length != 0) {
        EncounterLayerID1 = other.EncounterLayerID1;
      }
      if (other.MapID1.Length != 0) {
        MapID1 = other.MapID1;
      }
      if (other.Name1.Length != 0) {
        Name1 = other.Name1;
      }
      if (other.FriendlyName1.Length != 0) {
        FriendlyName1 = other.FriendlyName1;
      }
      if (other.Description1.Length != 0) {
        Description1 = other.Description1;
      }
      if (other.BattleValue1 != 0L) {
        BattleValue1 = other.BattleValue1;
      }
      if (other.ContractTypeID1 != 0L) {
        ContractTypeID1 = other.ContractTypeID1;
      }
      if (other.EncounterLayerGUID1.Length != 0) {
        EncounterLayerGUID1 = other.EncounterLayerGUID1;
      }
      if (other.TagSetID1.Length != 0) {
        TagSetID1 = other.TagSetID1;
      }
      if (other.IncludeInBuild1 != false) {
        IncludeInBuild1 = other.IncludeInBuild1;
      }
    }

    /// <summary>
    /// Reads tags until ReadTag returns 0 at the end of input and assigns each known field. A field
    /// that appears more than once ends with its last value, and fields absent from the input keep
    /// whatever this instance already held.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            // An unrecognised tag is skipped and its data dropped instead of failing the parse.
            // This covers field numbers this class does not define and known numbers that arrive
            // with an unexpected wire type.
            input.SkipLastField();
            break;
          case 10: {
            EncounterLayerID1 = input.ReadString();
            break;
          }
          case 18: {
            MapID1 = input.ReadString();
            break;
          }
          case 26: {
            Name1 = input.ReadString();
            break;
          }
          case 34: {
            FriendlyName1 = input.ReadString();
            break;
          }
          case 42: {
            Description1 = input.ReadString();
            break;
          }
          case 48: {
            // ReadInt64 decodes the plain varint that WriteInt64 writes, so negative values
            // survive the round trip.
            BattleValue1 = input.ReadInt64();
            break;
          }
          case 56: {
            ContractTypeID1 = input.ReadInt64();
            break;
          }
          case 66: {
            EncounterLayerGUID1 = input.ReadString();
            break;
          }
          case 74: {
            TagSetID1 = input.ReadString();
            break;
          }
          case 80: {
            IncludeInBuild1 = input.ReadBool();
            break;
          }
        }
      }
    }

  }

  #endregion

}

#endregion Designer generated code
