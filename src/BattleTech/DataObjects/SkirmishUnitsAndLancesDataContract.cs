/*
 * Defines three message types that serialize skirmish data to and from the protobuf wire format.
 * SkirmishUnitsAndLancesDataContract holds three nested FlattenedArray messages.
 * VersionedMechDefDataContract and VersionedLanceDefDataContract each hold a pair of strings,
 * Hash1 plus a definition string. Each type follows the same cycle: CalculateSize and WriteTo on
 * the way out, and Parser or MergeFrom(CodedInputStream) on the way in. The copy constructor,
 * Equals, GetHashCode and MergeFrom(other) all cover the same fields. Default values (null
 * messages, empty strings) are never written, and unknown fields met while reading are skipped and
 * lost.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
namespace BattleTech.DataObjects {

  #region Messages
  /// <summary>
  /// SkirmishUnitsAndLances.cs
  ///  Data used to Serialize/Deserialize data in the SkirmishUnitsAndLances.cs
  /// </summary>
  public sealed partial class SkirmishUnitsAndLancesDataContract : pb::IMessage<SkirmishUnitsAndLancesDataContract> {
    /// <summary>
    /// Stateless parser shared by all callers; each parse starts from a new empty instance produced
    /// by this factory.
    /// </summary>
    private static readonly pb::MessageParser<SkirmishUnitsAndLancesDataContract> _parser = new pb::MessageParser<SkirmishUnitsAndLancesDataContract>(() => new SkirmishUnitsAndLancesDataContract());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<SkirmishUnitsAndLancesDataContract> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Position of this message in the DataObjectsReflection descriptor's message list; the two
      // string messages below use 11 and 12, and all three must stay aligned with that list.
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[10]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public SkirmishUnitsAndLancesDataContract() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public SkirmishUnitsAndLancesDataContract(SkirmishUnitsAndLancesDataContract other) : this() {
      // Each non-null array is copied through FlattenedArray.Clone, so the copy holds separate
      // objects; a null field stays null.
      CustomMechs1 = other.customMechs1_ != null ? other.CustomMechs1.Clone() : null;
      ArchivedCustomMechs1 = other.archivedCustomMechs1_ != null ? other.ArchivedCustomMechs1.Clone() : null;
      CustomLances1 = other.customLances1_ != null ? other.CustomLances1.Clone() : null;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public SkirmishUnitsAndLancesDataContract Clone() {
      return new SkirmishUnitsAndLancesDataContract(this);
    }

    /// <summary>Field number for the "CustomMechs1" field.</summary>
    public const int CustomMechs1FieldNumber = 1;
    private global::BattleTech.DataObjects.FlattenedArray customMechs1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.FlattenedArray CustomMechs1 {
      get { return customMechs1_; }
      set {
        customMechs1_ = value;
      }
    }

    /// <summary>Field number for the "ArchivedCustomMechs1" field.</summary>
    public const int ArchivedCustomMechs1FieldNumber = 2;
    private global::BattleTech.DataObjects.FlattenedArray archivedCustomMechs1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.FlattenedArray ArchivedCustomMechs1 {
      get { return archivedCustomMechs1_; }
      set {
        archivedCustomMechs1_ = value;
      }
    }

    /// <summary>Field number for the "CustomLances1" field.</summary>
    public const int CustomLances1FieldNumber = 3;
    private global::BattleTech.DataObjects.FlattenedArray customLances1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.FlattenedArray CustomLances1 {
      get { return customLances1_; }
      set {
        customLances1_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as SkirmishUnitsAndLancesDataContract);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(SkirmishUnitsAndLancesDataContract other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // object.Equals treats two nulls as equal and otherwise defers to FlattenedArray.Equals, so
      // a null field and a present but empty array are not equal.
      if (!object.Equals(CustomMechs1, other.CustomMechs1)) return false;
      if (!object.Equals(ArchivedCustomMechs1, other.ArchivedCustomMechs1)) return false;
      if (!object.Equals(CustomLances1, other.CustomLances1)) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      // Only present arrays contribute, so an instance with all three fields null hashes to 1.
      int hash = 1;
      if (customMechs1_ != null) hash ^= CustomMechs1.GetHashCode();
      if (archivedCustomMechs1_ != null) hash ^= ArchivedCustomMechs1.GetHashCode();
      if (customLances1_ != null) hash ^= CustomLances1.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // Tags 10, 18 and 26 are fields 1, 2 and 3 with wire type 2 (length-delimited); fields are
      // written in field-number order and only when present.
      if (customMechs1_ != null) {
        output.WriteRawTag(10);
        output.WriteMessage(CustomMechs1);
      }
      if (archivedCustomMechs1_ != null) {
        output.WriteRawTag(18);
        output.WriteMessage(ArchivedCustomMechs1);
      }
      if (customLances1_ != null) {
        output.WriteRawTag(26);
        output.WriteMessage(CustomLances1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (customMechs1_ != null) {
        // Tag byte plus ComputeMessageSize, which covers the varint length prefix and the nested
        // size; a nested array of 100 bytes adds 1 + 1 + 100 = 102.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(CustomMechs1);
      }
      if (archivedCustomMechs1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(ArchivedCustomMechs1);
      }
      if (customLances1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(CustomLances1);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(SkirmishUnitsAndLancesDataContract other) {
      if (other == null) {
        return;
      }
      // A null source field leaves the local one untouched; a present one is merged into a local
      // array created on demand, so content from both sides ends up combined.
      if (other.customMechs1_ != null) {
        if (customMechs1_ == null) {
          customMechs1_ = new global::BattleTech.DataObjects.FlattenedArray();
        }
        CustomMechs1.MergeFrom(other.CustomMechs1);
      }
      if (other.archivedCustomMechs1_ != null) {
        if (archivedCustomMechs1_ == null) {
          archivedCustomMechs1_ = new global::BattleTech.DataObjects.FlattenedArray();
        }
        ArchivedCustomMechs1.MergeFrom(other.ArchivedCustomMechs1);
      }
      if (other.customLances1_ != null) {
        if (customLances1_ == null) {
          customLances1_ = new global::BattleTech.DataObjects.FlattenedArray();
        }
        CustomLances1.MergeFrom(other.CustomLances1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // Loops until ReadTag returns 0, which marks the end of the input or of the current nested
      // message.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Tags not listed below are skipped and not retained.
            input.SkipLastField();
            break;
          case 10: {
            // A field repeated in the input merges into the array already read, so several
            // occurrences of tag 10 build up one array.
            if (customMechs1_ == null) {
              customMechs1_ = new global::BattleTech.DataObjects.FlattenedArray();
            }
            input.ReadMessage(customMechs1_);
            break;
          }
          case 18: {
            if (archivedCustomMechs1_ == null) {
              archivedCustomMechs1_ = new global::BattleTech.DataObjects.FlattenedArray();
            }
            input.ReadMessage(archivedCustomMechs1_);
            break;
          }
          case 26: {
            if (customLances1_ == null) {
              customLances1_ = new global::BattleTech.DataObjects.FlattenedArray();
            }
            input.ReadMessage(customLances1_);
            break;
          }
        }
      }
    }

  }
  /// <summary>
  /// SkirmishUnitsAndLances.cs
  ///  Data used to Serialize/Deserialize data in SkirmishUnitsAndLances.VersionedMechDef
  /// </summary>
  public sealed partial class VersionedMechDefDataContract : pb::IMessage<VersionedMechDefDataContract> {
    /// <summary>
    /// Shared parser; its factory returns a new instance whose strings start empty, never null.
    /// </summary>
    private static readonly pb::MessageParser<VersionedMechDefDataContract> _parser = new pb::MessageParser<VersionedMechDefDataContract>(() => new VersionedMechDefDataContract());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<VersionedMechDefDataContract> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[11]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public VersionedMechDefDataContract() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public VersionedMechDefDataContract(VersionedMechDefDataContract other) : this() {
      // Strings are immutable, so sharing the references gives an independent copy without
      // cloning.
      hash1_ = other.hash1_;
      mechDefJson1_ = other.mechDefJson1_;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public VersionedMechDefDataContract Clone() {
      return new VersionedMechDefDataContract(this);
    }

    /// <summary>Field number for the "Hash1" field.</summary>
    public const int Hash1FieldNumber = 1;
    /// <summary>
    /// Starts as the empty string, and the setter's CheckNotNull keeps it from ever being null, so
    /// the Length checks below need no null test.
    /// </summary>
    private string hash1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string Hash1 {
      get { return hash1_; }
      set {
        // Assigning null throws ArgumentNullException instead of storing it.
        hash1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "MechDefJson1" field.</summary>
    public const int MechDefJson1FieldNumber = 2;
    private string mechDefJson1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string MechDefJson1 {
      get { return mechDefJson1_; }
      set {
        mechDefJson1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as VersionedMechDefDataContract);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(VersionedMechDefDataContract other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // String != is an ordinal comparison; both fields must match for the instances to be equal.
      if (Hash1 != other.Hash1) return false;
      if (MechDefJson1 != other.MechDefJson1) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      // Empty strings are skipped, so an instance with both strings empty hashes to 1.
      if (Hash1.Length != 0) hash ^= Hash1.GetHashCode();
      if (MechDefJson1.Length != 0) hash ^= MechDefJson1.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // Tag 10 is field 1 and tag 18 is field 2, both wire type 2; an empty string is left out
      // entirely rather than written with length 0.
      if (Hash1.Length != 0) {
        output.WriteRawTag(10);
        output.WriteString(Hash1);
      }
      if (MechDefJson1.Length != 0) {
        output.WriteRawTag(18);
        output.WriteString(MechDefJson1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (Hash1.Length != 0) {
        // ComputeStringSize counts the varint length prefix plus the UTF-8 bytes, so a Hash1 of
        // "abc" adds 1 + 1 + 3 = 5 bytes.
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Hash1);
      }
      if (MechDefJson1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(MechDefJson1);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(VersionedMechDefDataContract other) {
      if (other == null) {
        return;
      }
      // An empty source string counts as unset and keeps the current value; a non-empty one
      // replaces it, since strings are not merged.
      if (other.Hash1.Length != 0) {
        Hash1 = other.Hash1;
      }
      if (other.MechDefJson1.Length != 0) {
        MechDefJson1 = other.MechDefJson1;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // Same read loop as the other messages: it ends when ReadTag returns 0 and skips unknown
      // tags.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            input.SkipLastField();
            break;
          case 10: {
            // A repeated field 1 overwrites the value read earlier; ReadString decodes the UTF-8
            // bytes.
            Hash1 = input.ReadString();
            break;
          }
          case 18: {
            MechDefJson1 = input.ReadString();
            break;
          }
        }
      }
    }

  }
  /// <summary>
  /// SkirmishUnitsAndLances.cs
  ///  Data used to Serialize/Deserialize data in SkirmishUnitsAndLances.VersionedLanceDef
  /// </summary>
  public sealed partial class VersionedLanceDefDataContract : pb::IMessage<VersionedLanceDefDataContract> {
    /// <summary>
    /// Parser for the lance variant, which has the same layout as VersionedMechDefDataContract with
    /// LanceDefJson1 in place of MechDefJson1, so the two classes change together.
    /// </summary>
    private static readonly pb::MessageParser<VersionedLanceDefDataContract> _parser = new pb::MessageParser<VersionedLanceDefDataContract>(() => new VersionedLanceDefDataContract());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<VersionedLanceDefDataContract> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Index 12, the message after the mech variant's 11 in the descriptor's list.
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[12]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public VersionedLanceDefDataContract() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public VersionedLanceDefDataContract(VersionedLanceDefDataContract other) : this() {
      // Copies both string references; as with the mech variant, no clone is needed.
      hash1_ = other.hash1_;
      lanceDefJson1_ = other.lanceDefJson1_;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public VersionedLanceDefDataContract Clone() {
      return new VersionedLanceDefDataContract(this);
    }

    /// <summary>Field number for the "Hash1" field.</summary>
    public const int Hash1FieldNumber = 1;
    private string hash1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string Hash1 {
      get { return hash1_; }
      set {
        // Rejects null with ArgumentNullException, keeping the field non-null for the Length
        // checks.
        hash1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "LanceDefJson1" field.</summary>
    public const int LanceDefJson1FieldNumber = 2;
    private string lanceDefJson1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string LanceDefJson1 {
      get { return lanceDefJson1_; }
      set {
        lanceDefJson1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as VersionedLanceDefDataContract);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(VersionedLanceDefDataContract other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (Hash1 != other.Hash1) return false;
      if (LanceDefJson1 != other.LanceDefJson1) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      // Only non-empty strings enter the XOR, which starts from 1.
      if (Hash1.Length != 0) hash ^= Hash1.GetHashCode();
      if (LanceDefJson1.Length != 0) hash ^= LanceDefJson1.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (Hash1.Length != 0) {
        output.WriteRawTag(10);
        output.WriteString(Hash1);
      }
      // Written only when non-empty and after Hash1, so the output stays in field-number order.
      if (LanceDefJson1.Length != 0) {
        output.WriteRawTag(18);
        output.WriteString(LanceDefJson1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (Hash1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Hash1);
      }
      if (LanceDefJson1.Length != 0) {
        // Must use the same non-empty test as WriteTo; a LanceDefJson1 that encodes to 200 UTF-8
        // bytes adds 1 tag byte, 2 length bytes and 200 data bytes, 203 in all.
        size += 1 + pb::CodedOutputStream.ComputeStringSize(LanceDefJson1);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(VersionedLanceDefDataContract other) {
      if (other == null) {
        return;
      }
      // An empty source string never clears a value already set here.
      if (other.Hash1.Length != 0) {
        Hash1 = other.Hash1;
      }
      if (other.LanceDefJson1.Length != 0) {
        LanceDefJson1 = other.LanceDefJson1;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            input.SkipLastField();
            break;
          case 10: {
            // If field 1 occurs more than once in the input, the last value read wins.
            Hash1 = input.ReadString();
            break;
          }
          case 18: {
            LanceDefJson1 = input.ReadString();
            break;
          }
        }
      }
    }

  }
  #endregion

}

#endregion Designer generated code
