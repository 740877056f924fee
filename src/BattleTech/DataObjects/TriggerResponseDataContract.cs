/*
 * Holds one wire message with five fields and implements its copying, equality, serialization,
 * parsing and merging. Fields 1, 2 and 5 are nested NestedClass messages, field 3 is a string and
 * field 4 is a bool. Every operation treats a field at its default (null message, empty string,
 * false) as absent: WriteTo and CalculateSize skip it, GetHashCode leaves it out and
 * MergeFrom(other) never copies it. WriteTo and CalculateSize must agree field by field, because a
 * nested message is written after a length prefix that is computed from its size.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbr = global::Google.Protobuf.Reflection;
namespace BattleTech.DataObjects {

  public sealed class TriggerResponseDataContract : pb::IMessage<TriggerResponseDataContract>, pb::IMessage, global::System.IEquatable<TriggerResponseDataContract>, pb::IDeepCloneable<TriggerResponseDataContract> {
    /// <summary>
    /// A static parser that builds empty instances, which MergeFrom(CodedInputStream) then fills.
    /// </summary>
    private static readonly pb::MessageParser<TriggerResponseDataContract> _parser = new pb::MessageParser<TriggerResponseDataContract>(() => new TriggerResponseDataContract());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<TriggerResponseDataContract> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Entry 56 of the shared descriptor's message list; the index is positional within that
      // list.
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[56]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public TriggerResponseDataContract() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public TriggerResponseDataContract(TriggerResponseDataContract other) : this() {
      // Each nested message that is not null is copied with its own Clone rather than by sharing
      // the reference, and null stays null.
      TransmissionList1 = other.transmissionList1_ != null ? other.TransmissionList1.Clone() : null;
      ResultList1 = other.resultList1_ != null ? other.ResultList1.Clone() : null;
      // Assigns the backing field directly: other's string already passed the setter's null check,
      // and strings are immutable, so sharing the reference is harmless.
      designName1_ = other.designName1_;
      designExpand1_ = other.designExpand1_;
      MessageMemory1 = other.messageMemory1_ != null ? other.MessageMemory1.Clone() : null;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public TriggerResponseDataContract Clone() {
      return new TriggerResponseDataContract(this);
    }

    /// <summary>
    /// Field 1 with wire type 2 (length-delimited) gives the tag (1 &lt;&lt; 3) | 2 = 10, which
    /// WriteTo writes and MergeFrom matches.
    /// </summary>
    public const int TransmissionList1FieldNumber = 1;
    private NestedClass transmissionList1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public NestedClass TransmissionList1 {
      get { return transmissionList1_; }
      set {
        transmissionList1_ = value;
      }
    }

    public const int ResultList1FieldNumber = 2;
    private NestedClass resultList1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public NestedClass ResultList1 {
      get { return resultList1_; }
      set {
        resultList1_ = value;
      }
    }

    public const int DesignName1FieldNumber = 3;
    /// <summary>
    /// Starts as the empty string rather than null, so the Length checks in the other methods never
    /// meet null.
    /// </summary>
    private string designName1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string DesignName1 {
      get { return designName1_; }
      set {
        // CheckNotNull throws ArgumentNullException on null, which keeps designName1_ non-null;
        // set it to an empty string to clear it.
        designName1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>
    /// Field 4 is a varint, so its tag is (4 &lt;&lt; 3) | 0 = 32.
    /// </summary>
    public const int DesignExpand1FieldNumber = 4;
    private bool designExpand1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool DesignExpand1 {
      get { return designExpand1_; }
      set {
        designExpand1_ = value;
      }
    }

    public const int MessageMemory1FieldNumber = 5;
    private NestedClass messageMemory1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public NestedClass MessageMemory1 {
      get { return messageMemory1_; }
      set {
        messageMemory1_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as TriggerResponseDataContract);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(TriggerResponseDataContract other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // object.Equals copes with null on either side and otherwise defers to NestedClass.Equals;
      // the string below is compared by value.
      if (!object.Equals(TransmissionList1, other.TransmissionList1)) return false;
      if (!object.Equals(ResultList1, other.ResultList1)) return false;
      if (DesignName1 != other.DesignName1) return false;
      if (DesignExpand1 != other.DesignExpand1) return false;
      if (!object.Equals(MessageMemory1, other.MessageMemory1)) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      // XORs the hashes of non-default fields into a start value of 1, so an all-default instance
      // hashes to 1, and instances equal under Equals produce the same terms.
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
      // Fields are written in field-number order, and each tag fits in one byte because every
      // field number is below 16.
      if (transmissionList1_ != null) {
        output.WriteRawTag(10);
        output.WriteMessage(TransmissionList1);
      }
      if (resultList1_ != null) {
        output.WriteRawTag(18);
        output.WriteMessage(ResultList1);
      }
      if (DesignName1.Length != 0) {
        output.WriteRawTag(26);
        output.WriteString(DesignName1);
      }
      if (DesignExpand1 != false) {
        output.WriteRawTag(32);
        output.WriteBool(DesignExpand1);
      }
      if (messageMemory1_ != null) {
        output.WriteRawTag(42);
        output.WriteMessage(MessageMemory1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (transmissionList1_ != null) {
        // The 1 is the tag byte; ComputeMessageSize adds the nested message's length prefix to its
        // body size.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(TransmissionList1);
      }
      if (resultList1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(ResultList1);
      }
      if (DesignName1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(DesignName1);
      }
      if (DesignExpand1 != false) {
        // One tag byte plus one byte for the bool varint, which is 1 whenever this branch runs.
        size += 1 + 1;
      }
      if (messageMemory1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(MessageMemory1);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(TriggerResponseDataContract other) {
      // A null source is a no-op rather than an error.
      if (other == null) {
        return;
      }
      if (other.transmissionList1_ != null) {
        // Nested messages merge recursively: a missing target is first created empty, so fields
        // already set here survive unless other sets them.
        if (transmissionList1_ == null) {
          transmissionList1_ = new NestedClass();
        }
        TransmissionList1.MergeFrom(other.TransmissionList1);
      }
      if (other.resultList1_ != null) {
        if (resultList1_ == null) {
          resultList1_ = new NestedClass();
        }
        ResultList1.MergeFrom(other.ResultList1);
      }
      // Scalars overwrite only when other holds a non-default value, so an empty string or false
      // in other never clears this instance's value.
      if (other.DesignName1.Length != 0) {
        DesignName1 = other.DesignName1;
      }
      if (other.DesignExpand1 != false) {
        DesignExpand1 = other.DesignExpand1;
      }
      if (other.messageMemory1_ != null) {
        if (messageMemory1_ == null) {
          messageMemory1_ = new NestedClass();
        }
        MessageMemory1.MergeFrom(other.MessageMemory1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // Loops until ReadTag returns 0 at end of input; unknown tags are skipped and not retained,
      // so serializing again drops them.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            input.SkipLastField();
            break;
          // A repeated field-1 tag merges into the existing instance rather than replacing it, so
          // two field-1 chunks combine; the string and bool cases below keep only the last value
          // read.
          case 10: {
            if (transmissionList1_ == null) {
              transmissionList1_ = new NestedClass();
            }
            input.ReadMessage(transmissionList1_);
            break;
          }
          case 18: {
            if (resultList1_ == null) {
              resultList1_ = new NestedClass();
            }
            input.ReadMessage(resultList1_);
            break;
          }
          case 26: {
            // Goes through the setter, so the string read from the stream also passes the null
            // check.
            DesignName1 = input.ReadString();
            break;
          }
          case 32: {
            DesignExpand1 = input.ReadBool();
            break;
          }
          case 42: {
            if (messageMemory1_ == null) {
              messageMemory1_ = new NestedClass();
            }
            input.ReadMessage(messageMemory1_);
            break;
          }
        }
      }
    }

  }
}

#endregion Designer generated code
