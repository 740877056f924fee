/*
 * Moves seventeen values between memory and the Protocol Buffers binary format: three floats,
 * three ints, one bool, five strings, two EnumMember messages and three FlattenedArray messages.
 * Parser makes an empty instance and fills it through MergeFrom(CodedInputStream), while
 * CalculateSize and WriteTo together produce the bytes, so both must skip exactly the same fields
 * under the same conditions. A field left at its default (0, false, empty string or null message)
 * is never written, never hashed and never copied by MergeFrom(other), so on the wire a default
 * field and an absent field look the same. String setters reject null, which lets every other
 * method read Length without a null check.
 */
using pb = global::Google.Protobuf;
using pbr = global::Google.Protobuf.Reflection;
namespace BattleTech.DataObjects {

  public sealed class SimGameEventTrackerDataContract : pb::IMessage<SimGameEventTrackerDataContract> {
    /// <summary>
    /// One parser is shared by every caller; its factory gives each parse a new empty message,
    /// which MergeFrom(CodedInputStream) then fills field by field.
    /// </summary>
    private static readonly pb::MessageParser<SimGameEventTrackerDataContract> _parser = new pb::MessageParser<SimGameEventTrackerDataContract>(() => new SimGameEventTrackerDataContract());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<SimGameEventTrackerDataContract> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Looks up this message's schema by its position in the DataObjectsReflection descriptor's
      // message list, so 422 must keep matching that list's order.
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[422]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public SimGameEventTrackerDataContract() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public SimGameEventTrackerDataContract(SimGameEventTrackerDataContract other) : this() {
      eventChance1_ = other.eventChance1_;
      baseProbability1_ = other.baseProbability1_;
      chanceIncrement1_ = other.chanceIncrement1_;
      scope1_ = other.scope1_ != null ? other.scope1_.Clone() : null;
      predefinedPilotID1_ = other.predefinedPilotID1_;
      predefinedEventID1_ = other.predefinedEventID1_;
      useDayTimer1_ = other.useDayTimer1_;
      daysElapsed1_ = other.daysElapsed1_;
      minimumDays1_ = other.minimumDays1_;
      maximumDays1_ = other.maximumDays1_;
      guid1_ = other.guid1_;
      eventType1_ = other.eventType1_ != null ? other.eventType1_.Clone() : null;
      validScopes1_ = other.validScopes1_ != null ? other.validScopes1_.Clone() : null;
      discardList1_ = other.discardList1_ != null ? other.discardList1_.Clone() : null;
      predefinedSecondaryPilotID1_ = other.predefinedSecondaryPilotID1_;
      predefinedTertiaryPilotID1_ = other.predefinedTertiaryPilotID1_;
      usedOneTimeEvents1_ = other.usedOneTimeEvents1_ != null ? other.usedOneTimeEvents1_.Clone() : null;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public SimGameEventTrackerDataContract Clone() {
      return new SimGameEventTrackerDataContract(this);
    }

    /// <summary>Field number for the "EventChance1" field.</summary>
    public const int EventChance1FieldNumber = 1;
    /// <summary>
    /// Floats go on the wire as fixed 32-bit values, so each non-zero float costs exactly five
    /// bytes: one tag byte plus four data bytes.
    /// </summary>
    private float eventChance1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public float EventChance1 {
      get { return eventChance1_; }
      set {
        eventChance1_ = value;
      }
    }

    /// <summary>Field number for the "BaseProbability1" field.</summary>
    public const int BaseProbability1FieldNumber = 2;
    private float baseProbability1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public float BaseProbability1 {
      get { return baseProbability1_; }
      set {
        baseProbability1_ = value;
      }
    }

    /// <summary>Field number for the "ChanceIncrement1" field.</summary>
    public const int ChanceIncrement1FieldNumber = 3;
    private float chanceIncrement1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public float ChanceIncrement1 {
      get { return chanceIncrement1_; }
      set {
        chanceIncrement1_ = value;
      }
    }

    /// <summary>Field number for the "Scope1" field.</summary>
    public const int Scope1FieldNumber = 4;
    /// <summary>
    /// Message fields start as null, and null means unset: WriteTo, CalculateSize and GetHashCode
    /// skip it, and MergeFrom creates an instance only when data for it arrives.
    /// </summary>
    private global::BattleTech.DataObjects.EnumMember scope1_;
    /// <summary>
    /// Marked obsolete for callers, yet Scope1 is still copied, compared, hashed, written and read
    /// like every other field.
    /// </summary>
    [global::System.ObsoleteAttribute()]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.EnumMember Scope1 {
      get { return scope1_; }
      set {
        scope1_ = value;
      }
    }

    /// <summary>Field number for the "PredefinedPilotID1" field.</summary>
    public const int PredefinedPilotID1FieldNumber = 5;
    /// <summary>
    /// Strings start empty rather than null, and every method below treats an empty string as
    /// unset.
    /// </summary>
    private string predefinedPilotID1_ = "";
    [global::System.ObsoleteAttribute()]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string PredefinedPilotID1 {
      get { return predefinedPilotID1_; }
      set {
        // CheckNotNull throws ArgumentNullException for null, keeping every string field non-null;
        // Equals, GetHashCode, WriteTo, CalculateSize and MergeFrom rely on this when they compare
        // or read Length.
        predefinedPilotID1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "PredefinedEventID1" field.</summary>
    public const int PredefinedEventID1FieldNumber = 6;
    private string predefinedEventID1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string PredefinedEventID1 {
      get { return predefinedEventID1_; }
      set {
        predefinedEventID1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "UseDayTimer1" field.</summary>
    public const int UseDayTimer1FieldNumber = 7;
    private bool useDayTimer1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool UseDayTimer1 {
      get { return useDayTimer1_; }
      set {
        useDayTimer1_ = value;
      }
    }

    /// <summary>Field number for the "DaysElapsed1" field.</summary>
    public const int DaysElapsed1FieldNumber = 8;
    private int daysElapsed1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int DaysElapsed1 {
      get { return daysElapsed1_; }
      set {
        daysElapsed1_ = value;
      }
    }

    /// <summary>Field number for the "MinimumDays1" field.</summary>
    public const int MinimumDays1FieldNumber = 9;
    private int minimumDays1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int MinimumDays1 {
      get { return minimumDays1_; }
      set {
        minimumDays1_ = value;
      }
    }

    /// <summary>Field number for the "MaximumDays1" field.</summary>
    public const int MaximumDays1FieldNumber = 10;
    private int maximumDays1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int MaximumDays1 {
      get { return maximumDays1_; }
      set {
        maximumDays1_ = value;
      }
    }

    /// <summary>Field number for the "Guid1" field.</summary>
    public const int Guid1FieldNumber = 11;
    private string guid1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string Guid1 {
      get { return guid1_; }
      set {
        guid1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "EventType1" field.</summary>
    public const int EventType1FieldNumber = 12;
    private global::BattleTech.DataObjects.EnumMember eventType1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.EnumMember EventType1 {
      get { return eventType1_; }
      set {
        eventType1_ = value;
      }
    }

    /// <summary>Field number for the "ValidScopes1" field.</summary>
    public const int ValidScopes1FieldNumber = 13;
    private global::BattleTech.DataObjects.FlattenedArray validScopes1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.FlattenedArray ValidScopes1 {
      get { return validScopes1_; }
      set {
        validScopes1_ = value;
      }
    }

    /// <summary>Field number for the "DiscardList1" field.</summary>
    public const int DiscardList1FieldNumber = 14;
    private global::BattleTech.DataObjects.FlattenedArray discardList1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.FlattenedArray DiscardList1 {
      get { return discardList1_; }
      set {
        discardList1_ = value;
      }
    }

    /// <summary>Field number for the "PredefinedSecondaryPilotID1" field.</summary>
    public const int PredefinedSecondaryPilotID1FieldNumber = 15;
    private string predefinedSecondaryPilotID1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string PredefinedSecondaryPilotID1 {
      get { return predefinedSecondaryPilotID1_; }
      set {
        predefinedSecondaryPilotID1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "PredefinedTertiaryPilotID1" field.</summary>
    public const int PredefinedTertiaryPilotID1FieldNumber = 16;
    private string predefinedTertiaryPilotID1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string PredefinedTertiaryPilotID1 {
      get { return predefinedTertiaryPilotID1_; }
      set {
        predefinedTertiaryPilotID1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "UsedOneTimeEvents1" field.</summary>
    public const int UsedOneTimeEvents1FieldNumber = 17;
    private global::BattleTech.DataObjects.FlattenedArray usedOneTimeEvents1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.FlattenedArray UsedOneTimeEvents1 {
      get { return usedOneTimeEvents1_; }
      set {
        usedOneTimeEvents1_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      // A null argument or any object of another type becomes null through the as cast, and the
      // typed overload then returns false.
      return Equals(other as SimGameEventTrackerDataContract);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(SimGameEventTrackerDataContract other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // Floats are compared with !=, so 0.0 and -0.0 count as equal; message fields go through
      // object.Equals, which is true when both sides are null and otherwise uses the field type's
      // own Equals, so a null field and an empty instance are not equal.
      if (EventChance1 != other.EventChance1) return false;
      if (BaseProbability1 != other.BaseProbability1) return false;
      if (ChanceIncrement1 != other.ChanceIncrement1) return false;
      if (!object.Equals(Scope1, other.Scope1)) return false;
      if (PredefinedPilotID1 != other.PredefinedPilotID1) return false;
      if (PredefinedEventID1 != other.PredefinedEventID1) return false;
      if (UseDayTimer1 != other.UseDayTimer1) return false;
      if (DaysElapsed1 != other.DaysElapsed1) return false;
      if (MinimumDays1 != other.MinimumDays1) return false;
      if (MaximumDays1 != other.MaximumDays1) return false;
      if (Guid1 != other.Guid1) return false;
      if (!object.Equals(EventType1, other.EventType1)) return false;
      if (!object.Equals(ValidScopes1, other.ValidScopes1)) return false;
      if (!object.Equals(DiscardList1, other.DiscardList1)) return false;
      if (PredefinedSecondaryPilotID1 != other.PredefinedSecondaryPilotID1) return false;
      if (PredefinedTertiaryPilotID1 != other.PredefinedTertiaryPilotID1) return false;
      if (!object.Equals(UsedOneTimeEvents1, other.UsedOneTimeEvents1)) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      // Starts at 1 and XORs in the hash of each field that differs from its default, so a message
      // with every field at its default hashes to 1.
      int hash = 1;
      if (EventChance1 != 0F) hash ^= EventChance1.GetHashCode();
      if (BaseProbability1 != 0F) hash ^= BaseProbability1.GetHashCode();
      if (ChanceIncrement1 != 0F) hash ^= ChanceIncrement1.GetHashCode();
      if (scope1_ != null) hash ^= Scope1.GetHashCode();
      if (PredefinedPilotID1.Length != 0) hash ^= PredefinedPilotID1.GetHashCode();
      if (PredefinedEventID1.Length != 0) hash ^= PredefinedEventID1.GetHashCode();
      if (UseDayTimer1 != false) hash ^= UseDayTimer1.GetHashCode();
      if (DaysElapsed1 != 0) hash ^= DaysElapsed1.GetHashCode();
      if (MinimumDays1 != 0) hash ^= MinimumDays1.GetHashCode();
      if (MaximumDays1 != 0) hash ^= MaximumDays1.GetHashCode();
      if (Guid1.Length != 0) hash ^= Guid1.GetHashCode();
      if (eventType1_ != null) hash ^= EventType1.GetHashCode();
      if (validScopes1_ != null) hash ^= ValidScopes1.GetHashCode();
      if (discardList1_ != null) hash ^= DiscardList1.GetHashCode();
      if (PredefinedSecondaryPilotID1.Length != 0) hash ^= PredefinedSecondaryPilotID1.GetHashCode();
      if (PredefinedTertiaryPilotID1.Length != 0) hash ^= PredefinedTertiaryPilotID1.GetHashCode();
      if (usedOneTimeEvents1_ != null) hash ^= UsedOneTimeEvents1.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      // Returns JSON text from JsonFormatter.ToDiagnosticString, not the binary form that WriteTo
      // produces.
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // Fields are written in field-number order, each as a tag then its value; a tag is the field
      // number times 8 plus the wire type, e.g. field 1 as fixed32 (type 5) gives 1*8+5 = 13, and
      // field 4 as length-delimited (type 2) gives 4*8+2 = 34.
      if (EventChance1 != 0F) {
        output.WriteRawTag(13);
        output.WriteFloat(EventChance1);
      }
      if (BaseProbability1 != 0F) {
        output.WriteRawTag(21);
        output.WriteFloat(BaseProbability1);
      }
      if (ChanceIncrement1 != 0F) {
        output.WriteRawTag(29);
        output.WriteFloat(ChanceIncrement1);
      }
      if (scope1_ != null) {
        output.WriteRawTag(34);
        // WriteMessage puts the nested message's length before its bytes, so the reader knows
        // where it ends.
        output.WriteMessage(Scope1);
      }
      if (PredefinedPilotID1.Length != 0) {
        output.WriteRawTag(42);
        output.WriteString(PredefinedPilotID1);
      }
      if (PredefinedEventID1.Length != 0) {
        output.WriteRawTag(50);
        output.WriteString(PredefinedEventID1);
      }
      if (UseDayTimer1 != false) {
        // Bools and ints use wire type 0 (varint), so field 7 gives 7*8+0 = 56 and field 8 gives
        // 64.
        output.WriteRawTag(56);
        output.WriteBool(UseDayTimer1);
      }
      if (DaysElapsed1 != 0) {
        output.WriteRawTag(64);
        output.WriteInt32(DaysElapsed1);
      }
      if (MinimumDays1 != 0) {
        output.WriteRawTag(72);
        output.WriteInt32(MinimumDays1);
      }
      if (MaximumDays1 != 0) {
        output.WriteRawTag(80);
        output.WriteInt32(MaximumDays1);
      }
      if (Guid1.Length != 0) {
        output.WriteRawTag(90);
        output.WriteString(Guid1);
      }
      if (eventType1_ != null) {
        // A present but empty nested message is still written, as this tag followed by a zero
        // length, so null and an empty instance stay different after a round trip.
        output.WriteRawTag(98);
        output.WriteMessage(EventType1);
      }
      if (validScopes1_ != null) {
        output.WriteRawTag(106);
        output.WriteMessage(ValidScopes1);
      }
      if (discardList1_ != null) {
        output.WriteRawTag(114);
        output.WriteMessage(DiscardList1);
      }
      if (PredefinedSecondaryPilotID1.Length != 0) {
        output.WriteRawTag(122);
        output.WriteString(PredefinedSecondaryPilotID1);
      }
      if (PredefinedTertiaryPilotID1.Length != 0) {
        // Field 16 gives 16*8+2 = 130, which needs more than seven bits, so the tag goes out as
        // the two varint bytes 130 and 1; field 17 likewise becomes 138 and 1.
        output.WriteRawTag(130, 1);
        output.WriteString(PredefinedTertiaryPilotID1);
      }
      if (usedOneTimeEvents1_ != null) {
        output.WriteRawTag(138, 1);
        output.WriteMessage(UsedOneTimeEvents1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      // Each amount added here must equal the bytes WriteTo emits for that field under the same
      // condition, because a wrong total corrupts the length prefix of any message that nests this
      // one.
      int size = 0;
      if (EventChance1 != 0F) {
        size += 1 + 4;
      }
      if (BaseProbability1 != 0F) {
        size += 1 + 4;
      }
      if (ChanceIncrement1 != 0F) {
        size += 1 + 4;
      }
      if (scope1_ != null) {
        // A message field costs its tag byte plus ComputeMessageSize, which covers both the length
        // prefix and the nested message's own bytes.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Scope1);
      }
      if (PredefinedPilotID1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(PredefinedPilotID1);
      }
      if (PredefinedEventID1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(PredefinedEventID1);
      }
      if (UseDayTimer1 != false) {
        // A true bool is encoded as the single varint byte 1, after its one tag byte.
        size += 1 + 1;
      }
      if (DaysElapsed1 != 0) {
        // ComputeInt32Size returns the varint length: 5 takes one byte (2 with the tag), 300 takes
        // two, and any negative value takes ten because it is sign-extended to 64 bits.
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(DaysElapsed1);
      }
      if (MinimumDays1 != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(MinimumDays1);
      }
      if (MaximumDays1 != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(MaximumDays1);
      }
      if (Guid1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Guid1);
      }
      if (eventType1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(EventType1);
      }
      if (validScopes1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(ValidScopes1);
      }
      if (discardList1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(DiscardList1);
      }
      if (PredefinedSecondaryPilotID1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(PredefinedSecondaryPilotID1);
      }
      if (PredefinedTertiaryPilotID1.Length != 0) {
        // Fields 16 and 17 cost two tag bytes, matching the two-byte tags WriteTo writes for them.
        size += 2 + pb::CodedOutputStream.ComputeStringSize(PredefinedTertiaryPilotID1);
      }
      if (usedOneTimeEvents1_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(UsedOneTimeEvents1);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(SimGameEventTrackerDataContract other) {
      // Merging null changes nothing.
      if (other == null) {
        return;
      }
      // A scalar or string from other overwrites this one only when other's value is not the
      // default, so merging can never reset a field back to 0, false or empty.
      if (other.EventChance1 != 0F) {
        EventChance1 = other.EventChance1;
      }
      if (other.BaseProbability1 != 0F) {
        BaseProbability1 = other.BaseProbability1;
      }
      if (other.ChanceIncrement1 != 0F) {
        ChanceIncrement1 = other.ChanceIncrement1;
      }
      if (other.scope1_ != null) {
        // When other carries a message field, an empty instance is created here if needed and
        // other's field is merged into it, rather than taking other's reference.
        if (scope1_ == null) {
          scope1_ = new global::BattleTech.DataObjects.EnumMember();
        }
        Scope1.MergeFrom(other.Scope1);
      }
      if (other.PredefinedPilotID1.Length != 0) {
        PredefinedPilotID1 = other.PredefinedPilotID1;
      }
      if (other.PredefinedEventID1.Length != 0) {
        PredefinedEventID1 = other.PredefinedEventID1;
      }
      if (other.UseDayTimer1 != false) {
        UseDayTimer1 = other.UseDayTimer1;
      }
      if (other.DaysElapsed1 != 0) {
        DaysElapsed1 = other.DaysElapsed1;
      }
      if (other.MinimumDays1 != 0) {
        MinimumDays1 = other.MinimumDays1;
      }
      if (other.MaximumDays1 != 0) {
        MaximumDays1 = other.MaximumDays1;
      }
      if (other.Guid1.Length != 0) {
        Guid1 = other.Guid1;
      }
      if (other.eventType1_ != null) {
        if (eventType1_ == null) {
          eventType1_ = new global::BattleTech.DataObjects.EnumMember();
        }
        EventType1.MergeFrom(other.EventType1);
      }
      if (other.validScopes1_ != null) {
        if (validScopes1_ == null) {
          validScopes1_ = new global::BattleTech.DataObjects.FlattenedArray();
        }
        ValidScopes1.MergeFrom(other.ValidScopes1);
      }
      if (other.discardList1_ != null) {
        if (discardList1_ == null) {
          discardList1_ = new global::BattleTech.DataObjects.FlattenedArray();
        }
        DiscardList1.MergeFrom(other.DiscardList1);
      }
      if (other.PredefinedSecondaryPilotID1.Length != 0) {
        PredefinedSecondaryPilotID1 = other.PredefinedSecondaryPilotID1;
      }
      if (other.PredefinedTertiaryPilotID1.Length != 0) {
        PredefinedTertiaryPilotID1 = other.PredefinedTertiaryPilotID1;
      }
      if (other.usedOneTimeEvents1_ != null) {
        if (usedOneTimeEvents1_ == null) {
          usedOneTimeEvents1_ = new global::BattleTech.DataObjects.FlattenedArray();
        }
        UsedOneTimeEvents1.MergeFrom(other.UsedOneTimeEvents1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // ReadTag returns 0 at the end of the input or of the current nested message's length, which
      // ends the loop.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Tags not listed below, including a known field number arriving with a different wire
            // type, are skipped and not stored, so a later WriteTo leaves them out.
            input.SkipLastField();
            break;
          case 13: {
            // If a scalar or string field appears more than once in the input, the last value read
            // wins.
            EventChance1 = input.ReadFloat();
            break;
          }
          case 21: {
            BaseProbability1 = input.ReadFloat();
            break;
          }
          case 29: {
            ChanceIncrement1 = input.ReadFloat();
            break;
          }
          case 34: {
            // A message field that appears more than once is merged into the existing instance
            // instead of replacing it.
            if (scope1_ == null) {
              scope1_ = new global::BattleTech.DataObjects.EnumMember();
            }
            // ReadMessage reads the length prefix, then merges exactly that many bytes into
            // scope1_.
            input.ReadMessage(scope1_);
            break;
          }
          case 42: {
            PredefinedPilotID1 = input.ReadString();
            break;
          }
          case 50: {
            PredefinedEventID1 = input.ReadString();
            break;
          }
          case 56: {
            UseDayTimer1 = input.ReadBool();
            break;
          }
          case 64: {
            DaysElapsed1 = input.ReadInt32();
            break;
          }
          case 72: {
            MinimumDays1 = input.ReadInt32();
            break;
          }
          case 80: {
            MaximumDays1 = input.ReadInt32();
            break;
          }
          case 90: {
            Guid1 = input.ReadString();
            break;
          }
          case 98: {
            if (eventType1_ == null) {
              eventType1_ = new global::BattleTech.DataObjects.EnumMember();
            }
            input.ReadMessage(eventType1_);
            break;
          }
          case 106: {
            if (validScopes1_ == null) {
              validScopes1_ = new global::BattleTech.DataObjects.FlattenedArray();
            }
            input.ReadMessage(validScopes1_);
            break;
          }
          case 114: {
            if (discardList1_ == null) {
              discardList1_ = new global::BattleTech.DataObjects.FlattenedArray();
            }
            input.ReadMessage(discardList1_);
            break;
          }
          case 122: {
            PredefinedSecondaryPilotID1 = input.ReadString();
            break;
          }
          case 130: {
            // ReadTag has already decoded the two bytes 130, 1 back into the single number 130, so
            // one case value covers field 16; 138 works the same way for field 17.
            PredefinedTertiaryPilotID1 = input.ReadString();
            break;
          }
          case 138: {
            if (usedOneTimeEvents1_ == null) {
              usedOneTimeEvents1_ = new global::BattleTech.DataObjects.FlattenedArray();
            }
            input.ReadMessage(usedOneTimeEvents1_);
            break;
          }
        }
      }
    }

  }

}
