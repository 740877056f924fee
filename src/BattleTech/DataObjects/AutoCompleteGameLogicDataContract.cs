/*
 * Holds an object's identifier, name, opaque byte payload, four flags and five nested NestedClass
 * messages as one protobuf message, and converts it to and from the wire format. The string, byte
 * and bool fields behave like plain values: they are never null, and they are omitted from the
 * output when empty or false. The nested messages use null to mean absent. When reading or
 * merging, a missing nested message is created empty first and then merged into, rather than
 * replaced. WriteTo and CalculateSize walk the fields in the same order and must agree byte for
 * byte. MergeFrom(CodedInputStream) reverses WriteTo.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace BattleTech.DataObjects {

  public sealed class AutoCompleteGameLogicDataContract : pb::IMessage<AutoCompleteGameLogicDataContract> {
    /// <summary>
    /// Shared parser; its factory supplies an empty instance that MergeFrom(CodedInputStream)
    /// fills.
    /// </summary>
    private static readonly pb::MessageParser<AutoCompleteGameLogicDataContract> _parser = new pb::MessageParser<AutoCompleteGameLogicDataContract>(() => new AutoCompleteGameLogicDataContract());

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pb::MessageParser<AutoCompleteGameLogicDataContract> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pbr::MessageDescriptor Descriptor {
      // Position in the reflection descriptor's message list; it has to stay in step with the
      // order DataObjectsReflection registers types in, or reflection and diagnostic JSON would
      // describe the wrong message.
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[560]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public AutoCompleteGameLogicDataContract() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public AutoCompleteGameLogicDataContract(AutoCompleteGameLogicDataContract other) : this() {
      // Strings, the ByteString and bools are assigned directly because they are immutable or
      // values. Each non-null nested message is passed through its own Clone instead, and null
      // stays null.
      encounterObjectGuid1_ = other.encounterObjectGuid1_;
      EncounterTags1 = other.encounterTags1_ != null ? other.EncounterTags1.Clone() : null;
      Position1 = other.position1_ != null ? other.Position1.Clone() : null;
      LocalPosition1 = other.localPosition1_ != null ? other.LocalPosition1.Clone() : null;
      Rotation1 = other.rotation1_ != null ? other.Rotation1.Clone() : null;
      encounterObjectName1_ = other.encounterObjectName1_;
      machineBytes1_ = other.machineBytes1_;
      MessageMemory1 = other.messageMemory1_ != null ? other.MessageMemory1.Clone() : null;
      subscribedToSignals1_ = other.subscribedToSignals1_;
      subscribedToMessages1_ = other.subscribedToMessages1_;
      savedMessageMemory1_ = other.savedMessageMemory1_;
      builtItemRegistry1_ = other.builtItemRegistry1_;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public AutoCompleteGameLogicDataContract Clone() {
      return new AutoCompleteGameLogicDataContract(this);
    }

    /// <summary>Field number for the "EncounterObjectGuid1" field.</summary>
    public const int EncounterObjectGuid1FieldNumber = 1;
    private string encounterObjectGuid1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public string EncounterObjectGuid1 {
      get { return encounterObjectGuid1_; }
      set {
        // Null throws ArgumentNullException, which keeps the Length checks in Equals, WriteTo and
        // CalculateSize from failing.
        encounterObjectGuid1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "EncounterTags1" field.</summary>
    public const int EncounterTags1FieldNumber = 2;
    /// <summary>
    /// Nested message fields have no null check: null is a valid state meaning absent, and every
    /// method below tests the backing field for null before use.
    /// </summary>
    private global::BattleTech.DataObjects.NestedClass encounterTags1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public global::BattleTech.DataObjects.NestedClass EncounterTags1 {
      get { return encounterTags1_; }
      set {
        encounterTags1_ = value;
      }
    }

    /// <summary>Field number for the "Position1" field.</summary>
    public const int Position1FieldNumber = 3;
    private global::BattleTech.DataObjects.NestedClass position1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public global::BattleTech.DataObjects.NestedClass Position1 {
      get { return position1_; }
      set {
        position1_ = value;
      }
    }

    /// <summary>Field number for the "LocalPosition1" field.</summary>
    public const int LocalPosition1FieldNumber = 4;
    private global::BattleTech.DataObjects.NestedClass localPosition1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public global::BattleTech.DataObjects.NestedClass LocalPosition1 {
      get { return localPosition1_; }
      set {
        localPosition1_ = value;
      }
    }

    /// <summary>Field number for the "Rotation1" field.</summary>
    public const int Rotation1FieldNumber = 5;
    private global::BattleTech.DataObjects.NestedClass rotation1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public global::BattleTech.DataObjects.NestedClass Rotation1 {
      get { return rotation1_; }
      set {
        rotation1_ = value;
      }
    }

    /// <summary>Field number for the "EncounterObjectName1" field.</summary>
    public const int EncounterObjectName1FieldNumber = 6;
    private string encounterObjectName1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public string EncounterObjectName1 {
      get { return encounterObjectName1_; }
      set {
        encounterObjectName1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "MachineBytes1" field.</summary>
    public const int MachineBytes1FieldNumber = 7;
    /// <summary>
    /// Starts as ByteString.Empty rather than null, so MachineBytes1.Length is always readable; the
    /// setter rejects null for the same reason.
    /// </summary>
    private pb::ByteString machineBytes1_ = pb::ByteString.Empty;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public pb::ByteString MachineBytes1 {
      get { return machineBytes1_; }
      set {
        machineBytes1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "MessageMemory1" field.</summary>
    public const int MessageMemory1FieldNumber = 8;
    private global::BattleTech.DataObjects.NestedClass messageMemory1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public global::BattleTech.DataObjects.NestedClass MessageMemory1 {
      get { return messageMemory1_; }
      set {
        messageMemory1_ = value;
      }
    }

    /// <summary>Field number for the "SubscribedToSignals1" field.</summary>
    public const int SubscribedToSignals1FieldNumber = 9;
    /// <summary>
    /// Bool fields default to false, and false counts as not set, so a false value is never written
    /// or merged.
    /// </summary>
    private bool subscribedToSignals1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool SubscribedToSignals1 {
      get { return subscribedToSignals1_; }
      set {
        subscribedToSignals1_ = value;
      }
    }

    /// <summary>Field number for the "SubscribedToMessages1" field.</summary>
    public const int SubscribedToMessages1FieldNumber = 10;
    private bool subscribedToMessages1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool SubscribedToMessages1 {
      get { return subscribedToMessages1_; }
      set {
        subscribedToMessages1_ = value;
      }
    }

    /// <summary>Field number for the "SavedMessageMemory1" field.</summary>
    public const int SavedMessageMemory1FieldNumber = 11;
    private bool savedMessageMemory1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool SavedMessageMemory1 {
      get { return savedMessageMemory1_; }
      set {
        savedMessageMemory1_ = value;
      }
    }

    /// <summary>Field number for the "BuiltItemRegistry1" field.</summary>
    public const int BuiltItemRegistry1FieldNumber = 12;
    private bool builtItemRegistry1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool BuiltItemRegistry1 {
      get { return builtItemRegistry1_; }
      set {
        builtItemRegistry1_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override bool Equals(object other) {
      return Equals(other as AutoCompleteGameLogicDataContract);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool Equals(AutoCompleteGameLogicDataContract other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // Strings compare ordinally. Nested messages go through object.Equals, which treats two
      // nulls as equal and a null against a non-null as unequal, and otherwise calls the nested
      // message's own Equals.
      if (EncounterObjectGuid1 != other.EncounterObjectGuid1) return false;
      if (!object.Equals(EncounterTags1, other.EncounterTags1)) return false;
      if (!object.Equals(Position1, other.Position1)) return false;
      if (!object.Equals(LocalPosition1, other.LocalPosition1)) return false;
      if (!object.Equals(Rotation1, other.Rotation1)) return false;
      if (EncounterObjectName1 != other.EncounterObjectName1) return false;
      // ByteString overloads == to compare contents, so two separate instances holding the same
      // bytes are equal.
      if (MachineBytes1 != other.MachineBytes1) return false;
      if (!object.Equals(MessageMemory1, other.MessageMemory1)) return false;
      if (SubscribedToSignals1 != other.SubscribedToSignals1) return false;
      if (SubscribedToMessages1 != other.SubscribedToMessages1) return false;
      if (SavedMessageMemory1 != other.SavedMessageMemory1) return false;
      if (BuiltItemRegistry1 != other.BuiltItemRegistry1) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override int GetHashCode() {
      // Starts at 1 and XORs in the hash of each field that is set (non-empty, non-null or true),
      // so a default instance hashes to 1.
      int hash = 1;
      if (EncounterObjectGuid1.Length != 0) hash ^= EncounterObjectGuid1.GetHashCode();
      if (encounterTags1_ != null) hash ^= EncounterTags1.GetHashCode();
      if (position1_ != null) hash ^= Position1.GetHashCode();
      if (localPosition1_ != null) hash ^= LocalPosition1.GetHashCode();
      if (rotation1_ != null) hash ^= Rotation1.GetHashCode();
      if (EncounterObjectName1.Length != 0) hash ^= EncounterObjectName1.GetHashCode();
      if (MachineBytes1.Length != 0) hash ^= MachineBytes1.GetHashCode();
      if (messageMemory1_ != null) hash ^= MessageMemory1.GetHashCode();
      if (SubscribedToSignals1 != false) hash ^= SubscribedToSignals1.GetHashCode();
      if (SubscribedToMessages1 != false) hash ^= SubscribedToMessages1.GetHashCode();
      if (SavedMessageMemory1 != false) hash ^= SavedMessageMemory1.GetHashCode();
      if (BuiltItemRegistry1 != false) hash ^= BuiltItemRegistry1.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void WriteTo(pb::CodedOutputStream output) {
      // Tag = field number << 3 | wire type. Strings, bytes and nested messages use wire type 2
      // (length-delimited), giving 10, 18, 26, 34, 42, 50, 58 and 66 for fields 1 to 8; for
      // example, field 4 gives 4<<3|2 = 34.
      if (EncounterObjectGuid1.Length != 0) {
        output.WriteRawTag(10);
        output.WriteString(EncounterObjectGuid1);
      }
      if (encounterTags1_ != null) {
        output.WriteRawTag(18);
        // Writes a length prefix and then the nested message's bytes, so the length must be known
        // before the body; that is why CalculateSize is kept in step with WriteTo.
        output.WriteMessage(EncounterTags1);
      }
      if (position1_ != null) {
        output.WriteRawTag(26);
        output.WriteMessage(Position1);
      }
      if (localPosition1_ != null) {
        output.WriteRawTag(34);
        output.WriteMessage(LocalPosition1);
      }
      if (rotation1_ != null) {
        output.WriteRawTag(42);
        output.WriteMessage(Rotation1);
      }
      if (EncounterObjectName1.Length != 0) {
        output.WriteRawTag(50);
        output.WriteString(EncounterObjectName1);
      }
      if (MachineBytes1.Length != 0) {
        output.WriteRawTag(58);
        output.WriteBytes(MachineBytes1);
      }
      if (messageMemory1_ != null) {
        output.WriteRawTag(66);
        output.WriteMessage(MessageMemory1);
      }
      if (SubscribedToSignals1 != false) {
        // Bools use wire type 0 (varint): field 9 gives 9<<3|0 = 72, and fields 10, 11 and 12 give
        // 80, 88 and 96.
        output.WriteRawTag(72);
        output.WriteBool(SubscribedToSignals1);
      }
      if (SubscribedToMessages1 != false) {
        output.WriteRawTag(80);
        output.WriteBool(SubscribedToMessages1);
      }
      if (SavedMessageMemory1 != false) {
        output.WriteRawTag(88);
        output.WriteBool(SavedMessageMemory1);
      }
      if (BuiltItemRegistry1 != false) {
        output.WriteRawTag(96);
        output.WriteBool(BuiltItemRegistry1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int CalculateSize() {
      // Must produce exactly the byte count WriteTo emits. Every field number here is below 16, so
      // each tag takes one byte, and each present field adds 1 plus its value's size.
      int size = 0;
      if (EncounterObjectGuid1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(EncounterObjectGuid1);
      }
      if (encounterTags1_ != null) {
        // ComputeMessageSize counts the nested message's length prefix as well as its body. For
        // example, a nested message of 5 bytes costs 1 (tag) + 1 (length) + 5 = 7 bytes.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(EncounterTags1);
      }
      if (position1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Position1);
      }
      if (localPosition1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(LocalPosition1);
      }
      if (rotation1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Rotation1);
      }
      if (EncounterObjectName1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(EncounterObjectName1);
      }
      if (MachineBytes1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeBytesSize(MachineBytes1);
      }
      if (messageMemory1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(MessageMemory1);
      }
      if (SubscribedToSignals1 != false) {
        // A true bool is one tag byte plus one varint byte, so 2 bytes; all four set add 8.
        size += 1 + 1;
      }
      if (SubscribedToMessages1 != false) {
        size += 1 + 1;
      }
      if (SavedMessageMemory1 != false) {
        size += 1 + 1;
      }
      if (BuiltItemRegistry1 != false) {
        size += 1 + 1;
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void MergeFrom(AutoCompleteGameLogicDataContract other) {
      // A null source is ignored. Scalars, strings and bytes overwrite only when the source value
      // is non-default, so merging cannot clear a field or turn a true flag back to false.
      if (other == null) {
        return;
      }
      if (other.EncounterObjectGuid1.Length != 0) {
        EncounterObjectGuid1 = other.EncounterObjectGuid1;
      }
      // A nested message is merged into the existing one, created empty first if absent, instead
      // of being replaced. Fields the source leaves unset keep their current values.
      if (other.encounterTags1_ != null) {
        if (encounterTags1_ == null) {
          encounterTags1_ = new global::BattleTech.DataObjects.NestedClass();
        }
        EncounterTags1.MergeFrom(other.EncounterTags1);
      }
      if (other.position1_ != null) {
        if (position1_ == null) {
          position1_ = new global::BattleTech.DataObjects.NestedClass();
        }
        Position1.MergeFrom(other.Position1);
      }
      if (other.localPosition1_ != null) {
        if (localPosition1_ == null) {
          localPosition1_ = new global::BattleTech.DataObjects.NestedClass();
        }
        LocalPosition1.MergeFrom(other.LocalPosition1);
      }
      if (other.rotation1_ != null) {
        if (rotation1_ == null) {
          rotation1_ = new global::BattleTech.DataObjects.NestedClass();
        }
        Rotation1.MergeFrom(other.Rotation1);
      }
      if (other.EncounterObjectName1.Length != 0) {
        EncounterObjectName1 = other.EncounterObjectName1;
      }
      if (other.MachineBytes1.Length != 0) {
        MachineBytes1 = other.MachineBytes1;
      }
      if (other.messageMemory1_ != null) {
        if (messageMemory1_ == null) {
          messageMemory1_ = new global::BattleTech.DataObjects.NestedClass();
        }
        MessageMemory1.MergeFrom(other.MessageMemory1);
      }
      // Only true is copied across, so a merge can raise a flag but never lower one.
      if (other.SubscribedToSignals1 != false) {
        SubscribedToSignals1 = other.SubscribedToSignals1;
      }
      if (other.SubscribedToMessages1 != false) {
        SubscribedToMessages1 = other.SubscribedToMessages1;
      }
      if (other.SavedMessageMemory1 != false) {
        SavedMessageMemory1 = other.SavedMessageMemory1;
      }
      if (other.BuiltItemRegistry1 != false) {
        BuiltItemRegistry1 = other.BuiltItemRegistry1;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // Reads until ReadTag returns 0 at the end of input. Unknown tags are skipped and discarded,
      // since the class keeps no unknown-field store.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            input.SkipLastField();
            break;
          case 10: {
            EncounterObjectGuid1 = input.ReadString();
            break;
          }
          case 18: {
            // A nested message tag that appears more than once merges each occurrence into the
            // same instance, whereas a repeated string, bytes or bool tag simply overwrites with
            // the last value.
            if (encounterTags1_ == null) {
              encounterTags1_ = new global::BattleTech.DataObjects.NestedClass();
            }
            input.ReadMessage(encounterTags1_);
            break;
          }
          case 26: {
            if (position1_ == null) {
              position1_ = new global::BattleTech.DataObjects.NestedClass();
            }
            input.ReadMessage(position1_);
            break;
          }
          case 34: {
            if (localPosition1_ == null) {
              localPosition1_ = new global::BattleTech.DataObjects.NestedClass();
            }
            input.ReadMessage(localPosition1_);
            break;
          }
          case 42: {
            if (rotation1_ == null) {
              rotation1_ = new global::BattleTech.DataObjects.NestedClass();
            }
            input.ReadMessage(rotation1_);
            break;
          }
          case 50: {
            EncounterObjectName1 = input.ReadString();
            break;
          }
          case 58: {
            // The setter rejects null, and ReadBytes returns an empty ByteString for a zero-length
            // field, so the property stays non-null.
            MachineBytes1 = input.ReadBytes();
            break;
          }
          case 66: {
            if (messageMemory1_ == null) {
              messageMemory1_ = new global::BattleTech.DataObjects.NestedClass();
            }
            input.ReadMessage(messageMemory1_);
            break;
          }
          case 72: {
            // ReadBool decodes a varint, and any non-zero value reads as true.
            SubscribedToSignals1 = input.ReadBool();
            break;
          }
          case 80: {
            SubscribedToMessages1 = input.ReadBool();
            break;
          }
          case 88: {
            SavedMessageMemory1 = input.ReadBool();
            break;
          }
          case 96: {
            BuiltItemRegistry1 = input.ReadBool();
            break;
          }
        }
      }
    }

  }

}

#endregion Designer generated code
