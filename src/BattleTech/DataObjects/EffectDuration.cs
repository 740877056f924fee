#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace BattleTech.DataObjects {

  #region Messages
  /// <summary>
  /// A message of eight scalar fields numbered 1 to 8. Every one of those numbers fits in a
  /// one-byte tag, which is why CalculateSize adds exactly 1 per field for the tag.
  /// </summary>
  public sealed class EffectDurationDataDataContract : pb::IMessage<EffectDurationDataDataContract> {
    /// <summary>
    /// Shared parser. Its factory makes a fresh instance for each parse, so
    /// MergeFrom(CodedInputStream) starts from all defaults instead of merging into earlier data.
    /// </summary>
    private static readonly pb::MessageParser<EffectDurationDataDataContract> _parser = new pb::MessageParser<EffectDurationDataDataContract>(() => new EffectDurationDataDataContract());
    /// <summary>
    /// Each field number sets its wire tag as number times 8 plus the wire type. Duration1 is field
    /// 1 with varint type 0, which gives tag 8. UniqueEffectIdStackLimit1 is field 8, which gives
    /// tag 64.
    /// </summary>
    public const int Duration1FieldNumber = 1;
    private int duration1_;
    public const int TicksOnActivations1FieldNumber = 2;
    private bool ticksOnActivations1_;
    public const int UseActivationsOfTarget1FieldNumber = 3;
    private bool useActivationsOfTarget1_;
    public const int TicksOnEndOfRound1FieldNumber = 4;
    private bool ticksOnEndOfRound1_;
    public const int TicksOnMovements1FieldNumber = 5;
    private bool ticksOnMovements1_;
    public const int StackLimit1FieldNumber = 6;
    private int stackLimit1_;
    public const int ClearedWhenAttacked1FieldNumber = 7;
    private bool clearedWhenAttacked1_;
    public const int UniqueEffectIdStackLimit1FieldNumber = 8;
    private int uniqueEffectIdStackLimit1_;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<EffectDurationDataDataContract> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // The descriptor is found by its position in the shared reflection list of message types, so
      // this index must stay in step with that list's order.
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[620]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public EffectDurationDataDataContract() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public EffectDurationDataDataContract(EffectDurationDataDataContract other) : this() {
      // All fields are value types, so copying them field by field gives a fully independent
      // clone.
      duration1_ = other.duration1_;
      ticksOnActivations1_ = other.ticksOnActivations1_;
      useActivationsOfTarget1_ = other.useActivationsOfTarget1_;
      ticksOnEndOfRound1_ = other.ticksOnEndOfRound1_;
      ticksOnMovements1_ = other.ticksOnMovements1_;
      stackLimit1_ = other.stackLimit1_;
      clearedWhenAttacked1_ = other.clearedWhenAttacked1_;
      uniqueEffectIdStackLimit1_ = other.uniqueEffectIdStackLimit1_;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public EffectDurationDataDataContract Clone() {
      // Delegates to the copy constructor, so the result compares Equal to this instance and
      // shares no mutable state with it.
      return new EffectDurationDataDataContract(this);
    }

    /// <summary>
    /// Setters accept any int, negatives included. A negative int32 is still written, as a ten-byte
    /// varint.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Duration1 {
      get { return duration1_; }
      set {
        duration1_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool TicksOnActivations1 {
      get { return ticksOnActivations1_; }
      set {
        ticksOnActivations1_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool UseActivationsOfTarget1 {
      get { return useActivationsOfTarget1_; }
      set {
        useActivationsOfTarget1_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool TicksOnEndOfRound1 {
      get { return ticksOnEndOfRound1_; }
      set {
        ticksOnEndOfRound1_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool TicksOnMovements1 {
      get { return ticksOnMovements1_; }
      set {
        ticksOnMovements1_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int StackLimit1 {
      get { return stackLimit1_; }
      set {
        stackLimit1_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool ClearedWhenAttacked1 {
      get { return clearedWhenAttacked1_; }
      set {
        clearedWhenAttacked1_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int UniqueEffectIdStackLimit1 {
      get { return uniqueEffectIdStackLimit1_; }
      set {
        uniqueEffectIdStackLimit1_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      // The as cast turns null, or an object of any other type, into null, and the typed overload
      // then returns false.
      return Equals(other as EffectDurationDataDataContract);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(EffectDurationDataDataContract other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      // The reference check only takes a shortcut. The field comparisons below would reach the
      // same answer.
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (Duration1 != other.Duration1) return false;
      if (TicksOnActivations1 != other.TicksOnActivations1) return false;
      if (UseActivationsOfTarget1 != other.UseActivationsOfTarget1) return false;
      if (TicksOnEndOfRound1 != other.TicksOnEndOfRound1) return false;
      if (TicksOnMovements1 != other.TicksOnMovements1) return false;
      if (StackLimit1 != other.StackLimit1) return false;
      if (ClearedWhenAttacked1 != other.ClearedWhenAttacked1) return false;
      if (UniqueEffectIdStackLimit1 != other.UniqueEffectIdStackLimit1) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      // The hash starts at 1 and XORs in only non-default fields, so an all-default message hashes
      // to 1. For example, if only Duration1 = 3 is set, the result is 1 ^ 3 = 2, because an int
      // hashes to itself.
      int hash = 1;
      if (Duration1 != 0) hash ^= Duration1.GetHashCode();
      if (TicksOnActivations1 != false) hash ^= TicksOnActivations1.GetHashCode();
      if (UseActivationsOfTarget1 != false) hash ^= UseActivationsOfTarget1.GetHashCode();
      if (TicksOnEndOfRound1 != false) hash ^= TicksOnEndOfRound1.GetHashCode();
      if (TicksOnMovements1 != false) hash ^= TicksOnMovements1.GetHashCode();
      if (StackLimit1 != 0) hash ^= StackLimit1.GetHashCode();
      if (ClearedWhenAttacked1 != false) hash ^= ClearedWhenAttacked1.GetHashCode();
      if (UniqueEffectIdStackLimit1 != 0) hash ^= UniqueEffectIdStackLimit1.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // Zero is skipped, so a reader cannot tell an explicit 0 from an unset field. Both read back
      // as 0.
      if (Duration1 != 0) {
        // Tag 8 is field 1 with varint wire type. The tags that follow use the same rule: 16, 24
        // and so on up to 64 for field 8.
        output.WriteRawTag(8);
        output.WriteInt32(Duration1);
      }
      if (TicksOnActivations1 != false) {
        output.WriteRawTag(16);
        output.WriteBool(TicksOnActivations1);
      }
      if (UseActivationsOfTarget1 != false) {
        output.WriteRawTag(24);
        output.WriteBool(UseActivationsOfTarget1);
      }
      if (TicksOnEndOfRound1 != false) {
        output.WriteRawTag(32);
        output.WriteBool(TicksOnEndOfRound1);
      }
      if (TicksOnMovements1 != false) {
        output.WriteRawTag(40);
        output.WriteBool(TicksOnMovements1);
      }
      if (StackLimit1 != 0) {
        output.WriteRawTag(48);
        output.WriteInt32(StackLimit1);
      }
      if (ClearedWhenAttacked1 != false) {
        output.WriteRawTag(56);
        output.WriteBool(ClearedWhenAttacked1);
      }
      if (UniqueEffectIdStackLimit1 != 0) {
        output.WriteRawTag(64);
        output.WriteInt32(UniqueEffectIdStackLimit1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (Duration1 != 0) {
        // Adds one tag byte plus the varint length. Duration1 = 300 needs two bytes, so this adds
        // 3. A negative value needs ten bytes, so it adds 11.
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Duration1);
      }
      if (TicksOnActivations1 != false) {
        // A true bool is encoded as a single varint byte, so each set bool costs two bytes
        // including its tag.
        size += 1 + 1;
      }
      if (UseActivationsOfTarget1 != false) {
        size += 1 + 1;
      }
      if (TicksOnEndOfRound1 != false) {
        size += 1 + 1;
      }
      if (TicksOnMovements1 != false) {
        size += 1 + 1;
      }
      if (StackLimit1 != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(StackLimit1);
      }
      if (ClearedWhenAttacked1 != false) {
        size += 1 + 1;
      }
      if (UniqueEffectIdStackLimit1 != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(UniqueEffectIdStackLimit1);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(EffectDurationDataDataContract other) {
      // A null source leaves this instance unchanged instead of throwing.
      if (other == null) {
        return;
      }
      // Only non-default source values overwrite. A merge can therefore set a field but can never
      // reset it to 0 or false.
      if (other.Duration1 != 0) {
        Duration1 = other.Duration1;
      }
      if (other.TicksOnActivations1 != false) {
        TicksOnActivations1 = other.TicksOnActivations1;
      }
      if (other.UseActivationsOfTarget1 != false) {
        UseActivationsOfTarget1 = other.UseActivationsOfTarget1;
      }
      if (other.TicksOnEndOfRound1 != false) {
        TicksOnEndOfRound1 = other.TicksOnEndOfRound1;
      }
      if (other.TicksOnMovements1 != false) {
        TicksOnMovements1 = other.TicksOnMovements1;
      }
      if (other.StackLimit1 != 0) {
        StackLimit1 = other.StackLimit1;
      }
      if (other.ClearedWhenAttacked1 != false) {
        ClearedWhenAttacked1 = other.ClearedWhenAttacked1;
      }
      if (other.UniqueEffectIdStackLimit1 != 0) {
        UniqueEffectIdStackLimit1 = other.UniqueEffectIdStackLimit1;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // ReadTag returns 0 at the end of the input or of the current length limit, and that ends
      // the loop. Fields may arrive in any order, and if the same scalar tag appears twice, the
      // later value wins.
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            // A tag this type does not declare is skipped and not stored, so writing the message
            // back out drops it. The same happens to a known field number sent with a different
            // wire type, because that produces a different tag.
            input.SkipLastField();
            break;
          case 8: {
            Duration1 = input.ReadInt32();
            break;
          }
          case 16: {
            TicksOnActivations1 = input.ReadBool();
            break;
          }
          case 24: {
            UseActivationsOfTarget1 = input.ReadBool();
            break;
          }
          case 32: {
            TicksOnEndOfRound1 = input.ReadBool();
            break;
          }
          case 40: {
            TicksOnMovements1 = input.ReadBool();
            break;
          }
          case 48: {
            StackLimit1 = input.ReadInt32();
            break;
          }
          case 56: {
            ClearedWhenAttacked1 = input.ReadBool();
            break;
          }
          case 64: {
            UniqueEffectIdStackLimit1 = input.ReadInt32();
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// A message of thirteen fields. Four are EnumMember messages held by reference, and null means
  /// the field is absent. The other nine are scalars with proto3 defaults.
  /// </summary>
  public sealed class EffectTargetingDataDataContract : pb::IMessage<EffectTargetingDataDataContract> {
    private static readonly pb::MessageParser<EffectTargetingDataDataContract> _parser = new pb::MessageParser<EffectTargetingDataDataContract>(() => new EffectTargetingDataDataContract());
    /// <summary>
    /// Message fields use length-delimited wire type 2. Field 1 therefore gets tag 1 * 8 + 2 = 10,
    /// and field 4 gets 34.
    /// </summary>
    public const int EffectTriggerType1FieldNumber = 1;
    private EnumMember effectTriggerType1_;
    public const int TriggerLimit1FieldNumber = 2;
    private int triggerLimit1_;
    public const int ExtendDurationOnTrigger1FieldNumber = 3;
    private int extendDurationOnTrigger1_;
    public const int EffectTargetType1FieldNumber = 4;
    private EnumMember effectTargetType1_;
    /// <summary>
    /// Range1 is a float with fixed32 wire type 5, so its tag is 5 * 8 + 5 = 45 and its value
    /// always takes four bytes.
    /// </summary>
    public const int Range1FieldNumber = 5;
    private float range1_;
    public const int ForcePathRebuild1FieldNumber = 6;
    private bool forcePathRebuild1_;
    public const int ForceVisRebuild1FieldNumber = 7;
    private bool forceVisRebuild1_;
    public const int ShowInTargetPreview1FieldNumber = 8;
    private bool showInTargetPreview1_;
    public const int ShowInStatusPanel1FieldNumber = 9;
    private bool showInStatusPanel1_;
    public const int AlsoAffectCreator1FieldNumber = 10;
    private bool alsoAffectCreator1_;
    public const int SpecialRules1FieldNumber = 11;
    private EnumMember specialRules1_;
    public const int AuraEffectType1FieldNumber = 12;
    private EnumMember auraEffectType1_;
    public const int HideApplicationFloatie1FieldNumber = 13;
    private bool hideApplicationFloatie1_;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<EffectTargetingDataDataContract> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[621]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public EffectTargetingDataDataContract() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public EffectTargetingDataDataContract(EffectTargetingDataDataContract other) : this() {
      // Nested messages are cloned, not shared, so changing an EnumMember on the copy leaves the
      // source intact. The null test reads the source field, and the result is assigned through
      // the property setter.
      EffectTriggerType1 = other.effectTriggerType1_ != null ? other.EffectTriggerType1.Clone() : null;
      triggerLimit1_ = other.triggerLimit1_;
      extendDurationOnTrigger1_ = other.extendDurationOnTrigger1_;
      EffectTargetType1 = other.effectTargetType1_ != null ? other.EffectTargetType1.Clone() : null;
      range1_ = other.range1_;
      forcePathRebuild1_ = other.forcePathRebuild1_;
      forceVisRebuild1_ = other.forceVisRebuild1_;
      showInTargetPreview1_ = other.showInTargetPreview1_;
      showInStatusPanel1_ = other.showInStatusPanel1_;
      alsoAffectCreator1_ = other.alsoAffectCreator1_;
      SpecialRules1 = other.specialRules1_ != null ? other.SpecialRules1.Clone() : null;
      AuraEffectType1 = other.auraEffectType1_ != null ? other.AuraEffectType1.Clone() : null;
      hideApplicationFloatie1_ = other.hideApplicationFloatie1_;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public EffectTargetingDataDataContract Clone() {
      // Delegates to the copy constructor, which deep-copies the four nested messages and copies
      // the scalars.
      return new EffectTargetingDataDataContract(this);
    }

    /// <summary>
    /// A null value means the field is absent. A non-null but empty EnumMember still counts as
    /// present: it is written as a tag plus a zero length, and it stops MergeFrom from creating a
    /// new instance.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public EnumMember EffectTriggerType1 {
      get { return effectTriggerType1_; }
      set {
        effectTriggerType1_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int TriggerLimit1 {
      get { return triggerLimit1_; }
      set {
        triggerLimit1_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int ExtendDurationOnTrigger1 {
      get { return extendDurationOnTrigger1_; }
      set {
        extendDurationOnTrigger1_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public EnumMember EffectTargetType1 {
      get { return effectTargetType1_; }
      set {
        effectTargetType1_ = value;
      }
    }

    /// <summary>
    /// Setting -0.0 is kept in memory. However, -0.0 compares equal to 0F, so WriteTo treats it as
    /// unset and it reads back as 0.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public float Range1 {
      get { return range1_; }
      set {
        range1_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool ForcePathRebuild1 {
      get { return forcePathRebuild1_; }
      set {
        forcePathRebuild1_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool ForceVisRebuild1 {
      get { return forceVisRebuild1_; }
      set {
        forceVisRebuild1_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool ShowInTargetPreview1 {
      get { return showInTargetPreview1_; }
      set {
        showInTargetPreview1_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool ShowInStatusPanel1 {
      get { return showInStatusPanel1_; }
      set {
        showInStatusPanel1_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool AlsoAffectCreator1 {
      get { return alsoAffectCreator1_; }
      set {
        alsoAffectCreator1_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public EnumMember SpecialRules1 {
      get { return specialRules1_; }
      set {
        specialRules1_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public EnumMember AuraEffectType1 {
      get { return auraEffectType1_; }
      set {
        auraEffectType1_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool HideApplicationFloatie1 {
      get { return hideApplicationFloatie1_; }
      set {
        hideApplicationFloatie1_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      // Any other type, or null, becomes null through the as cast and compares unequal.
      return Equals(other as EffectTargetingDataDataContract);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(EffectTargetingDataDataContract other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // object.Equals treats two nulls as equal and otherwise defers to EnumMember's own Equals. A
      // null field and a present but empty one therefore differ only if EnumMember's comparison
      // says so.
      if (!object.Equals(EffectTriggerType1, other.EffectTriggerType1)) return false;
      if (TriggerLimit1 != other.TriggerLimit1) return false;
      if (ExtendDurationOnTrigger1 != other.ExtendDurationOnTrigger1) return false;
      if (!object.Equals(EffectTargetType1, other.EffectTargetType1)) return false;
      // The floats are compared with !=, so 0.0 and -0.0 count as equal here.
      if (Range1 != other.Range1) return false;
      if (ForcePathRebuild1 != other.ForcePathRebuild1) return false;
      if (ForceVisRebuild1 != other.ForceVisRebuild1) return false;
      if (ShowInTargetPreview1 != other.ShowInTargetPreview1) return false;
      if (ShowInStatusPanel1 != other.ShowInStatusPanel1) return false;
      if (AlsoAffectCreator1 != other.AlsoAffectCreator1) return false;
      if (!object.Equals(SpecialRules1, other.SpecialRules1)) return false;
      if (!object.Equals(AuraEffectType1, other.AuraEffectType1)) return false;
      if (HideApplicationFloatie1 != other.HideApplicationFloatie1) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      // A nested message adds its own hash only when present. The scalars below follow the same
      // skip-the-default rule as in the other message.
      if (effectTriggerType1_ != null) hash ^= EffectTriggerType1.GetHashCode();
      if (TriggerLimit1 != 0) hash ^= TriggerLimit1.GetHashCode();
      if (ExtendDurationOnTrigger1 != 0) hash ^= ExtendDurationOnTrigger1.GetHashCode();
      if (effectTargetType1_ != null) hash ^= EffectTargetType1.GetHashCode();
      if (Range1 != 0F) hash ^= Range1.GetHashCode();
      if (ForcePathRebuild1 != false) hash ^= ForcePathRebuild1.GetHashCode();
      if (ForceVisRebuild1 != false) hash ^= ForceVisRebuild1.GetHashCode();
      if (ShowInTargetPreview1 != false) hash ^= ShowInTargetPreview1.GetHashCode();
      if (ShowInStatusPanel1 != false) hash ^= ShowInStatusPanel1.GetHashCode();
      if (AlsoAffectCreator1 != false) hash ^= AlsoAffectCreator1.GetHashCode();
      if (specialRules1_ != null) hash ^= SpecialRules1.GetHashCode();
      if (auraEffectType1_ != null) hash ^= AuraEffectType1.GetHashCode();
      if (HideApplicationFloatie1 != false) hash ^= HideApplicationFloatie1.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      // Renders the message as JSON through the library's diagnostic formatter. The formatter uses
      // the Descriptor above to find field names.
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // Each present nested message is written as its tag, then its length, then its bytes, all
      // through WriteMessage. This order has to match CalculateSize, which counts the same prefix.
      if (effectTriggerType1_ != null) {
        output.WriteRawTag(10);
        output.WriteMessage(EffectTriggerType1);
      }
      if (TriggerLimit1 != 0) {
        output.WriteRawTag(16);
        output.WriteInt32(TriggerLimit1);
      }
      if (ExtendDurationOnTrigger1 != 0) {
        output.WriteRawTag(24);
        output.WriteInt32(ExtendDurationOnTrigger1);
      }
      if (effectTargetType1_ != null) {
        output.WriteRawTag(34);
        output.WriteMessage(EffectTargetType1);
      }
      // A Range1 of 0 or -0.0 fails this test and is not written.
      if (Range1 != 0F) {
        output.WriteRawTag(45);
        output.WriteFloat(Range1);
      }
      if (ForcePathRebuild1 != false) {
        output.WriteRawTag(48);
        output.WriteBool(ForcePathRebuild1);
      }
      if (ForceVisRebuild1 != false) {
        output.WriteRawTag(56);
        output.WriteBool(ForceVisRebuild1);
      }
      if (ShowInTargetPreview1 != false) {
        output.WriteRawTag(64);
        output.WriteBool(ShowInTargetPreview1);
      }
      if (ShowInStatusPanel1 != false) {
        output.WriteRawTag(72);
        output.WriteBool(ShowInStatusPanel1);
      }
      if (AlsoAffectCreator1 != false) {
        output.WriteRawTag(80);
        output.WriteBool(AlsoAffectCreator1);
      }
      if (specialRules1_ != null) {
        output.WriteRawTag(90);
        output.WriteMessage(SpecialRules1);
      }
      if (auraEffectType1_ != null) {
        output.WriteRawTag(98);
        output.WriteMessage(AuraEffectType1);
      }
      if (HideApplicationFloatie1 != false) {
        output.WriteRawTag(104);
        output.WriteBool(HideApplicationFloatie1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (effectTriggerType1_ != null) {
        // ComputeMessageSize counts the length prefix plus the nested size. For a nested message
        // that encodes to 3 bytes, this adds 1 + 1 + 3 = 5.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(EffectTriggerType1);
      }
      if (TriggerLimit1 != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(TriggerLimit1);
      }
      if (ExtendDurationOnTrigger1 != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(ExtendDurationOnTrigger1);
      }
      if (effectTargetType1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(EffectTargetType1);
      }
      if (Range1 != 0F) {
        // One tag byte plus a fixed four-byte float, whatever the value.
        size += 1 + 4;
      }
      if (ForcePathRebuild1 != false) {
        size += 1 + 1;
      }
      if (ForceVisRebuild1 != false) {
        size += 1 + 1;
      }
      if (ShowInTargetPreview1 != false) {
        size += 1 + 1;
      }
      if (ShowInStatusPanel1 != false) {
        size += 1 + 1;
      }
      if (AlsoAffectCreator1 != false) {
        size += 1 + 1;
      }
      if (specialRules1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(SpecialRules1);
      }
      if (auraEffectType1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(AuraEffectType1);
      }
      if (HideApplicationFloatie1 != false) {
        // Tag 104 is field 13 times 8, which is still below 128 and so fits in the single tag byte
        // counted here.
        size += 1 + 1;
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(EffectTargetingDataDataContract other) {
      if (other == null) {
        return;
      }
      // A nested message is merged field by field into the existing instance, which is created
      // first if it is missing, instead of being replaced. Values set only on this side therefore
      // survive.
      if (other.effectTriggerType1_ != null) {
        if (effectTriggerType1_ == null) {
          effectTriggerType1_ = new global::BattleTech.DataObjects.EnumMember();
        }
        EffectTriggerType1.MergeFrom(other.EffectTriggerType1);
      }
      if (other.TriggerLimit1 != 0) {
        TriggerLimit1 = other.TriggerLimit1;
      }
      if (other.ExtendDurationOnTrigger1 != 0) {
        ExtendDurationOnTrigger1 = other.ExtendDurationOnTrigger1;
      }
      if (other.effectTargetType1_ != null) {
        if (effectTargetType1_ == null) {
          effectTargetType1_ = new global::BattleTech.DataObjects.EnumMember();
        }
        EffectTargetType1.MergeFrom(other.EffectTargetType1);
      }
      // A source Range1 of 0 or -0.0 counts as unset and leaves this value as it was.
      if (other.Range1 != 0F) {
        Range1 = other.Range1;
      }
      if (other.ForcePathRebuild1 != false) {
        ForcePathRebuild1 = other.ForcePathRebuild1;
      }
      if (other.ForceVisRebuild1 != false) {
        ForceVisRebuild1 = other.ForceVisRebuild1;
      }
      if (other.ShowInTargetPreview1 != false) {
        ShowInTargetPreview1 = other.ShowInTargetPreview1;
      }
      if (other.ShowInStatusPanel1 != false) {
        ShowInStatusPanel1 = other.ShowInStatusPanel1;
      }
      if (other.AlsoAffectCreator1 != false) {
        AlsoAffectCreator1 = other.AlsoAffectCreator1;
      }
      if (other.specialRules1_ != null) {
        if (specialRules1_ == null) {
          specialRules1_ = new global::BattleTech.DataObjects.EnumMember();
        }
        SpecialRules1.MergeFrom(other.SpecialRules1);
      }
      // The same create-then-merge step is applied to AuraEffectType1 as to the other three nested
      // fields, so a null here never blocks a merge.
      if (other.auraEffectType1_ != null) {
        if (auraEffectType1_ == null) {
          auraEffectType1_ = new global::BattleTech.DataObjects.EnumMember();
        }
        AuraEffectType1.MergeFrom(other.AuraEffectType1);
      }
      if (other.HideApplicationFloatie1 != false) {
        HideApplicationFloatie1 = other.HideApplicationFloatie1;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // The loop reads tags until the input or its length limit ends. Fields may arrive in any
      // order, and repeated scalar tags keep the last value.
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            // An undeclared tag is skipped and not stored, so writing this message out again loses
            // those bytes.
            input.SkipLastField();
            break;
          case 10: {
            // A repeated tag 10 merges into the same EnumMember instead of replacing it, which is
            // the protobuf rule for embedded messages.
            if (effectTriggerType1_ == null) {
              effectTriggerType1_ = new global::BattleTech.DataObjects.EnumMember();
            }
            input.ReadMessage(effectTriggerType1_);
            break;
          }
          case 16: {
            TriggerLimit1 = input.ReadInt32();
            break;
          }
          case 24: {
            ExtendDurationOnTrigger1 = input.ReadInt32();
            break;
          }
          case 34: {
            if (effectTargetType1_ == null) {
              effectTargetType1_ = new global::BattleTech.DataObjects.EnumMember();
            }
            input.ReadMessage(effectTargetType1_);
            break;
          }
          // Tag 45 is field 5 with fixed32 wire type. A Range1 encoded with another wire type has
          // a different tag and falls to the default branch, where it is skipped.
          case 45: {
            Range1 = input.ReadFloat();
            break;
          }
          case 48: {
            ForcePathRebuild1 = input.ReadBool();
            break;
          }
          case 56: {
            ForceVisRebuild1 = input.ReadBool();
            break;
          }
          case 64: {
            ShowInTargetPreview1 = input.ReadBool();
            break;
          }
          case 72: {
            ShowInStatusPanel1 = input.ReadBool();
            break;
          }
          case 80: {
            AlsoAffectCreator1 = input.ReadBool();
            break;
          }
          case 90: {
            if (specialRules1_ == null) {
              specialRules1_ = new global::BattleTech.DataObjects.EnumMember();
            }
            input.ReadMessage(specialRules1_);
            break;
          }
          // If tag 98 appears twice, the nested fields of both copies are combined in one
          // AuraEffectType1, with later scalar values winning.
          case 98: {
            if (auraEffectType1_ == null) {
              auraEffectType1_ = new global::BattleTech.DataObjects.EnumMember();
            }
            input.ReadMessage(auraEffectType1_);
            break;
          }
          case 104: {
            HideApplicationFloatie1 = input.ReadBool();
            break;
          }
        }
      }
    }

  }

  #endregion

}

#endregion Designer generated code
