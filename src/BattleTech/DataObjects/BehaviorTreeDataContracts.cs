/*
 * Holds two protobuf message types, BehaviorTreeDataContract and
 * BehaviorVariableValueDataContract, and converts them to and from the protobuf wire format with
 * Google.Protobuf. Each type keeps one private field per message field and exposes it through a
 * property. WriteTo, CalculateSize, MergeFrom and Equals all skip the same default values (null
 * messages, 0, false and empty strings), so a field left at its default is never written and reads
 * back unchanged. Parsing goes through the static Parser, which creates an empty instance and
 * fills it with MergeFrom(CodedInputStream). Reflection reaches each type through its slot in the
 * DataObjectsReflection descriptor list.
 */
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;

namespace BattleTech.DataObjects {

  #region Messages
  /// <summary>
  /// Groups three nested messages, a string-to-int map and five scalars under field numbers 1 to
  /// 10. Because every field number is 15 or less, each field's tag fits in a single byte, which
  /// CalculateSize relies on when it adds 1 per field.
  /// </summary>
  public sealed class BehaviorTreeDataContract : pb::IMessage<BehaviorTreeDataContract> {
    /// <summary>
    /// The factory gives each parse a fresh empty instance, so parsed messages never share state
    /// through this static parser.
    /// </summary>
    private static readonly pb::MessageParser<BehaviorTreeDataContract> _parser = new pb::MessageParser<BehaviorTreeDataContract>(() => new BehaviorTreeDataContract());

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<BehaviorTreeDataContract> Parser {
      get { return _parser; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Uses a fixed position in the descriptor's MessageTypes list, so this index must keep
      // matching where this message sits in that list.
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[540]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public BehaviorTreeDataContract() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public BehaviorTreeDataContract(BehaviorTreeDataContract other) : this() {
      // Nested messages and the map are cloned rather than shared, so changing the copy's
      // sub-messages or map entries leaves the source untouched; a null sub-message stays null.
      behaviorTreeIDEnum1_ = other.behaviorTreeIDEnum1_ != null ? other.behaviorTreeIDEnum1_.Clone() : null;
      preferredTargetPriorities1_ = other.preferredTargetPriorities1_.Clone();
      unitBehaviorVariables1_ = other.unitBehaviorVariables1_ != null ? other.unitBehaviorVariables1_.Clone() : null;
      excludedRegionGUIDs1_ = other.excludedRegionGUIDs1_ != null ? other.excludedRegionGUIDs1_.Clone() : null;
      mood1_ = other.mood1_ != null ? other.mood1_.Clone() : null;
      // Floats, ints and strings are copied by value or by reference, which is enough because
      // strings are immutable.
      sprintHysteresisLevel1_ = other.sprintHysteresisLevel1_;
      issuedOrdersOnRound1_ = other.issuedOrdersOnRound1_;
      issuedOrdersOnPhase1_ = other.issuedOrdersOnPhase1_;
      gUID1_ = other.gUID1_;
      ghostStateHysteresisMultiplier1_ = other.ghostStateHysteresisMultiplier1_;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public BehaviorTreeDataContract Clone() {
      return new BehaviorTreeDataContract(this);
    }

    /// <summary>Field number for the "BehaviorTreeID_Enum1" field.</summary>
    public const int BehaviorTreeIDEnum1FieldNumber = 1;
    /// <summary>
    /// A null here means the field is absent; WriteTo, CalculateSize and GetHashCode test this
    /// backing field, not the property, before using it.
    /// </summary>
    private global::BattleTech.DataObjects.EnumMember behaviorTreeIDEnum1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.EnumMember BehaviorTreeIDEnum1 {
      get { return behaviorTreeIDEnum1_; }
      set {
        behaviorTreeIDEnum1_ = value;
      }
    }

    /// <summary>Field number for the "PreferredTargetPriorities1" field.</summary>
    public const int PreferredTargetPriorities1FieldNumber = 2;
    /// <summary>
    /// Wire tags follow (field number &lt;&lt; 3) | wire type: key tag 10 is field 1
    /// length-delimited, value tag 16 is field 2 varint, and entry tag 18 is map field 2
    /// length-delimited, matching case 18 in the parser.
    /// </summary>
    private static readonly pbc::MapField<string, int>.Codec _map_preferredTargetPriorities1_codec
        = new pbc::MapField<string, int>.Codec(pb::FieldCodec.ForString(10), pb::FieldCodec.ForInt32(16), 18);
    /// <summary>
    /// The map is readonly with no setter, so callers add and remove entries in place, and it is
    /// never null, which lets the other methods use it without a null check.
    /// </summary>
    private readonly pbc::MapField<string, int> preferredTargetPriorities1_ = new pbc::MapField<string, int>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::MapField<string, int> PreferredTargetPriorities1 {
      get { return preferredTargetPriorities1_; }
    }

    /// <summary>Field number for the "UnitBehaviorVariables1" field.</summary>
    public const int UnitBehaviorVariables1FieldNumber = 3;
    private global::BattleTech.DataObjects.NestedClass unitBehaviorVariables1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.NestedClass UnitBehaviorVariables1 {
      get { return unitBehaviorVariables1_; }
      set {
        unitBehaviorVariables1_ = value;
      }
    }

    /// <summary>Field number for the "ExcludedRegionGUIDs1" field.</summary>
    public const int ExcludedRegionGUIDs1FieldNumber = 4;
    private global::BattleTech.DataObjects.FlattenedArray excludedRegionGUIDs1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.FlattenedArray ExcludedRegionGUIDs1 {
      get { return excludedRegionGUIDs1_; }
      set {
        excludedRegionGUIDs1_ = value;
      }
    }

    /// <summary>Field number for the "Mood1" field.</summary>
    public const int Mood1FieldNumber = 5;
    private global::BattleTech.DataObjects.EnumMember mood1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.EnumMember Mood1 {
      get { return mood1_; }
      set {
        mood1_ = value;
      }
    }

    /// <summary>Field number for the "SprintHysteresisLevel1" field.</summary>
    public const int SprintHysteresisLevel1FieldNumber = 6;
    private float sprintHysteresisLevel1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public float SprintHysteresisLevel1 {
      get { return sprintHysteresisLevel1_; }
      set {
        sprintHysteresisLevel1_ = value;
      }
    }

    /// <summary>Field number for the "IssuedOrdersOnRound1" field.</summary>
    public const int IssuedOrdersOnRound1FieldNumber = 7;
    private int issuedOrdersOnRound1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int IssuedOrdersOnRound1 {
      get { return issuedOrdersOnRound1_; }
      set {
        issuedOrdersOnRound1_ = value;
      }
    }

    /// <summary>Field number for the "IssuedOrdersOnPhase1" field.</summary>
    public const int IssuedOrdersOnPhase1FieldNumber = 8;
    private int issuedOrdersOnPhase1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int IssuedOrdersOnPhase1 {
      get { return issuedOrdersOnPhase1_; }
      set {
        issuedOrdersOnPhase1_ = value;
      }
    }

    /// <summary>Field number for the "GUID1" field.</summary>
    public const int GUID1FieldNumber = 9;
    /// <summary>
    /// Starts as an empty string, and the setter throws on null, so the Length checks below never
    /// meet a null.
    /// </summary>
    private string gUID1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string GUID1 {
      get { return gUID1_; }
      set {
        gUID1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "GhostStateHysteresisMultiplier1" field.</summary>
    public const int GhostStateHysteresisMultiplier1FieldNumber = 10;
    private float ghostStateHysteresisMultiplier1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public float GhostStateHysteresisMultiplier1 {
      get { return ghostStateHysteresisMultiplier1_; }
      set {
        ghostStateHysteresisMultiplier1_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as BehaviorTreeDataContract);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(BehaviorTreeDataContract other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // object.Equals treats an absent sub-message and a present but empty one as different, even
      // though both would serialize to nothing for this field.
      if (!object.Equals(BehaviorTreeIDEnum1, other.BehaviorTreeIDEnum1)) return false;
      if (!PreferredTargetPriorities1.Equals(other.PreferredTargetPriorities1)) return false;
      if (!object.Equals(UnitBehaviorVariables1, other.UnitBehaviorVariables1)) return false;
      if (!object.Equals(ExcludedRegionGUIDs1, other.ExcludedRegionGUIDs1)) return false;
      if (!object.Equals(Mood1, other.Mood1)) return false;
      // Floats are compared with !=, so 0F and -0F count as equal, while two separate instances
      // that both hold NaN count as unequal; only the reference check above makes an instance with
      // NaN equal to itself.
      if (SprintHysteresisLevel1 != other.SprintHysteresisLevel1) return false;
      if (IssuedOrdersOnRound1 != other.IssuedOrdersOnRound1) return false;
      if (IssuedOrdersOnPhase1 != other.IssuedOrdersOnPhase1) return false;
      if (GUID1 != other.GUID1) return false;
      if (GhostStateHysteresisMultiplier1 != other.GhostStateHysteresisMultiplier1) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      // XORs the hashes of the fields that are not at their default onto a seed of 1, so an
      // all-default message hashes to 1 and fields that Equals counts as equal add the same hash.
      int hash = 1;
      if (behaviorTreeIDEnum1_ != null) hash ^= BehaviorTreeIDEnum1.GetHashCode();
      hash ^= PreferredTargetPriorities1.GetHashCode();
      if (unitBehaviorVariables1_ != null) hash ^= UnitBehaviorVariables1.GetHashCode();
      if (excludedRegionGUIDs1_ != null) hash ^= ExcludedRegionGUIDs1.GetHashCode();
      if (mood1_ != null) hash ^= Mood1.GetHashCode();
      if (SprintHysteresisLevel1 != 0F) hash ^= SprintHysteresisLevel1.GetHashCode();
      if (IssuedOrdersOnRound1 != 0) hash ^= IssuedOrdersOnRound1.GetHashCode();
      if (IssuedOrdersOnPhase1 != 0) hash ^= IssuedOrdersOnPhase1.GetHashCode();
      if (GUID1.Length != 0) hash ^= GUID1.GetHashCode();
      if (GhostStateHysteresisMultiplier1 != 0F) hash ^= GhostStateHysteresisMultiplier1.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // Fields are written in field-number order. Tag 10 is field 1 with wire type 2
      // (length-delimited), and WriteMessage adds the sub-message's length before its bytes.
      if (behaviorTreeIDEnum1_ != null) {
        output.WriteRawTag(10);
        output.WriteMessage(BehaviorTreeIDEnum1);
      }
      // Writes one tag-18 entry per key-value pair; an empty map writes nothing.
      preferredTargetPriorities1_.WriteTo(output, _map_preferredTargetPriorities1_codec);
      if (unitBehaviorVariables1_ != null) {
        output.WriteRawTag(26);
        output.WriteMessage(UnitBehaviorVariables1);
      }
      if (excludedRegionGUIDs1_ != null) {
        output.WriteRawTag(34);
        output.WriteMessage(ExcludedRegionGUIDs1);
      }
      if (mood1_ != null) {
        output.WriteRawTag(42);
        output.WriteMessage(Mood1);
      }
      // Tag 53 is (6 << 3) | 5, a fixed 4-byte float. Because -0F != 0F is false, a negative zero
      // is not written and reads back as 0F.
      if (SprintHysteresisLevel1 != 0F) {
        output.WriteRawTag(53);
        output.WriteFloat(SprintHysteresisLevel1);
      }
      // Tags 56 and 64 are fields 7 and 8 with wire type 0 (varint).
      if (IssuedOrdersOnRound1 != 0) {
        output.WriteRawTag(56);
        output.WriteInt32(IssuedOrdersOnRound1);
      }
      if (IssuedOrdersOnPhase1 != 0) {
        output.WriteRawTag(64);
        output.WriteInt32(IssuedOrdersOnPhase1);
      }
      if (GUID1.Length != 0) {
        output.WriteRawTag(74);
        output.WriteString(GUID1);
      }
      // Tag 85 is (10 << 3) | 5, another fixed 4-byte float.
      if (GhostStateHysteresisMultiplier1 != 0F) {
        output.WriteRawTag(85);
        output.WriteFloat(GhostStateHysteresisMultiplier1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      // Must count exactly the fields WriteTo writes and under the same conditions, because the
      // size is used to frame this message when it is nested inside another.
      int size = 0;
      if (behaviorTreeIDEnum1_ != null) {
        // The 1 is the single tag byte; ComputeMessageSize already includes the length prefix.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(BehaviorTreeIDEnum1);
      }
      size += preferredTargetPriorities1_.CalculateSize(_map_preferredTargetPriorities1_codec);
      if (unitBehaviorVariables1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(UnitBehaviorVariables1);
      }
      if (excludedRegionGUIDs1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(ExcludedRegionGUIDs1);
      }
      if (mood1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Mood1);
      }
      if (SprintHysteresisLevel1 != 0F) {
        // One tag byte plus four fixed bytes, whatever the float's value.
        size += 1 + 4;
      }
      if (IssuedOrdersOnRound1 != 0) {
        // Varint size depends on the value: 3 takes 1 byte (total 2), while a negative int32 is
        // sign-extended to 10 bytes (total 11).
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(IssuedOrdersOnRound1);
      }
      if (IssuedOrdersOnPhase1 != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(IssuedOrdersOnPhase1);
      }
      if (GUID1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(GUID1);
      }
      if (GhostStateHysteresisMultiplier1 != 0F) {
        size += 1 + 4;
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(BehaviorTreeDataContract other) {
      // Merging null is a no-op rather than an error.
      if (other == null) {
        return;
      }
      // A present sub-message is merged field by field into this one, creating an empty target
      // first, so values already set in this sub-message survive unless the other side overrides
      // them.
      if (other.behaviorTreeIDEnum1_ != null) {
        if (behaviorTreeIDEnum1_ == null) {
          behaviorTreeIDEnum1_ = new global::BattleTech.DataObjects.EnumMember();
        }
        BehaviorTreeIDEnum1.MergeFrom(other.BehaviorTreeIDEnum1);
      }
      // Entries from the other map are added to this map.
      preferredTargetPriorities1_.Add(other.preferredTargetPriorities1_);
      if (other.unitBehaviorVariables1_ != null) {
        if (unitBehaviorVariables1_ == null) {
          unitBehaviorVariables1_ = new global::BattleTech.DataObjects.NestedClass();
        }
        UnitBehaviorVariables1.MergeFrom(other.UnitBehaviorVariables1);
      }
      if (other.excludedRegionGUIDs1_ != null) {
        if (excludedRegionGUIDs1_ == null) {
          excludedRegionGUIDs1_ = new global::BattleTech.DataObjects.FlattenedArray();
        }
        ExcludedRegionGUIDs1.MergeFrom(other.ExcludedRegionGUIDs1);
      }
      if (other.mood1_ != null) {
        if (mood1_ == null) {
          mood1_ = new global::BattleTech.DataObjects.EnumMember();
        }
        Mood1.MergeFrom(other.Mood1);
      }
      // Scalars are copied only when the other side holds a non-default value, so a merge can
      // never reset a field to 0 or "": merging SprintHysteresisLevel1 = 0 into 2.5 leaves 2.5.
      if (other.SprintHysteresisLevel1 != 0F) {
        SprintHysteresisLevel1 = other.SprintHysteresisLevel1;
      }
      if (other.IssuedOrdersOnRound1 != 0) {
        IssuedOrdersOnRound1 = other.IssuedOrdersOnRound1;
      }
      if (other.IssuedOrdersOnPhase1 != 0) {
        IssuedOrdersOnPhase1 = other.IssuedOrdersOnPhase1;
      }
      if (other.GUID1.Length != 0) {
        GUID1 = other.GUID1;
      }
      if (other.GhostStateHysteresisMultiplier1 != 0F) {
        GhostStateHysteresisMultiplier1 = other.GhostStateHysteresisMultiplier1;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // ReadTag returns 0 at the end of the input or the current length limit, which ends the loop
      // for both top-level and nested parses.
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            // Any tag not listed is skipped, including a known field number with an unexpected
            // wire type, such as field 6 sent as varint tag 48.
            input.SkipLastField();
            break;
          case 10: {
            // If field 1 appears more than once, later occurrences are merged into the same
            // instance instead of replacing it.
            if (behaviorTreeIDEnum1_ == null) {
              behaviorTreeIDEnum1_ = new global::BattleTech.DataObjects.EnumMember();
            }
            input.ReadMessage(behaviorTreeIDEnum1_);
            break;
          }
          case 18: {
            // Each tag-18 occurrence carries one map entry, so the map fills up one entry at a
            // time as the entries are read.
            preferredTargetPriorities1_.AddEntriesFrom(input, _map_preferredTargetPriorities1_codec);
            break;
          }
          case 26: {
            if (unitBehaviorVariables1_ == null) {
              unitBehaviorVariables1_ = new global::BattleTech.DataObjects.NestedClass();
            }
            input.ReadMessage(unitBehaviorVariables1_);
            break;
          }
          case 34: {
            if (excludedRegionGUIDs1_ == null) {
              excludedRegionGUIDs1_ = new global::BattleTech.DataObjects.FlattenedArray();
            }
            input.ReadMessage(excludedRegionGUIDs1_);
            break;
          }
          case 42: {
            if (mood1_ == null) {
              mood1_ = new global::BattleTech.DataObjects.EnumMember();
            }
            input.ReadMessage(mood1_);
            break;
          }
          case 53: {
            // A repeated scalar field is simply overwritten, so the last value read wins.
            SprintHysteresisLevel1 = input.ReadFloat();
            break;
          }
          case 56: {
            IssuedOrdersOnRound1 = input.ReadInt32();
            break;
          }
          case 64: {
            IssuedOrdersOnPhase1 = input.ReadInt32();
            break;
          }
          case 74: {
            // Assigning through the property keeps its not-null rule; ReadString returns an empty
            // string for a zero-length value.
            GUID1 = input.ReadString();
            break;
          }
          case 85: {
            GhostStateHysteresisMultiplier1 = input.ReadFloat();
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Holds one EnumMember sub-message and five scalars under field numbers 1 to 6, all stored
  /// independently; nothing here ties one value to another or checks that only one is set.
  /// </summary>
  public sealed class BehaviorVariableValueDataContract : pb::IMessage<BehaviorVariableValueDataContract> {
    private static readonly pb::MessageParser<BehaviorVariableValueDataContract> _parser = new pb::MessageParser<BehaviorVariableValueDataContract>(() => new BehaviorVariableValueDataContract());

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<BehaviorVariableValueDataContract> Parser {
      get { return _parser; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Like the other message, it depends on a fixed index into the reflection descriptor's
      // MessageTypes list.
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[541]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public BehaviorVariableValueDataContract() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public BehaviorVariableValueDataContract(BehaviorVariableValueDataContract other) : this() {
      // Only the EnumMember is cloned; the scalars and strings are copied directly.
      type1_ = other.type1_ != null ? other.type1_.Clone() : null;
      floatVal1_ = other.floatVal1_;
      intVal1_ = other.intVal1_;
      boolVal1_ = other.boolVal1_;
      stringVal1_ = other.stringVal1_;
      gUID1_ = other.gUID1_;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public BehaviorVariableValueDataContract Clone() {
      return new BehaviorVariableValueDataContract(this);
    }

    /// <summary>Field number for the "Type1" field.</summary>
    public const int Type1FieldNumber = 1;
    private global::BattleTech.DataObjects.EnumMember type1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.EnumMember Type1 {
      get { return type1_; }
      set {
        type1_ = value;
      }
    }

    /// <summary>Field number for the "FloatVal1" field.</summary>
    public const int FloatVal1FieldNumber = 2;
    private float floatVal1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public float FloatVal1 {
      get { return floatVal1_; }
      set {
        floatVal1_ = value;
      }
    }

    /// <summary>Field number for the "IntVal1" field.</summary>
    public const int IntVal1FieldNumber = 3;
    private int intVal1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int IntVal1 {
      get { return intVal1_; }
      set {
        intVal1_ = value;
      }
    }

    /// <summary>Field number for the "BoolVal1" field.</summary>
    public const int BoolVal1FieldNumber = 4;
    private bool boolVal1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool BoolVal1 {
      get { return boolVal1_; }
      set {
        boolVal1_ = value;
      }
    }

    /// <summary>Field number for the "StringVal1" field.</summary>
    public const int StringVal1FieldNumber = 5;
    /// <summary>
    /// Both string fields start as "" and reject null through ProtoPreconditions.CheckNotNull,
    /// which throws ArgumentNullException.
    /// </summary>
    private string stringVal1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string StringVal1 {
      get { return stringVal1_; }
      set {
        stringVal1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "GUID1" field.</summary>
    public const int GUID1FieldNumber = 6;
    private string gUID1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string GUID1 {
      get { return gUID1_; }
      set {
        gUID1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as BehaviorVariableValueDataContract);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(BehaviorVariableValueDataContract other) {
      // A null argument, including a failed cast from Equals(object), is never equal.
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (!object.Equals(Type1, other.Type1)) return false;
      // As in the first message, -0F equals 0F and a NaN is unequal to any other instance's NaN.
      if (FloatVal1 != other.FloatVal1) return false;
      if (IntVal1 != other.IntVal1) return false;
      if (BoolVal1 != other.BoolVal1) return false;
      if (StringVal1 != other.StringVal1) return false;
      if (GUID1 != other.GUID1) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      if (type1_ != null) hash ^= Type1.GetHashCode();
      if (FloatVal1 != 0F) hash ^= FloatVal1.GetHashCode();
      if (IntVal1 != 0) hash ^= IntVal1.GetHashCode();
      // false is the default and is left out, so only true changes the hash.
      if (BoolVal1 != false) hash ^= BoolVal1.GetHashCode();
      if (StringVal1.Length != 0) hash ^= StringVal1.GetHashCode();
      if (GUID1.Length != 0) hash ^= GUID1.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // Tag 10 is field 1 length-delimited, the same byte the first message uses for its field 1.
      if (type1_ != null) {
        output.WriteRawTag(10);
        output.WriteMessage(Type1);
      }
      if (FloatVal1 != 0F) {
        // Tag 21 is (2 << 3) | 5, a fixed 4-byte float, so FloatVal1 always costs 5 bytes when
        // written.
        output.WriteRawTag(21);
        output.WriteFloat(FloatVal1);
      }
      if (IntVal1 != 0) {
        // Tag 24 is (3 << 3) | 0, a varint; negative values take 10 bytes after the tag.
        output.WriteRawTag(24);
        output.WriteInt32(IntVal1);
      }
      if (BoolVal1 != false) {
        // Tag 32 is (4 << 3) | 0; a bool is written as the one-byte varint 1 and only when true.
        output.WriteRawTag(32);
        output.WriteBool(BoolVal1);
      }
      if (StringVal1.Length != 0) {
        // Tags 42 and 50 are fields 5 and 6, length-delimited, written as a length prefix followed
        // by the UTF-8 bytes.
        output.WriteRawTag(42);
        output.WriteString(StringVal1);
      }
      if (GUID1.Length != 0) {
        output.WriteRawTag(50);
        output.WriteString(GUID1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      // Each test here must match the one in WriteTo; a mismatch would make the computed size
      // differ from the bytes actually written.
      int size = 0;
      if (type1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Type1);
      }
      if (FloatVal1 != 0F) {
        size += 1 + 4;
      }
      if (IntVal1 != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(IntVal1);
      }
      if (BoolVal1 != false) {
        // One tag byte plus the one-byte encoded true.
        size += 1 + 1;
      }
      if (StringVal1.Length != 0) {
        // ComputeStringSize counts the length prefix plus the UTF-8 byte count, so a non-ASCII
        // character adds more than one byte.
        size += 1 + pb::CodedOutputStream.ComputeStringSize(StringVal1);
      }
      if (GUID1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(GUID1);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(BehaviorVariableValueDataContract other) {
      // A null source leaves this instance unchanged.
      if (other == null) {
        return;
      }
      // Type1 merges into an existing instance, or into a new empty one, rather than being
      // replaced.
      if (other.type1_ != null) {
        if (type1_ == null) {
          type1_ = new global::BattleTech.DataObjects.EnumMember();
        }
        Type1.MergeFrom(other.Type1);
      }
      if (other.FloatVal1 != 0F) {
        FloatVal1 = other.FloatVal1;
      }
      if (other.IntVal1 != 0) {
        IntVal1 = other.IntVal1;
      }
      // Because only true is copied, a merge can set BoolVal1 but never clear it back to false.
      if (other.BoolVal1 != false) {
        BoolVal1 = other.BoolVal1;
      }
      // An empty source string is skipped, so a merge never blanks StringVal1 or GUID1.
      if (other.StringVal1.Length != 0) {
        StringVal1 = other.StringVal1;
      }
      if (other.GUID1.Length != 0) {
        GUID1 = other.GUID1;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // Reads tag after tag until ReadTag returns 0; a field that appears more than once ends up
      // with the last value read.
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            // Unknown tags are skipped, so input carrying extra field numbers still parses into
            // the fields known here.
            input.SkipLastField();
            break;
          case 10: {
            if (type1_ == null) {
              type1_ = new global::BattleTech.DataObjects.EnumMember();
            }
            input.ReadMessage(type1_);
            break;
          }
          case 21: {
            FloatVal1 = input.ReadFloat();
            break;
          }
          case 24: {
            IntVal1 = input.ReadInt32();
            break;
          }
          case 32: {
            // ReadBool treats any non-zero varint as true.
            BoolVal1 = input.ReadBool();
            break;
          }
          case 42: {
            StringVal1 = input.ReadString();
            break;
          }
          case 50: {
            GUID1 = input.ReadString();
            break;
          }
        }
      }
    }

  }

  #endregion

}
