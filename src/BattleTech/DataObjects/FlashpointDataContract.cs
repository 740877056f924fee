/*
 * Holds one record's state as a protobuf message and converts it to and from the protobuf binary
 * wire format. Its sixteen fields hold strings, two int32 counters and nested FlattenedArray,
 * EnumMember and NestedClass messages; a nested field left null counts as absent. WriteTo and
 * CalculateSize must agree byte for byte, because the library uses CalculateSize to size a buffer
 * or a length prefix before WriteTo fills it. Parsing goes through Parser, which builds an empty
 * instance and hands it to MergeFrom(CodedInputStream). WriteTo, CalculateSize, GetHashCode and
 * MergeFrom(other) all skip empty strings, zero integers and null messages.
 */
using System;
using System.Diagnostics;
using System.Xml.Serialization;
using Google.Protobuf;
using Google.Protobuf.Collections;
using Google.Protobuf.Reflection;
using Google.Protobuf.WellKnownTypes;
using pb = global::Google.Protobuf;
using pbr = global::Google.Protobuf.Reflection;
namespace BattleTech.DataObjects {
  #region Messages
  public sealed class FlashpointDataContract : pb::IMessage<FlashpointDataContract> {
    /// <summary>
    /// Parser uses this shared instance; its factory lambda gives each parse a fresh, all-default
    /// object that MergeFrom(CodedInputStream) then fills.
    /// </summary>
    private static readonly pb::MessageParser<FlashpointDataContract> _parser = new pb::MessageParser<FlashpointDataContract>(() => new FlashpointDataContract());

    /// <summary>Field number for the "curSystemID1" field.</summary>
    public const int CurSystemID1FieldNumber = 1;
    /// <summary>
    /// String fields start as "" rather than null, and their setters reject null, so the .Length
    /// checks in GetHashCode, WriteTo, CalculateSize and MergeFrom never meet a null.
    /// </summary>
    private string curSystemID1_ = "";

    /// <summary>Field number for the "defID1" field.</summary>
    public const int DefID1FieldNumber = 2;
    private string defID1_ = "";

    /// <summary>Field number for the "milestoneID1" field.</summary>
    public const int MilestoneID1FieldNumber = 3;
    private string milestoneID1_ = "";

    /// <summary>Field number for the "OnActiveContractSuccessResults1" field.</summary>
    public const int OnActiveContractSuccessResults1FieldNumber = 4;
    /// <summary>
    /// Nested message fields start null and stay null until they are assigned, merged or read; null
    /// means the field is absent, and it is then neither hashed nor written.
    /// </summary>
    private FlattenedArray onActiveContractSuccessResults1_;

    /// <summary>Field number for the "OnActiveContractFailureResults1" field.</summary>
    public const int OnActiveContractFailureResults1FieldNumber = 5;
    private FlattenedArray onActiveContractFailureResults1_;

    /// <summary>Field number for the "FactionRepChangesKeys1" field.</summary>
    public const int FactionRepChangesKeys1FieldNumber = 6;
    private FlattenedArray factionRepChangesKeys1_;

    /// <summary>Field number for the "FactionRepChangesValues1" field.</summary>
    public const int FactionRepChangesValues1FieldNumber = 7;
    private FlattenedArray factionRepChangesValues1_;

    /// <summary>Field number for the "curStatus1" field.</summary>
    public const int CurStatus1FieldNumber = 8;
    private EnumMember curStatus1_;

    /// <summary>Field number for the "daysActive1" field.</summary>
    public const int DaysActive1FieldNumber = 9;
    /// <summary>
    /// Zero is the default and is never written to the stream, so a stored zero and a missing field
    /// read back the same.
    /// </summary>
    private int daysActive1_;

    /// <summary>Field number for the "daysOnNode1" field.</summary>
    public const int DaysOnNode1FieldNumber = 10;
    private int daysOnNode1_;

    /// <summary>Field number for the "nextMilestone1" field.</summary>
    public const int NextMilestone1FieldNumber = 11;
    private string nextMilestone1_ = "";

    /// <summary>Field number for the "employer1" field.</summary>
    public const int Employer1FieldNumber = 12;
    private EnumMember employer1_;

    /// <summary>Field number for the "tags1" field.</summary>
    public const int Tags1FieldNumber = 13;
    private NestedClass tags1_;

    /// <summary>Field number for the "stats1" field.</summary>
    public const int Stats1FieldNumber = 14;
    private NestedClass stats1_;

    /// <summary>Field number for the "GUID1" field.</summary>
    public const int GUID1FieldNumber = 15;
    private string gUID1_ = "";

    /// <summary>Field number for the "EmployerID1" field.</summary>
    public const int EmployerID1FieldNumber = 16;
    private string employerID1_ = "";

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<FlashpointDataContract> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Looks the schema up by its position, 655, in the shared DataObjectsReflection descriptor's
      // message list, so this class and that list must stay in step.
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[655]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public FlashpointDataContract() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public FlashpointDataContract(FlashpointDataContract other) : this() {
      // Strings are immutable, so sharing the reference is enough. Each nested message below goes
      // through Clone instead of being shared by reference, and a null nested field stays null.
      curSystemID1_ = other.curSystemID1_;
      defID1_ = other.defID1_;
      milestoneID1_ = other.milestoneID1_;
      OnActiveContractSuccessResults1 = other.onActiveContractSuccessResults1_ != null ? other.OnActiveContractSuccessResults1.Clone() : null;
      OnActiveContractFailureResults1 = other.onActiveContractFailureResults1_ != null ? other.OnActiveContractFailureResults1.Clone() : null;
      FactionRepChangesKeys1 = other.factionRepChangesKeys1_ != null ? other.FactionRepChangesKeys1.Clone() : null;
      FactionRepChangesValues1 = other.factionRepChangesValues1_ != null ? other.FactionRepChangesValues1.Clone() : null;
      CurStatus1 = other.curStatus1_ != null ? other.CurStatus1.Clone() : null;
      daysActive1_ = other.daysActive1_;
      daysOnNode1_ = other.daysOnNode1_;
      nextMilestone1_ = other.nextMilestone1_;
      Employer1 = other.employer1_ != null ? other.Employer1.Clone() : null;
      Tags1 = other.tags1_ != null ? other.Tags1.Clone() : null;
      Stats1 = other.stats1_ != null ? other.Stats1.Clone() : null;
      gUID1_ = other.gUID1_;
      employerID1_ = other.employerID1_;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public FlashpointDataContract Clone() {
      // Clone delegates to the copy constructor, so any field added to the class must be copied
      // there as well.
      return new FlashpointDataContract(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string CurSystemID1 {
      get { return curSystemID1_; }
      set {
        // CheckNotNull throws ArgumentNullException for null; to clear the field, assign "", which
        // also drops it from the output.
        curSystemID1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string DefID1 {
      get { return defID1_; }
      set {
        defID1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string MilestoneID1 {
      get { return milestoneID1_; }
      set {
        milestoneID1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public FlattenedArray OnActiveContractSuccessResults1 {
      get { return onActiveContractSuccessResults1_; }
      set {
        // There is no null check: assigning null removes this nested message, and WriteTo,
        // CalculateSize and GetHashCode then skip it.
        onActiveContractSuccessResults1_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public FlattenedArray OnActiveContractFailureResults1 {
      get { return onActiveContractFailureResults1_; }
      set {
        onActiveContractFailureResults1_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public FlattenedArray FactionRepChangesKeys1 {
      get { return factionRepChangesKeys1_; }
      set {
        factionRepChangesKeys1_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public FlattenedArray FactionRepChangesValues1 {
      get { return factionRepChangesValues1_; }
      set {
        factionRepChangesValues1_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public EnumMember CurStatus1 {
      get { return curStatus1_; }
      set {
        curStatus1_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int DaysActive1 {
      get { return daysActive1_; }
      set {
        daysActive1_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int DaysOnNode1 {
      get { return daysOnNode1_; }
      set {
        daysOnNode1_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string NextMilestone1 {
      get { return nextMilestone1_; }
      set {
        nextMilestone1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public EnumMember Employer1 {
      get { return employer1_; }
      set {
        employer1_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public NestedClass Tags1 {
      get { return tags1_; }
      set {
        tags1_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public NestedClass Stats1 {
      get { return stats1_; }
      set {
        stats1_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string GUID1 {
      get { return gUID1_; }
      set {
        gUID1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string EmployerID1 {
      get { return employerID1_; }
      set {
        employerID1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      // The as-cast yields null for null or for another type, and the typed overload returns false
      // for that.
      return Equals(other as FlashpointDataContract);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(FlashpointDataContract other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // Strings are compared by value through the string != operator, field by field, and the
      // first mismatch returns false.
      if (CurSystemID1 != other.CurSystemID1) return false;
      if (DefID1 != other.DefID1) return false;
      if (MilestoneID1 != other.MilestoneID1) return false;
      // object.Equals treats two nulls as equal and a null against an instance as unequal before
      // it calls the nested type's own Equals.
      if (!object.Equals(OnActiveContractSuccessResults1, other.OnActiveContractSuccessResults1)) return false;
      if (!object.Equals(OnActiveContractFailureResults1, other.OnActiveContractFailureResults1)) return false;
      if (!object.Equals(FactionRepChangesKeys1, other.FactionRepChangesKeys1)) return false;
      if (!object.Equals(FactionRepChangesValues1, other.FactionRepChangesValues1)) return false;
      if (!object.Equals(CurStatus1, other.CurStatus1)) return false;
      if (DaysActive1 != other.DaysActive1) return false;
      if (DaysOnNode1 != other.DaysOnNode1) return false;
      if (NextMilestone1 != other.NextMilestone1) return false;
      if (!object.Equals(Employer1, other.Employer1)) return false;
      if (!object.Equals(Tags1, other.Tags1)) return false;
      if (!object.Equals(Stats1, other.Stats1)) return false;
      if (GUID1 != other.GUID1) return false;
      if (EmployerID1 != other.EmployerID1) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      // Starts at 1 and XORs in the hash of each non-default field, so equal messages always hash
      // alike. Because XOR ignores order, CurSystemID1 "a" with DefID1 "b" hashes the same as "b"
      // with "a", even though Equals returns false for that pair.
      int hash = 1;
      if (CurSystemID1.Length != 0) hash ^= CurSystemID1.GetHashCode();
      if (DefID1.Length != 0) hash ^= DefID1.GetHashCode();
      if (MilestoneID1.Length != 0) hash ^= MilestoneID1.GetHashCode();
      if (onActiveContractSuccessResults1_ != null) hash ^= OnActiveContractSuccessResults1.GetHashCode();
      if (onActiveContractFailureResults1_ != null) hash ^= OnActiveContractFailureResults1.GetHashCode();
      if (factionRepChangesKeys1_ != null) hash ^= FactionRepChangesKeys1.GetHashCode();
      if (factionRepChangesValues1_ != null) hash ^= FactionRepChangesValues1.GetHashCode();
      if (curStatus1_ != null) hash ^= CurStatus1.GetHashCode();
      if (DaysActive1 != 0) hash ^= DaysActive1.GetHashCode();
      if (DaysOnNode1 != 0) hash ^= DaysOnNode1.GetHashCode();
      if (NextMilestone1.Length != 0) hash ^= NextMilestone1.GetHashCode();
      if (employer1_ != null) hash ^= Employer1.GetHashCode();
      if (tags1_ != null) hash ^= Tags1.GetHashCode();
      if (stats1_ != null) hash ^= Stats1.GetHashCode();
      if (GUID1.Length != 0) hash ^= GUID1.GetHashCode();
      if (EmployerID1.Length != 0) hash ^= EmployerID1.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      // JsonFormatter.ToDiagnosticString renders the message as JSON for logs and debugging; this
      // is not the binary form that WriteTo produces.
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // Fields are written in field-number order, each as a tag followed by its value, and only
      // when non-default. A tag is (field number << 3) | wire type; CurSystemID1 is field 1 with
      // length-delimited type 2, giving (1 << 3) | 2 = 10.
      if (CurSystemID1.Length != 0) {
        output.WriteRawTag(10);
        output.WriteString(CurSystemID1);
      }
      if (DefID1.Length != 0) {
        output.WriteRawTag(18);
        output.WriteString(DefID1);
      }
      if (MilestoneID1.Length != 0) {
        output.WriteRawTag(26);
        output.WriteString(MilestoneID1);
      }
      if (onActiveContractSuccessResults1_ != null) {
        // Nested messages are length-delimited too: field 4 gives (4 << 3) | 2 = 34, and
        // WriteMessage writes the message's length before its bytes.
        output.WriteRawTag(34);
        output.WriteMessage(OnActiveContractSuccessResults1);
      }
      if (onActiveContractFailureResults1_ != null) {
        output.WriteRawTag(42);
        output.WriteMessage(OnActiveContractFailureResults1);
      }
      if (factionRepChangesKeys1_ != null) {
        output.WriteRawTag(50);
        output.WriteMessage(FactionRepChangesKeys1);
      }
      if (factionRepChangesValues1_ != null) {
        output.WriteRawTag(58);
        output.WriteMessage(FactionRepChangesValues1);
      }
      if (curStatus1_ != null) {
        output.WriteRawTag(66);
        output.WriteMessage(CurStatus1);
      }
      if (DaysActive1 != 0) {
        // Int32 fields use varint wire type 0, so field 9 gives (9 << 3) | 0 = 72. A negative
        // count is written as a 10-byte varint.
        output.WriteRawTag(72);
        output.WriteInt32(DaysActive1);
      }
      if (DaysOnNode1 != 0) {
        output.WriteRawTag(80);
        output.WriteInt32(DaysOnNode1);
      }
      if (NextMilestone1.Length != 0) {
        output.WriteRawTag(90);
        output.WriteString(NextMilestone1);
      }
      if (employer1_ != null) {
        output.WriteRawTag(98);
        output.WriteMessage(Employer1);
      }
      if (tags1_ != null) {
        output.WriteRawTag(106);
        output.WriteMessage(Tags1);
      }
      if (stats1_ != null) {
        output.WriteRawTag(114);
        output.WriteMessage(Stats1);
      }
      if (GUID1.Length != 0) {
        output.WriteRawTag(122);
        output.WriteString(GUID1);
      }
      if (EmployerID1.Length != 0) {
        // Field 16 gives (16 << 3) | 2 = 130, which needs two varint bytes: the low seven bits (2)
        // with the continuation bit set make 130, then 130 >> 7 = 1.
        output.WriteRawTag(130, 1);
        output.WriteString(EmployerID1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      // Mirrors WriteTo field for field: each present field costs its tag bytes plus its encoded
      // value, so the two methods must change together. For CurSystemID1 = "abc",
      // ComputeStringSize returns 1 length byte plus 3 UTF-8 bytes, and the tag adds 1, for 5 in
      // total.
      int size = 0;
      if (CurSystemID1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(CurSystemID1);
      }
      if (DefID1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(DefID1);
      }
      if (MilestoneID1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(MilestoneID1);
      }
      if (onActiveContractSuccessResults1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(OnActiveContractSuccessResults1);
      }
      if (onActiveContractFailureResults1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(OnActiveContractFailureResults1);
      }
      if (factionRepChangesKeys1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(FactionRepChangesKeys1);
      }
      if (factionRepChangesValues1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(FactionRepChangesValues1);
      }
      if (curStatus1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(CurStatus1);
      }
      if (DaysActive1 != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(DaysActive1);
      }
      if (DaysOnNode1 != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(DaysOnNode1);
      }
      if (NextMilestone1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(NextMilestone1);
      }
      if (employer1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Employer1);
      }
      if (tags1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Tags1);
      }
      if (stats1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Stats1);
      }
      if (GUID1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(GUID1);
      }
      if (EmployerID1.Length != 0) {
        // The tag takes two bytes here because 130 is above 127, which matches the two raw bytes
        // WriteTo writes.
        size += 2 + pb::CodedOutputStream.ComputeStringSize(EmployerID1);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(FlashpointDataContract other) {
      // A null source does nothing. Otherwise a scalar is overwritten only when it is non-default
      // in other, so a merge can never reset a field to "" or 0.
      if (other == null) {
        return;
      }
      if (other.CurSystemID1.Length != 0) {
        CurSystemID1 = other.CurSystemID1;
      }
      if (other.DefID1.Length != 0) {
        DefID1 = other.DefID1;
      }
      if (other.MilestoneID1.Length != 0) {
        MilestoneID1 = other.MilestoneID1;
      }
      if (other.onActiveContractSuccessResults1_ != null) {
        // A nested message is merged instead of replaced: a missing target is first created empty,
        // then other's value is merged into it through the nested type's MergeFrom.
        if (onActiveContractSuccessResults1_ == null) {
          OnActiveContractSuccessResults1 = new global::BattleTech.DataObjects.FlattenedArray();
        }
        OnActiveContractSuccessResults1.MergeFrom(other.OnActiveContractSuccessResults1);
      }
      if (other.onActiveContractFailureResults1_ != null) {
        if (onActiveContractFailureResults1_ == null) {
          OnActiveContractFailureResults1 = new global::BattleTech.DataObjects.FlattenedArray();
        }
        OnActiveContractFailureResults1.MergeFrom(other.OnActiveContractFailureResults1);
      }
      if (other.factionRepChangesKeys1_ != null) {
        if (factionRepChangesKeys1_ == null) {
          FactionRepChangesKeys1 = new global::BattleTech.DataObjects.FlattenedArray();
        }
        FactionRepChangesKeys1.MergeFrom(other.FactionRepChangesKeys1);
      }
      if (other.factionRepChangesValues1_ != null) {
        if (factionRepChangesValues1_ == null) {
          FactionRepChangesValues1 = new global::BattleTech.DataObjects.FlattenedArray();
        }
        FactionRepChangesValues1.MergeFrom(other.FactionRepChangesValues1);
      }
      if (other.curStatus1_ != null) {
        if (curStatus1_ == null) {
          CurStatus1 = new global::BattleTech.DataObjects.EnumMember();
        }
        CurStatus1.MergeFrom(other.CurStatus1);
      }
      if (other.DaysActive1 != 0) {
        DaysActive1 = other.DaysActive1;
      }
      if (other.DaysOnNode1 != 0) {
        DaysOnNode1 = other.DaysOnNode1;
      }
      if (other.NextMilestone1.Length != 0) {
        NextMilestone1 = other.NextMilestone1;
      }
      if (other.employer1_ != null) {
        if (employer1_ == null) {
          Employer1 = new global::BattleTech.DataObjects.EnumMember();
        }
        Employer1.MergeFrom(other.Employer1);
      }
      if (other.tags1_ != null) {
        if (tags1_ == null) {
          Tags1 = new global::BattleTech.DataObjects.NestedClass();
        }
        Tags1.MergeFrom(other.Tags1);
      }
      if (other.stats1_ != null) {
        if (stats1_ == null) {
          Stats1 = new global::BattleTech.DataObjects.NestedClass();
        }
        Stats1.MergeFrom(other.Stats1);
      }
      if (other.GUID1.Length != 0) {
        GUID1 = other.GUID1;
      }
      if (other.EmployerID1.Length != 0) {
        EmployerID1 = other.EmployerID1;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // ReadTag returns 0 at the end of the input or of the current length limit, which ends the
      // loop. Tags are matched as whole values, so field 16 arrives as 130, decoded from the two
      // bytes that WriteTo writes.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Unknown tags, including a known field number with an unexpected wire type, are
            // skipped and their data dropped, so they do not survive a read followed by a write.
            input.SkipLastField();
            break;
          case 10: {
            // If a string or int32 field occurs more than once in the stream, each read overwrites
            // the last, so the final value wins.
            CurSystemID1 = input.ReadString();
            break;
          }
          case 18: {
            DefID1 = input.ReadString();
            break;
          }
          case 26: {
            MilestoneID1 = input.ReadString();
            break;
          }
          case 34: {
            // A repeated occurrence of a nested message merges into the instance already read
            // instead of replacing it, which is protobuf's rule for message fields.
            if (onActiveContractSuccessResults1_ == null) {
              OnActiveContractSuccessResults1 = new global::BattleTech.DataObjects.FlattenedArray();
            }
            input.ReadMessage(OnActiveContractSuccessResults1);
            break;
          }
          case 42: {
            if (onActiveContractFailureResults1_ == null) {
              OnActiveContractFailureResults1 = new global::BattleTech.DataObjects.FlattenedArray();
            }
            input.ReadMessage(OnActiveContractFailureResults1);
            break;
          }
          case 50: {
            if (factionRepChangesKeys1_ == null) {
              FactionRepChangesKeys1 = new global::BattleTech.DataObjects.FlattenedArray();
            }
            input.ReadMessage(FactionRepChangesKeys1);
            break;
          }
          case 58: {
            if (factionRepChangesValues1_ == null) {
              FactionRepChangesValues1 = new global::BattleTech.DataObjects.FlattenedArray();
            }
            input.ReadMessage(FactionRepChangesValues1);
            break;
          }
          case 66: {
            if (curStatus1_ == null) {
              CurStatus1 = new global::BattleTech.DataObjects.EnumMember();
            }
            input.ReadMessage(CurStatus1);
            break;
          }
          case 72: {
            DaysActive1 = input.ReadInt32();
            break;
          }
          case 80: {
            DaysOnNode1 = input.ReadInt32();
            break;
          }
          case 90: {
            NextMilestone1 = input.ReadString();
            break;
          }
          case 98: {
            if (employer1_ == null) {
              Employer1 = new global::BattleTech.DataObjects.EnumMember();
            }
            input.ReadMessage(Employer1);
            break;
          }
          case 106: {
            if (tags1_ == null) {
              Tags1 = new global::BattleTech.DataObjects.NestedClass();
            }
            input.ReadMessage(Tags1);
            break;
          }
          case 114: {
            if (stats1_ == null) {
              Stats1 = new global::BattleTech.DataObjects.NestedClass();
            }
            input.ReadMessage(Stats1);
            break;
          }
          case 122: {
            GUID1 = input.ReadString();
            break;
          }
          // This undoes WriteTo's raw bytes 130, 1: the varint decodes back to the single tag
          // value 130.
          case 130: {
            EmployerID1 = input.ReadString();
            break;
          }
        }
      }
    }
  }
}

#endregion
