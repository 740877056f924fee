#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace BattleTech.DataObjects {

  #region Messages
  /// <summary>
  /// Holds one shop entry as ten scalar or nested fields, with field numbers 1 to 10. Type1 is the
  /// only reference-type message field, so it is the only field that needs deep copying and nested
  /// merging.
  /// </summary>
  public sealed class ShopDefItemDataContract : pb::IMessage<ShopDefItemDataContract> {
    /// <summary>
    /// The factory lambda gives the parser a fresh, all-default instance for each parse, which
    /// MergeFrom(CodedInputStream) then populates.
    /// </summary>
    private static readonly pb::MessageParser<ShopDefItemDataContract> _parser = new pb::MessageParser<ShopDefItemDataContract>(() => new ShopDefItemDataContract());
    public static pb::MessageParser<ShopDefItemDataContract> Parser { get { return _parser; } }

    public static pbr::MessageDescriptor Descriptor {
      // The message's schema is looked up by its position in the generated file descriptor's
      // message list, so this index must match that list's order.
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[402]; }
    }

    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    public ShopDefItemDataContract() {
    }

    /// <summary>
    /// Strings are immutable, so sharing them between copies is harmless. The nested Type1 is
    /// cloned instead, so that editing the copy's Type1 cannot change the source. The private
    /// fields are assigned directly because the source's setters already rejected null strings.
    /// </summary>
    public ShopDefItemDataContract(ShopDefItemDataContract other) : this() {
      discountModifier1_ = other.discountModifier1_;
      count1_ = other.count1_;
      iD1_ = other.iD1_;
      // A null Type1 on the source stays null on the copy, which keeps the field absent rather
      // than creating an empty nested message.
      Type1 = other.type1_ != null ? other.Type1.Clone() : null;
      simGameUID1_ = other.simGameUID1_;
      gUID1_ = other.gUID1_;
      isDamaged1_ = other.isDamaged1_;
      sellCost1_ = other.sellCost1_;
      weight1_ = other.weight1_;
      isInfinite1_ = other.isInfinite1_;
    }

    public ShopDefItemDataContract Clone() {
      return new ShopDefItemDataContract(this);
    }

    /// <summary>Field number for the "DiscountModifier1" field.</summary>
    public const int DiscountModifier1FieldNumber = 1;
    private float discountModifier1_;
    public float DiscountModifier1 {
      get { return discountModifier1_; }
      set {
        discountModifier1_ = value;
      }
    }

    /// <summary>Field number for the "Count1" field.</summary>
    public const int Count1FieldNumber = 2;
    private int count1_;
    public int Count1 {
      get { return count1_; }
      set {
        count1_ = value;
      }
    }

    /// <summary>Field number for the "ID1" field.</summary>
    public const int ID1FieldNumber = 3;
    /// <summary>
    /// Strings start as empty rather than null, so the Length checks in WriteTo, CalculateSize and
    /// GetHashCode never see null.
    /// </summary>
    private string iD1_ = "";
    public string ID1 {
      get { return iD1_; }
      set {
        // ProtoPreconditions.CheckNotNull throws ArgumentNullException for null, so an empty
        // string is the only way to clear this field.
        iD1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "Type1" field.</summary>
    public const int Type1FieldNumber = 4;
    /// <summary>
    /// Unlike the string setters, this setter accepts null, and null means the nested field is
    /// absent from the wire output.
    /// </summary>
    private global::BattleTech.DataObjects.EnumMember type1_;
    public global::BattleTech.DataObjects.EnumMember Type1 {
      get { return type1_; }
      set {
        type1_ = value;
      }
    }

    /// <summary>Field number for the "SimGameUID1" field.</summary>
    public const int SimGameUID1FieldNumber = 5;
    private string simGameUID1_ = "";
    /// <summary>
    /// The Obsolete attribute only causes compiler warnings at call sites. The field is still read,
    /// written, compared and hashed like every other field.
    /// </summary>
    [global::System.Obsolete]
    public string SimGameUID1 {
      get { return simGameUID1_; }
      set {
        simGameUID1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "GUID1" field.</summary>
    public const int GUID1FieldNumber = 6;
    private string gUID1_ = "";
    [global::System.Obsolete]
    public string GUID1 {
      get { return gUID1_; }
      set {
        gUID1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "IsDamaged1" field.</summary>
    public const int IsDamaged1FieldNumber = 7;
    private bool isDamaged1_;
    public bool IsDamaged1 {
      get { return isDamaged1_; }
      set {
        isDamaged1_ = value;
      }
    }

    /// <summary>Field number for the "SellCost1" field.</summary>
    public const int SellCost1FieldNumber = 8;
    private int sellCost1_;
    public int SellCost1 {
      get { return sellCost1_; }
      set {
        sellCost1_ = value;
      }
    }

    /// <summary>Field number for the "Weight1" field.</summary>
    public const int Weight1FieldNumber = 9;
    private int weight1_;
    public int Weight1 {
      get { return weight1_; }
      set {
        weight1_ = value;
      }
    }

    /// <summary>Field number for the "IsInfinite1" field.</summary>
    public const int IsInfinite1FieldNumber = 10;
    private bool isInfinite1_;
    public bool IsInfinite1 {
      get { return isInfinite1_; }
      set {
        isInfinite1_ = value;
      }
    }

    public override bool Equals(object other) {
      return Equals(other as ShopDefItemDataContract);
    }

    /// <summary>
    /// Compares all ten fields in declaration order and returns false at the first mismatch. The
    /// nested Type1 uses object.Equals, so two nulls count as equal and a null never equals a
    /// non-null value.
    /// </summary>
    public bool Equals(ShopDefItemDataContract other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (DiscountModifier1 != other.DiscountModifier1) return false;
      if (Count1 != other.Count1) return false;
      if (ID1 != other.ID1) return false;
      if (!object.Equals(Type1, other.Type1)) return false;
      if (SimGameUID1 != other.SimGameUID1) return false;
      if (GUID1 != other.GUID1) return false;
      if (IsDamaged1 != other.IsDamaged1) return false;
      if (SellCost1 != other.SellCost1) return false;
      if (Weight1 != other.Weight1) return false;
      if (IsInfinite1 != other.IsInfinite1) return false;
      return true;
    }

    /// <summary>
    /// Starts at 1 and XORs in the hash of each non-default field. Default fields add nothing, so
    /// two instances that Equals accepts produce the same hash.
    /// </summary>
    public override int GetHashCode() {
      int hash = 1;
      if (DiscountModifier1 != 0F) hash ^= DiscountModifier1.GetHashCode();
      if (Count1 != 0) hash ^= Count1.GetHashCode();
      if (ID1.Length != 0) hash ^= ID1.GetHashCode();
      if (type1_ != null) hash ^= Type1.GetHashCode();
      if (SimGameUID1.Length != 0) hash ^= SimGameUID1.GetHashCode();
      if (GUID1.Length != 0) hash ^= GUID1.GetHashCode();
      if (IsDamaged1 != false) hash ^= IsDamaged1.GetHashCode();
      if (SellCost1 != 0) hash ^= SellCost1.GetHashCode();
      if (Weight1 != 0) hash ^= Weight1.GetHashCode();
      if (IsInfinite1 != false) hash ^= IsInfinite1.GetHashCode();
      return hash;
    }

    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    /// <summary>
    /// Writes fields in ascending field number, skipping defaults. Each raw tag is the field number
    /// shifted left three bits, ORed with the wire type.
    /// </summary>
    public void WriteTo(pb::CodedOutputStream output) {
      if (DiscountModifier1 != 0F) {
        // 13 is (1 << 3) | 5, meaning field 1 with the fixed 32-bit wire type that a float uses.
        output.WriteRawTag(13);
        output.WriteFloat(DiscountModifier1);
      }
      if (Count1 != 0) {
        // 16 is (2 << 3) | 0, meaning field 2 as a varint. Later int32 and bool fields use wire
        // type 0 in the same way: 56, 64, 72 and 80 are fields 7 to 10.
        output.WriteRawTag(16);
        output.WriteInt32(Count1);
      }
      if (ID1.Length != 0) {
        // 26 is (3 << 3) | 2, the length-delimited wire type. Strings and the nested message at
        // 34, 42 and 50 write a length prefix before their bytes.
        output.WriteRawTag(26);
        output.WriteString(ID1);
      }
      if (type1_ != null) {
        output.WriteRawTag(34);
        // WriteMessage writes the nested message's size and then its fields, so the nested message
        // is measured as well as written.
        output.WriteMessage(Type1);
      }
      if (SimGameUID1.Length != 0) {
        output.WriteRawTag(42);
        output.WriteString(SimGameUID1);
      }
      if (GUID1.Length != 0) {
        output.WriteRawTag(50);
        output.WriteString(GUID1);
      }
      if (IsDamaged1 != false) {
        output.WriteRawTag(56);
        output.WriteBool(IsDamaged1);
      }
      if (SellCost1 != 0) {
        output.WriteRawTag(64);
        output.WriteInt32(SellCost1);
      }
      if (Weight1 != 0) {
        output.WriteRawTag(72);
        output.WriteInt32(Weight1);
      }
      if (IsInfinite1 != false) {
        output.WriteRawTag(80);
        output.WriteBool(IsInfinite1);
      }
    }

    /// <summary>
    /// Must mirror WriteTo exactly, because the stream relies on this count when buffers are sized.
    /// Every tag here costs 1 byte, because field numbers up to 15 fit in a single tag byte.
    /// </summary>
    public int CalculateSize() {
      int size = 0;
      if (DiscountModifier1 != 0F) {
        // A float always takes 4 bytes after its 1-byte tag, whatever its value.
        size += 1 + 4;
      }
      if (Count1 != 0) {
        // The varint size grows with the value. For example, Count1 = 300 needs 2 bytes, for 3 in
        // total. A negative int32 is sign-extended to 10 bytes, so Count1 = -1 costs 11.
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Count1);
      }
      if (ID1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(ID1);
      }
      if (type1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Type1);
      }
      if (SimGameUID1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(SimGameUID1);
      }
      if (GUID1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(GUID1);
      }
      if (IsDamaged1 != false) {
        // A true bool is a 1-byte varint after its 1-byte tag, and false is never written.
        size += 1 + 1;
      }
      if (SellCost1 != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(SellCost1);
      }
      if (Weight1 != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Weight1);
      }
      if (IsInfinite1 != false) {
        size += 1 + 1;
      }
      return size;
    }

    /// <summary>
    /// Copies only fields that are non-default in other. Merging therefore cannot reset a field to
    /// zero, false or empty, and merging a default instance changes nothing. A null argument is
    /// ignored.
    /// </summary>
    public void MergeFrom(ShopDefItemDataContract other) {
      if (other == null) {
        return;
      }
      if (other.DiscountModifier1 != 0F) {
        DiscountModifier1 = other.DiscountModifier1;
      }
      if (other.Count1 != 0) {
        Count1 = other.Count1;
      }
      if (other.ID1.Length != 0) {
        ID1 = other.ID1;
      }
      // The nested field is merged field by field into the existing Type1 rather than replaced. An
      // empty instance is created first when this side has none, so other's Type1 is never
      // aliased.
      if (other.type1_ != null) {
        if (type1_ == null) {
          type1_ = new global::BattleTech.DataObjects.EnumMember();
        }
        Type1.MergeFrom(other.Type1);
      }
      if (other.SimGameUID1.Length != 0) {
        SimGameUID1 = other.SimGameUID1;
      }
      if (other.GUID1.Length != 0) {
        GUID1 = other.GUID1;
      }
      if (other.IsDamaged1 != false) {
        IsDamaged1 = other.IsDamaged1;
      }
      if (other.SellCost1 != 0) {
        SellCost1 = other.SellCost1;
      }
      if (other.Weight1 != 0) {
        Weight1 = other.Weight1;
      }
      if (other.IsInfinite1 != false) {
        IsInfinite1 = other.IsInfinite1;
      }
    }

    /// <summary>
    /// Reads tags until ReadTag returns 0 at the end of the input. Fields may arrive in any order
    /// or more than once: a repeated scalar overwrites the earlier value, while a repeated Type1
    /// merges into the same instance.
    /// </summary>
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Unrecognised tags are skipped rather than rejected, so input containing fields this
            // class does not define still parses.
            input.SkipLastField();
            break;
          case 13: {
            DiscountModifier1 = input.ReadFloat();
            break;
          }
          case 16: {
            Count1 = input.ReadInt32();
            break;
          }
          case 26: {
            ID1 = input.ReadString();
            break;
          }
          case 34: {
            // The Type1 instance is reused if present, so a second occurrence of tag 34 merges
            // into the first rather than replacing it.
            if (type1_ == null) {
              type1_ = new global::BattleTech.DataObjects.EnumMember();
            }
            input.ReadMessage(type1_);
            break;
          }
          case 42: {
            SimGameUID1 = input.ReadString();
            break;
          }
          case 50: {
            GUID1 = input.ReadString();
            break;
          }
          case 56: {
            IsDamaged1 = input.ReadBool();
            break;
          }
          case 64: {
            SellCost1 = input.ReadInt32();
            break;
          }
          case 72: {
            Weight1 = input.ReadInt32();
            break;
          }
          case 80: {
            IsInfinite1 = input.ReadBool();
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Holds one forced event record. Scope1 is a nested message and the other five fields are a
  /// string, three ints and a bool.
  /// </summary>
  public sealed class SimGameForcedEventDataContract : pb::IMessage<SimGameForcedEventDataContract> {
    private static readonly pb::MessageParser<SimGameForcedEventDataContract> _parser = new pb::MessageParser<SimGameForcedEventDataContract>(() => new SimGameForcedEventDataContract());
    public static pb::MessageParser<SimGameForcedEventDataContract> Parser { get { return _parser; } }

    public static pbr::MessageDescriptor Descriptor {
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[403]; }
    }

    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    public SimGameForcedEventDataContract() {
    }

    public SimGameForcedEventDataContract(SimGameForcedEventDataContract other) : this() {
      // Only Scope1 is deep-cloned. The remaining fields are value types or immutable strings.
      Scope1 = other.scope1_ != null ? other.Scope1.Clone() : null;
      eventID1_ = other.eventID1_;
      minDaysWait1_ = other.minDaysWait1_;
      maxDaysWait1_ = other.maxDaysWait1_;
      probability1_ = other.probability1_;
      retainPilot1_ = other.retainPilot1_;
    }

    public SimGameForcedEventDataContract Clone() {
      return new SimGameForcedEventDataContract(this);
    }

    /// <summary>Field number for the "Scope1" field.</summary>
    public const int Scope1FieldNumber = 1;
    /// <summary>
    /// Null means absent here, just like Type1 in the shop item class.
    /// </summary>
    private global::BattleTech.DataObjects.EnumMember scope1_;
    public global::BattleTech.DataObjects.EnumMember Scope1 {
      get { return scope1_; }
      set {
        scope1_ = value;
      }
    }

    /// <summary>Field number for the "EventID1" field.</summary>
    public const int EventID1FieldNumber = 2;
    private string eventID1_ = "";
    public string EventID1 {
      get { return eventID1_; }
      set {
        eventID1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "MinDaysWait1" field.</summary>
    public const int MinDaysWait1FieldNumber = 3;
    /// <summary>
    /// No check ties MinDaysWait1 to MaxDaysWait1, so a minimum above the maximum is stored and
    /// serialized unchanged.
    /// </summary>
    private int minDaysWait1_;
    public int MinDaysWait1 {
      get { return minDaysWait1_; }
      set {
        minDaysWait1_ = value;
      }
    }

    /// <summary>Field number for the "MaxDaysWait1" field.</summary>
    public const int MaxDaysWait1FieldNumber = 4;
    private int maxDaysWait1_;
    public int MaxDaysWait1 {
      get { return maxDaysWait1_; }
      set {
        maxDaysWait1_ = value;
      }
    }

    /// <summary>Field number for the "Probability1" field.</summary>
    public const int Probability1FieldNumber = 5;
    /// <summary>
    /// Any int is accepted, and no range is enforced on this value.
    /// </summary>
    private int probability1_;
    public int Probability1 {
      get { return probability1_; }
      set {
        probability1_ = value;
      }
    }

    /// <summary>Field number for the "RetainPilot1" field.</summary>
    public const int RetainPilot1FieldNumber = 6;
    private bool retainPilot1_;
    public bool RetainPilot1 {
      get { return retainPilot1_; }
      set {
        retainPilot1_ = value;
      }
    }

    public override bool Equals(object other) {
      return Equals(other as SimGameForcedEventDataContract);
    }

    /// <summary>
    /// Field-by-field comparison with early exit. Scope1 uses object.Equals, so null compares equal
    /// to null.
    /// </summary>
    public bool Equals(SimGameForcedEventDataContract other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (!object.Equals(Scope1, other.Scope1)) return false;
      if (EventID1 != other.EventID1) return false;
      if (MinDaysWait1 != other.MinDaysWait1) return false;
      if (MaxDaysWait1 != other.MaxDaysWait1) return false;
      if (Probability1 != other.Probability1) return false;
      if (RetainPilot1 != other.RetainPilot1) return false;
      return true;
    }

    /// <summary>
    /// Uses the same XOR-of-non-default-fields scheme as the shop item, starting from 1.
    /// </summary>
    public override int GetHashCode() {
      int hash = 1;
      if (scope1_ != null) hash ^= Scope1.GetHashCode();
      if (EventID1.Length != 0) hash ^= EventID1.GetHashCode();
      if (MinDaysWait1 != 0) hash ^= MinDaysWait1.GetHashCode();
      if (MaxDaysWait1 != 0) hash ^= MaxDaysWait1.GetHashCode();
      if (Probability1 != 0) hash ^= Probability1.GetHashCode();
      if (RetainPilot1 != false) hash ^= RetainPilot1.GetHashCode();
      return hash;
    }

    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    /// <summary>
    /// Tags follow (field &lt;&lt; 3) | wire type: 10 and 18 are length-delimited fields 1 and 2,
    /// while 24, 32, 40 and 48 are varint fields 3 to 6.
    /// </summary>
    public void WriteTo(pb::CodedOutputStream output) {
      if (scope1_ != null) {
        output.WriteRawTag(10);
        output.WriteMessage(Scope1);
      }
      if (EventID1.Length != 0) {
        output.WriteRawTag(18);
        output.WriteString(EventID1);
      }
      if (MinDaysWait1 != 0) {
        output.WriteRawTag(24);
        output.WriteInt32(MinDaysWait1);
      }
      if (MaxDaysWait1 != 0) {
        output.WriteRawTag(32);
        output.WriteInt32(MaxDaysWait1);
      }
      if (Probability1 != 0) {
        output.WriteRawTag(40);
        output.WriteInt32(Probability1);
      }
      if (RetainPilot1 != false) {
        output.WriteRawTag(48);
        output.WriteBool(RetainPilot1);
      }
    }

    /// <summary>
    /// Each present field costs a 1-byte tag plus its payload. For example, EventID1 = "abc" adds 1
    /// + 1 + 3 = 5 bytes: tag, length prefix and characters.
    /// </summary>
    public int CalculateSize() {
      int size = 0;
      if (scope1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Scope1);
      }
      if (EventID1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(EventID1);
      }
      if (MinDaysWait1 != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(MinDaysWait1);
      }
      if (MaxDaysWait1 != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(MaxDaysWait1);
      }
      if (Probability1 != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Probability1);
      }
      if (RetainPilot1 != false) {
        size += 1 + 1;
      }
      return size;
    }

    /// <summary>
    /// Non-default values from other overwrite this instance's values, and a present Scope1 is
    /// merged into a possibly new local instance.
    /// </summary>
    public void MergeFrom(SimGameForcedEventDataContract other) {
      if (other == null) {
        return;
      }
      if (other.scope1_ != null) {
        if (scope1_ == null) {
          scope1_ = new global::BattleTech.DataObjects.EnumMember();
        }
        Scope1.MergeFrom(other.Scope1);
      }
      if (other.EventID1.Length != 0) {
        EventID1 = other.EventID1;
      }
      if (other.MinDaysWait1 != 0) {
        MinDaysWait1 = other.MinDaysWait1;
      }
      if (other.MaxDaysWait1 != 0) {
        MaxDaysWait1 = other.MaxDaysWait1;
      }
      if (other.Probability1 != 0) {
        Probability1 = other.Probability1;
      }
      if (other.RetainPilot1 != false) {
        RetainPilot1 = other.RetainPilot1;
      }
    }

    /// <summary>
    /// Loops until ReadTag returns 0, skipping unknown tags. For scalars the last occurrence of a
    /// tag wins.
    /// </summary>
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            input.SkipLastField();
            break;
          // The existing Scope1 is reused, so repeated occurrences of tag 10 merge together.
          case 10: {
            if (scope1_ == null) {
              scope1_ = new global::BattleTech.DataObjects.EnumMember();
            }
            input.ReadMessage(scope1_);
            break;
          }
          case 18: {
            EventID1 = input.ReadString();
            break;
          }
          case 24: {
            MinDaysWait1 = input.ReadInt32();
            break;
          }
          case 32: {
            MaxDaysWait1 = input.ReadInt32();
            break;
          }
          case 40: {
            Probability1 = input.ReadInt32();
            break;
          }
          case 48: {
            RetainPilot1 = input.ReadBool();
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Holds one stat record with four fields, all marked Obsolete. It has no nested messages, so
  /// cloning and merging are flat field copies.
  /// </summary>
  public sealed class SerializableSimGameStatDataContract : pb::IMessage<SerializableSimGameStatDataContract> {
    private static readonly pb::MessageParser<SerializableSimGameStatDataContract> _parser = new pb::MessageParser<SerializableSimGameStatDataContract>(() => new SerializableSimGameStatDataContract());
    public static pb::MessageParser<SerializableSimGameStatDataContract> Parser { get { return _parser; } }

    public static pbr::MessageDescriptor Descriptor {
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[404]; }
    }

    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    public SerializableSimGameStatDataContract() {
    }

    /// <summary>
    /// Every field is immutable or a value type, so a field-wise copy is already independent of the
    /// source.
    /// </summary>
    public SerializableSimGameStatDataContract(SerializableSimGameStatDataContract other) : this() {
      name1_ = other.name1_;
      typeString1_ = other.typeString1_;
      intValue1_ = other.intValue1_;
      floatValue1_ = other.floatValue1_;
    }

    public SerializableSimGameStatDataContract Clone() {
      return new SerializableSimGameStatDataContract(this);
    }

    /// <summary>Field number for the "Name1" field.</summary>
    public const int Name1FieldNumber = 1;
    /// <summary>
    /// The setter rejects null, so an empty string is the only cleared state.
    /// </summary>
    private string name1_ = "";
    [global::System.Obsolete]
    public string Name1 {
      get { return name1_; }
      set {
        name1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "TypeString1" field.</summary>
    public const int TypeString1FieldNumber = 2;
    private string typeString1_ = "";
    [global::System.Obsolete]
    public string TypeString1 {
      get { return typeString1_; }
      set {
        typeString1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "IntValue1" field.</summary>
    public const int IntValue1FieldNumber = 3;
    private int intValue1_;
    [global::System.Obsolete]
    public int IntValue1 {
      get { return intValue1_; }
      set {
        intValue1_ = value;
      }
    }

    /// <summary>Field number for the "FloatValue1" field.</summary>
    public const int FloatValue1FieldNumber = 4;
    private float floatValue1_;
    [global::System.Obsolete]
    public float FloatValue1 {
      get { return floatValue1_; }
      set {
        floatValue1_ = value;
      }
    }

    public override bool Equals(object other) {
      return Equals(other as SerializableSimGameStatDataContract);
    }

    public bool Equals(SerializableSimGameStatDataContract other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (Name1 != other.Name1) return false;
      if (TypeString1 != other.TypeString1) return false;
      if (IntValue1 != other.IntValue1) return false;
      // Compared with !=, as the other scalar fields are.
      if (FloatValue1 != other.FloatValue1) return false;
      return true;
    }

    public override int GetHashCode() {
      int hash = 1;
      if (Name1.Length != 0) hash ^= Name1.GetHashCode();
      if (TypeString1.Length != 0) hash ^= TypeString1.GetHashCode();
      if (IntValue1 != 0) hash ^= IntValue1.GetHashCode();
      if (FloatValue1 != 0F) hash ^= FloatValue1.GetHashCode();
      return hash;
    }

    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    /// <summary>
    /// The 37 below is (4 &lt;&lt; 3) | 5, the fixed 32-bit float field. 10 and 18 are strings and
    /// 24 is a varint.
    /// </summary>
    public void WriteTo(pb::CodedOutputStream output) {
      if (Name1.Length != 0) {
        output.WriteRawTag(10);
        output.WriteString(Name1);
      }
      if (TypeString1.Length != 0) {
        output.WriteRawTag(18);
        output.WriteString(TypeString1);
      }
      if (IntValue1 != 0) {
        output.WriteRawTag(24);
        output.WriteInt32(IntValue1);
      }
      if (FloatValue1 != 0F) {
        output.WriteRawTag(37);
        output.WriteFloat(FloatValue1);
      }
    }

    public int CalculateSize() {
      int size = 0;
      if (Name1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Name1);
      }
      if (TypeString1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(TypeString1);
      }
      if (IntValue1 != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(IntValue1);
      }
      // The float is a fixed 4 bytes after its 1-byte tag, for example 5 bytes whenever
      // FloatValue1 is non-zero.
      if (FloatValue1 != 0F) {
        size += 1 + 4;
      }
      return size;
    }

    /// <summary>
    /// Copies each field only when other holds a non-default value, so zero, empty and false in
    /// other are ignored.
    /// </summary>
    public void MergeFrom(SerializableSimGameStatDataContract other) {
      if (other == null) {
        return;
      }
      if (other.Name1.Length != 0) {
        Name1 = other.Name1;
      }
      if (other.TypeString1.Length != 0) {
        TypeString1 = other.TypeString1;
      }
      if (other.IntValue1 != 0) {
        IntValue1 = other.IntValue1;
      }
      if (other.FloatValue1 != 0F) {
        FloatValue1 = other.FloatValue1;
      }
    }

    /// <summary>
    /// Reads until tag 0. Unknown tags are skipped and each recognised tag overwrites its field.
    /// </summary>
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            input.SkipLastField();
            break;
          case 10: {
            Name1 = input.ReadString();
            break;
          }
          case 18: {
            TypeString1 = input.ReadString();
            break;
          }
          case 24: {
            IntValue1 = input.ReadInt32();
            break;
          }
          // A float arrives as fixed 32-bit, which is why its tag is 37 rather than a varint tag.
          case 37: {
            FloatValue1 = input.ReadFloat();
            break;
          }
        }
      }
    }

  }

  #endregion

}

#endregion Designer generated code
