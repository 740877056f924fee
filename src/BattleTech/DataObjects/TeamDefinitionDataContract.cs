/*
 * Holds one team definition as a Protocol Buffers message: two strings, three EnumMember messages,
 * a NestedClass tag set and one flag, each tied to a fixed field number. Parser and
 * MergeFrom(CodedInputStream) read it from the wire. CalculateSize and WriteTo write it back and
 * must agree byte for byte. MergeFrom(other) overlays another instance's non-default fields. Empty
 * strings, null messages and a false flag count as unset and are never written. Clone makes a copy
 * whose nested messages are cloned rather than shared.
 */
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

namespace BattleTech.DataObjects {

  public sealed class TeamDefinitionDataContract : pb::IMessage<TeamDefinitionDataContract> {

    /// <summary>Field number for the "TeamDefinitionGuid_1" field.</summary>
    public const int TeamDefinitionGuid1FieldNumber = 1;

    /// <summary>Field number for the "PlayerDisposition_1" field.</summary>
    public const int PlayerDisposition1FieldNumber = 2;
    /// <summary>
    /// Null means "not set": the field is skipped on write and created on demand when merging or
    /// parsing. The same holds for teamController1_, faction1_ and tagSet1_.
    /// </summary>
    private global::BattleTech.DataObjects.EnumMember playerDisposition1_;

    /// <summary>Field number for the "TeamController_1" field.</summary>
    public const int TeamController1FieldNumber = 3;
    private global::BattleTech.DataObjects.EnumMember teamController1_;

    /// <summary>Field number for the "Faction_1" field.</summary>
    public const int Faction1FieldNumber = 4;
    private global::BattleTech.DataObjects.EnumMember faction1_;

    /// <summary>Field number for the "TagSet_1" field.</summary>
    public const int TagSet1FieldNumber = 5;
    private global::BattleTech.DataObjects.NestedClass tagSet1_;

    /// <summary>Field number for the "ShareVisionWithAlliance_1" field.</summary>
    public const int ShareVisionWithAlliance1FieldNumber = 6;
    /// <summary>
    /// false is the default and is never written, so a false flag and a missing one read back
    /// alike.
    /// </summary>
    private bool shareVisionWithAlliance1_;

    /// <summary>Field number for the "FactionID_1" field.</summary>
    public const int FactionID1FieldNumber = 7;

    /// <summary>
    /// A single parser is shared by all callers; its factory yields an empty instance, which
    /// MergeFrom(CodedInputStream) then fills.
    /// </summary>
    private static readonly pb::MessageParser<TeamDefinitionDataContract> _parser = new pb::MessageParser<TeamDefinitionDataContract>(() => new TeamDefinitionDataContract());

    /// <summary>Gets the parser.</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<TeamDefinitionDataContract> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Picks the descriptor by position in the reflection descriptor's MessageTypes list, so the
      // index must follow the declaration order of message types there.
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[130]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public TeamDefinitionDataContract() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public TeamDefinitionDataContract(TeamDefinitionDataContract other) : this() {
      // Strings are immutable and shared by reference. Each nested message is copied through its
      // Clone so the new instance does not share it, and a null stays null.
      teamDefinitionGuid1_ = other.teamDefinitionGuid1_;
      PlayerDisposition1 = other.playerDisposition1_ != null ? other.PlayerDisposition1.Clone() : null;
      TeamController1 = other.teamController1_ != null ? other.TeamController1.Clone() : null;
      Faction1 = other.faction1_ != null ? other.Faction1.Clone() : null;
      TagSet1 = other.tagSet1_ != null ? other.TagSet1.Clone() : null;
      shareVisionWithAlliance1_ = other.shareVisionWithAlliance1_;
      factionID1_ = other.factionID1_;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public TeamDefinitionDataContract Clone() {
      return new TeamDefinitionDataContract(this);
    }

    private string teamDefinitionGuid1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string TeamDefinitionGuid1 {
      get { return teamDefinitionGuid1_; }
      set {
        // CheckNotNull throws ArgumentNullException on null; the empty string is the unset value
        // and is not serialized. FactionID1 below follows the same rule.
        teamDefinitionGuid1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>
    /// The Obsolete attribute only warns callers. The field is still copied, compared, hashed,
    /// merged and serialized as field 2.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.ObsoleteAttribute()]
    public global::BattleTech.DataObjects.EnumMember PlayerDisposition1 {
      get { return playerDisposition1_; }
      set {
        playerDisposition1_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.EnumMember TeamController1 {
      get { return teamController1_; }
      set {
        teamController1_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.EnumMember Faction1 {
      get { return faction1_; }
      set {
        faction1_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.NestedClass TagSet1 {
      // The setter accepts null, which clears the tag set so it is left out of WriteTo,
      // CalculateSize and the hash.
      get { return tagSet1_; }
      set {
        tagSet1_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool ShareVisionWithAlliance1 {
      get { return shareVisionWithAlliance1_; }
      set {
        shareVisionWithAlliance1_ = value;
      }
    }

    private string factionID1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string FactionID1 {
      get { return factionID1_; }
      set {
        factionID1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      // The as cast gives null for any other type, which the typed overload turns into false.
      return Equals(other as TeamDefinitionDataContract);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(TeamDefinitionDataContract other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (TeamDefinitionGuid1 != other.TeamDefinitionGuid1) return false;
      // object.Equals treats two nulls as equal and a null against a set message as different;
      // otherwise it uses the nested message's own Equals.
      if (!object.Equals(PlayerDisposition1, other.PlayerDisposition1)) return false;
      if (!object.Equals(TeamController1, other.TeamController1)) return false;
      if (!object.Equals(Faction1, other.Faction1)) return false;
      if (!object.Equals(TagSet1, other.TagSet1)) return false;
      if (ShareVisionWithAlliance1 != other.ShareVisionWithAlliance1) return false;
      if (FactionID1 != other.FactionID1) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      // Starts from 1 and XORs in only non-default fields, in line with WriteTo skipping defaults,
      // so equal messages always hash alike.
      int hash = 1;
      if (TeamDefinitionGuid1.Length != 0) hash ^= TeamDefinitionGuid1.GetHashCode();
      if (playerDisposition1_ != null) hash ^= PlayerDisposition1.GetHashCode();
      if (teamController1_ != null) hash ^= TeamController1.GetHashCode();
      if (faction1_ != null) hash ^= Faction1.GetHashCode();
      if (tagSet1_ != null) hash ^= TagSet1.GetHashCode();
      if (ShareVisionWithAlliance1 != false) hash ^= ShareVisionWithAlliance1.GetHashCode();
      if (FactionID1.Length != 0) hash ^= FactionID1.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (TeamDefinitionGuid1.Length != 0) {
        // Tag 10 is (1 << 3) | 2: field 1 with the length-delimited wire type used for strings and
        // messages. Tags 18 to 42 follow the same rule for fields 2 to 5.
        output.WriteRawTag(10);
        output.WriteString(TeamDefinitionGuid1);
      }
      if (playerDisposition1_ != null) {
        output.WriteRawTag(18);
        output.WriteMessage(PlayerDisposition1);
      }
      if (teamController1_ != null) {
        output.WriteRawTag(26);
        output.WriteMessage(TeamController1);
      }
      if (faction1_ != null) {
        output.WriteRawTag(34);
        output.WriteMessage(Faction1);
      }
      if (tagSet1_ != null) {
        output.WriteRawTag(42);
        output.WriteMessage(TagSet1);
      }
      if (ShareVisionWithAlliance1 != false) {
        // 48 is (6 << 3) | 0, field 6 as a varint; 58 below is (7 << 3) | 2, field 7
        // length-delimited.
        output.WriteRawTag(48);
        output.WriteBool(ShareVisionWithAlliance1);
      }
      if (FactionID1.Length != 0) {
        output.WriteRawTag(58);
        output.WriteString(FactionID1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      // Must match WriteTo field for field, since ComputeMessageSize and any enclosing length
      // prefix rely on it. Each leading 1 is the single tag byte, which holds because every tag
      // here is below 128.
      int size = 0;
      if (TeamDefinitionGuid1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(TeamDefinitionGuid1);
      }
      if (playerDisposition1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(PlayerDisposition1);
      }
      if (teamController1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(TeamController1);
      }
      if (faction1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Faction1);
      }
      if (tagSet1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(TagSet1);
      }
      if (ShareVisionWithAlliance1 != false) {
        // One tag byte plus one byte for the varint-encoded true.
        size += 1 + 1;
      }
      if (FactionID1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(FactionID1);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(TeamDefinitionDataContract other) {
      // A null source leaves this message unchanged.
      if (other == null) {
        return;
      }
      // Only non-default values are copied, so an empty string in other never clears a set one
      // here, and the flag can go from false to true but never back.
      if (other.TeamDefinitionGuid1.Length != 0) {
        TeamDefinitionGuid1 = other.TeamDefinitionGuid1;
      }
      if (other.playerDisposition1_ != null) {
        // The nested message is merged into the existing one rather than replaced, and is created
        // first if this side has none.
        if (playerDisposition1_ == null) {
          playerDisposition1_ = new global::BattleTech.DataObjects.EnumMember();
        }
        PlayerDisposition1.MergeFrom(other.PlayerDisposition1);
      }
      if (other.teamController1_ != null) {
        if (teamController1_ == null) {
          teamController1_ = new global::BattleTech.DataObjects.EnumMember();
        }
        TeamController1.MergeFrom(other.TeamController1);
      }
      if (other.faction1_ != null) {
        if (faction1_ == null) {
          faction1_ = new global::BattleTech.DataObjects.EnumMember();
        }
        Faction1.MergeFrom(other.Faction1);
      }
      if (other.tagSet1_ != null) {
        if (tagSet1_ == null) {
          tagSet1_ = new global::BattleTech.DataObjects.NestedClass();
        }
        TagSet1.MergeFrom(other.TagSet1);
      }
      if (other.ShareVisionWithAlliance1 != false) {
        ShareVisionWithAlliance1 = other.ShareVisionWithAlliance1;
      }
      if (other.FactionID1.Length != 0) {
        FactionID1 = other.FactionID1;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // ReadTag returns 0 at the end of the input or of the current length limit, which ends the
      // loop.
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            // Unlisted tags, including a known field number with an unexpected wire type, are
            // skipped and discarded rather than kept for a later write.
            input.SkipLastField();
            break;
          case 10: {
            // For strings and the flag, a later occurrence of the same field overwrites an earlier
            // one.
            TeamDefinitionGuid1 = input.ReadString();
            break;
          }
          case 18: {
            // A repeated occurrence, or a value already present, is merged into the existing
            // nested message instead of replacing it.
            if (playerDisposition1_ == null) {
              playerDisposition1_ = new global::BattleTech.DataObjects.EnumMember();
            }
            input.ReadMessage(playerDisposition1_);
            break;
          }
          case 26: {
            if (teamController1_ == null) {
              teamController1_ = new global::BattleTech.DataObjects.EnumMember();
            }
            input.ReadMessage(teamController1_);
            break;
          }
          case 34: {
            if (faction1_ == null) {
              faction1_ = new global::BattleTech.DataObjects.EnumMember();
            }
            input.ReadMessage(faction1_);
            break;
          }
          case 42: {
            if (tagSet1_ == null) {
              tagSet1_ = new global::BattleTech.DataObjects.NestedClass();
            }
            input.ReadMessage(tagSet1_);
            break;
          }
          case 48: {
            ShareVisionWithAlliance1 = input.ReadBool();
            break;
          }
          case 58: {
            FactionID1 = input.ReadString();
            break;
          }
        }
      }
    }

  }

}

#endregion
