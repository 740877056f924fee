/*
 * Holds a turret definition as a protobuf message made of string identifiers, two int32 values and
 * two nested NestedClass messages, one of them marked obsolete, and converts it to and from the
 * protobuf wire format. CalculateSize and WriteTo must walk the same fields with the same default
 * checks, leaving empty strings, zeros and null messages off the wire. Parsing runs through the
 * shared Parser, which creates an empty instance and fills it with MergeFrom(CodedInputStream);
 * MergeFrom with another instance overlays its set fields in the same way. The suppressed 0612
 * warning lets the class's own uses of the obsolete property compile without warnings.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace BattleTech.DataObjects {

  #region Messages
  /// <summary>
  /// Sealed message type; the debugger shows its JSON diagnostic text from ToString.
  /// </summary>
  [global::System.Diagnostics.DebuggerDisplayAttribute("{ToString(),nq}")]
  public sealed class TurretDefDataContract : pb::IMessage<TurretDefDataContract> {
    /// <summary>
    /// Shared, thread-independent parser; each parse starts from a fresh empty instance made by the
    /// factory.
    /// </summary>
    private static readonly pb::MessageParser<TurretDefDataContract> _parser = new pb::MessageParser<TurretDefDataContract>(() => new TurretDefDataContract());

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<TurretDefDataContract> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Descriptor taken by position from the file-level message list, so this index must stay in
      // line with where this message sits in that list.
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[380]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public TurretDefDataContract() {
    }

    /// <summary>
    /// Strings and ints are copied directly; each non-null NestedClass is cloned, so changing a
    /// nested field on the copy leaves the source untouched.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public TurretDefDataContract(TurretDefDataContract other) : this() {
      chassisID1_ = other.chassisID1_;
      battleValue1_ = other.battleValue1_;
      version1_ = other.version1_;
      Description1 = other.description1_ != null ? other.Description1.Clone() : null;
      heraldryID1_ = other.heraldryID1_;
      gUID1_ = other.gUID1_;
      paintTextureID1_ = other.paintTextureID1_;
      RequiredToSpawnCompanyTags1 = other.requiredToSpawnCompanyTags1_ != null ? other.RequiredToSpawnCompanyTags1.Clone() : null;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public TurretDefDataContract Clone() {
      return new TurretDefDataContract(this);
    }

    /// <summary>Field number for the "ChassisID1" field.</summary>
    public const int ChassisID1FieldNumber = 1;
    /// <summary>
    /// Starts empty rather than null; the setter throws ArgumentNullException on null so Length
    /// checks elsewhere stay valid.
    /// </summary>
    private string chassisID1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string ChassisID1 {
      get { return chassisID1_; }
      set {
        chassisID1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "BattleValue1" field.</summary>
    public const int BattleValue1FieldNumber = 2;
    /// <summary>
    /// Int32 varint field; zero counts as unset and is neither written nor merged.
    /// </summary>
    private int battleValue1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int BattleValue1 {
      get { return battleValue1_; }
      set {
        battleValue1_ = value;
      }
    }

    /// <summary>Field number for the "Version1" field.</summary>
    public const int Version1FieldNumber = 3;
    private int version1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Version1 {
      get { return version1_; }
      set {
        version1_ = value;
      }
    }

    /// <summary>Field number for the "Description1" field.</summary>
    public const int Description1FieldNumber = 4;
    /// <summary>
    /// Nested message; null means absent, while a non-null but empty instance is still written with
    /// a zero length.
    /// </summary>
    private global::BattleTech.DataObjects.NestedClass description1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.NestedClass Description1 {
      get { return description1_; }
      set {
        description1_ = value;
      }
    }

    /// <summary>Field number for the "HeraldryID1" field.</summary>
    public const int HeraldryID1FieldNumber = 5;
    private string heraldryID1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string HeraldryID1 {
      get { return heraldryID1_; }
      set {
        heraldryID1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "GUID1" field.</summary>
    public const int GUID1FieldNumber = 6;
    private string gUID1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string GUID1 {
      get { return gUID1_; }
      set {
        gUID1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "PaintTextureID1" field.</summary>
    public const int PaintTextureID1FieldNumber = 7;
    private string paintTextureID1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string PaintTextureID1 {
      get { return paintTextureID1_; }
      set {
        paintTextureID1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "RequiredToSpawnCompanyTags1" field.</summary>
    public const int RequiredToSpawnCompanyTags1FieldNumber = 8;
    /// <summary>
    /// Marked obsolete, yet still copied, compared, hashed, written and parsed like every other
    /// field, so existing data round-trips unchanged.
    /// </summary>
    private global::BattleTech.DataObjects.NestedClass requiredToSpawnCompanyTags1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.ObsoleteAttribute]
    public global::BattleTech.DataObjects.NestedClass RequiredToSpawnCompanyTags1 {
      get { return requiredToSpawnCompanyTags1_; }
      set {
        requiredToSpawnCompanyTags1_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as TurretDefDataContract);
    }

    /// <summary>
    /// Checks for null and for the same reference first, then compares field by field; nested
    /// fields go through object.Equals, so null matches only null.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(TurretDefDataContract other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (ChassisID1 != other.ChassisID1) return false;
      if (BattleValue1 != other.BattleValue1) return false;
      if (Version1 != other.Version1) return false;
      if (!object.Equals(Description1, other.Description1)) return false;
      if (HeraldryID1 != other.HeraldryID1) return false;
      if (GUID1 != other.GUID1) return false;
      if (PaintTextureID1 != other.PaintTextureID1) return false;
      if (!object.Equals(RequiredToSpawnCompanyTags1, other.RequiredToSpawnCompanyTags1)) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      // XORs the hashes of non-default fields into a start value of 1; leaving out defaults keeps
      // the hash in line with Equals, since two messages that differ only in unset fields cannot
      // both be equal.
      int hash = 1;
      if (ChassisID1.Length != 0) hash ^= ChassisID1.GetHashCode();
      if (BattleValue1 != 0) hash ^= BattleValue1.GetHashCode();
      if (Version1 != 0) hash ^= Version1.GetHashCode();
      if (description1_ != null) hash ^= Description1.GetHashCode();
      if (HeraldryID1.Length != 0) hash ^= HeraldryID1.GetHashCode();
      if (GUID1.Length != 0) hash ^= GUID1.GetHashCode();
      if (PaintTextureID1.Length != 0) hash ^= PaintTextureID1.GetHashCode();
      if (requiredToSpawnCompanyTags1_ != null) hash ^= RequiredToSpawnCompanyTags1.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    /// <summary>
    /// Tags follow (field number &lt;&lt; 3) | wire type: 16 and 24 are fields 2 and 3 as varints,
    /// and 34 is field 4 as a length-delimited message. Fields still at their defaults are skipped,
    /// so an all-default message writes no bytes.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (ChassisID1.Length != 0) {
        output.WriteRawTag(10);
        output.WriteString(ChassisID1);
      }
      if (BattleValue1 != 0) {
        output.WriteRawTag(16);
        output.WriteInt32(BattleValue1);
      }
      if (Version1 != 0) {
        output.WriteRawTag(24);
        output.WriteInt32(Version1);
      }
      if (description1_ != null) {
        output.WriteRawTag(34);
        output.WriteMessage(Description1);
      }
      if (HeraldryID1.Length != 0) {
        output.WriteRawTag(42);
        output.WriteString(HeraldryID1);
      }
      if (GUID1.Length != 0) {
        output.WriteRawTag(50);
        output.WriteString(GUID1);
      }
      if (PaintTextureID1.Length != 0) {
        output.WriteRawTag(58);
        output.WriteString(PaintTextureID1);
      }
      if (requiredToSpawnCompanyTags1_ != null) {
        output.WriteRawTag(66);
        output.WriteMessage(RequiredToSpawnCompanyTags1);
      }
    }

    /// <summary>
    /// Mirrors WriteTo one field at a time; a mismatch would leave a wrong length prefix for this
    /// message inside a parent. Every tag is one byte, so BattleValue1 = 300 adds 1 + 2 = 3, since
    /// 300 needs two varint bytes.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (ChassisID1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(ChassisID1);
      }
      if (BattleValue1 != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(BattleValue1);
      }
      if (Version1 != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Version1);
      }
      if (description1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Description1);
      }
      if (HeraldryID1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(HeraldryID1);
      }
      if (GUID1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(GUID1);
      }
      if (PaintTextureID1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(PaintTextureID1);
      }
      if (requiredToSpawnCompanyTags1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(RequiredToSpawnCompanyTags1);
      }
      return size;
    }

    /// <summary>
    /// Copies only non-default values from other and merges nested NestedClass fields into this
    /// message's instances, creating them when absent; a null other is ignored, and no field can be
    /// cleared through a merge.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(TurretDefDataContract other) {
      if (other == null) {
        return;
      }
      if (other.ChassisID1.Length != 0) {
        ChassisID1 = other.ChassisID1;
      }
      if (other.BattleValue1 != 0) {
        BattleValue1 = other.BattleValue1;
      }
      if (other.Version1 != 0) {
        Version1 = other.Version1;
      }
      if (other.description1_ != null) {
        if (description1_ == null) {
          description1_ = new global::BattleTech.DataObjects.NestedClass();
        }
        Description1.MergeFrom(other.Description1);
      }
      if (other.HeraldryID1.Length != 0) {
        HeraldryID1 = other.HeraldryID1;
      }
      if (other.GUID1.Length != 0) {
        GUID1 = other.GUID1;
      }
      if (other.PaintTextureID1.Length != 0) {
        PaintTextureID1 = other.PaintTextureID1;
      }
      if (other.requiredToSpawnCompanyTags1_ != null) {
        if (requiredToSpawnCompanyTags1_ == null) {
          requiredToSpawnCompanyTags1_ = new global::BattleTech.DataObjects.NestedClass();
        }
        RequiredToSpawnCompanyTags1.MergeFrom(other.RequiredToSpawnCompanyTags1);
      }
    }

    /// <summary>
    /// Loops until ReadTag gives 0 at the end of input; a scalar seen twice keeps its last value,
    /// while a nested message seen twice merges both parts.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            // Unrecognized tags are skipped and not stored, so writing the message again drops
            // them.
            input.SkipLastField();
            break;
          case 10: {
            ChassisID1 = input.ReadString();
            break;
          }
          case 16: {
            BattleValue1 = input.ReadInt32();
            break;
          }
          case 24: {
            Version1 = input.ReadInt32();
            break;
          }
          case 34: {
            // Creating the instance only when null means data already present in Description1 is
            // merged with, not replaced by, the incoming bytes.
            if (description1_ == null) {
              description1_ = new global::BattleTech.DataObjects.NestedClass();
            }
            input.ReadMessage(description1_);
            break;
          }
          case 42: {
            HeraldryID1 = input.ReadString();
            break;
          }
          case 50: {
            GUID1 = input.ReadString();
            break;
          }
          case 58: {
            PaintTextureID1 = input.ReadString();
            break;
          }
          case 66: {
            if (requiredToSpawnCompanyTags1_ == null) {
              requiredToSpawnCompanyTags1_ = new global::BattleTech.DataObjects.NestedClass();
            }
            input.ReadMessage(requiredToSpawnCompanyTags1_);
            break;
          }
        }
      }
    }

  }

  #endregion


}

#endregion Designer generated code
