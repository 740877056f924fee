/*
 * Holds the settings and state of one smart-trigger response as a protobuf message with nine
 * fields. These are three flags, one string and five sub-messages: an input message, a conditional
 * box, a transmission list, a result list and a message memory. The class parses, serializes,
 * clones, merges and compares these. Bools are written only when true, the string only when
 * non-empty and sub-messages only when non-null. WriteTo, CalculateSize and the stream MergeFrom
 * have to agree on each field's tag byte.
 */
using System;

using pb = global::Google.Protobuf;

namespace BattleTech.DataObjects {
  public sealed class SmartTriggerResponseDataContract : pb::IMessage<SmartTriggerResponseDataContract> {
    /// <summary>
    /// Shared parser whose factory hands each parse a fresh empty instance.
    /// </summary>
    private static readonly pb::MessageParser<SmartTriggerResponseDataContract> _parser = new pb::MessageParser<SmartTriggerResponseDataContract>(() => new SmartTriggerResponseDataContract());
    /// <summary>
    /// The tags below are (number &lt;&lt; 3) | wire type, written as literals, so a renumbered
    /// field needs its tags changed in WriteTo and MergeFrom too.
    /// </summary>
    public const int OnlyTriggerOnce1FieldNumber = 1;
    private bool onlyTriggerOnce1_;
    public const int Triggered1FieldNumber = 2;
    private bool triggered1_;
    public const int InputMessage1FieldNumber = 3;
    private EnumMember inputMessage1_;
    public const int Conditionalbox1FieldNumber = 4;
    private NestedClass conditionalbox1_;
    public const int TransmissionList1FieldNumber = 5;
    private NestedClass transmissionList1_;
    public const int ResultList1FieldNumber = 6;
    private NestedClass resultList1_;
    public const int DesignName1FieldNumber = 7;
    /// <summary>
    /// Empty rather than null by default, so the Length checks below need no null test.
    /// </summary>
    private string designName1_ = "";
    public const int DesignExpand1FieldNumber = 8;
    private bool designExpand1_;
    public const int MessageMemory1FieldNumber = 9;
    private NestedClass messageMemory1_;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<SmartTriggerResponseDataContract> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::Reflection.MessageDescriptor Descriptor {
      // Index into the shared descriptor's MessageTypes list; it must match that list's order.
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[50]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pb::Reflection.MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public SmartTriggerResponseDataContract() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public SmartTriggerResponseDataContract(SmartTriggerResponseDataContract other) : this() {
      // Flags and the string are copied directly; each sub-message is cloned so the copy owns
      // separate objects.
      onlyTriggerOnce1_ = other.onlyTriggerOnce1_;
      triggered1_ = other.triggered1_;
      InputMessage1 = other.inputMessage1_ != null ? other.InputMessage1.Clone() : null;
      Conditionalbox1 = other.conditionalbox1_ != null ? other.Conditionalbox1.Clone() : null;
      TransmissionList1 = other.transmissionList1_ != null ? other.TransmissionList1.Clone() : null;
      ResultList1 = other.resultList1_ != null ? other.ResultList1.Clone() : null;
      designName1_ = other.designName1_;
      designExpand1_ = other.designExpand1_;
      MessageMemory1 = other.messageMemory1_ != null ? other.MessageMemory1.Clone() : null;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public SmartTriggerResponseDataContract Clone() {
      return new SmartTriggerResponseDataContract(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool OnlyTriggerOnce1 {
      get { return onlyTriggerOnce1_; }
      set {
        onlyTriggerOnce1_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Triggered1 {
      get { return triggered1_; }
      set {
        triggered1_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public EnumMember InputMessage1 {
      get { return inputMessage1_; }
      set {
        inputMessage1_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public NestedClass Conditionalbox1 {
      get { return conditionalbox1_; }
      set {
        conditionalbox1_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public NestedClass TransmissionList1 {
      get { return transmissionList1_; }
      set {
        transmissionList1_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public NestedClass ResultList1 {
      get { return resultList1_; }
      set {
        resultList1_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string DesignName1 {
      get { return designName1_; }
      set {
        // CheckNotNull throws ArgumentNullException on null, so the empty string stays the only
        // unset value.
        designName1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool DesignExpand1 {
      get { return designExpand1_; }
      set {
        designExpand1_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public NestedClass MessageMemory1 {
      get { return messageMemory1_; }
      set {
        messageMemory1_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as SmartTriggerResponseDataContract);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(SmartTriggerResponseDataContract other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // Every field takes part; sub-messages compare by value, with two nulls counting as equal.
      if (OnlyTriggerOnce1 != other.OnlyTriggerOnce1) return false;
      if (Triggered1 != other.Triggered1) return false;
      if (!object.Equals(InputMessage1, other.InputMessage1)) return false;
      if (!object.Equals(Conditionalbox1, other.Conditionalbox1)) return false;
      if (!object.Equals(TransmissionList1, other.TransmissionList1)) return false;
      if (!object.Equals(ResultList1, other.ResultList1)) return false;
      if (DesignName1 != other.DesignName1) return false;
      if (DesignExpand1 != other.DesignExpand1) return false;
      if (!object.Equals(MessageMemory1, other.MessageMemory1)) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      // XOR of the non-default fields' hashes, seeded with 1; true hashes to 1, so an instance
      // with only Triggered1 set hashes to 1 ^ 1 = 0, and one with OnlyTriggerOnce1 and Triggered1
      // both set hashes to 1 ^ 1 ^ 1 = 1.
      int hash = 1;
      if (OnlyTriggerOnce1 != false) hash ^= OnlyTriggerOnce1.GetHashCode();
      if (Triggered1 != false) hash ^= Triggered1.GetHashCode();
      if (inputMessage1_ != null) hash ^= InputMessage1.GetHashCode();
      if (conditionalbox1_ != null) hash ^= Conditionalbox1.GetHashCode();
      if (transmissionList1_ != null) hash ^= TransmissionList1.GetHashCode();
      if (resultList1_ != null) hash ^= ResultList1.GetHashCode();
      if (DesignName1.Length != 0) hash ^= DesignName1.GetHashCode();
      if (DesignExpand1 != false) hash ^= DesignExpand1.GetHashCode();
      if (messageMemory1_ != null) hash ^= MessageMemory1.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (OnlyTriggerOnce1 != false) {
        // Tag 8 is field 1 as a varint, (1 << 3) | 0; Triggered1 uses 16 and DesignExpand1 uses 64
        // in the same way.
        output.WriteRawTag(8);
        output.WriteBool(OnlyTriggerOnce1);
      }
      if (Triggered1 != false) {
        output.WriteRawTag(16);
        output.WriteBool(Triggered1);
      }
      if (inputMessage1_ != null) {
        // Tag 26 is field 3, length-delimited, (3 << 3) | 2; the other sub-messages use 34, 42, 50
        // and 74 for fields 4, 5, 6 and 9.
        output.WriteRawTag(26);
        output.WriteMessage(InputMessage1);
      }
      if (conditionalbox1_ != null) {
        output.WriteRawTag(34);
        output.WriteMessage(Conditionalbox1);
      }
      if (transmissionList1_ != null) {
        output.WriteRawTag(42);
        output.WriteMessage(TransmissionList1);
      }
      if (resultList1_ != null) {
        output.WriteRawTag(50);
        output.WriteMessage(ResultList1);
      }
      if (DesignName1.Length != 0) {
        // Tag 58 is field 7, length-delimited; WriteString puts the UTF-8 byte length before the
        // bytes.
        output.WriteRawTag(58);
        output.WriteString(DesignName1);
      }
      if (DesignExpand1 != false) {
        output.WriteRawTag(64);
        output.WriteBool(DesignExpand1);
      }
      if (messageMemory1_ != null) {
        output.WriteRawTag(74);
        output.WriteMessage(MessageMemory1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (OnlyTriggerOnce1 != false) {
        // One tag byte plus one byte for a true bool varint.
        size += 1 + 1;
      }
      if (Triggered1 != false) {
        size += 1 + 1;
      }
      if (inputMessage1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(InputMessage1);
      }
      if (conditionalbox1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Conditionalbox1);
      }
      if (transmissionList1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(TransmissionList1);
      }
      if (resultList1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(ResultList1);
      }
      if (DesignName1.Length != 0) {
        // One tag byte plus the length prefix and the UTF-8 bytes of the name.
        size += 1 + pb::CodedOutputStream.ComputeStringSize(DesignName1);
      }
      if (DesignExpand1 != false) {
        size += 1 + 1;
      }
      if (messageMemory1_ != null) {
        // Fields up to 9 all have tags below 128, so each needs one tag byte; a field number of 16
        // or more would need two.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(MessageMemory1);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(SmartTriggerResponseDataContract other) {
      if (other == null) {
        return;
      }
      // A merge only carries true flags over, so it can set a flag but never clear one; the same
      // holds for DesignExpand1.
      if (other.OnlyTriggerOnce1 != false) {
        OnlyTriggerOnce1 = other.OnlyTriggerOnce1;
      }
      if (other.Triggered1 != false) {
        Triggered1 = other.Triggered1;
      }
      if (other.inputMessage1_ != null) {
        // Creates the sub-message when absent and then merges other's into it, keeping any fields
        // that other leaves unset.
        if (inputMessage1_ == null) {
          inputMessage1_ = new global::BattleTech.DataObjects.EnumMember();
        }
        InputMessage1.MergeFrom(other.InputMessage1);
      }
      if (other.conditionalbox1_ != null) {
        if (conditionalbox1_ == null) {
          conditionalbox1_ = new global::BattleTech.DataObjects.NestedClass();
        }
        Conditionalbox1.MergeFrom(other.Conditionalbox1);
      }
      if (other.transmissionList1_ != null) {
        if (transmissionList1_ == null) {
          transmissionList1_ = new global::BattleTech.DataObjects.NestedClass();
        }
        TransmissionList1.MergeFrom(other.TransmissionList1);
      }
      if (other.resultList1_ != null) {
        if (resultList1_ == null) {
          resultList1_ = new global::BattleTech.DataObjects.NestedClass();
        }
        ResultList1.MergeFrom(other.ResultList1);
      }
      if (other.DesignName1.Length != 0) {
        // A non-empty name from other replaces this one; an empty one leaves it unchanged.
        DesignName1 = other.DesignName1;
      }
      if (other.DesignExpand1 != false) {
        DesignExpand1 = other.DesignExpand1;
      }
      if (other.messageMemory1_ != null) {
        if (messageMemory1_ == null) {
          messageMemory1_ = new global::BattleTech.DataObjects.NestedClass();
        }
        MessageMemory1.MergeFrom(other.MessageMemory1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // ReadTag returns 0 at end of input; repeated scalar fields keep the last value, and
      // repeated sub-messages merge together.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Unknown tags are skipped and not stored, so they are lost on re-write.
            input.SkipLastField();
            break;
          case 8: {
            // Going through the property setter is the same as setting the field, since these
            // setters only assign.
            OnlyTriggerOnce1 = input.ReadBool();
            break;
          }
          case 16: {
            Triggered1 = input.ReadBool();
            break;
          }
          case 26: {
            if (inputMessage1_ == null) {
              inputMessage1_ = new global::BattleTech.DataObjects.EnumMember();
            }
            input.ReadMessage(inputMessage1_);
            break;
          }
          case 34: {
            if (conditionalbox1_ == null) {
              conditionalbox1_ = new global::BattleTech.DataObjects.NestedClass();
            }
            input.ReadMessage(conditionalbox1_);
            break;
          }
          case 42: {
            if (transmissionList1_ == null) {
              transmissionList1_ = new global::BattleTech.DataObjects.NestedClass();
            }
            input.ReadMessage(transmissionList1_);
            break;
          }
          case 50: {
            if (resultList1_ == null) {
              resultList1_ = new global::BattleTech.DataObjects.NestedClass();
            }
            input.ReadMessage(resultList1_);
            break;
          }
          case 58: {
            // A string on the wire is never null, so the CheckNotNull in the setter always passes
            // here.
            DesignName1 = input.ReadString();
            break;
          }
          case 64: {
            DesignExpand1 = input.ReadBool();
            break;
          }
          case 74: {
            if (messageMemory1_ == null) {
              messageMemory1_ = new global::BattleTech.DataObjects.NestedClass();
            }
            input.ReadMessage(messageMemory1_);
            break;
          }
        }
      }
    }

  }
}
