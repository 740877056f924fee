/*
 * Defines four protocol-buffer message classes that turn BattleTech data objects into a binary
 * wire form and back: one with two strings, a bool and three nested messages, one with four nested
 * messages, and two with a single int. Each class follows the same cycle. Parser creates an empty
 * instance and fills it through MergeFrom(CodedInputStream). WriteTo emits the set fields in
 * field-number order, and CalculateSize must return the byte count of exactly that output. Empty
 * strings, false, 0 and null message fields are never written, hashed or merged, and Clone copies
 * nested messages deeply.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace BattleTech.DataObjects {

  #region Messages
  /// <summary>
  /// Carries six fields numbered 1 to 6. The string and bool fields always hold a value, while the
  /// three message fields may be null, which means unset.
  /// </summary>
  public sealed class BackerUnlockDefDataContract : pb::IMessage<BackerUnlockDefDataContract> {
    /// <summary>
    /// Parser.ParseFrom calls this factory to get a fresh instance and then runs
    /// MergeFrom(CodedInputStream) on it, so parsing starts from all defaults.
    /// </summary>
    private static readonly pb::MessageParser<BackerUnlockDefDataContract> _parser = new pb::MessageParser<BackerUnlockDefDataContract>(() => new BackerUnlockDefDataContract());
    public static pb::MessageParser<BackerUnlockDefDataContract> Parser { get { return _parser; } }

    public static pbr::MessageDescriptor Descriptor {
      // Returns the entry at a hard-coded position in the shared file descriptor's message list.
      // If that list were reordered, this would hand back the descriptor of some other message.
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[596]; }
    }

    /// <summary>
    /// Explicit interface member, so code that reflects through IMessage reaches the same static
    /// descriptor as the class.
    /// </summary>
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    public BackerUnlockDefDataContract() {
    }

    /// <summary>
    /// Strings are immutable and can be shared, so only the nested messages need copying. Each one
    /// is cloned when present and stays null otherwise, so the copy and the source never share
    /// mutable state.
    /// </summary>
    public BackerUnlockDefDataContract(BackerUnlockDefDataContract other) : this() {
      guid1_ = other.guid1_;
      BackerLevel1 = other.backerLevel1_ != null ? other.BackerLevel1.Clone() : null;
      consumedEmail1_ = other.consumedEmail1_;
      hasCustomCommanderDeco1_ = other.hasCustomCommanderDeco1_;
      HeraldryUnlocks1 = other.heraldryUnlocks1_ != null ? other.HeraldryUnlocks1.Clone() : null;
      PrefabUnlocks1 = other.prefabUnlocks1_ != null ? other.PrefabUnlocks1.Clone() : null;
    }

    public BackerUnlockDefDataContract Clone() {
      return new BackerUnlockDefDataContract(this);
    }

    /// <summary>Field number for the "Guid1" field.</summary>
    public const int Guid1FieldNumber = 1;
    /// <summary>
    /// Starts as an empty string rather than null, and the setter keeps it non-null. This is why
    /// the Length checks in GetHashCode, WriteTo and CalculateSize cannot throw.
    /// </summary>
    private string guid1_ = "";
    public string Guid1 {
      get { return guid1_; }
      set {
        // ProtoPreconditions.CheckNotNull throws ArgumentNullException for null, so clear the
        // field with "" instead.
        guid1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "BackerLevel1" field.</summary>
    public const int BackerLevel1FieldNumber = 2;
    /// <summary>
    /// The setter takes null without a check, and null means "not present". An assigned but empty
    /// EnumMember is still written as a zero-length message.
    /// </summary>
    private global::BattleTech.DataObjects.EnumMember backerLevel1_;
    public global::BattleTech.DataObjects.EnumMember BackerLevel1 {
      get { return backerLevel1_; }
      set {
        backerLevel1_ = value;
      }
    }

    /// <summary>Field number for the "ConsumedEmail1" field.</summary>
    public const int ConsumedEmail1FieldNumber = 3;
    private string consumedEmail1_ = "";
    public string ConsumedEmail1 {
      get { return consumedEmail1_; }
      set {
        consumedEmail1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "HasCustomCommanderDeco1" field.</summary>
    public const int HasCustomCommanderDeco1FieldNumber = 4;
    /// <summary>
    /// Defaults to false, and false is treated as unset, so it is neither serialized nor merged.
    /// </summary>
    private bool hasCustomCommanderDeco1_;
    public bool HasCustomCommanderDeco1 {
      get { return hasCustomCommanderDeco1_; }
      set {
        hasCustomCommanderDeco1_ = value;
      }
    }

    /// <summary>Field number for the "HeraldryUnlocks1" field.</summary>
    public const int HeraldryUnlocks1FieldNumber = 5;
    private global::BattleTech.DataObjects.FlattenedArray heraldryUnlocks1_;
    public global::BattleTech.DataObjects.FlattenedArray HeraldryUnlocks1 {
      get { return heraldryUnlocks1_; }
      set {
        heraldryUnlocks1_ = value;
      }
    }

    /// <summary>Field number for the "PrefabUnlocks1" field.</summary>
    public const int PrefabUnlocks1FieldNumber = 6;
    private global::BattleTech.DataObjects.FlattenedArray prefabUnlocks1_;
    public global::BattleTech.DataObjects.FlattenedArray PrefabUnlocks1 {
      get { return prefabUnlocks1_; }
      set {
        prefabUnlocks1_ = value;
      }
    }

    /// <summary>
    /// The as-cast gives null for any other type, including the two classes below that have the
    /// same shape, so such comparisons return false.
    /// </summary>
    public override bool Equals(object other) {
      return Equals(other as BackerUnlockDefDataContract);
    }

    /// <summary>
    /// Compares field by field after two fast reference checks. Scalars use value equality, and
    /// nested messages use their own Equals.
    /// </summary>
    public bool Equals(BackerUnlockDefDataContract other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (Guid1 != other.Guid1) return false;
      // object.Equals returns true when both sides are null, false when only one is. A null field
      // and an assigned empty message therefore compare unequal.
      if (!object.Equals(BackerLevel1, other.BackerLevel1)) return false;
      if (ConsumedEmail1 != other.ConsumedEmail1) return false;
      if (HasCustomCommanderDeco1 != other.HasCustomCommanderDeco1) return false;
      if (!object.Equals(HeraldryUnlocks1, other.HeraldryUnlocks1)) return false;
      if (!object.Equals(PrefabUnlocks1, other.PrefabUnlocks1)) return false;
      return true;
    }

    /// <summary>
    /// XORs the hashes of the non-default fields into a seed of 1. With only
    /// HasCustomCommanderDeco1 set to true, the hash is 1 ^ true.GetHashCode() = 1 ^ 1 = 0.
    /// </summary>
    public override int GetHashCode() {
      int hash = 1;
      if (Guid1.Length != 0) hash ^= Guid1.GetHashCode();
      if (backerLevel1_ != null) hash ^= BackerLevel1.GetHashCode();
      if (ConsumedEmail1.Length != 0) hash ^= ConsumedEmail1.GetHashCode();
      if (HasCustomCommanderDeco1 != false) hash ^= HasCustomCommanderDeco1.GetHashCode();
      if (heraldryUnlocks1_ != null) hash ^= HeraldryUnlocks1.GetHashCode();
      if (prefabUnlocks1_ != null) hash ^= PrefabUnlocks1.GetHashCode();
      return hash;
    }

    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    /// <summary>
    /// Each tag byte is the field number shifted left three bits ORed with the wire type. Strings
    /// and messages use type 2 (length-delimited), and the bool uses type 0 (varint).
    /// </summary>
    public void WriteTo(pb::CodedOutputStream output) {
      if (Guid1.Length != 0) {
        // 10 = (1 << 3) | 2: field 1, length-delimited.
        output.WriteRawTag(10);
        output.WriteString(Guid1);
      }
      if (backerLevel1_ != null) {
        output.WriteRawTag(18);
        // WriteMessage writes a length prefix and then the nested message's bytes.
        output.WriteMessage(BackerLevel1);
      }
      if (ConsumedEmail1.Length != 0) {
        output.WriteRawTag(26);
        output.WriteString(ConsumedEmail1);
      }
      if (HasCustomCommanderDeco1 != false) {
        // 32 = (4 << 3) | 0: field 4, varint. Only true is ever written here, as a single byte.
        output.WriteRawTag(32);
        output.WriteBool(HasCustomCommanderDeco1);
      }
      if (heraldryUnlocks1_ != null) {
        output.WriteRawTag(42);
        output.WriteMessage(HeraldryUnlocks1);
      }
      if (prefabUnlocks1_ != null) {
        output.WriteRawTag(50);
        output.WriteMessage(PrefabUnlocks1);
      }
    }

    /// <summary>
    /// Must stay in step with WriteTo branch for branch. Each present field costs one tag byte plus
    /// its payload; for example, Guid1 "abc" adds 1 + (1 length byte + 3 UTF-8 bytes) = 5.
    /// </summary>
    public int CalculateSize() {
      int size = 0;
      if (Guid1.Length != 0) {
        // ComputeStringSize counts the varint length prefix plus the UTF-8 bytes. A 200-byte
        // string needs a 2-byte prefix, so it adds 1 + 2 + 200 = 203.
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Guid1);
      }
      if (backerLevel1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(BackerLevel1);
      }
      if (ConsumedEmail1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(ConsumedEmail1);
      }
      if (HasCustomCommanderDeco1 != false) {
        // One tag byte plus one varint byte for true.
        size += 1 + 1;
      }
      if (heraldryUnlocks1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(HeraldryUnlocks1);
      }
      if (prefabUnlocks1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(PrefabUnlocks1);
      }
      return size;
    }

    /// <summary>
    /// Null input is a no-op. Only non-default scalars overwrite this instance, so merging in an
    /// empty Guid1 leaves an existing "a" unchanged; to clear a field, use the setter.
    /// </summary>
    public void MergeFrom(BackerUnlockDefDataContract other) {
      if (other == null) {
        return;
      }
      if (other.Guid1.Length != 0) {
        Guid1 = other.Guid1;
      }
      if (other.backerLevel1_ != null) {
        // Creates an empty target so the nested values merge into it instead of replacing it by
        // reference. The source's sub-message is not shared.
        if (backerLevel1_ == null) {
          backerLevel1_ = new global::BattleTech.DataObjects.EnumMember();
        }
        BackerLevel1.MergeFrom(other.BackerLevel1);
      }
      if (other.ConsumedEmail1.Length != 0) {
        ConsumedEmail1 = other.ConsumedEmail1;
      }
      if (other.HasCustomCommanderDeco1 != false) {
        HasCustomCommanderDeco1 = other.HasCustomCommanderDeco1;
      }
      if (other.heraldryUnlocks1_ != null) {
        if (heraldryUnlocks1_ == null) {
          heraldryUnlocks1_ = new global::BattleTech.DataObjects.FlattenedArray();
        }
        HeraldryUnlocks1.MergeFrom(other.HeraldryUnlocks1);
      }
      if (other.prefabUnlocks1_ != null) {
        if (prefabUnlocks1_ == null) {
          prefabUnlocks1_ = new global::BattleTech.DataObjects.FlattenedArray();
        }
        PrefabUnlocks1.MergeFrom(other.PrefabUnlocks1);
      }
    }

    /// <summary>
    /// Reads tag/value pairs until ReadTag returns 0, which marks the end of the input or of the
    /// current length limit.
    /// </summary>
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Unknown tags, including a known field number arriving with an unexpected wire type,
            // are skipped. Input that carries extra fields still parses.
            input.SkipLastField();
            break;
          case 10: {
            // For a repeated string field, the last occurrence wins.
            Guid1 = input.ReadString();
            break;
          }
          case 18: {
            if (backerLevel1_ == null) {
              backerLevel1_ = new global::BattleTech.DataObjects.EnumMember();
            }
            // ReadMessage merges into the existing instance, so two occurrences of field 2 combine
            // rather than the second replacing the first.
            input.ReadMessage(backerLevel1_);
            break;
          }
          case 26: {
            ConsumedEmail1 = input.ReadString();
            break;
          }
          case 32: {
            HasCustomCommanderDeco1 = input.ReadBool();
            break;
          }
          case 42: {
            if (heraldryUnlocks1_ == null) {
              heraldryUnlocks1_ = new global::BattleTech.DataObjects.FlattenedArray();
            }
            input.ReadMessage(heraldryUnlocks1_);
            break;
          }
          case 50: {
            if (prefabUnlocks1_ == null) {
              prefabUnlocks1_ = new global::BattleTech.DataObjects.FlattenedArray();
            }
            input.ReadMessage(prefabUnlocks1_);
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Holds four optional nested messages numbered 1 to 4, all length-delimited and nullable; it has
  /// no scalar fields. Null means unset throughout.
  /// </summary>
  public sealed class RegionOccupyStatusConditionalDataContract : pb::IMessage<RegionOccupyStatusConditionalDataContract> {
    private static readonly pb::MessageParser<RegionOccupyStatusConditionalDataContract> _parser = new pb::MessageParser<RegionOccupyStatusConditionalDataContract>(() => new RegionOccupyStatusConditionalDataContract());
    public static pb::MessageParser<RegionOccupyStatusConditionalDataContract> Parser { get { return _parser; } }

    public static pbr::MessageDescriptor Descriptor {
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[597]; }
    }

    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    public RegionOccupyStatusConditionalDataContract() {
    }

    public RegionOccupyStatusConditionalDataContract(RegionOccupyStatusConditionalDataContract other) : this() {
      // Each nested message is cloned when present and stays null when absent.
      RequiredTagsOnUnit1 = other.requiredTagsOnUnit1_ != null ? other.RequiredTagsOnUnit1.Clone() : null;
      RequiredLance1 = other.requiredLance1_ != null ? other.RequiredLance1.Clone() : null;
      Region1 = other.region1_ != null ? other.Region1.Clone() : null;
      RegionOccupation1 = other.regionOccupation1_ != null ? other.RegionOccupation1.Clone() : null;
    }

    public RegionOccupyStatusConditionalDataContract Clone() {
      return new RegionOccupyStatusConditionalDataContract(this);
    }

    /// <summary>Field number for the "RequiredTagsOnUnit1" field.</summary>
    public const int RequiredTagsOnUnit1FieldNumber = 1;
    /// <summary>
    /// The setter accepts null, and null is how this field is marked absent for WriteTo, Equals and
    /// MergeFrom.
    /// </summary>
    private global::BattleTech.DataObjects.NestedClass requiredTagsOnUnit1_;
    public global::BattleTech.DataObjects.NestedClass RequiredTagsOnUnit1 {
      get { return requiredTagsOnUnit1_; }
      set {
        requiredTagsOnUnit1_ = value;
      }
    }

    /// <summary>Field number for the "RequiredLance1" field.</summary>
    public const int RequiredLance1FieldNumber = 2;
    private global::BattleTech.DataObjects.NestedClass requiredLance1_;
    public global::BattleTech.DataObjects.NestedClass RequiredLance1 {
      get { return requiredLance1_; }
      set {
        requiredLance1_ = value;
      }
    }

    /// <summary>Field number for the "Region1" field.</summary>
    public const int Region1FieldNumber = 3;
    private global::BattleTech.DataObjects.NestedClass region1_;
    public global::BattleTech.DataObjects.NestedClass Region1 {
      get { return region1_; }
      set {
        region1_ = value;
      }
    }

    /// <summary>Field number for the "RegionOccupation1" field.</summary>
    public const int RegionOccupation1FieldNumber = 4;
    private global::BattleTech.DataObjects.EnumMember regionOccupation1_;
    public global::BattleTech.DataObjects.EnumMember RegionOccupation1 {
      get { return regionOccupation1_; }
      set {
        regionOccupation1_ = value;
      }
    }

    public override bool Equals(object other) {
      return Equals(other as RegionOccupyStatusConditionalDataContract);
    }

    public bool Equals(RegionOccupyStatusConditionalDataContract other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // Each comparison uses object.Equals, so two nulls match, but a null field never equals an
      // assigned empty message.
      if (!object.Equals(RequiredTagsOnUnit1, other.RequiredTagsOnUnit1)) return false;
      if (!object.Equals(RequiredLance1, other.RequiredLance1)) return false;
      if (!object.Equals(Region1, other.Region1)) return false;
      if (!object.Equals(RegionOccupation1, other.RegionOccupation1)) return false;
      return true;
    }

    /// <summary>
    /// With all four fields null, the hash stays at its seed of 1.
    /// </summary>
    public override int GetHashCode() {
      int hash = 1;
      if (requiredTagsOnUnit1_ != null) hash ^= RequiredTagsOnUnit1.GetHashCode();
      if (requiredLance1_ != null) hash ^= RequiredLance1.GetHashCode();
      if (region1_ != null) hash ^= Region1.GetHashCode();
      if (regionOccupation1_ != null) hash ^= RegionOccupation1.GetHashCode();
      return hash;
    }

    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    /// <summary>
    /// Tags 10, 18, 26 and 34 are fields 1 to 4 with wire type 2. Each present field is written as
    /// a length-prefixed nested message.
    /// </summary>
    public void WriteTo(pb::CodedOutputStream output) {
      if (requiredTagsOnUnit1_ != null) {
        output.WriteRawTag(10);
        output.WriteMessage(RequiredTagsOnUnit1);
      }
      if (requiredLance1_ != null) {
        output.WriteRawTag(18);
        output.WriteMessage(RequiredLance1);
      }
      if (region1_ != null) {
        output.WriteRawTag(26);
        output.WriteMessage(Region1);
      }
      if (regionOccupation1_ != null) {
        // 34 = (4 << 3) | 2. Field 4 here is a message, so it differs from tag 32 in the first
        // class, where field 4 is a varint bool.
        output.WriteRawTag(34);
        output.WriteMessage(RegionOccupation1);
      }
    }

    /// <summary>
    /// Adds one tag byte plus ComputeMessageSize, which is the length prefix plus the nested size,
    /// for each non-null field, in step with WriteTo.
    /// </summary>
    public int CalculateSize() {
      int size = 0;
      if (requiredTagsOnUnit1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(RequiredTagsOnUnit1);
      }
      if (requiredLance1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(RequiredLance1);
      }
      if (region1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Region1);
      }
      if (regionOccupation1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(RegionOccupation1);
      }
      return size;
    }

    /// <summary>
    /// Absent fields in the source are skipped. Present ones are merged recursively into this
    /// instance's sub-messages, which are created empty when missing.
    /// </summary>
    public void MergeFrom(RegionOccupyStatusConditionalDataContract other) {
      if (other == null) {
        return;
      }
      if (other.requiredTagsOnUnit1_ != null) {
        if (requiredTagsOnUnit1_ == null) {
          requiredTagsOnUnit1_ = new global::BattleTech.DataObjects.NestedClass();
        }
        RequiredTagsOnUnit1.MergeFrom(other.RequiredTagsOnUnit1);
      }
      if (other.requiredLance1_ != null) {
        if (requiredLance1_ == null) {
          requiredLance1_ = new global::BattleTech.DataObjects.NestedClass();
        }
        RequiredLance1.MergeFrom(other.RequiredLance1);
      }
      if (other.region1_ != null) {
        if (region1_ == null) {
          region1_ = new global::BattleTech.DataObjects.NestedClass();
        }
        Region1.MergeFrom(other.Region1);
      }
      if (other.regionOccupation1_ != null) {
        if (regionOccupation1_ == null) {
          regionOccupation1_ = new global::BattleTech.DataObjects.EnumMember();
        }
        RegionOccupation1.MergeFrom(other.RegionOccupation1);
      }
    }

    /// <summary>
    /// Any tag other than the four known ones is skipped. A repeated message field merges into the
    /// instance already read.
    /// </summary>
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            input.SkipLastField();
            break;
          case 10: {
            if (requiredTagsOnUnit1_ == null) {
              requiredTagsOnUnit1_ = new global::BattleTech.DataObjects.NestedClass();
            }
            input.ReadMessage(requiredTagsOnUnit1_);
            break;
          }
          case 18: {
            if (requiredLance1_ == null) {
              requiredLance1_ = new global::BattleTech.DataObjects.NestedClass();
            }
            input.ReadMessage(requiredLance1_);
            break;
          }
          case 26: {
            if (region1_ == null) {
              region1_ = new global::BattleTech.DataObjects.NestedClass();
            }
            input.ReadMessage(region1_);
            break;
          }
          case 34: {
            if (regionOccupation1_ == null) {
              regionOccupation1_ = new global::BattleTech.DataObjects.EnumMember();
            }
            input.ReadMessage(regionOccupation1_);
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Wraps a single int32 field numbered 1, sent as a varint. Zero counts as unset.
  /// </summary>
  public sealed class NetworkSessionChangedDataContract : pb::IMessage<NetworkSessionChangedDataContract> {
    private static readonly pb::MessageParser<NetworkSessionChangedDataContract> _parser = new pb::MessageParser<NetworkSessionChangedDataContract>(() => new NetworkSessionChangedDataContract());
    public static pb::MessageParser<NetworkSessionChangedDataContract> Parser { get { return _parser; } }

    public static pbr::MessageDescriptor Descriptor {
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[598]; }
    }

    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    public NetworkSessionChangedDataContract() {
    }

    public NetworkSessionChangedDataContract(NetworkSessionChangedDataContract other) : this() {
      // The only field is a value type, so a plain assignment makes an independent copy.
      messageIndex1_ = other.messageIndex1_;
    }

    public NetworkSessionChangedDataContract Clone() {
      return new NetworkSessionChangedDataContract(this);
    }

    /// <summary>Field number for the "MessageIndex1" field.</summary>
    public const int MessageIndex1FieldNumber = 1;
    /// <summary>
    /// Defaults to 0, and 0 is never written, so a parsed instance cannot tell an explicit 0 from a
    /// missing field.
    /// </summary>
    private int messageIndex1_;
    public int MessageIndex1 {
      get { return messageIndex1_; }
      set {
        messageIndex1_ = value;
      }
    }

    public override bool Equals(object other) {
      return Equals(other as NetworkSessionChangedDataContract);
    }

    public bool Equals(NetworkSessionChangedDataContract other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (MessageIndex1 != other.MessageIndex1) return false;
      return true;
    }

    /// <summary>
    /// Int32.GetHashCode returns the value itself, so MessageIndex1 = 6 gives a hash of 1 ^ 6 = 7,
    /// and 0 leaves it at 1.
    /// </summary>
    public override int GetHashCode() {
      int hash = 1;
      if (MessageIndex1 != 0) hash ^= MessageIndex1.GetHashCode();
      return hash;
    }

    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    public void WriteTo(pb::CodedOutputStream output) {
      if (MessageIndex1 != 0) {
        // 8 = (1 << 3) | 0: field 1, varint.
        output.WriteRawTag(8);
        output.WriteInt32(MessageIndex1);
      }
    }

    /// <summary>
    /// MessageIndex1 = 300 needs a 2-byte varint, so the size is 1 + 2 = 3. Any negative value is
    /// sign-extended to 10 bytes, giving 11.
    /// </summary>
    public int CalculateSize() {
      int size = 0;
      if (MessageIndex1 != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(MessageIndex1);
      }
      return size;
    }

    /// <summary>
    /// A source value of 0 is ignored, so merging cannot reset a non-zero index back to 0.
    /// </summary>
    public void MergeFrom(NetworkSessionChangedDataContract other) {
      if (other == null) {
        return;
      }
      if (other.MessageIndex1 != 0) {
        MessageIndex1 = other.MessageIndex1;
      }
    }

    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            input.SkipLastField();
            break;
          case 8: {
            // For a repeated field 1, the last value read wins.
            MessageIndex1 = input.ReadInt32();
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Same layout as NetworkSessionChangedDataContract but tied to a different descriptor slot.
  /// Equals against an instance of that class returns false, because the as-cast yields null.
  /// </summary>
  public sealed class SimGameMechWarriorPersonnelChangeMessageDataContract : pb::IMessage<SimGameMechWarriorPersonnelChangeMessageDataContract> {
    private static readonly pb::MessageParser<SimGameMechWarriorPersonnelChangeMessageDataContract> _parser = new pb::MessageParser<SimGameMechWarriorPersonnelChangeMessageDataContract>(() => new SimGameMechWarriorPersonnelChangeMessageDataContract());
    public static pb::MessageParser<SimGameMechWarriorPersonnelChangeMessageDataContract> Parser { get { return _parser; } }

    public static pbr::MessageDescriptor Descriptor {
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[599]; }
    }

    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    public SimGameMechWarriorPersonnelChangeMessageDataContract() {
    }

    public SimGameMechWarriorPersonnelChangeMessageDataContract(SimGameMechWarriorPersonnelChangeMessageDataContract other) : this() {
      // Copies the single int field, which is the whole state of the message.
      messageIndex1_ = other.messageIndex1_;
    }

    public SimGameMechWarriorPersonnelChangeMessageDataContract Clone() {
      return new SimGameMechWarriorPersonnelChangeMessageDataContract(this);
    }

    /// <summary>Field number for the "MessageIndex1" field.</summary>
    public const int MessageIndex1FieldNumber = 1;
    private int messageIndex1_;
    public int MessageIndex1 {
      get { return messageIndex1_; }
      set {
        messageIndex1_ = value;
      }
    }

    /// <summary>
    /// Any object that is not this exact class compares unequal.
    /// </summary>
    public override bool Equals(object other) {
      return Equals(other as SimGameMechWarriorPersonnelChangeMessageDataContract);
    }

    public bool Equals(SimGameMechWarriorPersonnelChangeMessageDataContract other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (MessageIndex1 != other.MessageIndex1) return false;
      return true;
    }

    public override int GetHashCode() {
      int hash = 1;
      // Hash is 1 ^ MessageIndex1 when the index is non-zero, and 1 otherwise; an index of 6 gives
      // 7.
      if (MessageIndex1 != 0) hash ^= MessageIndex1.GetHashCode();
      return hash;
    }

    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    public void WriteTo(pb::CodedOutputStream output) {
      if (MessageIndex1 != 0) {
        // Tag 8 marks field 1 as a varint. The value is skipped entirely when it is 0.
        output.WriteRawTag(8);
        output.WriteInt32(MessageIndex1);
      }
    }

    public int CalculateSize() {
      int size = 0;
      if (MessageIndex1 != 0) {
        // One tag byte plus the varint length, which ranges from 1 byte for small positive values
        // to 10 for negatives.
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(MessageIndex1);
      }
      return size;
    }

    public void MergeFrom(SimGameMechWarriorPersonnelChangeMessageDataContract other) {
      if (other == null) {
        return;
      }
      // Copies only a non-zero index, matching the rule that 0 means unset.
      if (other.MessageIndex1 != 0) {
        MessageIndex1 = other.MessageIndex1;
      }
    }

    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            input.SkipLastField();
            break;
          case 8: {
            // Reads the varint as int32. Other tags fall to the default branch and are skipped.
            MessageIndex1 = input.ReadInt32();
            break;
          }
        }
      }
    }

  }

  #endregion


}

#endregion Designer generated code
