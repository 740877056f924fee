/*
 * Defines two Google.Protobuf message classes that carry a mech's jump and melee invocation data,
 * each mixing integers, booleans, strings and nested NestedClass messages. A MessageParser creates
 * an empty instance and fills it through MergeFrom(CodedInputStream), while WriteTo and
 * CalculateSize turn an instance back into bytes. Both classes follow proto3 rules: a field
 * holding its default value (0, false, empty string or null) is not written, not hashed and not
 * merged. Each class gets its descriptor from the shared DataObjectsReflection table by position.
 * Equal field names in the two classes carry different field numbers, so their wire formats are
 * not interchangeable.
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
  /// Jump invocation message with nine fields numbered 1 to 9, three of them nested NestedClass
  /// values that stay null until set, parsed or merged.
  /// </summary>
  public sealed class MechJumpInvocationDataContract : pb::IMessage<MechJumpInvocationDataContract> {
    /// <summary>
    /// The factory lambda gives every parse a fresh empty instance, so parsed state never leaks
    /// between calls to Parser.
    /// </summary>
    private static readonly pb::MessageParser<MechJumpInvocationDataContract> _parser = new pb::MessageParser<MechJumpInvocationDataContract>(() => new MechJumpInvocationDataContract());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<MechJumpInvocationDataContract> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Picks this message's descriptor by its position in the reflection table's MessageTypes
      // list, so the index is tied to that list's order.
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[195]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public MechJumpInvocationDataContract() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public MechJumpInvocationDataContract(MechJumpInvocationDataContract other) : this() {
      messageIndex1_ = other.messageIndex1_;
      mechGUID1_ = other.mechGUID1_;
      abilityConsumesFiring1_ = other.abilityConsumesFiring1_;
      FinalDestination1 = other.finalDestination1_ != null ? other.FinalDestination1.Clone() : null;
      FinalRotation1 = other.finalRotation1_ != null ? other.FinalRotation1.Clone() : null;
      isDFA1_ = other.isDFA1_;
      randomSeed1_ = other.randomSeed1_;
      invocationID1_ = other.invocationID1_;
      DFATarget1 = other.dFATarget1_ != null ? other.DFATarget1.Clone() : null;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public MechJumpInvocationDataContract Clone() {
      return new MechJumpInvocationDataContract(this);
    }

    /// <summary>Field number for the "MessageIndex1" field.</summary>
    public const int MessageIndex1FieldNumber = 1;
    private int messageIndex1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int MessageIndex1 {
      get { return messageIndex1_; }
      set {
        messageIndex1_ = value;
      }
    }

    /// <summary>Field number for the "MechGUID1" field.</summary>
    public const int MechGUID1FieldNumber = 2;
    /// <summary>
    /// Starts as an empty string rather than null, which lets WriteTo, CalculateSize and
    /// GetHashCode read Length without a null check.
    /// </summary>
    private string mechGUID1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string MechGUID1 {
      get { return mechGUID1_; }
      set {
        // CheckNotNull throws ArgumentNullException on null, which keeps the rule that this string
        // is never null; assign an empty string to clear the field.
        mechGUID1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "AbilityConsumesFiring1" field.</summary>
    public const int AbilityConsumesFiring1FieldNumber = 3;
    private bool abilityConsumesFiring1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool AbilityConsumesFiring1 {
      get { return abilityConsumesFiring1_; }
      set {
        abilityConsumesFiring1_ = value;
      }
    }

    /// <summary>Field number for the "FinalDestination1" field.</summary>
    public const int FinalDestination1FieldNumber = 4;
    /// <summary>
    /// Null means the field is absent: the setter accepts null, and then the field is skipped when
    /// writing, sizing and hashing.
    /// </summary>
    private global::BattleTech.DataObjects.NestedClass finalDestination1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.NestedClass FinalDestination1 {
      get { return finalDestination1_; }
      set {
        finalDestination1_ = value;
      }
    }

    /// <summary>Field number for the "FinalRotation1" field.</summary>
    public const int FinalRotation1FieldNumber = 5;
    private global::BattleTech.DataObjects.NestedClass finalRotation1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.NestedClass FinalRotation1 {
      get { return finalRotation1_; }
      set {
        finalRotation1_ = value;
      }
    }

    /// <summary>Field number for the "IsDFA1" field.</summary>
    public const int IsDFA1FieldNumber = 6;
    private bool isDFA1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool IsDFA1 {
      get { return isDFA1_; }
      set {
        isDFA1_ = value;
      }
    }

    /// <summary>Field number for the "RandomSeed1" field.</summary>
    public const int RandomSeed1FieldNumber = 7;
    private int randomSeed1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int RandomSeed1 {
      get { return randomSeed1_; }
      set {
        randomSeed1_ = value;
      }
    }

    /// <summary>Field number for the "InvocationID1" field.</summary>
    public const int InvocationID1FieldNumber = 8;
    private string invocationID1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string InvocationID1 {
      get { return invocationID1_; }
      set {
        invocationID1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "DFATarget1" field.</summary>
    public const int DFATarget1FieldNumber = 9;
    private global::BattleTech.DataObjects.NestedClass dFATarget1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.NestedClass DFATarget1 {
      get { return dFATarget1_; }
      set {
        dFATarget1_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      // An argument of another type becomes null through the as cast, so the typed overload
      // returns false.
      return Equals(other as MechJumpInvocationDataContract);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(MechJumpInvocationDataContract other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (MessageIndex1 != other.MessageIndex1) return false;
      if (MechGUID1 != other.MechGUID1) return false;
      if (AbilityConsumesFiring1 != other.AbilityConsumesFiring1) return false;
      if (!object.Equals(FinalDestination1, other.FinalDestination1)) return false;
      if (!object.Equals(FinalRotation1, other.FinalRotation1)) return false;
      if (IsDFA1 != other.IsDFA1) return false;
      if (RandomSeed1 != other.RandomSeed1) return false;
      if (InvocationID1 != other.InvocationID1) return false;
      if (!object.Equals(DFATarget1, other.DFATarget1)) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      // Starts from 1 and XORs in the hash of each field that is not at its default, so default
      // fields add nothing and two Equals-equal messages give the same hash.
      int hash = 1;
      if (MessageIndex1 != 0) hash ^= MessageIndex1.GetHashCode();
      if (MechGUID1.Length != 0) hash ^= MechGUID1.GetHashCode();
      if (AbilityConsumesFiring1 != false) hash ^= AbilityConsumesFiring1.GetHashCode();
      if (finalDestination1_ != null) hash ^= FinalDestination1.GetHashCode();
      if (finalRotation1_ != null) hash ^= FinalRotation1.GetHashCode();
      if (IsDFA1 != false) hash ^= IsDFA1.GetHashCode();
      if (RandomSeed1 != 0) hash ^= RandomSeed1.GetHashCode();
      if (InvocationID1.Length != 0) hash ^= InvocationID1.GetHashCode();
      if (dFATarget1_ != null) hash ^= DFATarget1.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      // Returns the message's diagnostic JSON form from JsonFormatter, which is handy for logs but
      // is not the binary wire form.
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (MessageIndex1 != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(MessageIndex1);
      }
      if (MechGUID1.Length != 0) {
        output.WriteRawTag(18);
        output.WriteString(MechGUID1);
      }
      if (AbilityConsumesFiring1 != false) {
        output.WriteRawTag(24);
        output.WriteBool(AbilityConsumesFiring1);
      }
      if (finalDestination1_ != null) {
        output.WriteRawTag(34);
        // WriteMessage writes the nested message's length first and then its bytes, which is why
        // the nested CalculateSize must agree with its WriteTo.
        output.WriteMessage(FinalDestination1);
      }
      if (finalRotation1_ != null) {
        output.WriteRawTag(42);
        output.WriteMessage(FinalRotation1);
      }
      if (IsDFA1 != false) {
        output.WriteRawTag(48);
        output.WriteBool(IsDFA1);
      }
      if (RandomSeed1 != 0) {
        output.WriteRawTag(56);
        output.WriteInt32(RandomSeed1);
      }
      if (InvocationID1.Length != 0) {
        output.WriteRawTag(66);
        output.WriteString(InvocationID1);
      }
      if (dFATarget1_ != null) {
        output.WriteRawTag(74);
        output.WriteMessage(DFATarget1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (MessageIndex1 != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(MessageIndex1);
      }
      if (MechGUID1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(MechGUID1);
      }
      if (AbilityConsumesFiring1 != false) {
        // One tag byte plus one byte for the bool, since a bool is only written when true and so
        // is always the single varint byte 1.
        size += 1 + 1;
      }
      if (finalDestination1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(FinalDestination1);
      }
      if (finalRotation1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(FinalRotation1);
      }
      if (IsDFA1 != false) {
        size += 1 + 1;
      }
      if (RandomSeed1 != 0) {
        // ComputeInt32Size sign-extends negative values to 10 bytes, so a negative seed takes 11
        // bytes with its tag, while a seed of 5 takes 2.
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(RandomSeed1);
      }
      if (InvocationID1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(InvocationID1);
      }
      if (dFATarget1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(DFATarget1);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(MechJumpInvocationDataContract other) {
      if (other == null) {
        return;
      }
      if (other.MessageIndex1 != 0) {
        MessageIndex1 = other.MessageIndex1;
      }
      if (other.MechGUID1.Length != 0) {
        MechGUID1 = other.MechGUID1;
      }
      if (other.AbilityConsumesFiring1 != false) {
        AbilityConsumesFiring1 = other.AbilityConsumesFiring1;
      }
      if (other.finalDestination1_ != null) {
        // Creates an empty target first, so the recursive merge has something to merge into, and
        // an absent local value ends up as a copy of the other's fields.
        if (finalDestination1_ == null) {
          finalDestination1_ = new global::BattleTech.DataObjects.NestedClass();
        }
        FinalDestination1.MergeFrom(other.FinalDestination1);
      }
      if (other.finalRotation1_ != null) {
        if (finalRotation1_ == null) {
          finalRotation1_ = new global::BattleTech.DataObjects.NestedClass();
        }
        FinalRotation1.MergeFrom(other.FinalRotation1);
      }
      if (other.IsDFA1 != false) {
        IsDFA1 = other.IsDFA1;
      }
      if (other.RandomSeed1 != 0) {
        RandomSeed1 = other.RandomSeed1;
      }
      if (other.InvocationID1.Length != 0) {
        InvocationID1 = other.InvocationID1;
      }
      if (other.dFATarget1_ != null) {
        if (dFATarget1_ == null) {
          dFATarget1_ = new global::BattleTech.DataObjects.NestedClass();
        }
        DFATarget1.MergeFrom(other.DFATarget1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            // Unknown tags are read past and dropped, so input with fields this class does not
            // know still parses, but those fields are not kept for rewriting.
            input.SkipLastField();
            break;
          case 8: {
            MessageIndex1 = input.ReadInt32();
            break;
          }
          case 18: {
            MechGUID1 = input.ReadString();
            break;
          }
          case 24: {
            AbilityConsumesFiring1 = input.ReadBool();
            break;
          }
          case 34: {
            // Reuses an existing nested instance, so a second occurrence of field 4 merges into
            // the first instead of replacing it.
            if (finalDestination1_ == null) {
              finalDestination1_ = new global::BattleTech.DataObjects.NestedClass();
            }
            // ReadMessage reads the length prefix and parses only that many bytes into the nested
            // instance before the outer loop goes on.
            input.ReadMessage(finalDestination1_);
            break;
          }
          case 42: {
            if (finalRotation1_ == null) {
              finalRotation1_ = new global::BattleTech.DataObjects.NestedClass();
            }
            input.ReadMessage(finalRotation1_);
            break;
          }
          case 48: {
            IsDFA1 = input.ReadBool();
            break;
          }
          case 56: {
            RandomSeed1 = input.ReadInt32();
            break;
          }
          case 66: {
            InvocationID1 = input.ReadString();
            break;
          }
          case 74: {
            if (dFATarget1_ == null) {
              dFATarget1_ = new global::BattleTech.DataObjects.NestedClass();
            }
            input.ReadMessage(dFATarget1_);
            break;
          }
        }
      }
    }
  }

  /// <summary>
  /// Melee invocation message with seven fields; unlike the jump message, WeaponList1 takes field
  /// number 1 and MessageIndex1 takes 2, so every shared field name has a different tag here.
  /// </summary>
  public sealed class MechMeleeInvocationDataContract : pb::IMessage<MechMeleeInvocationDataContract> {
    /// <summary>
    /// As with the jump parser, each parse starts from a new empty instance made by the lambda.
    /// </summary>
    private static readonly pb::MessageParser<MechMeleeInvocationDataContract> _parser = new pb::MessageParser<MechMeleeInvocationDataContract>(() => new MechMeleeInvocationDataContract());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<MechMeleeInvocationDataContract> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Same lookup by position as the jump message, one entry later in the reflection table's
      // MessageTypes list.
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[196]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public MechMeleeInvocationDataContract() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public MechMeleeInvocationDataContract(MechMeleeInvocationDataContract other) : this() {
      WeaponList1 = other.weaponList1_ != null ? other.WeaponList1.Clone() : null;
      messageIndex1_ = other.messageIndex1_;
      mechGUID1_ = other.mechGUID1_;
      targetGUID1_ = other.targetGUID1_;
      randomSeed1_ = other.randomSeed1_;
      DesiredMeleePosition1 = other.desiredMeleePosition1_ != null ? other.DesiredMeleePosition1.Clone() : null;
      invocationID1_ = other.invocationID1_;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public MechMeleeInvocationDataContract Clone() {
      return new MechMeleeInvocationDataContract(this);
    }

    /// <summary>Field number for the "WeaponList1" field.</summary>
    public const int WeaponList1FieldNumber = 1;
    /// <summary>
    /// Optional nested message: while it is null, WriteTo, CalculateSize and GetHashCode leave
    /// field 1 out.
    /// </summary>
    private global::BattleTech.DataObjects.NestedClass weaponList1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.NestedClass WeaponList1 {
      get { return weaponList1_; }
      set {
        weaponList1_ = value;
      }
    }

    /// <summary>Field number for the "MessageIndex1" field.</summary>
    public const int MessageIndex1FieldNumber = 2;
    private int messageIndex1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int MessageIndex1 {
      get { return messageIndex1_; }
      set {
        messageIndex1_ = value;
      }
    }

    /// <summary>Field number for the "MechGUID1" field.</summary>
    public const int MechGUID1FieldNumber = 3;
    private string mechGUID1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string MechGUID1 {
      get { return mechGUID1_; }
      set {
        mechGUID1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "TargetGUID1" field.</summary>
    public const int TargetGUID1FieldNumber = 4;
    /// <summary>
    /// Held non-null like the other strings; an empty value means no target, and that field is then
    /// left off the wire.
    /// </summary>
    private string targetGUID1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string TargetGUID1 {
      get { return targetGUID1_; }
      set {
        targetGUID1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "RandomSeed1" field.</summary>
    public const int RandomSeed1FieldNumber = 5;
    private int randomSeed1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int RandomSeed1 {
      get { return randomSeed1_; }
      set {
        randomSeed1_ = value;
      }
    }

    /// <summary>Field number for the "DesiredMeleePosition1" field.</summary>
    public const int DesiredMeleePosition1FieldNumber = 6;
    private global::BattleTech.DataObjects.NestedClass desiredMeleePosition1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.NestedClass DesiredMeleePosition1 {
      get { return desiredMeleePosition1_; }
      set {
        desiredMeleePosition1_ = value;
      }
    }

    /// <summary>Field number for the "InvocationID1" field.</summary>
    public const int InvocationID1FieldNumber = 7;
    private string invocationID1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string InvocationID1 {
      get { return invocationID1_; }
      set {
        invocationID1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as MechMeleeInvocationDataContract);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(MechMeleeInvocationDataContract other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (!object.Equals(WeaponList1, other.WeaponList1)) return false;
      if (MessageIndex1 != other.MessageIndex1) return false;
      if (MechGUID1 != other.MechGUID1) return false;
      if (TargetGUID1 != other.TargetGUID1) return false;
      if (RandomSeed1 != other.RandomSeed1) return false;
      if (!object.Equals(DesiredMeleePosition1, other.DesiredMeleePosition1)) return false;
      if (InvocationID1 != other.InvocationID1) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      // XORs the hash of each non-default field into a start value of 1, mirroring the conditions
      // used in Equals.
      int hash = 1;
      if (weaponList1_ != null) hash ^= WeaponList1.GetHashCode();
      if (MessageIndex1 != 0) hash ^= MessageIndex1.GetHashCode();
      if (MechGUID1.Length != 0) hash ^= MechGUID1.GetHashCode();
      if (TargetGUID1.Length != 0) hash ^= TargetGUID1.GetHashCode();
      if (RandomSeed1 != 0) hash ^= RandomSeed1.GetHashCode();
      if (desiredMeleePosition1_ != null) hash ^= DesiredMeleePosition1.GetHashCode();
      if (InvocationID1.Length != 0) hash ^= InvocationID1.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (weaponList1_ != null) {
        output.WriteRawTag(10);
        output.WriteMessage(WeaponList1);
      }
      if (MessageIndex1 != 0) {
        output.WriteRawTag(16);
        output.WriteInt32(MessageIndex1);
      }
      if (MechGUID1.Length != 0) {
        output.WriteRawTag(26);
        output.WriteString(MechGUID1);
      }
      if (TargetGUID1.Length != 0) {
        output.WriteRawTag(34);
        output.WriteString(TargetGUID1);
      }
      if (RandomSeed1 != 0) {
        output.WriteRawTag(40);
        output.WriteInt32(RandomSeed1);
      }
      if (desiredMeleePosition1_ != null) {
        output.WriteRawTag(50);
        output.WriteMessage(DesiredMeleePosition1);
      }
      if (InvocationID1.Length != 0) {
        output.WriteRawTag(58);
        output.WriteString(InvocationID1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (weaponList1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(WeaponList1);
      }
      if (MessageIndex1 != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(MessageIndex1);
      }
      if (MechGUID1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(MechGUID1);
      }
      if (TargetGUID1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(TargetGUID1);
      }
      if (RandomSeed1 != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(RandomSeed1);
      }
      if (desiredMeleePosition1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(DesiredMeleePosition1);
      }
      if (InvocationID1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(InvocationID1);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(MechMeleeInvocationDataContract other) {
      if (other == null) {
        return;
      }
      if (other.weaponList1_ != null) {
        if (weaponList1_ == null) {
          weaponList1_ = new global::BattleTech.DataObjects.NestedClass();
        }
        WeaponList1.MergeFrom(other.WeaponList1);
      }
      if (other.MessageIndex1 != 0) {
        MessageIndex1 = other.MessageIndex1;
      }
      if (other.MechGUID1.Length != 0) {
        MechGUID1 = other.MechGUID1;
      }
      if (other.TargetGUID1.Length != 0) {
        TargetGUID1 = other.TargetGUID1;
      }
      if (other.RandomSeed1 != 0) {
        RandomSeed1 = other.RandomSeed1;
      }
      if (other.desiredMeleePosition1_ != null) {
        if (desiredMeleePosition1_ == null) {
          desiredMeleePosition1_ = new global::BattleTech.DataObjects.NestedClass();
        }
        DesiredMeleePosition1.MergeFrom(other.DesiredMeleePosition1);
      }
      if (other.InvocationID1.Length != 0) {
        InvocationID1 = other.InvocationID1;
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
            // Creating the instance before ReadMessage keeps field 1 merging across repeated
            // occurrences in one stream.
            if (weaponList1_ == null) {
              weaponList1_ = new global::BattleTech.DataObjects.NestedClass();
            }
            input.ReadMessage(weaponList1_);
            break;
          }
          case 16: {
            MessageIndex1 = input.ReadInt32();
            break;
          }
          case 26: {
            MechGUID1 = input.ReadString();
            break;
          }
          case 34: {
            TargetGUID1 = input.ReadString();
            break;
          }
          case 40: {
            RandomSeed1 = input.ReadInt32();
            break;
          }
          case 50: {
            // Like WeaponList1, an existing DesiredMeleePosition1 is merged into rather than
            // replaced when field 6 repeats.
            if (desiredMeleePosition1_ == null) {
              desiredMeleePosition1_ = new global::BattleTech.DataObjects.NestedClass();
            }
            input.ReadMessage(desiredMeleePosition1_);
            break;
          }
          case 58: {
            InvocationID1 = input.ReadString();
            break;
          }
        }
      }
    }
  }

  #endregion

}

#endregion Designer generated code
