/*
 * Holds four values for the sim-game difficulty save (two floats and two nested FlattenedArray
 * messages) and converts them to and from the protobuf wire format. Writing goes through
 * CalculateSize and WriteTo, which must agree byte for byte. Reading goes through Parser or
 * MergeFrom(CodedInputStream), which fills an instance in place. Fields at their default (0 for
 * floats, null for messages) are never written, so after a round trip they come back as defaults.
 * The copy constructor, Equals, GetHashCode and both MergeFrom methods all cover the same four
 * fields, so a new field has to be added to every one of them.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
namespace BattleTech.DataObjects {

  #region Messages
  /// <summary>
  /// SimGameDifficulty.cs
  ///  Data used to Serialize/Deserialize data in the SimGameDifficulty.cs
  /// </summary>
  public sealed partial class SimGameDifficultySaveDataContract : pb::IMessage<SimGameDifficultySaveDataContract> {
    /// <summary>
    /// Shared, stateless parser; its factory builds a fresh empty instance for each parse, which
    /// MergeFrom(CodedInputStream) then fills.
    /// </summary>
    private static readonly pb::MessageParser<SimGameDifficultySaveDataContract> _parser = new pb::MessageParser<SimGameDifficultySaveDataContract>(() => new SimGameDifficultySaveDataContract());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<SimGameDifficultySaveDataContract> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Index into the message list of the DataObjectsReflection file descriptor; it has to match
      // this message's position there, or reflection and JSON formatting would describe a
      // different message.
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[17]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public SimGameDifficultySaveDataContract() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public SimGameDifficultySaveDataContract(SimGameDifficultySaveDataContract other) : this() {
      difficultyPercentage1_ = other.difficultyPercentage1_;
      // Each nested array is copied through its own Clone, so the new instance holds different
      // FlattenedArray objects; a null stays null.
      SettingIDs1 = other.settingIDs1_ != null ? other.SettingIDs1.Clone() : null;
      SettingIdxId1 = other.settingIdxId1_ != null ? other.SettingIdxId1.Clone() : null;
      curCareerModifierSave1_ = other.curCareerModifierSave1_;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public SimGameDifficultySaveDataContract Clone() {
      return new SimGameDifficultySaveDataContract(this);
    }

    /// <summary>Field number for the "DifficultyPercentage1" field.</summary>
    public const int DifficultyPercentage1FieldNumber = 1;
    private float difficultyPercentage1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public float DifficultyPercentage1 {
      get { return difficultyPercentage1_; }
      set {
        difficultyPercentage1_ = value;
      }
    }

    /// <summary>Field number for the "SettingIDs1" field.</summary>
    public const int SettingIDs1FieldNumber = 2;
    private global::BattleTech.DataObjects.FlattenedArray settingIDs1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.FlattenedArray SettingIDs1 {
      get { return settingIDs1_; }
      set {
        settingIDs1_ = value;
      }
    }

    /// <summary>Field number for the "SettingIdxId1" field.</summary>
    public const int SettingIdxId1FieldNumber = 3;
    private global::BattleTech.DataObjects.FlattenedArray settingIdxId1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.FlattenedArray SettingIdxId1 {
      get { return settingIdxId1_; }
      set {
        settingIdxId1_ = value;
      }
    }

    /// <summary>Field number for the "CurCareerModifierSave1" field.</summary>
    public const int CurCareerModifierSave1FieldNumber = 4;
    private float curCareerModifierSave1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public float CurCareerModifierSave1 {
      get { return curCareerModifierSave1_; }
      set {
        curCareerModifierSave1_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as SimGameDifficultySaveDataContract);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(SimGameDifficultySaveDataContract other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // Floats are compared with !=, so 0 and -0 count as equal; an instance holding NaN equals
      // itself only through the ReferenceEquals check above.
      if (DifficultyPercentage1 != other.DifficultyPercentage1) return false;
      if (!object.Equals(SettingIDs1, other.SettingIDs1)) return false;
      if (!object.Equals(SettingIdxId1, other.SettingIdxId1)) return false;
      if (CurCareerModifierSave1 != other.CurCareerModifierSave1) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      // Starts at 1 and XORs in only fields that are set, so an instance with every field at its
      // default hashes to 1.
      int hash = 1;
      if (DifficultyPercentage1 != 0F) hash ^= DifficultyPercentage1.GetHashCode();
      if (settingIDs1_ != null) hash ^= SettingIDs1.GetHashCode();
      if (settingIdxId1_ != null) hash ^= SettingIdxId1.GetHashCode();
      if (CurCareerModifierSave1 != 0F) hash ^= CurCareerModifierSave1.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (DifficultyPercentage1 != 0F) {
        // Tag 13 is (field 1 << 3) | wire type 5, the fixed 32-bit type used for float; below, 18
        // and 26 are fields 2 and 3 with wire type 2 (length-delimited) and 37 is field 4 with
        // wire type 5.
        output.WriteRawTag(13);
        output.WriteFloat(DifficultyPercentage1);
      }
      if (settingIDs1_ != null) {
        output.WriteRawTag(18);
        output.WriteMessage(SettingIDs1);
      }
      if (settingIdxId1_ != null) {
        output.WriteRawTag(26);
        output.WriteMessage(SettingIdxId1);
      }
      if (CurCareerModifierSave1 != 0F) {
        output.WriteRawTag(37);
        output.WriteFloat(CurCareerModifierSave1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (DifficultyPercentage1 != 0F) {
        // One tag byte plus four bytes of fixed32 float; the condition must mirror WriteTo, or a
        // parent would write a wrong length prefix for this message.
        size += 1 + 4;
      }
      if (settingIDs1_ != null) {
        // ComputeMessageSize adds the varint length prefix to the nested CalculateSize; a nested
        // size of 200 needs a two-byte prefix, so with the tag byte this adds 203.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(SettingIDs1);
      }
      if (settingIdxId1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(SettingIdxId1);
      }
      if (CurCareerModifierSave1 != 0F) {
        size += 1 + 4;
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(SimGameDifficultySaveDataContract other) {
      // A null source is ignored rather than raising an error.
      if (other == null) {
        return;
      }
      // A zero in the source means unset and never overwrites a value already here, while any
      // non-zero value replaces it.
      if (other.DifficultyPercentage1 != 0F) {
        DifficultyPercentage1 = other.DifficultyPercentage1;
      }
      if (other.settingIDs1_ != null) {
        // The target array is created on demand and the source merged into it, so existing content
        // is combined with the source, not replaced.
        if (settingIDs1_ == null) {
          settingIDs1_ = new global::BattleTech.DataObjects.FlattenedArray();
        }
        SettingIDs1.MergeFrom(other.SettingIDs1);
      }
      if (other.settingIdxId1_ != null) {
        if (settingIdxId1_ == null) {
          settingIdxId1_ = new global::BattleTech.DataObjects.FlattenedArray();
        }
        SettingIdxId1.MergeFrom(other.SettingIdxId1);
      }
      if (other.CurCareerModifierSave1 != 0F) {
        CurCareerModifierSave1 = other.CurCareerModifierSave1;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // ReadTag returns 0 at the end of the input, or at the end of the current nested message,
      // which ends the loop.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Tags not listed below are skipped and dropped, so they are not kept for a later
            // WriteTo.
            input.SkipLastField();
            break;
          case 13: {
            DifficultyPercentage1 = input.ReadFloat();
            break;
          }
          case 18: {
            // A repeated field 2 merges into the same array rather than replacing it, matching
            // MergeFrom(other).
            if (settingIDs1_ == null) {
              settingIDs1_ = new global::BattleTech.DataObjects.FlattenedArray();
            }
            input.ReadMessage(settingIDs1_);
            break;
          }
          case 26: {
            if (settingIdxId1_ == null) {
              settingIdxId1_ = new global::BattleTech.DataObjects.FlattenedArray();
            }
            input.ReadMessage(settingIdxId1_);
            break;
          }
          case 37: {
            CurCareerModifierSave1 = input.ReadFloat();
            break;
          }
        }
      }
    }

  }
  #endregion

}

#endregion Designer generated code
