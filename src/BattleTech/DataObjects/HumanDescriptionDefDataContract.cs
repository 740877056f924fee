/*
 * Describes a person with names, callsign, gender, faction, age and display text, and converts it
 * to and from the protobuf wire format. Gender and faction are nested EnumMember messages, age is
 * an int32, and everything else is a string. WriteTo writes only non-default fields in
 * field-number order, and CalculateSize must count exactly those bytes. The parser creates an
 * empty instance and fills it with MergeFrom(CodedInputStream). Null messages, zero and "" count
 * as absent in equality, hashing, writing and merging alike.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
namespace BattleTech.DataObjects {

  #region Messages
  /// <summary>
  /// HumanDescriptionDef.cs
  ///  Data used to Serialize/Deserialize data in the HumanDescriptionDef.cs
  /// </summary>
  public sealed partial class HumanDescriptionDefDataContract : pb::IMessage<HumanDescriptionDefDataContract> {
    /// <summary>
    /// Shared parser; each parse starts from a new empty instance made by this factory.
    /// </summary>
    private static readonly pb::MessageParser<HumanDescriptionDefDataContract> _parser = new pb::MessageParser<HumanDescriptionDefDataContract>(() => new HumanDescriptionDefDataContract());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<HumanDescriptionDefDataContract> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Index of this message in the DataObjectsReflection file descriptor's message list, and it
      // must match that list's order.
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[14]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public HumanDescriptionDefDataContract() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public HumanDescriptionDefDataContract(HumanDescriptionDefDataContract other) : this() {
      // Strings and the int are copied directly, while Gender1 and Faction1 are cloned so that the
      // copy owns its own nested messages.
      firstName1_ = other.firstName1_;
      lastName1_ = other.lastName1_;
      callsign1_ = other.callsign1_;
      Gender1 = other.gender1_ != null ? other.Gender1.Clone() : null;
      Faction1 = other.faction1_ != null ? other.Faction1.Clone() : null;
      age1_ = other.age1_;
      factionID1_ = other.factionID1_;
      id1_ = other.id1_;
      name1_ = other.name1_;
      details1_ = other.details1_;
      icon1_ = other.icon1_;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public HumanDescriptionDefDataContract Clone() {
      return new HumanDescriptionDefDataContract(this);
    }

    /// <summary>Field number for the "FirstName1" field.</summary>
    public const int FirstName1FieldNumber = 1;
    /// <summary>
    /// Every string field starts as "" and its setter rejects null, so the Length checks below are
    /// always valid.
    /// </summary>
    private string firstName1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string FirstName1 {
      get { return firstName1_; }
      set {
        firstName1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "LastName1" field.</summary>
    public const int LastName1FieldNumber = 2;
    private string lastName1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string LastName1 {
      get { return lastName1_; }
      set {
        lastName1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "Callsign1" field.</summary>
    public const int Callsign1FieldNumber = 3;
    private string callsign1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string Callsign1 {
      get { return callsign1_; }
      set {
        callsign1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "Gender1" field.</summary>
    public const int Gender1FieldNumber = 4;
    /// <summary>
    /// Null means no gender was given. It is written and hashed only when non-null, and MergeFrom
    /// creates it when data arrives.
    /// </summary>
    private global::BattleTech.DataObjects.EnumMember gender1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.EnumMember Gender1 {
      get { return gender1_; }
      set {
        gender1_ = value;
      }
    }

    /// <summary>Field number for the "Faction1" field.</summary>
    public const int Faction1FieldNumber = 5;
    private global::BattleTech.DataObjects.EnumMember faction1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.EnumMember Faction1 {
      get { return faction1_; }
      set {
        faction1_ = value;
      }
    }

    /// <summary>Field number for the "Age1" field.</summary>
    public const int Age1FieldNumber = 6;
    /// <summary>
    /// Zero is the default and is never written, so an age of 0 cannot be told apart from an unset
    /// age.
    /// </summary>
    private int age1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Age1 {
      get { return age1_; }
      set {
        age1_ = value;
      }
    }

    /// <summary>Field number for the "FactionID1" field.</summary>
    public const int FactionID1FieldNumber = 7;
    private string factionID1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string FactionID1 {
      get { return factionID1_; }
      set {
        factionID1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "Id1" field.</summary>
    public const int Id1FieldNumber = 8;
    private string id1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string Id1 {
      get { return id1_; }
      set {
        id1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "Name1" field.</summary>
    public const int Name1FieldNumber = 9;
    private string name1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string Name1 {
      get { return name1_; }
      set {
        name1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "Details1" field.</summary>
    public const int Details1FieldNumber = 10;
    private string details1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string Details1 {
      get { return details1_; }
      set {
        details1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "Icon1" field.</summary>
    public const int Icon1FieldNumber = 11;
    private string icon1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string Icon1 {
      get { return icon1_; }
      set {
        icon1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as HumanDescriptionDefDataContract);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(HumanDescriptionDefDataContract other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // Strings compare by value. The two EnumMember fields go through object.Equals, so a null
      // field and an empty message are treated as different.
      if (FirstName1 != other.FirstName1) return false;
      if (LastName1 != other.LastName1) return false;
      if (Callsign1 != other.Callsign1) return false;
      if (!object.Equals(Gender1, other.Gender1)) return false;
      if (!object.Equals(Faction1, other.Faction1)) return false;
      if (Age1 != other.Age1) return false;
      if (FactionID1 != other.FactionID1) return false;
      if (Id1 != other.Id1) return false;
      if (Name1 != other.Name1) return false;
      if (Details1 != other.Details1) return false;
      if (Icon1 != other.Icon1) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      // XORs only the non-default fields into a starting value of 1, which keeps the hash
      // consistent with Equals.
      int hash = 1;
      if (FirstName1.Length != 0) hash ^= FirstName1.GetHashCode();
      if (LastName1.Length != 0) hash ^= LastName1.GetHashCode();
      if (Callsign1.Length != 0) hash ^= Callsign1.GetHashCode();
      if (gender1_ != null) hash ^= Gender1.GetHashCode();
      if (faction1_ != null) hash ^= Faction1.GetHashCode();
      if (Age1 != 0) hash ^= Age1.GetHashCode();
      if (FactionID1.Length != 0) hash ^= FactionID1.GetHashCode();
      if (Id1.Length != 0) hash ^= Id1.GetHashCode();
      if (Name1.Length != 0) hash ^= Name1.GetHashCode();
      if (Details1.Length != 0) hash ^= Details1.GetHashCode();
      if (Icon1.Length != 0) hash ^= Icon1.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // Tags are (field number << 3) | wire type. For example, FirstName1 is (1 << 3) | 2 = 10,
      // and Age1 as a varint is (6 << 3) | 0 = 48.
      if (FirstName1.Length != 0) {
        output.WriteRawTag(10);
        output.WriteString(FirstName1);
      }
      if (LastName1.Length != 0) {
        output.WriteRawTag(18);
        output.WriteString(LastName1);
      }
      if (Callsign1.Length != 0) {
        output.WriteRawTag(26);
        output.WriteString(Callsign1);
      }
      if (gender1_ != null) {
        output.WriteRawTag(34);
        output.WriteMessage(Gender1);
      }
      if (faction1_ != null) {
        output.WriteRawTag(42);
        output.WriteMessage(Faction1);
      }
      // Written as a varint. A negative age is sign-extended to 64 bits and takes 10 bytes.
      if (Age1 != 0) {
        output.WriteRawTag(48);
        output.WriteInt32(Age1);
      }
      if (FactionID1.Length != 0) {
        output.WriteRawTag(58);
        output.WriteString(FactionID1);
      }
      if (Id1.Length != 0) {
        output.WriteRawTag(66);
        output.WriteString(Id1);
      }
      if (Name1.Length != 0) {
        output.WriteRawTag(74);
        output.WriteString(Name1);
      }
      if (Details1.Length != 0) {
        output.WriteRawTag(82);
        output.WriteString(Details1);
      }
      if (Icon1.Length != 0) {
        output.WriteRawTag(90);
        output.WriteString(Icon1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      // Each field adds one tag byte, since all field numbers are at most 15, plus its encoded
      // body. Each condition must match WriteTo, or the stream size will be wrong.
      if (FirstName1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(FirstName1);
      }
      if (LastName1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(LastName1);
      }
      if (Callsign1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Callsign1);
      }
      if (gender1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Gender1);
      }
      if (faction1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Faction1);
      }
      if (Age1 != 0) {
        // For example, Age1 = 30 adds 1 + 1 = 2 bytes, while Age1 = -1 adds 1 + 10 = 11 bytes.
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Age1);
      }
      if (FactionID1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(FactionID1);
      }
      if (Id1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Id1);
      }
      if (Name1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Name1);
      }
      if (Details1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Details1);
      }
      if (Icon1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Icon1);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(HumanDescriptionDefDataContract other) {
      if (other == null) {
        return;
      }
      if (other.FirstName1.Length != 0) {
        FirstName1 = other.FirstName1;
      }
      if (other.LastName1.Length != 0) {
        LastName1 = other.LastName1;
      }
      if (other.Callsign1.Length != 0) {
        Callsign1 = other.Callsign1;
      }
      // The EnumMember is merged into the existing instance, created empty first when null, so
      // other's gender is combined with what is already there rather than swapped in.
      if (other.gender1_ != null) {
        if (gender1_ == null) {
          gender1_ = new global::BattleTech.DataObjects.EnumMember();
        }
        Gender1.MergeFrom(other.Gender1);
      }
      if (other.faction1_ != null) {
        if (faction1_ == null) {
          faction1_ = new global::BattleTech.DataObjects.EnumMember();
        }
        Faction1.MergeFrom(other.Faction1);
      }
      // A zero in other is ignored, so merging cannot reset Age1 to 0.
      if (other.Age1 != 0) {
        Age1 = other.Age1;
      }
      if (other.FactionID1.Length != 0) {
        FactionID1 = other.FactionID1;
      }
      if (other.Id1.Length != 0) {
        Id1 = other.Id1;
      }
      if (other.Name1.Length != 0) {
        Name1 = other.Name1;
      }
      if (other.Details1.Length != 0) {
        Details1 = other.Details1;
      }
      if (other.Icon1.Length != 0) {
        Icon1 = other.Icon1;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // Reads tags until ReadTag returns 0 at end of input. Fields may come in any order, and for
      // strings and the int the last value wins.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Tags for unknown fields are skipped without being kept, so they are lost on a later
            // write.
            input.SkipLastField();
            break;
          case 10: {
            FirstName1 = input.ReadString();
            break;
          }
          case 18: {
            LastName1 = input.ReadString();
            break;
          }
          case 26: {
            Callsign1 = input.ReadString();
            break;
          }
          case 34: {
            // Creating the instance only when it is missing lets repeated field 4 entries merge
            // into one gender message.
            if (gender1_ == null) {
              gender1_ = new global::BattleTech.DataObjects.EnumMember();
            }
            input.ReadMessage(gender1_);
            break;
          }
          case 42: {
            if (faction1_ == null) {
              faction1_ = new global::BattleTech.DataObjects.EnumMember();
            }
            input.ReadMessage(faction1_);
            break;
          }
          case 48: {
            // ReadInt32 accepts the sign-extended varint that WriteInt32 produces, so negative
            // ages round-trip.
            Age1 = input.ReadInt32();
            break;
          }
          case 58: {
            FactionID1 = input.ReadString();
            break;
          }
          case 66: {
            Id1 = input.ReadString();
            break;
          }
          case 74: {
            Name1 = input.ReadString();
            break;
          }
          case 82: {
            Details1 = input.ReadString();
            break;
          }
          case 90: {
            Icon1 = input.ReadString();
            break;
          }
        }
      }
    }

  }
  #endregion

}

#endregion Designer generated code
