/*
 * Holds one vehicle definition record as a protobuf message with nine fields, and converts it to
 * and from the binary wire format. Strings and ints sit in private backing fields that default to
 * the empty string and zero. The three message-typed fields start null and are created only when
 * merged or parsed. WriteTo, CalculateSize and MergeFrom(CodedInputStream) must agree on one tag
 * per field, so a new field needs matching code in all three, and also in Equals, GetHashCode, the
 * copy constructor and MergeFrom(VehicleDefDataContract). Fields at their default are never
 * written, so after a round trip an unset field and one set to its default look the same.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace BattleTech.DataObjects {

  public sealed class VehicleDefDataContract : pb::IMessage<VehicleDefDataContract> {
    /// <summary>
    /// Shared parser whose factory returns a fresh empty instance, which parsing then fills through
    /// MergeFrom(CodedInputStream).
    /// </summary>
    private static readonly pb::MessageParser<VehicleDefDataContract> _parser = new pb::MessageParser<VehicleDefDataContract>(() => new VehicleDefDataContract());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<VehicleDefDataContract> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Finds this message's descriptor by its position in the reflection file's message list, so
      // the index has to match where this type sits in that list.
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[383]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public VehicleDefDataContract() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public VehicleDefDataContract(VehicleDefDataContract other) : this() {
      chassisID1_ = other.chassisID1_;
      battleValue1_ = other.battleValue1_;
      version1_ = other.version1_;
      Description1 = other.description1_ != null ? other.Description1.Clone() : null;
      heraldryID1_ = other.heraldryID1_;
      gUID1_ = other.gUID1_;
      paintTextureID1_ = other.paintTextureID1_;
      Locations1 = other.locations1_ != null ? other.Locations1.Clone() : null;
      RequiredToSpawnCompanyTags1 = other.requiredToSpawnCompanyTags1_ != null ? other.RequiredToSpawnCompanyTags1.Clone() : null;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public VehicleDefDataContract Clone() {
      return new VehicleDefDataContract(this);
    }

    /// <summary>Field number for the "ChassisID1" field.</summary>
    public const int ChassisID1FieldNumber = 1;
    /// <summary>
    /// Strings default to the empty string, not null, and the setter rejects null through
    /// CheckNotNull, so the other methods can read .Length without a null check.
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
    /// Message-typed fields default to null, which marks them absent. Unlike the string setters,
    /// this setter accepts null, and a null value is left out of output, size and hash.
    /// </summary>
    private NestedClass description1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public NestedClass Description1 {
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

    /// <summary>Field number for the "Locations1" field.</summary>
    public const int Locations1FieldNumber = 8;
    private FlattenedArray locations1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public FlattenedArray Locations1 {
      get { return locations1_; }
      set {
        locations1_ = value;
      }
    }

    /// <summary>Field number for the "RequiredToSpawnCompanyTags1" field.</summary>
    public const int RequiredToSpawnCompanyTags1FieldNumber = 9;
    private NestedClass requiredToSpawnCompanyTags1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.ObsoleteAttribute()]
    public NestedClass RequiredToSpawnCompanyTags1 {
      get { return requiredToSpawnCompanyTags1_; }
      set {
        requiredToSpawnCompanyTags1_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      // Any argument that is not a VehicleDefDataContract becomes null through the as cast, so it
      // compares unequal.
      return Equals(other as VehicleDefDataContract);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(VehicleDefDataContract other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // Message fields go through object.Equals, which counts two nulls as equal and otherwise
      // calls the nested type's Equals. Strings compare by value.
      if (ChassisID1 != other.ChassisID1) return false;
      if (BattleValue1 != other.BattleValue1) return false;
      if (Version1 != other.Version1) return false;
      if (!object.Equals(Description1, other.Description1)) return false;
      if (HeraldryID1 != other.HeraldryID1) return false;
      if (GUID1 != other.GUID1) return false;
      if (PaintTextureID1 != other.PaintTextureID1) return false;
      if (!object.Equals(Locations1, other.Locations1)) return false;
      if (!object.Equals(RequiredToSpawnCompanyTags1, other.RequiredToSpawnCompanyTags1)) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      // Starts at 1 and XORs in the hash of each field that is not at its default. An empty
      // message therefore hashes to 1, and default fields add nothing, which stays consistent with
      // Equals.
      int hash = 1;
      if (ChassisID1.Length != 0) hash ^= ChassisID1.GetHashCode();
      if (BattleValue1 != 0) hash ^= BattleValue1.GetHashCode();
      if (Version1 != 0) hash ^= Version1.GetHashCode();
      if (description1_ != null) hash ^= Description1.GetHashCode();
      if (HeraldryID1.Length != 0) hash ^= HeraldryID1.GetHashCode();
      if (GUID1.Length != 0) hash ^= GUID1.GetHashCode();
      if (PaintTextureID1.Length != 0) hash ^= PaintTextureID1.GetHashCode();
      if (locations1_ != null) hash ^= Locations1.GetHashCode();
      if (requiredToSpawnCompanyTags1_ != null) hash ^= RequiredToSpawnCompanyTags1.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // Writes fields in field-number order, each after its tag. The tag is the field number
      // shifted left by 3, ORed with the wire type: 10 is field 1 with wire type 2
      // (length-delimited), and 16 and 24 are fields 2 and 3 as varints. Fields at their default
      // are skipped.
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
      // Tags 34, 66 and 74 are fields 4, 8 and 9, written as length-prefixed nested messages. A
      // null field is skipped, but an empty non-null one still writes its tag and a zero length.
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
      if (locations1_ != null) {
        output.WriteRawTag(66);
        output.WriteMessage(Locations1);
      }
      if (requiredToSpawnCompanyTags1_ != null) {
        output.WriteRawTag(74);
        output.WriteMessage(RequiredToSpawnCompanyTags1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      // Must count exactly what WriteTo writes. Each present field costs one tag byte, because
      // every field number here is below 16, plus its payload. For ChassisID1 = "abc" that is 1 +
      // (1 length byte + 3) = 5 bytes. ComputeInt32Size charges 10 bytes for a negative value,
      // since the value is sign-extended to 64 bits.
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
      if (locations1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Locations1);
      }
      if (requiredToSpawnCompanyTags1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(RequiredToSpawnCompanyTags1);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(VehicleDefDataContract other) {
      // A null source is ignored rather than throwing.
      if (other == null) {
        return;
      }
      // Only non-default values are copied, so a merge can overwrite a field but can never clear
      // it back to zero or the empty string.
      if (other.ChassisID1.Length != 0) {
        ChassisID1 = other.ChassisID1;
      }
      if (other.BattleValue1 != 0) {
        BattleValue1 = other.BattleValue1;
      }
      if (other.Version1 != 0) {
        Version1 = other.Version1;
      }
      // A message field is merged rather than replaced: the target is created if it is absent, and
      // the source's set fields are then merged into it.
      if (other.description1_ != null) {
        if (description1_ == null) {
          Description1 = new NestedClass();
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
      if (other.locations1_ != null) {
        if (locations1_ == null) {
          Locations1 = new FlattenedArray();
        }
        Locations1.MergeFrom(other.Locations1);
      }
      if (other.requiredToSpawnCompanyTags1_ != null) {
        if (requiredToSpawnCompanyTags1_ == null) {
          RequiredToSpawnCompanyTags1 = new NestedClass();
        }
        RequiredToSpawnCompanyTags1.MergeFrom(other.RequiredToSpawnCompanyTags1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // ReadTag returns 0 at the end of the input, which ends the loop. Unknown tags are skipped
      // with SkipLastField and their data is dropped. If a tag repeats, a scalar keeps the last
      // value read.
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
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
            // The instance is created only when it is missing. A repeated occurrence of this field
            // then merges into the existing message instead of replacing it.
            if (description1_ == null) {
              Description1 = new NestedClass();
            }
            input.ReadMessage(Description1);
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
            if (locations1_ == null) {
              Locations1 = new FlattenedArray();
            }
            input.ReadMessage(Locations1);
            break;
          }
          case 74: {
            if (requiredToSpawnCompanyTags1_ == null) {
              RequiredToSpawnCompanyTags1 = new NestedClass();
            }
            input.ReadMessage(RequiredToSpawnCompanyTags1);
            break;
          }
        }
      }
    }

  }

}

#endregion Designer generated code
