/*
 * Defines four protocol buffer message classes that carry AI orders: set a behavior tree, set a
 * behavior variable, set a patrol route, and stay inside a region. Each class has a static parser,
 * a descriptor looked up by position in DataObjectsReflection, a Clone built on a copy
 * constructor, and value equality and hashing over its fields. Serialization runs through
 * CalculateSize and WriteTo, and parsing runs through MergeFrom(CodedInputStream). Fields at their
 * default (null message, empty string, zero, false) are not written, are skipped when hashing, and
 * never overwrite a value in MergeFrom(other), so a default and an absent field look the same.
 * Nested EnumMember and NestedClass values are deep-cloned and merged recursively rather than
 * replaced.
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
  /// Message with a single optional nested field, BehaviorTreeID1. A null BehaviorTreeID1 means the
  /// field is absent: nothing is written for it, and it takes no part in the hash.
  /// </summary>
  public sealed class SetBehaviorTreeAIOrderDataContract : pb::IMessage<SetBehaviorTreeAIOrderDataContract>, pb::IDeepCloneable<SetBehaviorTreeAIOrderDataContract> {
    /// <summary>
    /// The parser's factory lambda builds a fresh empty instance for each parse, and the parsed
    /// fields are then merged into it through MergeFrom(CodedInputStream).
    /// </summary>
    private static readonly pb::MessageParser<SetBehaviorTreeAIOrderDataContract> _parser = new pb::MessageParser<SetBehaviorTreeAIOrderDataContract>(() => new SetBehaviorTreeAIOrderDataContract());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<SetBehaviorTreeAIOrderDataContract> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // The index picks this message out of the reflection file's ordered message list. It must
      // match this message's position in that list, or reflection and JSON formatting will
      // describe the wrong type.
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[95]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public SetBehaviorTreeAIOrderDataContract() {
    }
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public SetBehaviorTreeAIOrderDataContract(SetBehaviorTreeAIOrderDataContract other) : this() {
      // Deep copy: the nested message is cloned rather than shared, so changing the copy's
      // BehaviorTreeID1 never touches the source. A null stays null.
      BehaviorTreeID1 = other.behaviorTreeID1_ != null ? other.BehaviorTreeID1.Clone() : null;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public SetBehaviorTreeAIOrderDataContract Clone() {
      return new SetBehaviorTreeAIOrderDataContract(this);
    }

    /// <summary>Field number for the "BehaviorTreeID1" field.</summary>
    public const int BehaviorTreeID1FieldNumber = 1;
    /// <summary>
    /// Null until it is set, merged or parsed. WriteTo, CalculateSize and GetHashCode all test this
    /// backing field for null before they touch the property.
    /// </summary>
    private global::BattleTech.DataObjects.EnumMember behaviorTreeID1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.EnumMember BehaviorTreeID1 {
      get { return behaviorTreeID1_; }
      set {
        behaviorTreeID1_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as SetBehaviorTreeAIOrderDataContract);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(SetBehaviorTreeAIOrderDataContract other) {
      // A null argument, including any non-matching object passed through the object overload as
      // null, is never equal. The reference check lets a comparison with itself skip the field
      // walk.
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // object.Equals treats two nulls as equal and one null as unequal, then defers to
      // EnumMember's own value equality.
      if (!object.Equals(BehaviorTreeID1, other.BehaviorTreeID1)) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      // The hash starts at 1 and XORs in the hash of each non-default field. An empty message
      // therefore hashes to 1, which stays consistent with Equals treating absent fields alike.
      int hash = 1;
      if (behaviorTreeID1_ != null) hash ^= BehaviorTreeID1.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      // Renders the message as JSON for logs and the debugger. It is not the binary wire form.
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (behaviorTreeID1_ != null) {
        // A tag is (field number << 3) | wire type. Field 1 with length-delimited wire type 2
        // gives 8 + 2 = 10, written as one byte. WriteMessage then writes a length prefix and the
        // nested bytes.
        output.WriteRawTag(10);
        output.WriteMessage(BehaviorTreeID1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (behaviorTreeID1_ != null) {
        // One byte for tag 10, plus the nested message's length prefix and body as computed by the
        // library. This must agree with what WriteTo emits, or buffers sized from this value will
        // be wrong.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(BehaviorTreeID1);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(SetBehaviorTreeAIOrderDataContract other) {
      // Merging from null does nothing instead of throwing.
      if (other == null) {
        return;
      }
      if (other.behaviorTreeID1_ != null) {
        // Creates an empty target only when needed and then merges field by field. A nested
        // message that already exists keeps any of its fields that the source leaves at default.
        if (behaviorTreeID1_ == null) {
          behaviorTreeID1_ = new global::BattleTech.DataObjects.EnumMember();
        }
        BehaviorTreeID1.MergeFrom(other.BehaviorTreeID1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // ReadTag returns 0 at the end of the input, which ends the loop. Fields may arrive in any
      // order and may repeat.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Any tag this class does not know is skipped and dropped. It is not kept, so writing
            // the message back out loses such fields.
            input.SkipLastField();
            break;
          // Tag 10 merges into the existing nested message instead of replacing it. If the field
          // appears twice on the wire, the two occurrences combine, and a later value wins for
          // each sub-field.
          case 10: {
            if (behaviorTreeID1_ == null) {
              behaviorTreeID1_ = new global::BattleTech.DataObjects.EnumMember();
            }
            input.ReadMessage(behaviorTreeID1_);
            break;
          }
        }
      }
    }
  }

  /// <summary>
  /// Message naming a behavior variable (VariableName1) and carrying four value slots: string,
  /// float, int and bool. Each slot is independent, and any number of them may be non-default at
  /// once.
  /// </summary>
  public sealed class SetBehaviorVariableAIOrderDataContract : pb::IMessage<SetBehaviorVariableAIOrderDataContract>, pb::IDeepCloneable<SetBehaviorVariableAIOrderDataContract> {
    private static readonly pb::MessageParser<SetBehaviorVariableAIOrderDataContract> _parser = new pb::MessageParser<SetBehaviorVariableAIOrderDataContract>(() => new SetBehaviorVariableAIOrderDataContract());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<SetBehaviorVariableAIOrderDataContract> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[96]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public SetBehaviorVariableAIOrderDataContract() {
    }
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public SetBehaviorVariableAIOrderDataContract(SetBehaviorVariableAIOrderDataContract other) : this() {
      VariableName1 = other.variableName1_ != null ? other.VariableName1.Clone() : null;
      // Copies straight into the backing field and skips the setter's null check. This holds
      // because the source string is never null.
      stringValue1_ = other.stringValue1_;
      floatValue1_ = other.floatValue1_;
      intValue1_ = other.intValue1_;
      boolValue1_ = other.boolValue1_;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public SetBehaviorVariableAIOrderDataContract Clone() {
      return new SetBehaviorVariableAIOrderDataContract(this);
    }

    /// <summary>Field number for the "VariableName1" field.</summary>
    public const int VariableName1FieldNumber = 1;
    private global::BattleTech.DataObjects.EnumMember variableName1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.EnumMember VariableName1 {
      get { return variableName1_; }
      set {
        variableName1_ = value;
      }
    }

    /// <summary>Field number for the "StringValue1" field.</summary>
    public const int StringValue1FieldNumber = 2;
    /// <summary>
    /// Starts as the empty string, not null, so the Length checks in GetHashCode, WriteTo,
    /// CalculateSize and MergeFrom never see null.
    /// </summary>
    private string stringValue1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string StringValue1 {
      get { return stringValue1_; }
      set {
        // Rejects null with an exception. An empty string is the way to clear the value, and it is
        // then not written to the wire.
        stringValue1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "FloatValue1" field.</summary>
    public const int FloatValue1FieldNumber = 3;
    private float floatValue1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public float FloatValue1 {
      get { return floatValue1_; }
      set {
        floatValue1_ = value;
      }
    }

    /// <summary>Field number for the "IntValue1" field.</summary>
    public const int IntValue1FieldNumber = 4;
    private int intValue1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int IntValue1 {
      get { return intValue1_; }
      set {
        intValue1_ = value;
      }
    }

    /// <summary>Field number for the "BoolValue1" field.</summary>
    public const int BoolValue1FieldNumber = 5;
    private bool boolValue1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool BoolValue1 {
      get { return boolValue1_; }
      set {
        boolValue1_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as SetBehaviorVariableAIOrderDataContract);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(SetBehaviorVariableAIOrderDataContract other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (!object.Equals(VariableName1, other.VariableName1)) return false;
      if (StringValue1 != other.StringValue1) return false;
      // Plain float comparison: a NaN FloatValue1 makes two distinct instances unequal even when
      // both hold NaN, while 0.0 and -0.0 compare equal.
      if (FloatValue1 != other.FloatValue1) return false;
      if (IntValue1 != other.IntValue1) return false;
      if (BoolValue1 != other.BoolValue1) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      if (variableName1_ != null) hash ^= VariableName1.GetHashCode();
      // Default values are left out of the hash, matching WriteTo: "" and 0 contribute nothing,
      // just as an absent field would.
      if (StringValue1.Length != 0) hash ^= StringValue1.GetHashCode();
      if (FloatValue1 != 0F) hash ^= FloatValue1.GetHashCode();
      if (IntValue1 != 0) hash ^= IntValue1.GetHashCode();
      if (BoolValue1 != false) hash ^= BoolValue1.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (variableName1_ != null) {
        output.WriteRawTag(10);
        output.WriteMessage(VariableName1);
      }
      if (StringValue1.Length != 0) {
        // Tag 18 is field 2 (2 << 3 = 16) with length-delimited wire type 2. The string is written
        // as UTF-8 with a length prefix.
        output.WriteRawTag(18);
        output.WriteString(StringValue1);
      }
      if (FloatValue1 != 0F) {
        // Tag 29 is field 3 (24) with fixed 32-bit wire type 5, so the float always takes exactly
        // 4 bytes after its tag.
        output.WriteRawTag(29);
        output.WriteFloat(FloatValue1);
      }
      if (IntValue1 != 0) {
        // Tag 32 is field 4 (32) with varint wire type 0. Small positive ints take one byte, but
        // negative ints are sign-extended and take 10 bytes.
        output.WriteRawTag(32);
        output.WriteInt32(IntValue1);
      }
      if (BoolValue1 != false) {
        // Tag 40 is field 5 (40) with varint wire type 0. True is written as the single byte 1.
        output.WriteRawTag(40);
        output.WriteBool(BoolValue1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (variableName1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(VariableName1);
      }
      if (StringValue1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(StringValue1);
      }
      if (FloatValue1 != 0F) {
        // One tag byte plus the fixed 4-byte float.
        size += 1 + 4;
      }
      if (IntValue1 != 0) {
        // The varint length depends on the value. For example, 5 costs 1 + 1 = 2 bytes, 300 costs
        // 1 + 2 = 3, and -1 costs 1 + 10 = 11.
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(IntValue1);
      }
      if (BoolValue1 != false) {
        // One tag byte plus one varint byte for true.
        size += 1 + 1;
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(SetBehaviorVariableAIOrderDataContract other) {
      if (other == null) {
        return;
      }
      if (other.variableName1_ != null) {
        if (variableName1_ == null) {
          variableName1_ = new global::BattleTech.DataObjects.EnumMember();
        }
        VariableName1.MergeFrom(other.VariableName1);
      }
      // Only non-default source values are copied. Merging a source with IntValue1 = 0 leaves a
      // target's IntValue1 = 7 unchanged, so a merge can never reset a slot to its default.
      if (other.StringValue1.Length != 0) {
        StringValue1 = other.StringValue1;
      }
      if (other.FloatValue1 != 0F) {
        FloatValue1 = other.FloatValue1;
      }
      if (other.IntValue1 != 0) {
        IntValue1 = other.IntValue1;
      }
      if (other.BoolValue1 != false) {
        BoolValue1 = other.BoolValue1;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            input.SkipLastField();
            break;
          case 10: {
            if (variableName1_ == null) {
              variableName1_ = new global::BattleTech.DataObjects.EnumMember();
            }
            input.ReadMessage(variableName1_);
            break;
          }
          case 18: {
            // Goes through the property setter. ReadString returns a string rather than null, so
            // the setter's null check passes.
            StringValue1 = input.ReadString();
            break;
          }
          case 29: {
            // Reads 4 little-endian bytes. If the field repeats on the wire, the last occurrence
            // is kept.
            FloatValue1 = input.ReadFloat();
            break;
          }
          case 32: {
            IntValue1 = input.ReadInt32();
            break;
          }
          case 40: {
            BoolValue1 = input.ReadBool();
            break;
          }
        }
      }
    }
  }

  /// <summary>
  /// Message describing a patrol order: a nested route description plus three flags for direction,
  /// sprinting and whether to begin at the closest point.
  /// </summary>
  public sealed class SetPatrolRouteAIOrderDataContract : pb::IMessage<SetPatrolRouteAIOrderDataContract>, pb::IDeepCloneable<SetPatrolRouteAIOrderDataContract> {
    private static readonly pb::MessageParser<SetPatrolRouteAIOrderDataContract> _parser = new pb::MessageParser<SetPatrolRouteAIOrderDataContract>(() => new SetPatrolRouteAIOrderDataContract());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<SetPatrolRouteAIOrderDataContract> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[97]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public SetPatrolRouteAIOrderDataContract() {
    }
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public SetPatrolRouteAIOrderDataContract(SetPatrolRouteAIOrderDataContract other) : this() {
      // Deep-clones the nested route when it is present and copies the three flags by value.
      RouteToFollow1 = other.routeToFollow1_ != null ? other.RouteToFollow1.Clone() : null;
      forward1_ = other.forward1_;
      shouldSprint1_ = other.shouldSprint1_;
      startAtClosestPoint1_ = other.startAtClosestPoint1_;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public SetPatrolRouteAIOrderDataContract Clone() {
      return new SetPatrolRouteAIOrderDataContract(this);
    }

    /// <summary>Field number for the "RouteToFollow1" field.</summary>
    public const int RouteToFollow1FieldNumber = 1;
    /// <summary>
    /// Null means no route is set. A NestedClass is created on demand when merging or parsing.
    /// </summary>
    private global::BattleTech.DataObjects.NestedClass routeToFollow1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.NestedClass RouteToFollow1 {
      get { return routeToFollow1_; }
      set {
        routeToFollow1_ = value;
      }
    }

    /// <summary>Field number for the "Forward1" field.</summary>
    public const int Forward1FieldNumber = 2;
    private bool forward1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Forward1 {
      get { return forward1_; }
      set {
        forward1_ = value;
      }
    }

    /// <summary>Field number for the "ShouldSprint1" field.</summary>
    public const int ShouldSprint1FieldNumber = 3;
    private bool shouldSprint1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool ShouldSprint1 {
      get { return shouldSprint1_; }
      set {
        shouldSprint1_ = value;
      }
    }

    /// <summary>Field number for the "StartAtClosestPoint1" field.</summary>
    public const int StartAtClosestPoint1FieldNumber = 4;
    private bool startAtClosestPoint1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool StartAtClosestPoint1 {
      get { return startAtClosestPoint1_; }
      set {
        startAtClosestPoint1_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as SetPatrolRouteAIOrderDataContract);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(SetPatrolRouteAIOrderDataContract other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (!object.Equals(RouteToFollow1, other.RouteToFollow1)) return false;
      if (Forward1 != other.Forward1) return false;
      if (ShouldSprint1 != other.ShouldSprint1) return false;
      if (StartAtClosestPoint1 != other.StartAtClosestPoint1) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      if (routeToFollow1_ != null) hash ^= RouteToFollow1.GetHashCode();
      // Only true flags are hashed, so an unset flag and an explicit false hash and compare the
      // same.
      if (Forward1 != false) hash ^= Forward1.GetHashCode();
      if (ShouldSprint1 != false) hash ^= ShouldSprint1.GetHashCode();
      if (StartAtClosestPoint1 != false) hash ^= StartAtClosestPoint1.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (routeToFollow1_ != null) {
        output.WriteRawTag(10);
        output.WriteMessage(RouteToFollow1);
      }
      if (Forward1 != false) {
        // Field 2 here is a bool, so its wire type is varint 0 and the tag is 16. That differs
        // from tag 18 for the string in field 2 of the behavior-variable message.
        output.WriteRawTag(16);
        output.WriteBool(Forward1);
      }
      if (ShouldSprint1 != false) {
        output.WriteRawTag(24);
        output.WriteBool(ShouldSprint1);
      }
      if (StartAtClosestPoint1 != false) {
        output.WriteRawTag(32);
        output.WriteBool(StartAtClosestPoint1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (routeToFollow1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(RouteToFollow1);
      }
      if (Forward1 != false) {
        // Each true flag costs one tag byte plus one value byte. With a null route and all three
        // flags set, the size is 6.
        size += 1 + 1;
      }
      if (ShouldSprint1 != false) {
        size += 1 + 1;
      }
      if (StartAtClosestPoint1 != false) {
        size += 1 + 1;
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(SetPatrolRouteAIOrderDataContract other) {
      if (other == null) {
        return;
      }
      if (other.routeToFollow1_ != null) {
        if (routeToFollow1_ == null) {
          routeToFollow1_ = new global::BattleTech.DataObjects.NestedClass();
        }
        RouteToFollow1.MergeFrom(other.RouteToFollow1);
      }
      // A false source flag is treated as absent, so merging cannot turn a true flag back to
      // false. Clearing one needs a direct assignment.
      if (other.Forward1 != false) {
        Forward1 = other.Forward1;
      }
      if (other.ShouldSprint1 != false) {
        ShouldSprint1 = other.ShouldSprint1;
      }
      if (other.StartAtClosestPoint1 != false) {
        StartAtClosestPoint1 = other.StartAtClosestPoint1;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            input.SkipLastField();
            break;
          case 10: {
            if (routeToFollow1_ == null) {
              routeToFollow1_ = new global::BattleTech.DataObjects.NestedClass();
            }
            input.ReadMessage(routeToFollow1_);
            break;
          }
          // Tags 16, 24 and 32 are fields 2, 3 and 4 with varint wire type 0. A tag with the right
          // field number but a different wire type falls to the default branch and is skipped.
          case 16: {
            Forward1 = input.ReadBool();
            break;
          }
          case 24: {
            ShouldSprint1 = input.ReadBool();
            break;
          }
          case 32: {
            StartAtClosestPoint1 = input.ReadBool();
            break;
          }
        }
      }
    }
  }

  /// <summary>
  /// Message holding one optional nested region description. It has the same single-nested-field
  /// layout and behavior as the behavior-tree message, but holds a NestedClass instead of an
  /// EnumMember.
  /// </summary>
  public sealed class StayInsideRegionAIOrderDataContract : pb::IMessage<StayInsideRegionAIOrderDataContract>, pb::IDeepCloneable<StayInsideRegionAIOrderDataContract> {
    private static readonly pb::MessageParser<StayInsideRegionAIOrderDataContract> _parser = new pb::MessageParser<StayInsideRegionAIOrderDataContract>(() => new StayInsideRegionAIOrderDataContract());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<StayInsideRegionAIOrderDataContract> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[98]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public StayInsideRegionAIOrderDataContract() {
    }
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public StayInsideRegionAIOrderDataContract(StayInsideRegionAIOrderDataContract other) : this() {
      // A cloned Region1 is independent of the source. A null region stays null.
      Region1 = other.region1_ != null ? other.Region1.Clone() : null;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public StayInsideRegionAIOrderDataContract Clone() {
      return new StayInsideRegionAIOrderDataContract(this);
    }

    /// <summary>Field number for the "Region1" field.</summary>
    public const int Region1FieldNumber = 1;
    private global::BattleTech.DataObjects.NestedClass region1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.NestedClass Region1 {
      get { return region1_; }
      set {
        region1_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as StayInsideRegionAIOrderDataContract);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(StayInsideRegionAIOrderDataContract other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // Equality rests entirely on NestedClass value equality. Two messages that both lack a
      // region are equal.
      if (!object.Equals(Region1, other.Region1)) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      if (region1_ != null) hash ^= Region1.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (region1_ != null) {
        output.WriteRawTag(10);
        output.WriteMessage(Region1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (region1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Region1);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(StayInsideRegionAIOrderDataContract other) {
      if (other == null) {
        return;
      }
      if (other.region1_ != null) {
        if (region1_ == null) {
          region1_ = new global::BattleTech.DataObjects.NestedClass();
        }
        // Merges into the existing region rather than replacing it, so region fields set here
        // survive when the source leaves them at default.
        Region1.MergeFrom(other.Region1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            input.SkipLastField();
            break;
          // Field 1, length-delimited: (1 << 3) | 2 = 10. Repeated occurrences merge into the same
          // NestedClass instance.
          case 10: {
            if (region1_ == null) {
              region1_ = new global::BattleTech.DataObjects.NestedClass();
            }
            input.ReadMessage(region1_);
            break;
          }
        }
      }
    }
  }

  #endregion

}

#endregion Designer generated code
