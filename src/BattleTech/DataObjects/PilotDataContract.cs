/*
 * Carries one record of eleven protobuf fields: two NestedClass references, an EnumMember, a
 * FlattenedArray, two strings, an int and four flags. Serialization calls CalculateSize and then
 * WriteTo, which emit only non-null messages and non-default scalars, in field-number order.
 * MergeFrom(CodedInputStream) rebuilds the record tag by tag, creating embedded messages on demand
 * and merging into them. Clone deep-copies every embedded message, while the property setters
 * store whatever reference they are given.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
namespace BattleTech.DataObjects {

  #region Messages
  /// <summary>
  /// Pilot.cs
  ///  Data used to Serialize/Deserialize data in the Pilot.cs
  /// </summary>
  public sealed partial class PilotDataContract : pb::IMessage<PilotDataContract> {
    /// <summary>
    /// Each parse starts from a fresh instance in which every embedded message is null, every
    /// string is empty and every flag is false.
    /// </summary>
    private static readonly pb::MessageParser<PilotDataContract> _parser = new pb::MessageParser<PilotDataContract>(() => new PilotDataContract());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<PilotDataContract> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Index 13 ties this class to its entry in DataObjectsReflection's message list and must
      // follow any reordering of that list.
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[13]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public PilotDataContract() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public PilotDataContract(PilotDataContract other) : this() {
      // Embedded messages are cloned so that the copy and the original can later be merged into
      // independently; a null stays null, which means the field is absent.
      PilotDef1 = other.pilotDef1_ != null ? other.PilotDef1.Clone() : null;
      // Strings are immutable and the remaining fields are values, so plain assignment is enough
      // for them.
      gUID1_ = other.gUID1_;
      serializablePilotVoice1_ = other.serializablePilotVoice1_;
      StatCollection1 = other.statCollection1_ != null ? other.StatCollection1.Clone() : null;
      underscoreTeamID1_ = other.underscoreTeamID1_;
      needsConsciousnessTest1_ = other.needsConsciousnessTest1_;
      needsInjury1_ = other.needsInjury1_;
      InjuryReason1 = other.injuryReason1_ != null ? other.InjuryReason1.Clone() : null;
      needsMoraleTest1_ = other.needsMoraleTest1_;
      needsSurvivalTest1_ = other.needsSurvivalTest1_;
      SerializedAbilityStates1 = other.serializedAbilityStates1_ != null ? other.SerializedAbilityStates1.Clone() : null;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public PilotDataContract Clone() {
      return new PilotDataContract(this);
    }

    /// <summary>Field number for the "PilotDef1" field.</summary>
    public const int PilotDef1FieldNumber = 1;
    private global::BattleTech.DataObjects.NestedClass pilotDef1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.NestedClass PilotDef1 {
      get { return pilotDef1_; }
      set {
        // The reference is stored as given, not copied. A later MergeFrom on this contract changes
        // that same NestedClass for everything else holding it. Null clears the field, so it is
        // not written.
        pilotDef1_ = value;
      }
    }

    /// <summary>Field number for the "GUID1" field.</summary>
    public const int GUID1FieldNumber = 2;
    private string gUID1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string GUID1 {
      get { return gUID1_; }
      set {
        // Null throws; the empty string stands for no value and is omitted by WriteTo.
        gUID1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "SerializablePilotVoice1" field.</summary>
    public const int SerializablePilotVoice1FieldNumber = 3;
    private int serializablePilotVoice1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int SerializablePilotVoice1 {
      get { return serializablePilotVoice1_; }
      set {
        // Negative values are legal, but on the wire an int32 is sign-extended, so any negative
        // value costs ten varint bytes.
        serializablePilotVoice1_ = value;
      }
    }

    /// <summary>Field number for the "StatCollection1" field.</summary>
    public const int StatCollection1FieldNumber = 4;
    private global::BattleTech.DataObjects.NestedClass statCollection1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.NestedClass StatCollection1 {
      get { return statCollection1_; }
      set {
        statCollection1_ = value;
      }
    }

    /// <summary>Field number for the "UnderscoreTeamID1" field.</summary>
    public const int UnderscoreTeamID1FieldNumber = 5;
    private string underscoreTeamID1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string UnderscoreTeamID1 {
      get { return underscoreTeamID1_; }
      set {
        // Same rule as GUID1: null throws, and an empty string is the absent value.
        underscoreTeamID1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "NeedsConsciousnessTest1" field.</summary>
    public const int NeedsConsciousnessTest1FieldNumber = 6;
    /// <summary>
    /// The four flags are written only when true, so a stored false and a missing field decode
    /// identically.
    /// </summary>
    private bool needsConsciousnessTest1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool NeedsConsciousnessTest1 {
      get { return needsConsciousnessTest1_; }
      set {
        needsConsciousnessTest1_ = value;
      }
    }

    /// <summary>Field number for the "NeedsInjury1" field.</summary>
    public const int NeedsInjury1FieldNumber = 7;
    private bool needsInjury1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool NeedsInjury1 {
      get { return needsInjury1_; }
      set {
        needsInjury1_ = value;
      }
    }

    /// <summary>Field number for the "InjuryReason1" field.</summary>
    public const int InjuryReason1FieldNumber = 8;
    /// <summary>
    /// Nullable message field: null means nothing is written, while a non-null but empty EnumMember
    /// is still written as a zero-length entry.
    /// </summary>
    private global::BattleTech.DataObjects.EnumMember injuryReason1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.EnumMember InjuryReason1 {
      get { return injuryReason1_; }
      set {
        injuryReason1_ = value;
      }
    }

    /// <summary>Field number for the "NeedsMoraleTest1" field.</summary>
    public const int NeedsMoraleTest1FieldNumber = 9;
    private bool needsMoraleTest1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool NeedsMoraleTest1 {
      get { return needsMoraleTest1_; }
      set {
        needsMoraleTest1_ = value;
      }
    }

    /// <summary>Field number for the "NeedsSurvivalTest1" field.</summary>
    public const int NeedsSurvivalTest1FieldNumber = 10;
    private bool needsSurvivalTest1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool NeedsSurvivalTest1 {
      get { return needsSurvivalTest1_; }
      set {
        needsSurvivalTest1_ = value;
      }
    }

    /// <summary>Field number for the "SerializedAbilityStates1" field.</summary>
    public const int SerializedAbilityStates1FieldNumber = 11;
    /// <summary>
    /// Like the other message fields, null means absent, and the setter keeps the caller's instance
    /// rather than a copy.
    /// </summary>
    private global::BattleTech.DataObjects.FlattenedArray serializedAbilityStates1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.FlattenedArray SerializedAbilityStates1 {
      get { return serializedAbilityStates1_; }
      set {
        serializedAbilityStates1_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as PilotDataContract);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(PilotDataContract other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // object.Equals handles null on either side and otherwise calls the message's own Equals, so
      // embedded messages compare by value. A null field and an empty message are unequal,
      // matching the wire, where only the empty message produces a tag.
      if (!object.Equals(PilotDef1, other.PilotDef1)) return false;
      // String != is an ordinal, case-sensitive comparison.
      if (GUID1 != other.GUID1) return false;
      if (SerializablePilotVoice1 != other.SerializablePilotVoice1) return false;
      if (!object.Equals(StatCollection1, other.StatCollection1)) return false;
      if (UnderscoreTeamID1 != other.UnderscoreTeamID1) return false;
      if (NeedsConsciousnessTest1 != other.NeedsConsciousnessTest1) return false;
      if (NeedsInjury1 != other.NeedsInjury1) return false;
      if (!object.Equals(InjuryReason1, other.InjuryReason1)) return false;
      if (NeedsMoraleTest1 != other.NeedsMoraleTest1) return false;
      if (NeedsSurvivalTest1 != other.NeedsSurvivalTest1) return false;
      if (!object.Equals(SerializedAbilityStates1, other.SerializedAbilityStates1)) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      // Null messages and default scalars add nothing, mirroring what WriteTo emits; equal
      // contracts therefore hash equally.
      if (pilotDef1_ != null) hash ^= PilotDef1.GetHashCode();
      if (GUID1.Length != 0) hash ^= GUID1.GetHashCode();
      if (SerializablePilotVoice1 != 0) hash ^= SerializablePilotVoice1.GetHashCode();
      if (statCollection1_ != null) hash ^= StatCollection1.GetHashCode();
      if (UnderscoreTeamID1.Length != 0) hash ^= UnderscoreTeamID1.GetHashCode();
      // true.GetHashCode() is 1, so each set flag flips the lowest bit of the hash; two set flags
      // cancel each other out.
      if (NeedsConsciousnessTest1 != false) hash ^= NeedsConsciousnessTest1.GetHashCode();
      if (NeedsInjury1 != false) hash ^= NeedsInjury1.GetHashCode();
      if (injuryReason1_ != null) hash ^= InjuryReason1.GetHashCode();
      if (NeedsMoraleTest1 != false) hash ^= NeedsMoraleTest1.GetHashCode();
      if (NeedsSurvivalTest1 != false) hash ^= NeedsSurvivalTest1.GetHashCode();
      if (serializedAbilityStates1_ != null) hash ^= SerializedAbilityStates1.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // Tags are field number times eight plus wire type. 10, 34, 66 and 90 are fields 1, 4, 8 and
      // 11 as length-delimited messages; 18 and 42 are strings; 24, 48, 56, 72 and 80 are varints.
      // WriteMessage puts the nested message's length before its bytes.
      if (pilotDef1_ != null) {
        output.WriteRawTag(10);
        output.WriteMessage(PilotDef1);
      }
      if (GUID1.Length != 0) {
        output.WriteRawTag(18);
        output.WriteString(GUID1);
      }
      if (SerializablePilotVoice1 != 0) {
        output.WriteRawTag(24);
        output.WriteInt32(SerializablePilotVoice1);
      }
      if (statCollection1_ != null) {
        output.WriteRawTag(34);
        output.WriteMessage(StatCollection1);
      }
      if (UnderscoreTeamID1.Length != 0) {
        output.WriteRawTag(42);
        output.WriteString(UnderscoreTeamID1);
      }
      // Only true is written; when false is omitted, a reader leaves the flag at its false
      // default.
      if (NeedsConsciousnessTest1 != false) {
        output.WriteRawTag(48);
        output.WriteBool(NeedsConsciousnessTest1);
      }
      if (NeedsInjury1 != false) {
        output.WriteRawTag(56);
        output.WriteBool(NeedsInjury1);
      }
      if (injuryReason1_ != null) {
        output.WriteRawTag(66);
        output.WriteMessage(InjuryReason1);
      }
      if (NeedsMoraleTest1 != false) {
        output.WriteRawTag(72);
        output.WriteBool(NeedsMoraleTest1);
      }
      if (NeedsSurvivalTest1 != false) {
        output.WriteRawTag(80);
        output.WriteBool(NeedsSurvivalTest1);
      }
      if (serializedAbilityStates1_ != null) {
        output.WriteRawTag(90);
        output.WriteMessage(SerializedAbilityStates1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      // The tests here must stay identical to those in WriteTo. A field counted here but not
      // written there would make a parent's length prefix disagree with the bytes that follow.
      int size = 0;
      if (pilotDef1_ != null) {
        // One tag byte, since all field numbers are under 16, plus the nested message's length
        // prefix and body.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(PilotDef1);
      }
      if (GUID1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(GUID1);
      }
      if (SerializablePilotVoice1 != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(SerializablePilotVoice1);
      }
      if (statCollection1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(StatCollection1);
      }
      if (UnderscoreTeamID1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(UnderscoreTeamID1);
      }
      if (NeedsConsciousnessTest1 != false) {
        // A bool always takes one tag byte and one value byte, so each true flag adds exactly 2.
        size += 1 + 1;
      }
      if (NeedsInjury1 != false) {
        size += 1 + 1;
      }
      if (injuryReason1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(InjuryReason1);
      }
      if (NeedsMoraleTest1 != false) {
        size += 1 + 1;
      }
      if (NeedsSurvivalTest1 != false) {
        size += 1 + 1;
      }
      if (serializedAbilityStates1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(SerializedAbilityStates1);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(PilotDataContract other) {
      if (other == null) {
        return;
      }
      // Embedded messages are merged field by field, not replaced, and a missing one is first
      // created empty. Since NestedClass.MergeFrom skips zeros, merging in a PilotDef1 whose
      // ClassType is 0 keeps this side's ClassType. Merging mutates the instance held here, which
      // the setter may have shared.
      if (other.pilotDef1_ != null) {
        if (pilotDef1_ == null) {
          pilotDef1_ = new global::BattleTech.DataObjects.NestedClass();
        }
        PilotDef1.MergeFrom(other.PilotDef1);
      }
      // Strings and scalars overwrite only when the other side holds a non-default value, so a
      // merge cannot clear them to empty, 0 or false.
      if (other.GUID1.Length != 0) {
        GUID1 = other.GUID1;
      }
      if (other.SerializablePilotVoice1 != 0) {
        SerializablePilotVoice1 = other.SerializablePilotVoice1;
      }
      if (other.statCollection1_ != null) {
        if (statCollection1_ == null) {
          statCollection1_ = new global::BattleTech.DataObjects.NestedClass();
        }
        StatCollection1.MergeFrom(other.StatCollection1);
      }
      if (other.UnderscoreTeamID1.Length != 0) {
        UnderscoreTeamID1 = other.UnderscoreTeamID1;
      }
      if (other.NeedsConsciousnessTest1 != false) {
        NeedsConsciousnessTest1 = other.NeedsConsciousnessTest1;
      }
      if (other.NeedsInjury1 != false) {
        NeedsInjury1 = other.NeedsInjury1;
      }
      // Same create-then-merge step as PilotDef1, here into an EnumMember.
      if (other.injuryReason1_ != null) {
        if (injuryReason1_ == null) {
          injuryReason1_ = new global::BattleTech.DataObjects.EnumMember();
        }
        InjuryReason1.MergeFrom(other.InjuryReason1);
      }
      if (other.NeedsMoraleTest1 != false) {
        NeedsMoraleTest1 = other.NeedsMoraleTest1;
      }
      if (other.NeedsSurvivalTest1 != false) {
        NeedsSurvivalTest1 = other.NeedsSurvivalTest1;
      }
      // Same create-then-merge step, into a FlattenedArray.
      if (other.serializedAbilityStates1_ != null) {
        if (serializedAbilityStates1_ == null) {
          serializedAbilityStates1_ = new global::BattleTech.DataObjects.FlattenedArray();
        }
        SerializedAbilityStates1.MergeFrom(other.SerializedAbilityStates1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // Reads until ReadTag returns 0 at the end of the input or of the enclosing length limit;
      // fields may arrive in any order.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Unknown fields are skipped and not kept, so they disappear the next time this
            // contract is written.
            input.SkipLastField();
            break;
          case 10: {
            // A repeated occurrence of a message field merges into the instance already read
            // rather than replacing it, while scalar fields simply take the last value seen.
            if (pilotDef1_ == null) {
              pilotDef1_ = new global::BattleTech.DataObjects.NestedClass();
            }
            input.ReadMessage(pilotDef1_);
            break;
          }
          case 18: {
            // ReadString decodes a length-prefixed UTF-8 string and assigns it through the setter.
            GUID1 = input.ReadString();
            break;
          }
          case 24: {
            // ReadInt32 accepts the ten-byte sign-extended form that WriteInt32 produces for
            // negatives.
            SerializablePilotVoice1 = input.ReadInt32();
            break;
          }
          case 34: {
            if (statCollection1_ == null) {
              statCollection1_ = new global::BattleTech.DataObjects.NestedClass();
            }
            input.ReadMessage(statCollection1_);
            break;
          }
          case 42: {
            UnderscoreTeamID1 = input.ReadString();
            break;
          }
          case 48: {
            // Each flag case reads a single varint; any non-zero value becomes true.
            NeedsConsciousnessTest1 = input.ReadBool();
            break;
          }
          case 56: {
            NeedsInjury1 = input.ReadBool();
            break;
          }
          case 66: {
            if (injuryReason1_ == null) {
              injuryReason1_ = new global::BattleTech.DataObjects.EnumMember();
            }
            input.ReadMessage(injuryReason1_);
            break;
          }
          case 72: {
            NeedsMoraleTest1 = input.ReadBool();
            break;
          }
          case 80: {
            NeedsSurvivalTest1 = input.ReadBool();
            break;
          }
          case 90: {
            // Created only when the tag is present, so a stream without tag 90 leaves this field
            // null and unequal to a contract holding an empty array.
            if (serializedAbilityStates1_ == null) {
              serializedAbilityStates1_ = new global::BattleTech.DataObjects.FlattenedArray();
            }
            input.ReadMessage(serializedAbilityStates1_);
            break;
          }
        }
      }
    }

  }
  #endregion

}

#endregion Designer generated code
