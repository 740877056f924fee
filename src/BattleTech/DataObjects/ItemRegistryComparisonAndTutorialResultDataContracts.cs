#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace BattleTech.DataObjects {

  /// <summary>
  ///GameItemManager ItemRegistry
  /// </summary>
  public sealed class ItemRegistryDataContract : pb::IMessage<ItemRegistryDataContract> {
    /// <summary>
    /// Shared parser; its factory lambda gives each parse a fresh, all-default instance, which the
    /// library then fills via MergeFrom(CodedInputStream).
    /// </summary>
    private static readonly pb::MessageParser<ItemRegistryDataContract> _parser = new pb::MessageParser<ItemRegistryDataContract>(() => new ItemRegistryDataContract());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<ItemRegistryDataContract> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Index 499 is this message's position in DataObjectsReflection's descriptor list; the other
      // classes here use 500, 501 and 502, so these indices must follow the descriptor's message
      // order or reflection and JSON output would describe the wrong type.
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[499]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      // Explicit interface member, so code holding only an IMessage reaches the same static
      // descriptor.
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ItemRegistryDataContract() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ItemRegistryDataContract(ItemRegistryDataContract other) : this() {
      // The int is copied by value, while each non-null FlattenedArray is replaced by the result
      // of its Clone instead of sharing the source's reference; a null field stays null.
      itemsByGuidCount1_ = other.itemsByGuidCount1_;
      DebugItemsByGuidKeys1 = other.debugItemsByGuidKeys1_ != null ? other.DebugItemsByGuidKeys1.Clone() : null;
      DebugItemsByGuidValueTypes1 = other.debugItemsByGuidValueTypes1_ != null ? other.DebugItemsByGuidValueTypes1.Clone() : null;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ItemRegistryDataContract Clone() {
      return new ItemRegistryDataContract(this);
    }

    /// <summary>Field number for the "itemsByGuidCount_1" field.</summary>
    public const int ItemsByGuidCount1FieldNumber = 1;
    /// <summary>
    /// Backing field for the obsolete count; zero means unset, so it is neither written nor merged.
    /// </summary>
    private int itemsByGuidCount1_;
    [global::System.ObsoleteAttribute]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int ItemsByGuidCount1 {
      get { return itemsByGuidCount1_; }
      set {
        itemsByGuidCount1_ = value;
      }
    }

    /// <summary>Field number for the "debugItemsByGuidKeys_1" field.</summary>
    public const int DebugItemsByGuidKeys1FieldNumber = 2;
    /// <summary>
    /// Null marks the field absent; WriteTo, CalculateSize and GetHashCode test this null check
    /// rather than the array's contents, so an empty but non-null FlattenedArray is still written
    /// as a zero-length entry.
    /// </summary>
    private global::BattleTech.DataObjects.FlattenedArray debugItemsByGuidKeys1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.FlattenedArray DebugItemsByGuidKeys1 {
      get { return debugItemsByGuidKeys1_; }
      set {
        debugItemsByGuidKeys1_ = value;
      }
    }

    /// <summary>Field number for the "debugItemsByGuidValueTypes_1" field.</summary>
    public const int DebugItemsByGuidValueTypes1FieldNumber = 3;
    private global::BattleTech.DataObjects.FlattenedArray debugItemsByGuidValueTypes1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.FlattenedArray DebugItemsByGuidValueTypes1 {
      get { return debugItemsByGuidValueTypes1_; }
      set {
        debugItemsByGuidValueTypes1_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      // The as-cast turns an object of any other type into null, so this overload returns false
      // for it.
      return Equals(other as ItemRegistryDataContract);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(ItemRegistryDataContract other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // Nested arrays go through object.Equals, which is true when both sides are null and
      // otherwise defers to FlattenedArray's own Equals.
      if (ItemsByGuidCount1 != other.ItemsByGuidCount1) return false;
      if (!object.Equals(DebugItemsByGuidKeys1, other.DebugItemsByGuidKeys1)) return false;
      if (!object.Equals(DebugItemsByGuidValueTypes1, other.DebugItemsByGuidValueTypes1)) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      // XOR over the set fields starting from 1, so an instance with every field unset hashes to
      // 1.
      if (ItemsByGuidCount1 != 0) hash ^= ItemsByGuidCount1.GetHashCode();
      if (debugItemsByGuidKeys1_ != null) hash ^= DebugItemsByGuidKeys1.GetHashCode();
      if (debugItemsByGuidValueTypes1_ != null) hash ^= DebugItemsByGuidValueTypes1.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      // Renders the fields as JSON through the library's diagnostic formatter, which relies on the
      // descriptor above to name them.
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // Tag 8 is field 1 with wire type 0, a varint: (1 << 3) | 0.
      if (ItemsByGuidCount1 != 0) {
        output.WriteRawTag(8);
        // Negative values are sign-extended, so any negative count is written as ten varint bytes.
        output.WriteInt32(ItemsByGuidCount1);
      }
      if (debugItemsByGuidKeys1_ != null) {
        // Tag 18 = (2 << 3) | 2, a length-delimited field; WriteMessage writes the nested array's
        // length prefix and then its bytes.
        output.WriteRawTag(18);
        output.WriteMessage(DebugItemsByGuidKeys1);
      }
      if (debugItemsByGuidValueTypes1_ != null) {
        // Tag 26 = (3 << 3) | 2, again length-delimited.
        output.WriteRawTag(26);
        output.WriteMessage(DebugItemsByGuidValueTypes1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      // The conditions must match WriteTo exactly, or the computed size disagrees with the bytes
      // written. Each leading 1 is the tag byte: every field number here is below 16, so each tag
      // fits in one varint byte.
      int size = 0;
      if (ItemsByGuidCount1 != 0) {
        // Example: a count of 300 needs two varint bytes, so the field costs 1 + 2 = 3 bytes.
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(ItemsByGuidCount1);
      }
      if (debugItemsByGuidKeys1_ != null) {
        // ComputeMessageSize includes the nested length prefix, so an empty but present
        // FlattenedArray still costs 1 + 1 = 2 bytes.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(DebugItemsByGuidKeys1);
      }
      if (debugItemsByGuidValueTypes1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(DebugItemsByGuidValueTypes1);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(ItemRegistryDataContract other) {
      if (other == null) {
        return;
      }
      // A scalar is copied only when non-zero, so merging can never reset a field back to 0.
      if (other.ItemsByGuidCount1 != 0) {
        ItemsByGuidCount1 = other.ItemsByGuidCount1;
      }
      if (other.debugItemsByGuidKeys1_ != null) {
        // An empty target is created first so other's array is merged into an instance owned by
        // this message rather than stored by reference.
        if (debugItemsByGuidKeys1_ == null) {
          debugItemsByGuidKeys1_ = new global::BattleTech.DataObjects.FlattenedArray();
        }
        DebugItemsByGuidKeys1.MergeFrom(other.DebugItemsByGuidKeys1);
      }
      if (other.debugItemsByGuidValueTypes1_ != null) {
        if (debugItemsByGuidValueTypes1_ == null) {
          debugItemsByGuidValueTypes1_ = new global::BattleTech.DataObjects.FlattenedArray();
        }
        DebugItemsByGuidValueTypes1.MergeFrom(other.DebugItemsByGuidValueTypes1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // ReadTag returns 0 at the end of input, which ends the loop; a field seen twice is handled
      // again, so the last scalar value wins.
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            // Unrecognised tags, including a known field number sent with another wire type, are
            // skipped and not kept, so writing the message out again drops them.
            input.SkipLastField();
            break;
          case 8: {
            ItemsByGuidCount1 = input.ReadInt32();
            break;
          }
          case 18: {
            // Reads into the existing instance when one is present, so repeated occurrences of
            // field 2 merge into one FlattenedArray instead of replacing it.
            if (debugItemsByGuidKeys1_ == null) {
              debugItemsByGuidKeys1_ = new global::BattleTech.DataObjects.FlattenedArray();
            }
            input.ReadMessage(debugItemsByGuidKeys1_);
            break;
          }
          case 26: {
            if (debugItemsByGuidValueTypes1_ == null) {
              debugItemsByGuidValueTypes1_ = new global::BattleTech.DataObjects.FlattenedArray();
            }
            input.ReadMessage(debugItemsByGuidValueTypes1_);
            break;
          }
        }
      }
    }
  }

  /// <summary>
  ///Value used in a decision tree to compare two things
  /// </summary>
  public sealed class ComparisonDefDataContract : pb::IMessage<ComparisonDefDataContract> {
    private static readonly pb::MessageParser<ComparisonDefDataContract> _parser = new pb::MessageParser<ComparisonDefDataContract>(() => new ComparisonDefDataContract());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<ComparisonDefDataContract> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Position 500 in the same descriptor list.
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[500]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ComparisonDefDataContract() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ComparisonDefDataContract(ComparisonDefDataContract other) : this() {
      // Strings are immutable and can be shared; Op1 is cloned when present so the copy does not
      // hold the source's EnumMember reference.
      obj1_ = other.obj1_;
      Op1 = other.op1_ != null ? other.Op1.Clone() : null;
      val1_ = other.val1_;
      valueConstant1_ = other.valueConstant1_;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ComparisonDefDataContract Clone() {
      return new ComparisonDefDataContract(this);
    }

    /// <summary>Field number for the "obj_1" field.</summary>
    public const int Obj1FieldNumber = 1;
    /// <summary>
    /// Starts as the empty string and the setter rejects null, so Obj1 is never null and the Length
    /// checks elsewhere cannot throw.
    /// </summary>
    private string obj1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string Obj1 {
      get { return obj1_; }
      set {
        // Assigning null throws ArgumentNullException instead of storing it.
        obj1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "op_1" field.</summary>
    public const int Op1FieldNumber = 2;
    /// <summary>
    /// Null means no operator is set; the field is serialised only when non-null.
    /// </summary>
    private global::BattleTech.DataObjects.EnumMember op1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.EnumMember Op1 {
      get { return op1_; }
      set {
        op1_ = value;
      }
    }

    /// <summary>Field number for the "val_1" field.</summary>
    public const int Val1FieldNumber = 3;
    /// <summary>
    /// A value of 0 counts as unset: it is not written, merged or hashed.
    /// </summary>
    private float val1_;
    /// <summary>
    ///magic number
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public float Val1 {
      get { return val1_; }
      set {
        val1_ = value;
      }
    }

    /// <summary>Field number for the "valueConstant_1" field.</summary>
    public const int ValueConstant1FieldNumber = 4;
    /// <summary>
    /// Same non-null rule as Obj1; an empty token is treated as unset.
    /// </summary>
    private string valueConstant1_ = "";
    /// <summary>
    ///value constant token
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string ValueConstant1 {
      get { return valueConstant1_; }
      set {
        valueConstant1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as ComparisonDefDataContract);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(ComparisonDefDataContract other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // Strings compare by content through string's != operator.
      if (Obj1 != other.Obj1) return false;
      if (!object.Equals(Op1, other.Op1)) return false;
      if (Val1 != other.Val1) return false;
      if (ValueConstant1 != other.ValueConstant1) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      // The strings join the hash only when non-empty, the same test WriteTo uses to decide
      // whether to emit them.
      if (Obj1.Length != 0) hash ^= Obj1.GetHashCode();
      if (op1_ != null) hash ^= Op1.GetHashCode();
      if (Val1 != 0F) hash ^= Val1.GetHashCode();
      if (ValueConstant1.Length != 0) hash ^= ValueConstant1.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // Tag 10 = (1 << 3) | 2; strings are length-delimited, written as UTF-8 bytes after a length
      // prefix.
      if (Obj1.Length != 0) {
        output.WriteRawTag(10);
        output.WriteString(Obj1);
      }
      if (op1_ != null) {
        output.WriteRawTag(18);
        output.WriteMessage(Op1);
      }
      if (Val1 != 0F) {
        // Tag 29 = (3 << 3) | 5, wire type 5 being a fixed 32-bit value, so the float always takes
        // exactly four bytes.
        output.WriteRawTag(29);
        output.WriteFloat(Val1);
      }
      if (ValueConstant1.Length != 0) {
        // Tag 34 = (4 << 3) | 2, a length-delimited string.
        output.WriteRawTag(34);
        output.WriteString(ValueConstant1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (Obj1.Length != 0) {
        // ComputeStringSize counts the UTF-8 bytes plus their length prefix; for "ab" that is 1 +
        // 2 = 3, so the whole field costs 4 bytes.
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Obj1);
      }
      if (op1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Op1);
      }
      if (Val1 != 0F) {
        // One tag byte plus the fixed four bytes of a float, whatever the value.
        size += 1 + 4;
      }
      if (ValueConstant1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(ValueConstant1);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(ComparisonDefDataContract other) {
      if (other == null) {
        return;
      }
      // Non-empty strings and non-zero floats overwrite; empty or zero values in other leave this
      // instance's values as they are.
      if (other.Obj1.Length != 0) {
        Obj1 = other.Obj1;
      }
      if (other.op1_ != null) {
        // Op1 is merged into rather than replaced, with an empty EnumMember created first when
        // this side has none.
        if (op1_ == null) {
          op1_ = new global::BattleTech.DataObjects.EnumMember();
        }
        Op1.MergeFrom(other.Op1);
      }
      if (other.Val1 != 0F) {
        Val1 = other.Val1;
      }
      if (other.ValueConstant1.Length != 0) {
        ValueConstant1 = other.ValueConstant1;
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
            // Assigned through the property, so the setter's null guard applies.
            Obj1 = input.ReadString();
            break;
          }
          case 18: {
            if (op1_ == null) {
              op1_ = new global::BattleTech.DataObjects.EnumMember();
            }
            input.ReadMessage(op1_);
            break;
          }
          // Case 29 matches field 3 only when sent as fixed32; the same field number with another
          // wire type falls to default and is skipped.
          case 29: {
            Val1 = input.ReadFloat();
            break;
          }
          case 34: {
            ValueConstant1 = input.ReadString();
            break;
          }
        }
      }
    }
  }

  /// <summary>
  ///DataManager SpecialResult
  /// </summary>
  public sealed class TutorialSpecialResultDataContract : pb::IMessage<TutorialSpecialResultDataContract> {
    private static readonly pb::MessageParser<TutorialSpecialResultDataContract> _parser = new pb::MessageParser<TutorialSpecialResultDataContract>(() => new TutorialSpecialResultDataContract());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<TutorialSpecialResultDataContract> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Position 501 in the same descriptor list.
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[501]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public TutorialSpecialResultDataContract() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public TutorialSpecialResultDataContract(TutorialSpecialResultDataContract other) : this() {
      // Each EnumMember is cloned when present so the copy holds its own nested objects; null
      // fields stay null.
      Id1 = other.id1_ != null ? other.Id1.Clone() : null;
      Action1 = other.action1_ != null ? other.Action1.Clone() : null;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public TutorialSpecialResultDataContract Clone() {
      return new TutorialSpecialResultDataContract(this);
    }

    /// <summary>Field number for the "id_1" field.</summary>
    public const int Id1FieldNumber = 1;
    /// <summary>
    /// Null means absent; a present field is written even when the EnumMember inside is empty.
    /// </summary>
    private global::BattleTech.DataObjects.EnumMember id1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.EnumMember Id1 {
      get { return id1_; }
      set {
        id1_ = value;
      }
    }

    /// <summary>Field number for the "action_1" field.</summary>
    public const int Action1FieldNumber = 2;
    private global::BattleTech.DataObjects.EnumMember action1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.EnumMember Action1 {
      get { return action1_; }
      set {
        action1_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as TutorialSpecialResultDataContract);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(TutorialSpecialResultDataContract other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // object.Equals treats two nulls as equal and a null against a non-null as different.
      if (!object.Equals(Id1, other.Id1)) return false;
      if (!object.Equals(Action1, other.Action1)) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      // Only present fields join the hash, so a message with both fields null hashes to 1.
      if (id1_ != null) hash ^= Id1.GetHashCode();
      if (action1_ != null) hash ^= Action1.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (id1_ != null) {
        // Tag 10 = (1 << 3) | 2 and tag 18 = (2 << 3) | 2: both fields are nested messages,
        // written length-delimited.
        output.WriteRawTag(10);
        output.WriteMessage(Id1);
      }
      if (action1_ != null) {
        output.WriteRawTag(18);
        output.WriteMessage(Action1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      // Each present field costs its one tag byte plus the nested message's size, including that
      // message's length prefix.
      if (id1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Id1);
      }
      if (action1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Action1);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(TutorialSpecialResultDataContract other) {
      if (other == null) {
        return;
      }
      // Delegates to EnumMember.MergeFrom on this side's instance, creating an empty one first
      // when it is absent.
      if (other.id1_ != null) {
        if (id1_ == null) {
          id1_ = new global::BattleTech.DataObjects.EnumMember();
        }
        Id1.MergeFrom(other.Id1);
      }
      if (other.action1_ != null) {
        if (action1_ == null) {
          action1_ = new global::BattleTech.DataObjects.EnumMember();
        }
        Action1.MergeFrom(other.Action1);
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
            // Reuses any existing Id1, so a second occurrence of field 1 in the stream merges into
            // the first.
            if (id1_ == null) {
              id1_ = new global::BattleTech.DataObjects.EnumMember();
            }
            input.ReadMessage(id1_);
            break;
          }
          case 18: {
            if (action1_ == null) {
              action1_ = new global::BattleTech.DataObjects.EnumMember();
            }
            input.ReadMessage(action1_);
            break;
          }
        }
      }
    }
  }

  /// <summary>
  ///DataManager SpecialResult Message
  /// </summary>
  public sealed class TutorialSpecialResultMessageDataContract : pb::IMessage<TutorialSpecialResultMessageDataContract> {
    private static readonly pb::MessageParser<TutorialSpecialResultMessageDataContract> _parser = new pb::MessageParser<TutorialSpecialResultMessageDataContract>(() => new TutorialSpecialResultMessageDataContract());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<TutorialSpecialResultMessageDataContract> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Position 502 in the same descriptor list.
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[502]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public TutorialSpecialResultMessageDataContract() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public TutorialSpecialResultMessageDataContract(TutorialSpecialResultMessageDataContract other) : this() {
      // The only field is an int, so copying it copies the whole message.
      messageIndex1_ = other.messageIndex1_;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public TutorialSpecialResultMessageDataContract Clone() {
      return new TutorialSpecialResultMessageDataContract(this);
    }

    /// <summary>Field number for the "messageIndex_1" field.</summary>
    public const int MessageIndex1FieldNumber = 1;
    /// <summary>
    /// Zero counts as unset and is never written; a reader still gets 0 back from the default, so
    /// an index of 0 survives a round trip.
    /// </summary>
    private int messageIndex1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int MessageIndex1 {
      get { return messageIndex1_; }
      set {
        messageIndex1_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as TutorialSpecialResultMessageDataContract);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(TutorialSpecialResultMessageDataContract other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (MessageIndex1 != other.MessageIndex1) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      // An index of 0 leaves the hash at 1, the same as any other all-default message of this
      // type.
      if (MessageIndex1 != 0) hash ^= MessageIndex1.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (MessageIndex1 != 0) {
        // Tag 8 = (1 << 3) | 0, a varint; negative indices are sign-extended to ten bytes.
        output.WriteRawTag(8);
        output.WriteInt32(MessageIndex1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (MessageIndex1 != 0) {
        // Example: index 300 needs two varint bytes, so the field costs 1 + 2 = 3 bytes, while -1
        // costs 1 + 10 = 11.
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(MessageIndex1);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(TutorialSpecialResultMessageDataContract other) {
      if (other == null) {
        return;
      }
      // A zero in other leaves this index unchanged.
      if (other.MessageIndex1 != 0) {
        MessageIndex1 = other.MessageIndex1;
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
          case 8: {
            // The last occurrence of tag 8 in the stream wins.
            MessageIndex1 = input.ReadInt32();
            break;
          }
        }
      }
    }
  }

}

#endregion Designer generated code
