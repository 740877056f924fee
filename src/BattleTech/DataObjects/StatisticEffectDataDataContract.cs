/*
 * Holds one statistic effect as a protobuf message with two flags, five strings and seven nested
 * EnumMember messages, numbered 1 to 14. MergeFrom(CodedInputStream) fills the fields from wire
 * data. WriteTo emits them in field-number order, and CalculateSize must predict WriteTo's byte
 * count exactly. Only non-default values travel: false, empty strings and null nested messages are
 * never written, so after a round trip they read back as unset. MergeFrom(other) overlays the
 * non-default values of another instance, and Clone builds a copy through the copy constructor.
 */
using Google.Protobuf;
using Google.Protobuf.Collections;
using Google.Protobuf.Reflection;
using System;
using System.Diagnostics;

namespace BattleTech.DataObjects
{
  public sealed class StatisticEffectDataDataContract : IMessage<StatisticEffectDataDataContract>, IMessage, IEquatable<StatisticEffectDataDataContract>, IDeepCloneable<StatisticEffectDataDataContract>
  {
    /// <summary>
    /// Each field number is combined with a wire type to form the tag byte used in WriteTo and
    /// MergeFrom, as (number &lt;&lt; 3) | wireType. For example, field 1 with varint type 0 gives
    /// 8, and field 3 with length-delimited type 2 gives 26.
    /// </summary>
    public const int AppliesEachTick1FieldNumber = 1;
    private bool appliesEachTick1_;
    public const int EffectsPersistAfterDestruction1FieldNumber = 2;
    private bool effectsPersistAfterDestruction1_;
    public const int StatName1FieldNumber = 3;
    /// <summary>
    /// String fields start as "" and the setters reject null, so the Length checks in GetHashCode,
    /// WriteTo, CalculateSize and MergeFrom never see null.
    /// </summary>
    private string statName1_ = "";
    public const int ModValue1FieldNumber = 4;
    private string modValue1_ = "";
    public const int ModType1FieldNumber = 5;
    private string modType1_ = "";
    public const int AdditionalRules1FieldNumber = 6;
    /// <summary>
    /// Nested message fields start as null, and null means the field is absent: it is skipped when
    /// hashing, writing, sizing and merging.
    /// </summary>
    private EnumMember additionalRules1_;
    public const int TargetCollection1FieldNumber = 7;
    private EnumMember targetCollection1_;
    public const int TargetWeaponCategory1FieldNumber = 8;
    private EnumMember targetWeaponCategory1_;
    public const int TargetWeaponType1FieldNumber = 9;
    private EnumMember targetWeaponType1_;
    public const int TargetAmmoCategory1FieldNumber = 10;
    private EnumMember targetAmmoCategory1_;
    public const int TargetWeaponSubType1FieldNumber = 11;
    private EnumMember targetWeaponSubType1_;
    public const int Operation1FieldNumber = 12;
    private EnumMember operation1_;
    public const int TargetAmmoCategoryID1FieldNumber = 13;
    private string targetAmmoCategoryID1_ = "";
    public const int TargetWeaponCategoryID1FieldNumber = 14;
    private string targetWeaponCategoryID1_ = "";
    /// <summary>
    /// A single parser is shared by all callers; its factory creates a fresh empty instance for
    /// each parse, which is then filled through MergeFrom(CodedInputStream).
    /// </summary>
    private static readonly MessageParser<StatisticEffectDataDataContract> _parser = new MessageParser<StatisticEffectDataDataContract>(() => new StatisticEffectDataDataContract());

    [DebuggerNonUserCode]
    public static MessageParser<StatisticEffectDataDataContract> Parser
    {
      get
      {
        return StatisticEffectDataDataContract._parser;
      }
    }

    [DebuggerNonUserCode]
    public static MessageDescriptor Descriptor
    {
      get
      {
        // The descriptor is looked up by position in the generated file descriptor's message list,
        // so this index has to match that list's order.
        return DataObjectsReflection.Descriptor.MessageTypes[622];
      }
    }

    [DebuggerNonUserCode]
    MessageDescriptor IMessage.Descriptor
    {
      get
      {
        return StatisticEffectDataDataContract.Descriptor;
      }
    }

    [DebuggerNonUserCode]
    public StatisticEffectDataDataContract()
    {
    }

    /// <summary>
    /// The copy constructor copies bools and strings directly, since strings are immutable. For
    /// each nested message it assigns the result of Clone() rather than the shared reference.
    /// </summary>
    [DebuggerNonUserCode]
    public StatisticEffectDataDataContract(StatisticEffectDataDataContract other)
      : this()
    {
      this.appliesEachTick1_ = other.appliesEachTick1_;
      this.effectsPersistAfterDestruction1_ = other.effectsPersistAfterDestruction1_;
      this.statName1_ = other.statName1_;
      this.modValue1_ = other.modValue1_;
      this.modType1_ = other.modType1_;
      // A null nested message on the source stays null on the copy instead of becoming an empty
      // EnumMember, so absence is preserved.
      this.AdditionalRules1 = other.additionalRules1_ != null ? other.AdditionalRules1.Clone() : null;
      this.TargetCollection1 = other.targetCollection1_ != null ? other.TargetCollection1.Clone() : null;
      this.TargetWeaponCategory1 = other.targetWeaponCategory1_ != null ? other.TargetWeaponCategory1.Clone() : null;
      this.TargetWeaponType1 = other.targetWeaponType1_ != null ? other.TargetWeaponType1.Clone() : null;
      this.TargetAmmoCategory1 = other.targetAmmoCategory1_ != null ? other.TargetAmmoCategory1.Clone() : null;
      this.TargetWeaponSubType1 = other.targetWeaponSubType1_ != null ? other.TargetWeaponSubType1.Clone() : null;
      this.Operation1 = other.operation1_ != null ? other.Operation1.Clone() : null;
      this.targetAmmoCategoryID1_ = other.targetAmmoCategoryID1_;
      this.targetWeaponCategoryID1_ = other.targetWeaponCategoryID1_;
    }

    [DebuggerNonUserCode]
    public StatisticEffectDataDataContract Clone()
    {
      return new StatisticEffectDataDataContract(this);
    }

    [DebuggerNonUserCode]
    public bool AppliesEachTick1
    {
      get
      {
        return this.appliesEachTick1_;
      }
      set
      {
        this.appliesEachTick1_ = value;
      }
    }

    [DebuggerNonUserCode]
    public bool EffectsPersistAfterDestruction1
    {
      get
      {
        return this.effectsPersistAfterDestruction1_;
      }
      set
      {
        this.effectsPersistAfterDestruction1_ = value;
      }
    }

    [DebuggerNonUserCode]
    public string StatName1
    {
      get
      {
        return this.statName1_;
      }
      set
      {
        // CheckNotNull throws on null; to clear this field, assign "", which then counts as unset
        // and is not serialized.
        this.statName1_ = ProtoPreconditions.CheckNotNull<string>(value, nameof (value));
      }
    }

    [DebuggerNonUserCode]
    public string ModValue1
    {
      get
      {
        return this.modValue1_;
      }
      set
      {
        this.modValue1_ = ProtoPreconditions.CheckNotNull<string>(value, nameof (value));
      }
    }

    [DebuggerNonUserCode]
    public string ModType1
    {
      get
      {
        return this.modType1_;
      }
      set
      {
        this.modType1_ = ProtoPreconditions.CheckNotNull<string>(value, nameof (value));
      }
    }

    /// <summary>
    /// Unlike the string setters, the EnumMember setters accept null, and assigning null removes
    /// the field from the serialized output.
    /// </summary>
    [DebuggerNonUserCode]
    public EnumMember AdditionalRules1
    {
      get
      {
        return this.additionalRules1_;
      }
      set
      {
        this.additionalRules1_ = value;
      }
    }

    [DebuggerNonUserCode]
    public EnumMember TargetCollection1
    {
      get
      {
        return this.targetCollection1_;
      }
      set
      {
        this.targetCollection1_ = value;
      }
    }

    [DebuggerNonUserCode]
    public EnumMember TargetWeaponCategory1
    {
      get
      {
        return this.targetWeaponCategory1_;
      }
      set
      {
        this.targetWeaponCategory1_ = value;
      }
    }

    [DebuggerNonUserCode]
    public EnumMember TargetWeaponType1
    {
      get
      {
        return this.targetWeaponType1_;
      }
      set
      {
        this.targetWeaponType1_ = value;
      }
    }

    [DebuggerNonUserCode]
    public EnumMember TargetAmmoCategory1
    {
      get
      {
        return this.targetAmmoCategory1_;
      }
      set
      {
        this.targetAmmoCategory1_ = value;
      }
    }

    [DebuggerNonUserCode]
    public EnumMember TargetWeaponSubType1
    {
      get
      {
        return this.targetWeaponSubType1_;
      }
      set
      {
        this.targetWeaponSubType1_ = value;
      }
    }

    [DebuggerNonUserCode]
    public EnumMember Operation1
    {
      get
      {
        return this.operation1_;
      }
      set
      {
        this.operation1_ = value;
      }
    }

    [DebuggerNonUserCode]
    public string TargetAmmoCategoryID1
    {
      get
      {
        return this.targetAmmoCategoryID1_;
      }
      set
      {
        this.targetAmmoCategoryID1_ = ProtoPreconditions.CheckNotNull<string>(value, nameof (value));
      }
    }

    [DebuggerNonUserCode]
    public string TargetWeaponCategoryID1
    {
      get
      {
        return this.targetWeaponCategoryID1_;
      }
      set
      {
        this.targetWeaponCategoryID1_ = ProtoPreconditions.CheckNotNull<string>(value, nameof (value));
      }
    }

    [DebuggerNonUserCode]
    public override bool Equals(object other)
    {
      return this.Equals(other as StatisticEffectDataDataContract);
    }

    [DebuggerNonUserCode]
    public bool Equals(StatisticEffectDataDataContract other)
    {
      if (other == null)
        return false;
      if (other == this)
        return true;
      // Strings are compared by value through the string operators. Nested messages go through
      // object.Equals, which returns true when both are null, false when only one is, and
      // otherwise defers to EnumMember's own Equals.
      if (this.AppliesEachTick1 != other.AppliesEachTick1 || this.EffectsPersistAfterDestruction1 != other.EffectsPersistAfterDestruction1 || this.StatName1 != other.StatName1 || this.ModValue1 != other.ModValue1 || this.ModType1 != other.ModType1 || !object.Equals(this.AdditionalRules1, other.AdditionalRules1) || !object.Equals(this.TargetCollection1, other.TargetCollection1) || !object.Equals(this.TargetWeaponCategory1, other.TargetWeaponCategory1) || !object.Equals(this.TargetWeaponType1, other.TargetWeaponType1) || !object.Equals(this.TargetAmmoCategory1, other.TargetAmmoCategory1) || !object.Equals(this.TargetWeaponSubType1, other.TargetWeaponSubType1) || !object.Equals(this.Operation1, other.Operation1) || this.TargetAmmoCategoryID1 != other.TargetAmmoCategoryID1)
        return false;
      return this.TargetWeaponCategoryID1 == other.TargetWeaponCategoryID1;
    }

    [DebuggerNonUserCode]
    public override int GetHashCode()
    {
      // The hash starts at 1 and XORs in only the fields that hold non-default values, so an
      // instance with every field at its default hashes to 1. The same skip rules as WriteTo keep
      // hashes consistent with Equals.
      int hash = 1;
      if (this.AppliesEachTick1)
        hash ^= this.AppliesEachTick1.GetHashCode();
      if (this.EffectsPersistAfterDestruction1)
        hash ^= this.EffectsPersistAfterDestruction1.GetHashCode();
      if (this.StatName1.Length != 0)
        hash ^= this.StatName1.GetHashCode();
      if (this.ModValue1.Length != 0)
        hash ^= this.ModValue1.GetHashCode();
      if (this.ModType1.Length != 0)
        hash ^= this.ModType1.GetHashCode();
      if (this.additionalRules1_ != null)
        hash ^= this.AdditionalRules1.GetHashCode();
      if (this.targetCollection1_ != null)
        hash ^= this.TargetCollection1.GetHashCode();
      if (this.targetWeaponCategory1_ != null)
        hash ^= this.TargetWeaponCategory1.GetHashCode();
      if (this.targetWeaponType1_ != null)
        hash ^= this.TargetWeaponType1.GetHashCode();
      if (this.targetAmmoCategory1_ != null)
        hash ^= this.TargetAmmoCategory1.GetHashCode();
      if (this.targetWeaponSubType1_ != null)
        hash ^= this.TargetWeaponSubType1.GetHashCode();
      if (this.operation1_ != null)
        hash ^= this.Operation1.GetHashCode();
      if (this.TargetAmmoCategoryID1.Length != 0)
        hash ^= this.TargetAmmoCategoryID1.GetHashCode();
      if (this.TargetWeaponCategoryID1.Length != 0)
        hash ^= this.TargetWeaponCategoryID1.GetHashCode();
      return hash;
    }

    [DebuggerNonUserCode]
    public override string ToString()
    {
      return JsonFormatter.ToDiagnosticString(this);
    }

    [DebuggerNonUserCode]
    public void WriteTo(CodedOutputStream output)
    {
      // Each present field is written as its one-byte tag followed by its value. Bools are written
      // only when true.
      if (this.AppliesEachTick1)
      {
        output.WriteRawTag(8);
        output.WriteBool(this.AppliesEachTick1);
      }
      if (this.EffectsPersistAfterDestruction1)
      {
        output.WriteRawTag(16);
        output.WriteBool(this.EffectsPersistAfterDestruction1);
      }
      if (this.StatName1.Length != 0)
      {
        // 26 is field 3 with length-delimited wire type 2; WriteString emits a length prefix and
        // then the UTF-8 bytes.
        output.WriteRawTag(26);
        output.WriteString(this.StatName1);
      }
      if (this.ModValue1.Length != 0)
      {
        output.WriteRawTag(34);
        output.WriteString(this.ModValue1);
      }
      if (this.ModType1.Length != 0)
      {
        output.WriteRawTag(42);
        output.WriteString(this.ModType1);
      }
      if (this.additionalRules1_ != null)
      {
        // 50 is field 6 with wire type 2. WriteMessage writes the nested message's size and then
        // its bytes, so the nested message's size must agree with what it then writes.
        output.WriteRawTag(50);
        output.WriteMessage(this.AdditionalRules1);
      }
      if (this.targetCollection1_ != null)
      {
        output.WriteRawTag(58);
        output.WriteMessage(this.TargetCollection1);
      }
      if (this.targetWeaponCategory1_ != null)
      {
        output.WriteRawTag(66);
        output.WriteMessage(this.TargetWeaponCategory1);
      }
      if (this.targetWeaponType1_ != null)
      {
        output.WriteRawTag(74);
        output.WriteMessage(this.TargetWeaponType1);
      }
      if (this.targetAmmoCategory1_ != null)
      {
        output.WriteRawTag(82);
        output.WriteMessage(this.TargetAmmoCategory1);
      }
      if (this.targetWeaponSubType1_ != null)
      {
        output.WriteRawTag(90);
        output.WriteMessage(this.TargetWeaponSubType1);
      }
      if (this.operation1_ != null)
      {
        output.WriteRawTag(98);
        output.WriteMessage(this.Operation1);
      }
      if (this.TargetAmmoCategoryID1.Length != 0)
      {
        output.WriteRawTag(106);
        output.WriteString(this.TargetAmmoCategoryID1);
      }
      // When the last field is empty, the method returns early and nothing more is written, which
      // matches CalculateSize adding nothing for it.
      if (this.TargetWeaponCategoryID1.Length == 0)
        return;
      output.WriteRawTag(114);
      output.WriteString(this.TargetWeaponCategoryID1);
    }

    [DebuggerNonUserCode]
    public int CalculateSize()
    {
      // Every field number here is at most 15, so each tag fits in one byte; that is the 1 added
      // per field. A true bool costs 2 bytes: the tag plus a single varint byte. For StatName1 =
      // "abc", the cost is 1 tag + 1 length byte + 3 bytes = 5.
      int size = 0;
      if (this.AppliesEachTick1)
        size += 2;
      if (this.EffectsPersistAfterDestruction1)
        size += 2;
      if (this.StatName1.Length != 0)
        size += 1 + CodedOutputStream.ComputeStringSize(this.StatName1);
      if (this.ModValue1.Length != 0)
        size += 1 + CodedOutputStream.ComputeStringSize(this.ModValue1);
      if (this.ModType1.Length != 0)
        size += 1 + CodedOutputStream.ComputeStringSize(this.ModType1);
      // ComputeMessageSize includes the nested message's length prefix, mirroring what
      // WriteMessage emits.
      if (this.additionalRules1_ != null)
        size += 1 + CodedOutputStream.ComputeMessageSize(this.AdditionalRules1);
      if (this.targetCollection1_ != null)
        size += 1 + CodedOutputStream.ComputeMessageSize(this.TargetCollection1);
      if (this.targetWeaponCategory1_ != null)
        size += 1 + CodedOutputStream.ComputeMessageSize(this.TargetWeaponCategory1);
      if (this.targetWeaponType1_ != null)
        size += 1 + CodedOutputStream.ComputeMessageSize(this.TargetWeaponType1);
      if (this.targetAmmoCategory1_ != null)
        size += 1 + CodedOutputStream.ComputeMessageSize(this.TargetAmmoCategory1);
      if (this.targetWeaponSubType1_ != null)
        size += 1 + CodedOutputStream.ComputeMessageSize(this.TargetWeaponSubType1);
      if (this.operation1_ != null)
        size += 1 + CodedOutputStream.ComputeMessageSize(this.Operation1);
      if (this.TargetAmmoCategoryID1.Length != 0)
        size += 1 + CodedOutputStream.ComputeStringSize(this.TargetAmmoCategoryID1);
      if (this.TargetWeaponCategoryID1.Length != 0)
        size += 1 + CodedOutputStream.ComputeStringSize(this.TargetWeaponCategoryID1);
      return size;
    }

    [DebuggerNonUserCode]
    public void MergeFrom(StatisticEffectDataDataContract other)
    {
      // A null source leaves this instance unchanged and does not throw.
      if (other == null)
        return;
      // Only non-default values are copied, so a false flag or an empty string in the source never
      // overwrites a value already set here.
      if (other.AppliesEachTick1)
        this.AppliesEachTick1 = other.AppliesEachTick1;
      if (other.EffectsPersistAfterDestruction1)
        this.EffectsPersistAfterDestruction1 = other.EffectsPersistAfterDestruction1;
      if (other.StatName1.Length != 0)
        this.StatName1 = other.StatName1;
      if (other.ModValue1.Length != 0)
        this.ModValue1 = other.ModValue1;
      if (other.ModType1.Length != 0)
        this.ModType1 = other.ModType1;
      // Nested messages are merged field by field instead of being replaced. An empty EnumMember
      // is created first when this side has none, so the result holds the source's set fields on
      // top of any existing ones.
      if (other.additionalRules1_ != null)
      {
        if (this.additionalRules1_ == null)
          this.additionalRules1_ = new EnumMember();
        this.AdditionalRules1.MergeFrom(other.AdditionalRules1);
      }
      if (other.targetCollection1_ != null)
      {
        if (this.targetCollection1_ == null)
          this.targetCollection1_ = new EnumMember();
        this.TargetCollection1.MergeFrom(other.TargetCollection1);
      }
      if (other.targetWeaponCategory1_ != null)
      {
        if (this.targetWeaponCategory1_ == null)
          this.targetWeaponCategory1_ = new EnumMember();
        this.TargetWeaponCategory1.MergeFrom(other.TargetWeaponCategory1);
      }
      if (other.targetWeaponType1_ != null)
      {
        if (this.targetWeaponType1_ == null)
          this.targetWeaponType1_ = new EnumMember();
        this.TargetWeaponType1.MergeFrom(other.TargetWeaponType1);
      }
      if (other.targetAmmoCategory1_ != null)
      {
        if (this.targetAmmoCategory1_ == null)
          this.targetAmmoCategory1_ = new EnumMember();
        this.TargetAmmoCategory1.MergeFrom(other.TargetAmmoCategory1);
      }
      if (other.targetWeaponSubType1_ != null)
      {
        if (this.targetWeaponSubType1_ == null)
          this.targetWeaponSubType1_ = new EnumMember();
        this.TargetWeaponSubType1.MergeFrom(other.TargetWeaponSubType1);
      }
      if (other.operation1_ != null)
      {
        if (this.operation1_ == null)
          this.operation1_ = new EnumMember();
        this.Operation1.MergeFrom(other.Operation1);
      }
      if (other.TargetAmmoCategoryID1.Length != 0)
        this.TargetAmmoCategoryID1 = other.TargetAmmoCategoryID1;
      // The early return mirrors WriteTo's last check; an empty source string leaves the current
      // value untouched.
      if (other.TargetWeaponCategoryID1.Length == 0)
        return;
      this.TargetWeaponCategoryID1 = other.TargetWeaponCategoryID1;
    }

    [DebuggerNonUserCode]
    public void MergeFrom(CodedInputStream input)
    {
      uint tag;
      // ReadTag returns 0 once the input or the current length limit is exhausted, which ends the
      // loop.
      while ((tag = input.ReadTag()) != 0U)
      {
        // The tags are split into three value ranges before switching. Any tag that matches no
        // case leaves its switch and reaches SkipLastField below.
        if (tag <= 58U)
        {
          switch (tag)
          {
            case 8:
              // When a scalar field appears more than once in the input, the last occurrence wins,
              // because each read simply assigns the value.
              this.AppliesEachTick1 = input.ReadBool();
              continue;
            case 16:
              this.EffectsPersistAfterDestruction1 = input.ReadBool();
              continue;
            case 26:
              this.StatName1 = input.ReadString();
              continue;
            case 34:
              this.ModValue1 = input.ReadString();
              continue;
            case 42:
              this.ModType1 = input.ReadString();
              continue;
            case 50:
              // The nested message is created only when missing, because ReadMessage merges into
              // the existing instance. Repeated occurrences of field 6 therefore accumulate rather
              // than replace each other.
              if (this.additionalRules1_ == null)
                this.additionalRules1_ = new EnumMember();
              input.ReadMessage(this.additionalRules1_);
              continue;
            case 58:
              if (this.targetCollection1_ == null)
                this.targetCollection1_ = new EnumMember();
              input.ReadMessage(this.targetCollection1_);
              continue;
          }
        }
        else if (tag <= 82U)
        {
          switch (tag)
          {
            case 66:
              if (this.targetWeaponCategory1_ == null)
                this.targetWeaponCategory1_ = new EnumMember();
              input.ReadMessage(this.targetWeaponCategory1_);
              continue;
            case 74:
              if (this.targetWeaponType1_ == null)
                this.targetWeaponType1_ = new EnumMember();
              input.ReadMessage(this.targetWeaponType1_);
              continue;
            case 82:
              if (this.targetAmmoCategory1_ == null)
                this.targetAmmoCategory1_ = new EnumMember();
              input.ReadMessage(this.targetAmmoCategory1_);
              continue;
          }
        }
        else
        {
          switch (tag)
          {
            case 90:
              if (this.targetWeaponSubType1_ == null)
                this.targetWeaponSubType1_ = new EnumMember();
              input.ReadMessage(this.targetWeaponSubType1_);
              continue;
            case 98:
              if (this.operation1_ == null)
                this.operation1_ = new EnumMember();
              input.ReadMessage(this.operation1_);
              continue;
            case 106:
              this.TargetAmmoCategoryID1 = input.ReadString();
              continue;
            case 114:
              this.TargetWeaponCategoryID1 = input.ReadString();
              continue;
          }
        }
        // This is reached for unknown field numbers, and also for a known number arriving with a
        // different wire type, which produces a different tag. The skipped bytes are discarded and
        // not kept on the instance.
        input.SkipLastField();
      }
    }
  }
}
