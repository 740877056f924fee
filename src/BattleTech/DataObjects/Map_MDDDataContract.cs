/*
 * Represents one map record as a Protocol Buffers message with eight scalar fields: four strings,
 * two 64-bit integers, one 32-bit integer and one boolean. The shared Parser creates an empty
 * instance and fills it through MergeFrom(CodedInputStream). WriteTo writes the fields back in
 * field-number order, and CalculateSize must predict that output byte for byte. On every one of
 * these paths an empty string, zero or false counts as unset and is never written, so it reads
 * back as the default. Equals compares all eight fields, and GetHashCode mixes in only the
 * non-default ones so that the two stay consistent.
 */
using pb = global::Google.Protobuf;
using pbr = global::Google.Protobuf.Reflection;

#region Designer generated code
namespace BattleTech.DataObjects {

  #region Messages
  public sealed class Map_MDDDataContract : pb::IMessage<Map_MDDDataContract> {
    private static readonly pb::MessageParser<Map_MDDDataContract> _parser = new pb::MessageParser<Map_MDDDataContract>(() => new Map_MDDDataContract());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<Map_MDDDataContract> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Fetches the schema by its position in the generated descriptor's message list; the index
      // must match this type's place in that list.
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[311]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public Map_MDDDataContract() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public Map_MDDDataContract(Map_MDDDataContract other) : this() {
      // Copies the eight backing fields directly, without the setters' null checks; because
      // strings are immutable, sharing them keeps the copy independent of the source.
      mapID1_ = other.mapID1_;
      friendlyName1_ = other.friendlyName1_;
      biomeSkinID1_ = other.biomeSkinID1_;
      tagSetID1_ = other.tagSetID1_;
      mapPath1_ = other.mapPath1_;
      includeInBuild1_ = other.includeInBuild1_;
      version1_ = other.version1_;
      weight1_ = other.weight1_;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public Map_MDDDataContract Clone() {
      return new Map_MDDDataContract(this);
    }

    /// <summary>
    /// Field numbering here differs from the encounter-layer message, so the same tag value means a
    /// different field in each class. For example, 48 is IncludeInBuild1 here but BattleValue1
    /// there, so bytes written by one class cannot be parsed as the other.
    /// </summary>
    public const int MapID1FieldNumber = 1;
    private string mapID1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string MapID1 {
      get { return mapID1_; }
      set {
        // Setting null throws ArgumentNullException, which keeps every string non-null for the
        // Length checks that each serialization method makes.
        mapID1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    public const int FriendlyName1FieldNumber = 2;
    private string friendlyName1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string FriendlyName1 {
      get { return friendlyName1_; }
      set {
        friendlyName1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    public const int BiomeSkinID1FieldNumber = 3;
    private long biomeSkinID1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public long BiomeSkinID1 {
      get { return biomeSkinID1_; }
      set {
        biomeSkinID1_ = value;
      }
    }

    public const int TagSetID1FieldNumber = 4;
    private string tagSetID1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string TagSetID1 {
      get { return tagSetID1_; }
      set {
        tagSetID1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    public const int MapPath1FieldNumber = 5;
    private string mapPath1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string MapPath1 {
      get { return mapPath1_; }
      set {
        mapPath1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    public const int IncludeInBuild1FieldNumber = 6;
    private bool includeInBuild1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool IncludeInBuild1 {
      get { return includeInBuild1_; }
      set {
        includeInBuild1_ = value;
      }
    }

    public const int Version1FieldNumber = 7;
    private long version1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public long Version1 {
      get { return version1_; }
      set {
        version1_ = value;
      }
    }

    public const int Weight1FieldNumber = 8;
    /// <summary>
    /// Weight1 is a signed 32-bit value; the setter accepts negative weights, and they serialize as
    /// ten-byte sign-extended varints.
    /// </summary>
    private int weight1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Weight1 {
      get { return weight1_; }
      set {
        weight1_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as Map_MDDDataContract);
    }

    /// <summary>
    /// Value equality over all eight fields, with ordinal string comparison; null is never equal,
    /// and the same reference is equal without any field being compared.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(Map_MDDDataContract other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (MapID1 != other.MapID1) return false;
      if (FriendlyName1 != other.FriendlyName1) return false;
      if (BiomeSkinID1 != other.BiomeSkinID1) return false;
      if (TagSetID1 != other.TagSetID1) return false;
      if (MapPath1 != other.MapPath1) return false;
      if (IncludeInBuild1 != other.IncludeInBuild1) return false;
      if (Version1 != other.Version1) return false;
      if (Weight1 != other.Weight1) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      // Starts at 1 and XORs in only the non-default fields, so equal messages hash alike and an
      // all-default message hashes to exactly 1.
      int hash = 1;
      if (MapID1.Length != 0) hash ^= MapID1.GetHashCode();
      if (FriendlyName1.Length != 0) hash ^= FriendlyName1.GetHashCode();
      if (BiomeSkinID1 != 0L) hash ^= BiomeSkinID1.GetHashCode();
      if (TagSetID1.Length != 0) hash ^= TagSetID1.GetHashCode();
      if (MapPath1.Length != 0) hash ^= MapPath1.GetHashCode();
      if (IncludeInBuild1 != false) hash ^= IncludeInBuild1.GetHashCode();
      if (Version1 != 0L) hash ^= Version1.GetHashCode();
      if (Weight1 != 0) hash ^= Weight1.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    /// <summary>
    /// Writes each non-default field as a tag byte, (field number &lt;&lt; 3) | wire type, followed
    /// by its value: 10, 18, 34 and 42 are length-delimited strings, while 24, 48, 56 and 64 are
    /// varints.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (MapID1.Length != 0) {
        output.WriteRawTag(10);
        output.WriteString(MapID1);
      }
      if (FriendlyName1.Length != 0) {
        output.WriteRawTag(18);
        output.WriteString(FriendlyName1);
      }
      if (BiomeSkinID1 != 0L) {
        output.WriteRawTag(24);
        output.WriteInt64(BiomeSkinID1);
      }
      if (TagSetID1.Length != 0) {
        output.WriteRawTag(34);
        output.WriteString(TagSetID1);
      }
      if (MapPath1.Length != 0) {
        output.WriteRawTag(42);
        output.WriteString(MapPath1);
      }
      if (IncludeInBuild1 != false) {
        output.WriteRawTag(48);
        output.WriteBool(IncludeInBuild1);
      }
      if (Version1 != 0L) {
        output.WriteRawTag(56);
        output.WriteInt64(Version1);
      }
      if (Weight1 != 0) {
        output.WriteRawTag(64);
        output.WriteInt32(Weight1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (MapID1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(MapID1);
      }
      if (FriendlyName1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(FriendlyName1);
      }
      if (BiomeSkinID1 != 0L) {
        size += 1 + pb::CodedOutputStream.ComputeInt64Size(BiomeSkinID1);
      }
      if (TagSetID1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(TagSetID1);
      }
      if (MapPath1.Length != 0) {
        // One tag byte, since every field number is below 16, plus the length prefix and UTF-8
        // bytes; for example, MapPath1 = "maps/a" adds 1 + (1 + 6) = 8.
        size += 1 + pb::CodedOutputStream.ComputeStringSize(MapPath1);
      }
      if (IncludeInBuild1 != false) {
        // The tag byte plus the single byte of an encoded true.
        size += 1 + 1;
      }
      if (Version1 != 0L) {
        size += 1 + pb::CodedOutputStream.ComputeInt64Size(Version1);
      }
      if (Weight1 != 0) {
        // ComputeInt32Size returns 10 for a negative Weight1, matching the sign-extended varint
        // that WriteInt32 writes.
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Weight1);
      }
      return size;
    }

    /// <summary>
    /// Copies across only the other message's non-default values and ignores null; a Weight1 of 0
    /// in other leaves this Weight1 unchanged, so a merge cannot clear a field.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(Map_MDDDataContract other) {
      if (other == null) {
        return;
      }
      if (other.MapID1.Length != 0) {
        MapID1 = other.MapID1;
      }
      if (other.FriendlyName1.Length != 0) {
        FriendlyName1 = other.FriendlyName1;
      }
      if (other.BiomeSkinID1 != 0L) {
        BiomeSkinID1 = other.BiomeSkinID1;
      }
      if (other.TagSetID1.Length != 0) {
        TagSetID1 = other.TagSetID1;
      }
      if (other.MapPath1.Length != 0) {
        MapPath1 = other.MapPath1;
      }
      if (other.IncludeInBuild1 != false) {
        IncludeInBuild1 = other.IncludeInBuild1;
      }
      if (other.Version1 != 0L) {
        Version1 = other.Version1;
      }
      if (other.Weight1 != 0) {
        Weight1 = other.Weight1;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // Loops until ReadTag returns 0 at the end of input. A repeated tag overwrites the earlier
      // value, so the last occurrence wins, and fields missing from the input keep their current
      // values.
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            // An unrecognised tag is skipped and its data discarded instead of failing the read;
            // this includes a known field number that arrives with an unexpected wire type.
            input.SkipLastField();
            break;
          case 10: {
            MapID1 = input.ReadString();
            break;
          }
          case 18: {
            FriendlyName1 = input.ReadString();
            break;
          }
          case 24: {
            BiomeSkinID1 = input.ReadInt64();
            break;
          }
          case 34: {
            TagSetID1 = input.ReadString();
            break;
          }
          case 42: {
            MapPath1 = input.ReadString();
            break;
          }
          case 48: {
            IncludeInBuild1 = input.ReadBool();
            break;
          }
          case 56: {
            Version1 = input.ReadInt64();
            break;
          }
          case 64: {
            // ReadInt32 accepts the ten-byte form that WriteInt32 uses for negative numbers, so
            // negative weights survive the round trip.
            Weight1 = input.ReadInt32();
            break;
          }
        }
      }
    }

  }

  #endregion

}

#endregion Designer generated code
