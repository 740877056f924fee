/*
 * Holds a player profile record as a protobuf message and converts it to and from the binary wire
 * format: five strings, three NestedClass messages, a country string, two more NestedClass
 * messages, an EnumMember and a FlattenedArray. Parser builds a fresh instance and fills it
 * through MergeFrom(CodedInputStream). WriteTo emits the same fields in field-number order, and
 * CalculateSize must predict exactly the byte count WriteTo produces. String fields are never null
 * and default to empty, while message fields are null until set or read. A null or empty field
 * counts as absent in equality, hashing, sizing, writing and merging alike.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
namespace BattleTech.DataObjects {

  #region Messages
  /// <summary>
  /// PlayerProfile.cs
  ///  Data used to Serialize/Deserialize data in the PlayerProfile.cs
  /// </summary>
  public sealed partial class PlayerProfileDataContract : pb::IMessage<PlayerProfileDataContract> {
    /// <summary>
    /// Shared by every caller; the factory lambda gives each parse a fresh, empty instance, so
    /// parsing never starts from leftover field values.
    /// </summary>
    private static readonly pb::MessageParser<PlayerProfileDataContract> _parser = new pb::MessageParser<PlayerProfileDataContract>(() => new PlayerProfileDataContract());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<PlayerProfileDataContract> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // The same message as the profile manager's nested ActiveSessionDataContract.
      get { return global::BattleTech.DataObjects.ProfileManagerDataContract.Descriptor.NestedTypes[0]; }
    }

    /// <summary>
    /// Explicit interface implementation, so code holding only an IMessage reaches the same static
    /// descriptor.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public PlayerProfileDataContract() {
    }

    /// <summary>
    /// Builds a deep copy: strings are shared because they are immutable, and each non-null nested
    /// message is copied through its own Clone. Later edits to either object therefore do not reach
    /// the other, and absent messages stay null.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public PlayerProfileDataContract(PlayerProfileDataContract other) : this() {
      iD1_ = other.iD1_;
      saveFileVersion1_ = other.saveFileVersion1_;
      callsign1_ = other.callsign1_;
      email1_ = other.email1_;
      pepper1_ = other.pepper1_;
      // The null test reads the backing field and the clone reads the property; both return the
      // same reference, so the two forms agree.
      LastLogin1 = other.lastLogin1_ != null ? other.LastLogin1.Clone() : null;
      CreationDate1 = other.creationDate1_ != null ? other.CreationDate1.Clone() : null;
      DateOfBirth1 = other.dateOfBirth1_ != null ? other.DateOfBirth1.Clone() : null;
      country1_ = other.country1_;
      MultiplayerHeraldry1 = other.multiplayerHeraldry1_ != null ? other.MultiplayerHeraldry1.Clone() : null;
      BackerUnlock1 = other.backerUnlock1_ != null ? other.BackerUnlock1.Clone() : null;
      ProfileType1 = other.profileType1_ != null ? other.ProfileType1.Clone() : null;
      BanList1 = other.banList1_ != null ? other.BanList1.Clone() : null;
    }

    /// <summary>
    /// Gives the same deep copy as the copy constructor, so nested messages in the result are
    /// separate objects from this instance's.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public PlayerProfileDataContract Clone() {
      return new PlayerProfileDataContract(this);
    }

    /// <summary>Field number for the "ID1" field.</summary>
    public const int ID1FieldNumber = 1;
    /// <summary>
    /// String fields start as the empty string and never hold null, so GetHashCode, WriteTo,
    /// CalculateSize and MergeFrom may call Length on them without checks.
    /// </summary>
    private string iD1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string ID1 {
      get { return iD1_; }
      set {
        // CheckNotNull throws ArgumentNullException for null; to clear the field, assign the empty
        // string, which is then treated as unset everywhere.
        iD1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "SaveFileVersion1" field.</summary>
    public const int SaveFileVersion1FieldNumber = 2;
    private string saveFileVersion1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string SaveFileVersion1 {
      get { return saveFileVersion1_; }
      set {
        saveFileVersion1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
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

    /// <summary>Field number for the "Email1" field.</summary>
    public const int Email1FieldNumber = 4;
    private string email1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string Email1 {
      get { return email1_; }
      set {
        email1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "Pepper1" field.</summary>
    public const int Pepper1FieldNumber = 5;
    private string pepper1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string Pepper1 {
      get { return pepper1_; }
      set {
        pepper1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "LastLogin1" field.</summary>
    public const int LastLogin1FieldNumber = 6;
    /// <summary>
    /// Message-typed fields are null when absent. The setter accepts null and stores the given
    /// reference without copying, so the caller and this object share the nested instance.
    /// </summary>
    private global::BattleTech.DataObjects.NestedClass lastLogin1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.NestedClass LastLogin1 {
      get { return lastLogin1_; }
      set {
        lastLogin1_ = value;
      }
    }

    /// <summary>Field number for the "CreationDate1" field.</summary>
    public const int CreationDate1FieldNumber = 7;
    private global::BattleTech.DataObjects.NestedClass creationDate1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.NestedClass CreationDate1 {
      get { return creationDate1_; }
      set {
        creationDate1_ = value;
      }
    }

    /// <summary>Field number for the "DateOfBirth1" field.</summary>
    public const int DateOfBirth1FieldNumber = 8;
    private global::BattleTech.DataObjects.NestedClass dateOfBirth1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.NestedClass DateOfBirth1 {
      get { return dateOfBirth1_; }
      set {
        dateOfBirth1_ = value;
      }
    }

    /// <summary>Field number for the "Country1" field.</summary>
    public const int Country1FieldNumber = 9;
    private string country1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string Country1 {
      get { return country1_; }
      set {
        country1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "MultiplayerHeraldry1" field.</summary>
    public const int MultiplayerHeraldry1FieldNumber = 10;
    private global::BattleTech.DataObjects.NestedClass multiplayerHeraldry1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.NestedClass MultiplayerHeraldry1 {
      get { return multiplayerHeraldry1_; }
      set {
        multiplayerHeraldry1_ = value;
      }
    }

    /// <summary>Field number for the "BackerUnlock1" field.</summary>
    public const int BackerUnlock1FieldNumber = 11;
    private global::BattleTech.DataObjects.NestedClass backerUnlock1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.NestedClass BackerUnlock1 {
      get { return backerUnlock1_; }
      set {
        backerUnlock1_ = value;
      }
    }

    /// <summary>Field number for the "ProfileType1" field.</summary>
    public const int ProfileType1FieldNumber = 12;
    /// <summary>
    /// EnumMember is handled as a nested message here, not as a C# enum: it is cloned, merged and
    /// written with the same message calls as the NestedClass fields.
    /// </summary>
    private global::BattleTech.DataObjects.EnumMember profileType1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.EnumMember ProfileType1 {
      get { return profileType1_; }
      set {
        profileType1_ = value;
      }
    }

    /// <summary>Field number for the "BanList1" field.</summary>
    public const int BanList1FieldNumber = 13;
    /// <summary>
    /// FlattenedArray follows the same nested-message rules: null means absent, and a present
    /// instance is written, sized and merged as one length-delimited field.
    /// </summary>
    private global::BattleTech.DataObjects.FlattenedArray banList1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.FlattenedArray BanList1 {
      get { return banList1_; }
      set {
        banList1_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      // The as cast yields null for any other type, so the typed overload returns false for it.
      return Equals(other as PlayerProfileDataContract);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(PlayerProfileDataContract other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // String comparison with != is ordinal and case-sensitive, so Callsign1 values that differ
      // only in case are unequal.
      if (ID1 != other.ID1) return false;
      if (SaveFileVersion1 != other.SaveFileVersion1) return false;
      if (Callsign1 != other.Callsign1) return false;
      if (Email1 != other.Email1) return false;
      if (Pepper1 != other.Pepper1) return false;
      // object.Equals is true when both sides are null and false when only one is, so an absent
      // sub-message differs from a present but empty one. Otherwise the sub-message's own Equals
      // decides.
      if (!object.Equals(LastLogin1, other.LastLogin1)) return false;
      if (!object.Equals(CreationDate1, other.CreationDate1)) return false;
      if (!object.Equals(DateOfBirth1, other.DateOfBirth1)) return false;
      if (Country1 != other.Country1) return false;
      if (!object.Equals(MultiplayerHeraldry1, other.MultiplayerHeraldry1)) return false;
      if (!object.Equals(BackerUnlock1, other.BackerUnlock1)) return false;
      if (!object.Equals(ProfileType1, other.ProfileType1)) return false;
      if (!object.Equals(BanList1, other.BanList1)) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      // Starts at 1 and XORs in each present field's hash. Skipping empty strings and null
      // messages matches Equals, where those states compare equal to the defaults, so equal
      // instances get equal hashes.
      int hash = 1;
      if (ID1.Length != 0) hash ^= ID1.GetHashCode();
      if (SaveFileVersion1.Length != 0) hash ^= SaveFileVersion1.GetHashCode();
      if (Callsign1.Length != 0) hash ^= Callsign1.GetHashCode();
      if (Email1.Length != 0) hash ^= Email1.GetHashCode();
      if (Pepper1.Length != 0) hash ^= Pepper1.GetHashCode();
      // A null message adds nothing, while a present empty instance adds its own hash, mirroring
      // the distinction Equals draws.
      if (lastLogin1_ != null) hash ^= LastLogin1.GetHashCode();
      if (creationDate1_ != null) hash ^= CreationDate1.GetHashCode();
      if (dateOfBirth1_ != null) hash ^= DateOfBirth1.GetHashCode();
      if (Country1.Length != 0) hash ^= Country1.GetHashCode();
      if (multiplayerHeraldry1_ != null) hash ^= MultiplayerHeraldry1.GetHashCode();
      if (backerUnlock1_ != null) hash ^= BackerUnlock1.GetHashCode();
      if (profileType1_ != null) hash ^= ProfileType1.GetHashCode();
      if (banList1_ != null) hash ^= BanList1.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      // Renders the message as JSON through the library's diagnostic formatter, which walks the
      // descriptor's fields; meant for logging and debugging.
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    /// <summary>
    /// Emits fields in ascending field-number order and leaves out empty strings and null messages,
    /// so a default instance writes no bytes at all. CalculateSize must count exactly what this
    /// writes.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (ID1.Length != 0) {
        // Each tag is the field number shifted left three bits and ORed with wire type 2 for
        // length-delimited data. Field 1 gives (1 << 3) | 2 = 10, and field 13 gives (13 << 3) | 2
        // = 106.
        output.WriteRawTag(10);
        output.WriteString(ID1);
      }
      if (SaveFileVersion1.Length != 0) {
        output.WriteRawTag(18);
        output.WriteString(SaveFileVersion1);
      }
      if (Callsign1.Length != 0) {
        output.WriteRawTag(26);
        output.WriteString(Callsign1);
      }
      if (Email1.Length != 0) {
        output.WriteRawTag(34);
        output.WriteString(Email1);
      }
      if (Pepper1.Length != 0) {
        output.WriteRawTag(42);
        output.WriteString(Pepper1);
      }
      if (lastLogin1_ != null) {
        output.WriteRawTag(50);
        // WriteMessage writes the nested message's length as a varint and then its bytes, so the
        // nested message's size is computed here too.
        output.WriteMessage(LastLogin1);
      }
      if (creationDate1_ != null) {
        output.WriteRawTag(58);
        output.WriteMessage(CreationDate1);
      }
      if (dateOfBirth1_ != null) {
        output.WriteRawTag(66);
        output.WriteMessage(DateOfBirth1);
      }
      if (Country1.Length != 0) {
        output.WriteRawTag(74);
        output.WriteString(Country1);
      }
      if (multiplayerHeraldry1_ != null) {
        output.WriteRawTag(82);
        output.WriteMessage(MultiplayerHeraldry1);
      }
      if (backerUnlock1_ != null) {
        output.WriteRawTag(90);
        output.WriteMessage(BackerUnlock1);
      }
      if (profileType1_ != null) {
        output.WriteRawTag(98);
        output.WriteMessage(ProfileType1);
      }
      if (banList1_ != null) {
        output.WriteRawTag(106);
        output.WriteMessage(BanList1);
      }
    }

    /// <summary>
    /// Must match WriteTo field for field: an enclosing message writes this count as the length
    /// prefix, so a mismatch misframes the bytes that follow.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (ID1.Length != 0) {
        // The leading 1 is the tag byte, which suffices because every tag here is below 128.
        // ComputeStringSize adds a varint length and the UTF-8 bytes, so ID1 = "abc" costs 1 + 1 +
        // 3 = 5 bytes.
        size += 1 + pb::CodedOutputStream.ComputeStringSize(ID1);
      }
      if (SaveFileVersion1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(SaveFileVersion1);
      }
      if (Callsign1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Callsign1);
      }
      if (Email1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Email1);
      }
      if (Pepper1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Pepper1);
      }
      if (lastLogin1_ != null) {
        // ComputeMessageSize counts the nested message's length prefix plus its own CalculateSize
        // result.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(LastLogin1);
      }
      if (creationDate1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(CreationDate1);
      }
      if (dateOfBirth1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(DateOfBirth1);
      }
      if (Country1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Country1);
      }
      if (multiplayerHeraldry1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(MultiplayerHeraldry1);
      }
      if (backerUnlock1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(BackerUnlock1);
      }
      if (profileType1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(ProfileType1);
      }
      if (banList1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(BanList1);
      }
      return size;
    }

    /// <summary>
    /// Overlays other onto this instance: a null other changes nothing, and non-empty strings
    /// overwrite. Empty strings leave the current value, so merging can set a string but never
    /// clear it.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(PlayerProfileDataContract other) {
      if (other == null) {
        return;
      }
      if (other.ID1.Length != 0) {
        ID1 = other.ID1;
      }
      if (other.SaveFileVersion1.Length != 0) {
        SaveFileVersion1 = other.SaveFileVersion1;
      }
      if (other.Callsign1.Length != 0) {
        Callsign1 = other.Callsign1;
      }
      if (other.Email1.Length != 0) {
        Email1 = other.Email1;
      }
      if (other.Pepper1.Length != 0) {
        Pepper1 = other.Pepper1;
      }
      if (other.lastLogin1_ != null) {
        if (lastLogin1_ == null) {
          // Creates an empty target only when needed. An existing target is merged in place, so an
          // object previously passed to the setter is modified too.
          lastLogin1_ = new global::BattleTech.DataObjects.NestedClass();
        }
        LastLogin1.MergeFrom(other.LastLogin1);
      }
      if (other.creationDate1_ != null) {
        if (creationDate1_ == null) {
          creationDate1_ = new global::BattleTech.DataObjects.NestedClass();
        }
        CreationDate1.MergeFrom(other.CreationDate1);
      }
      if (other.dateOfBirth1_ != null) {
        if (dateOfBirth1_ == null) {
          dateOfBirth1_ = new global::BattleTech.DataObjects.NestedClass();
        }
        DateOfBirth1.MergeFrom(other.DateOfBirth1);
      }
      if (other.Country1.Length != 0) {
        Country1 = other.Country1;
      }
      if (other.multiplayerHeraldry1_ != null) {
        if (multiplayerHeraldry1_ == null) {
          multiplayerHeraldry1_ = new global::BattleTech.DataObjects.NestedClass();
        }
        MultiplayerHeraldry1.MergeFrom(other.MultiplayerHeraldry1);
      }
      if (other.backerUnlock1_ != null) {
        if (backerUnlock1_ == null) {
          backerUnlock1_ = new global::BattleTech.DataObjects.NestedClass();
        }
        BackerUnlock1.MergeFrom(other.BackerUnlock1);
      }
      if (other.profileType1_ != null) {
        if (profileType1_ == null) {
          // Same create-then-merge step for EnumMember, so this field's prior contents combine
          // with other's instead of being replaced.
          profileType1_ = new global::BattleTech.DataObjects.EnumMember();
        }
        ProfileType1.MergeFrom(other.ProfileType1);
      }
      if (other.banList1_ != null) {
        if (banList1_ == null) {
          banList1_ = new global::BattleTech.DataObjects.FlattenedArray();
        }
        BanList1.MergeFrom(other.BanList1);
      }
    }

    /// <summary>
    /// Fills this instance from protobuf bytes. Fields already set are overwritten or merged, so
    /// parsing into a used instance combines old and new values.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // ReadTag returns 0 at the end of the input or at the enclosing message's length limit,
      // which ends the loop.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Unknown tags, including a known field number sent with another wire type, are
            // skipped and not kept, so writing this instance back drops them.
            input.SkipLastField();
            break;
          case 10: {
            // A string field repeated in the stream keeps its last value.
            ID1 = input.ReadString();
            break;
          }
          case 18: {
            SaveFileVersion1 = input.ReadString();
            break;
          }
          case 26: {
            Callsign1 = input.ReadString();
            break;
          }
          case 34: {
            Email1 = input.ReadString();
            break;
          }
          case 42: {
            Pepper1 = input.ReadString();
            break;
          }
          case 50: {
            // Creates the nested instance before ReadMessage, which fills an existing object; a
            // repeated occurrence merges into the earlier one rather than replacing it.
            if (lastLogin1_ == null) {
              lastLogin1_ = new global::BattleTech.DataObjects.NestedClass();
            }
            input.ReadMessage(lastLogin1_);
            break;
          }
          case 58: {
            if (creationDate1_ == null) {
              creationDate1_ = new global::BattleTech.DataObjects.NestedClass();
            }
            input.ReadMessage(creationDate1_);
            break;
          }
          case 66: {
            if (dateOfBirth1_ == null) {
              dateOfBirth1_ = new global::BattleTech.DataObjects.NestedClass();
            }
            input.ReadMessage(dateOfBirth1_);
            break;
          }
          case 74: {
            Country1 = input.ReadString();
            break;
          }
          case 82: {
            if (multiplayerHeraldry1_ == null) {
              multiplayerHeraldry1_ = new global::BattleTech.DataObjects.NestedClass();
            }
            input.ReadMessage(multiplayerHeraldry1_);
            break;
          }
          case 90: {
            if (backerUnlock1_ == null) {
              backerUnlock1_ = new global::BattleTech.DataObjects.NestedClass();
            }
            input.ReadMessage(backerUnlock1_);
            break;
          }
          case 98: {
            if (profileType1_ == null) {
              profileType1_ = new global::BattleTech.DataObjects.EnumMember();
            }
            input.ReadMessage(profileType1_);
            break;
          }
          case 106: {
            if (banList1_ == null) {
              banList1_ = new global::BattleTech.DataObjects.FlattenedArray();
            }
            input.ReadMessage(banList1_);
            break;
          }
        }
      }
    }

  }

  #endregion

}

#endregion Designer generated code
