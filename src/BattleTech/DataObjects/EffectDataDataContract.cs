/*
 * Holds up to thirteen optional sub-messages, each a NestedClass or an EnumMember, and converts
 * them to and from the Protocol Buffers binary wire format through Google.Protobuf. A null backing
 * field means the field is absent: WriteTo and CalculateSize skip it, Equals compares it as null,
 * GetHashCode leaves it out, and the copy constructor and both MergeFrom overloads create a
 * sub-message only when there is data for it. Parsing goes through the static Parser or
 * MergeFrom(CodedInputStream), and writing goes through CalculateSize and then WriteTo. Both
 * directions use the same mapping from field number to tag. Each tag fits in one byte only while
 * the field number stays at 15 or below (15 × 8 + 2 = 122, but 16 × 8 + 2 = 130).
 */
using pb = global::Google.Protobuf;
using pbr = global::Google.Protobuf.Reflection;

namespace BattleTech.DataObjects {
  #region Messages

  #region Classes

  /// <summary>
  /// Message describing the BattleTech.DataObjects.EffectDataDataContract datatype
  /// </summary>
  public sealed class EffectDataDataContract : pb::IMessage<EffectDataDataContract> {
    /// <summary>
    /// Shared parser. Its factory lambda returns a new, empty EffectDataDataContract for each
    /// parse, and the library then fills that instance through MergeFrom(CodedInputStream).
    /// </summary>
    private static readonly pb::MessageParser<EffectDataDataContract> _parser = new pb::MessageParser<EffectDataDataContract>(() => new EffectDataDataContract());

    /// <summary>
    /// The DebuggerNonUserCode attribute on this member and on the others tells debuggers to step
    /// over them by default.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<EffectDataDataContract> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Looks up the descriptor by its position in the message-type list of
      // DataObjectsReflection.Descriptor. The index therefore has to stay in step with where this
      // message sits in that list.
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[619]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      // Explicit IMessage implementation that returns the same static descriptor, so code holding
      // the message only as IMessage sees the same metadata.
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public EffectDataDataContract() {
    }

    /// <summary>
    /// Copy constructor. Each non-null sub-message of other is replaced by the result of its own
    /// Clone() instead of sharing the reference, and null fields stay null rather than becoming
    /// empty instances.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public EffectDataDataContract(EffectDataDataContract other) : this() {
      // The null test reads the backing field and the Clone call goes through the property. Both
      // see the same reference because the getter returns the field unchanged.
      DurationData1 = other.durationData1_ != null ? other.DurationData1.Clone() : null;
      TargetingData1 = other.targetingData1_ != null ? other.TargetingData1.Clone() : null;
      EffectType1 = other.effectType1_ != null ? other.EffectType1.Clone() : null;
      Description1 = other.description1_ != null ? other.Description1.Clone() : null;
      Nature1 = other.nature1_ != null ? other.Nature1.Clone() : null;
      StatisticData1 = other.statisticData1_ != null ? other.StatisticData1.Clone() : null;
      TagData1 = other.tagData1_ != null ? other.TagData1.Clone() : null;
      FloatieData1 = other.floatieData1_ != null ? other.FloatieData1.Clone() : null;
      ActorBurningData1 = other.actorBurningData1_ != null ? other.ActorBurningData1.Clone() : null;
      VfxData1 = other.vfxData1_ != null ? other.VfxData1.Clone() : null;
      InstantModData1 = other.instantModData1_ != null ? other.InstantModData1.Clone() : null;
      PoorlyMaintainedEffectData1 = other.poorlyMaintainedEffectData1_ != null ? other.PoorlyMaintainedEffectData1.Clone() : null;
      ActiveAbilityEffectData1 = other.activeAbilityEffectData1_ != null ? other.ActiveAbilityEffectData1.Clone() : null;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public EffectDataDataContract Clone() {
      // Delegates to the copy constructor, so a new field must also get its line there, or clones
      // will silently leave it out.
      return new EffectDataDataContract(this);
    }

    /// <summary>Field number for the "DurationData1" field.</summary>
    public const int DurationData1FieldNumber = 1;
    /// <summary>
    /// Backing field for field 1. Null is the only presence signal this class uses, because
    /// WriteTo, CalculateSize, GetHashCode and both merges test this field rather than the
    /// property.
    /// </summary>
    private global::BattleTech.DataObjects.NestedClass durationData1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.NestedClass DurationData1 {
      get { return durationData1_; }
      set {
        // Stores the value as given, including null, with no validation. Assigning null clears the
        // field so it is no longer written or hashed.
        durationData1_ = value;
      }
    }

    /// <summary>Field number for the "TargetingData1" field.</summary>
    public const int TargetingData1FieldNumber = 2;
    private global::BattleTech.DataObjects.NestedClass targetingData1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.NestedClass TargetingData1 {
      get { return targetingData1_; }
      set {
        targetingData1_ = value;
      }
    }

    /// <summary>Field number for the "EffectType1" field.</summary>
    public const int EffectType1FieldNumber = 3;
    /// <summary>
    /// EffectType1 (field 3) and Nature1 (field 5) are the two fields typed as EnumMember. The
    /// copy, merge and parse code must create EnumMember instances for exactly these two and
    /// NestedClass for the rest.
    /// </summary>
    private global::BattleTech.DataObjects.EnumMember effectType1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.EnumMember EffectType1 {
      get { return effectType1_; }
      set {
        effectType1_ = value;
      }
    }

    /// <summary>Field number for the "Description1" field.</summary>
    public const int Description1FieldNumber = 4;
    private global::BattleTech.DataObjects.NestedClass description1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.NestedClass Description1 {
      get { return description1_; }
      set {
        description1_ = value;
      }
    }

    /// <summary>Field number for the "Nature1" field.</summary>
    public const int Nature1FieldNumber = 5;
    private global::BattleTech.DataObjects.EnumMember nature1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.EnumMember Nature1 {
      get { return nature1_; }
      set {
        nature1_ = value;
      }
    }

    /// <summary>Field number for the "StatisticData1" field.</summary>
    public const int StatisticData1FieldNumber = 6;
    private global::BattleTech.DataObjects.NestedClass statisticData1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.NestedClass StatisticData1 {
      get { return statisticData1_; }
      set {
        statisticData1_ = value;
      }
    }

    /// <summary>Field number for the "TagData1" field.</summary>
    public const int TagData1FieldNumber = 7;
    private global::BattleTech.DataObjects.NestedClass tagData1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.NestedClass TagData1 {
      get { return tagData1_; }
      set {
        tagData1_ = value;
      }
    }

    /// <summary>Field number for the "FloatieData1" field.</summary>
    public const int FloatieData1FieldNumber = 8;
    private global::BattleTech.DataObjects.NestedClass floatieData1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.NestedClass FloatieData1 {
      get { return floatieData1_; }
      set {
        floatieData1_ = value;
      }
    }

    /// <summary>Field number for the "ActorBurningData1" field.</summary>
    public const int ActorBurningData1FieldNumber = 9;
    private global::BattleTech.DataObjects.NestedClass actorBurningData1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.NestedClass ActorBurningData1 {
      get { return actorBurningData1_; }
      set {
        actorBurningData1_ = value;
      }
    }

    /// <summary>Field number for the "VfxData1" field.</summary>
    public const int VfxData1FieldNumber = 10;
    private global::BattleTech.DataObjects.NestedClass vfxData1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.NestedClass VfxData1 {
      get { return vfxData1_; }
      set {
        vfxData1_ = value;
      }
    }

    /// <summary>Field number for the "InstantModData1" field.</summary>
    public const int InstantModData1FieldNumber = 11;
    private global::BattleTech.DataObjects.NestedClass instantModData1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.NestedClass InstantModData1 {
      get { return instantModData1_; }
      set {
        instantModData1_ = value;
      }
    }

    /// <summary>Field number for the "PoorlyMaintainedEffectData1" field.</summary>
    public const int PoorlyMaintainedEffectData1FieldNumber = 12;
    private global::BattleTech.DataObjects.NestedClass poorlyMaintainedEffectData1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.NestedClass PoorlyMaintainedEffectData1 {
      get { return poorlyMaintainedEffectData1_; }
      set {
        poorlyMaintainedEffectData1_ = value;
      }
    }

    /// <summary>Field number for the "ActiveAbilityEffectData1" field.</summary>
    public const int ActiveAbilityEffectData1FieldNumber = 13;
    /// <summary>
    /// Field 13 has the highest number here. Its tag, 13 × 8 + 2 = 106, is still below 128, which
    /// keeps the one-byte tag count in CalculateSize valid.
    /// </summary>
    private global::BattleTech.DataObjects.NestedClass activeAbilityEffectData1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.NestedClass ActiveAbilityEffectData1 {
      get { return activeAbilityEffectData1_; }
      set {
        activeAbilityEffectData1_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      // Casts with as, so an argument of any other type becomes null, and the typed overload
      // returns false for it.
      return Equals(other as EffectDataDataContract);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(EffectDataDataContract other) {
      // A null argument is never equal. The identity check that follows skips the thirteen field
      // comparisons when both sides are the same instance.
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // object.Equals treats two nulls as equal and a null against a non-null as unequal, then
      // defers to the sub-message's own Equals. Two records match only if every field is either
      // absent on both sides or equal on both.
      if (!object.Equals(DurationData1, other.DurationData1)) return false;
      if (!object.Equals(TargetingData1, other.TargetingData1)) return false;
      if (!object.Equals(EffectType1, other.EffectType1)) return false;
      if (!object.Equals(Description1, other.Description1)) return false;
      if (!object.Equals(Nature1, other.Nature1)) return false;
      if (!object.Equals(StatisticData1, other.StatisticData1)) return false;
      if (!object.Equals(TagData1, other.TagData1)) return false;
      if (!object.Equals(FloatieData1, other.FloatieData1)) return false;
      if (!object.Equals(ActorBurningData1, other.ActorBurningData1)) return false;
      if (!object.Equals(VfxData1, other.VfxData1)) return false;
      if (!object.Equals(InstantModData1, other.InstantModData1)) return false;
      if (!object.Equals(PoorlyMaintainedEffectData1, other.PoorlyMaintainedEffectData1)) return false;
      if (!object.Equals(ActiveAbilityEffectData1, other.ActiveAbilityEffectData1)) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      // Starts at 1 and XORs in the hash of each set field, and absent fields contribute nothing.
      // Equal records have the same fields set to equal values, so they get equal hashes as long
      // as the sub-messages' hashes agree with their Equals.
      int hash = 1;
      if (durationData1_ != null) hash ^= DurationData1.GetHashCode();
      if (targetingData1_ != null) hash ^= TargetingData1.GetHashCode();
      if (effectType1_ != null) hash ^= EffectType1.GetHashCode();
      if (description1_ != null) hash ^= Description1.GetHashCode();
      if (nature1_ != null) hash ^= Nature1.GetHashCode();
      if (statisticData1_ != null) hash ^= StatisticData1.GetHashCode();
      if (tagData1_ != null) hash ^= TagData1.GetHashCode();
      if (floatieData1_ != null) hash ^= FloatieData1.GetHashCode();
      if (actorBurningData1_ != null) hash ^= ActorBurningData1.GetHashCode();
      if (vfxData1_ != null) hash ^= VfxData1.GetHashCode();
      if (instantModData1_ != null) hash ^= InstantModData1.GetHashCode();
      if (poorlyMaintainedEffectData1_ != null) hash ^= PoorlyMaintainedEffectData1.GetHashCode();
      if (activeAbilityEffectData1_ != null) hash ^= ActiveAbilityEffectData1.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      // Renders the record as JSON through JsonFormatter.ToDiagnosticString, intended for logs and
      // debugging output.
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // Writes the set fields in ascending field-number order, each as a one-byte tag followed by
      // the length-prefixed bytes of the sub-message. The bytes written must add up to exactly
      // what CalculateSize reports.
      if (durationData1_ != null) {
        // Tag 10 is field 1 shifted left by three bits, with wire type 2 (length-delimited) in the
        // low bits: 1 × 8 + 2 = 10. Each later field adds 8, from 18 for field 2 up to 106 for
        // field 13.
        output.WriteRawTag(10);
        output.WriteMessage(DurationData1);
      }
      if (targetingData1_ != null) {
        output.WriteRawTag(18);
        output.WriteMessage(TargetingData1);
      }
      if (effectType1_ != null) {
        output.WriteRawTag(26);
        output.WriteMessage(EffectType1);
      }
      if (description1_ != null) {
        output.WriteRawTag(34);
        output.WriteMessage(Description1);
      }
      if (nature1_ != null) {
        output.WriteRawTag(42);
        output.WriteMessage(Nature1);
      }
      if (statisticData1_ != null) {
        output.WriteRawTag(50);
        output.WriteMessage(StatisticData1);
      }
      if (tagData1_ != null) {
        output.WriteRawTag(58);
        output.WriteMessage(TagData1);
      }
      if (floatieData1_ != null) {
        output.WriteRawTag(66);
        output.WriteMessage(FloatieData1);
      }
      if (actorBurningData1_ != null) {
        output.WriteRawTag(74);
        output.WriteMessage(ActorBurningData1);
      }
      if (vfxData1_ != null) {
        output.WriteRawTag(82);
        output.WriteMessage(VfxData1);
      }
      if (instantModData1_ != null) {
        output.WriteRawTag(90);
        output.WriteMessage(InstantModData1);
      }
      if (poorlyMaintainedEffectData1_ != null) {
        output.WriteRawTag(98);
        output.WriteMessage(PoorlyMaintainedEffectData1);
      }
      if (activeAbilityEffectData1_ != null) {
        // Last tag: 106 = 13 × 8 + 2. Any field added after this one needs its tag written here in
        // the same way and counted in CalculateSize.
        output.WriteRawTag(106);
        output.WriteMessage(ActiveAbilityEffectData1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      // For each set field, adds one byte for its tag plus the value from ComputeMessageSize,
      // which covers the varint length prefix and the sub-message body. An empty record gives 0.
      int size = 0;
      if (durationData1_ != null) {
        // Worked example: if DurationData1 is the only set field and its body is 5 bytes,
        // ComputeMessageSize gives 1 + 5 = 6 and the total is 1 + 6 = 7.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(DurationData1);
      }
      if (targetingData1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(TargetingData1);
      }
      if (effectType1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(EffectType1);
      }
      if (description1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Description1);
      }
      if (nature1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Nature1);
      }
      if (statisticData1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(StatisticData1);
      }
      if (tagData1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(TagData1);
      }
      if (floatieData1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(FloatieData1);
      }
      if (actorBurningData1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(ActorBurningData1);
      }
      if (vfxData1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(VfxData1);
      }
      if (instantModData1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(InstantModData1);
      }
      if (poorlyMaintainedEffectData1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(PoorlyMaintainedEffectData1);
      }
      if (activeAbilityEffectData1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(ActiveAbilityEffectData1);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(EffectDataDataContract other) {
      // A null other leaves this record unchanged instead of throwing.
      if (other == null) {
        return;
      }
      if (other.durationData1_ != null) {
        // When this side lacks the field, an empty instance is created first. The merge then lands
        // in an object this record owns rather than storing other's reference.
        if (durationData1_ == null) {
          durationData1_ = new global::BattleTech.DataObjects.NestedClass();
        }
        // Fields that are absent in other are never touched, so this overload can add or merge
        // data but never clears a field.
        DurationData1.MergeFrom(other.DurationData1);
      }
      if (other.targetingData1_ != null) {
        if (targetingData1_ == null) {
          targetingData1_ = new global::BattleTech.DataObjects.NestedClass();
        }
        TargetingData1.MergeFrom(other.TargetingData1);
      }
      if (other.effectType1_ != null) {
        if (effectType1_ == null) {
          effectType1_ = new global::BattleTech.DataObjects.EnumMember();
        }
        EffectType1.MergeFrom(other.EffectType1);
      }
      if (other.description1_ != null) {
        if (description1_ == null) {
          description1_ = new global::BattleTech.DataObjects.NestedClass();
        }
        Description1.MergeFrom(other.Description1);
      }
      if (other.nature1_ != null) {
        if (nature1_ == null) {
          nature1_ = new global::BattleTech.DataObjects.EnumMember();
        }
        Nature1.MergeFrom(other.Nature1);
      }
      if (other.statisticData1_ != null) {
        if (statisticData1_ == null) {
          statisticData1_ = new global::BattleTech.DataObjects.NestedClass();
        }
        StatisticData1.MergeFrom(other.StatisticData1);
      }
      if (other.tagData1_ != null) {
        if (tagData1_ == null) {
          tagData1_ = new global::BattleTech.DataObjects.NestedClass();
        }
        TagData1.MergeFrom(other.TagData1);
      }
      if (other.floatieData1_ != null) {
        if (floatieData1_ == null) {
          floatieData1_ = new global::BattleTech.DataObjects.NestedClass();
        }
        FloatieData1.MergeFrom(other.FloatieData1);
      }
      if (other.actorBurningData1_ != null) {
        if (actorBurningData1_ == null) {
          actorBurningData1_ = new global::BattleTech.DataObjects.NestedClass();
        }
        ActorBurningData1.MergeFrom(other.ActorBurningData1);
      }
      if (other.vfxData1_ != null) {
        if (vfxData1_ == null) {
          vfxData1_ = new global::BattleTech.DataObjects.NestedClass();
        }
        VfxData1.MergeFrom(other.VfxData1);
      }
      if (other.instantModData1_ != null) {
        if (instantModData1_ == null) {
          instantModData1_ = new global::BattleTech.DataObjects.NestedClass();
        }
        InstantModData1.MergeFrom(other.InstantModData1);
      }
      if (other.poorlyMaintainedEffectData1_ != null) {
        if (poorlyMaintainedEffectData1_ == null) {
          poorlyMaintainedEffectData1_ = new global::BattleTech.DataObjects.NestedClass();
        }
        PoorlyMaintainedEffectData1.MergeFrom(other.PoorlyMaintainedEffectData1);
      }
      if (other.activeAbilityEffectData1_ != null) {
        if (activeAbilityEffectData1_ == null) {
          activeAbilityEffectData1_ = new global::BattleTech.DataObjects.NestedClass();
        }
        ActiveAbilityEffectData1.MergeFrom(other.ActiveAbilityEffectData1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // Reads tags until ReadTag returns 0, which marks the end of the input or of the enclosing
      // length-limited message. Each known tag's value is merged into the matching field.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Any tag not listed here is skipped. This covers a field number the class does not
            // know and a known number sent with another wire type (field 1 encoded as a varint
            // arrives as tag 8), so such data does not stop the parse.
            input.SkipLastField();
            break;
          // Tag 10 is field 1 with wire type 2. The value that follows is a length-prefixed
          // DurationData1 message.
          case 10: {
            if (durationData1_ == null) {
              durationData1_ = new global::BattleTech.DataObjects.NestedClass();
            }
            // ReadMessage fills the instance it is given. If field 1 appears twice in the input,
            // the second occurrence is read into the same instance created for the first rather
            // than into a new one.
            input.ReadMessage(durationData1_);
            break;
          }
          case 18: {
            if (targetingData1_ == null) {
              targetingData1_ = new global::BattleTech.DataObjects.NestedClass();
            }
            input.ReadMessage(targetingData1_);
            break;
          }
          case 26: {
            if (effectType1_ == null) {
              effectType1_ = new global::BattleTech.DataObjects.EnumMember();
            }
            input.ReadMessage(effectType1_);
            break;
          }
          case 34: {
            if (description1_ == null) {
              description1_ = new global::BattleTech.DataObjects.NestedClass();
            }
            input.ReadMessage(description1_);
            break;
          }
          case 42: {
            if (nature1_ == null) {
              nature1_ = new global::BattleTech.DataObjects.EnumMember();
            }
            input.ReadMessage(nature1_);
            break;
          }
          case 50: {
            if (statisticData1_ == null) {
              statisticData1_ = new global::BattleTech.DataObjects.NestedClass();
            }
            input.ReadMessage(statisticData1_);
            break;
          }
          case 58: {
            if (tagData1_ == null) {
              tagData1_ = new global::BattleTech.DataObjects.NestedClass();
            }
            input.ReadMessage(tagData1_);
            break;
          }
          case 66: {
            if (floatieData1_ == null) {
              floatieData1_ = new global::BattleTech.DataObjects.NestedClass();
            }
            input.ReadMessage(floatieData1_);
            break;
          }
          case 74: {
            if (actorBurningData1_ == null) {
              actorBurningData1_ = new global::BattleTech.DataObjects.NestedClass();
            }
            input.ReadMessage(actorBurningData1_);
            break;
          }
          case 82: {
            if (vfxData1_ == null) {
              vfxData1_ = new global::BattleTech.DataObjects.NestedClass();
            }
            input.ReadMessage(vfxData1_);
            break;
          }
          case 90: {
            if (instantModData1_ == null) {
              instantModData1_ = new global::BattleTech.DataObjects.NestedClass();
            }
            input.ReadMessage(instantModData1_);
            break;
          }
          case 98: {
            if (poorlyMaintainedEffectData1_ == null) {
              poorlyMaintainedEffectData1_ = new global::BattleTech.DataObjects.NestedClass();
            }
            input.ReadMessage(poorlyMaintainedEffectData1_);
            break;
          }
          // Tag 106 is field 13 (13 × 8 + 2). As in every case here, the instance is created only
          // when its tag is present in the input.
          case 106: {
            if (activeAbilityEffectData1_ == null) {
              activeAbilityEffectData1_ = new global::BattleTech.DataObjects.NestedClass();
            }
            input.ReadMessage(activeAbilityEffectData1_);
            break;
          }
        }
      }
    }

  }

  #endregion

  #endregion

}
