/*
 * Wraps a single nested FlattenedArray, field number 1, in a protobuf message with the copy,
 * equality, hashing, sizing, writing and reading members that Google.Protobuf calls through
 * IMessage. A null reference means the field is absent: it is skipped when writing and sizing, and
 * it contributes nothing to the hash. Parsing goes through the static Parser, which fills a new
 * instance with MergeFrom(CodedInputStream).
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace BattleTech.DataObjects {

  #region Messages
  public sealed class StatHistoryDataContract : pb::IMessage<StatHistoryDataContract> {
    /// <summary>
    /// Shared parser; its factory makes the empty instance each parse fills.
    /// </summary>
    private static readonly pb::MessageParser<StatHistoryDataContract> _parser = new pb::MessageParser<StatHistoryDataContract>(() => new StatHistoryDataContract());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<StatHistoryDataContract> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Looks up this message's descriptor by position in the reflection class's message type
      // list. That position must name this type, or reflection sees the wrong fields.
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[700]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public StatHistoryDataContract() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public StatHistoryDataContract(StatHistoryDataContract other) : this() {
      // The nested array is taken from FlattenedArray.Clone rather than by sharing the reference.
      // A null source stays null.
      HistoryList1 = other.historyList1_ != null ? other.HistoryList1.Clone() : null;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public StatHistoryDataContract Clone() {
      return new StatHistoryDataContract(this);
    }

    /// <summary>Field number for the "history_list_1" field.</summary>
    public const int HistoryList1FieldNumber = 1;
    /// <summary>
    /// Null means absent. Any non-null instance, even one with no contents, is written with its tag
    /// and length prefix.
    /// </summary>
    private global::BattleTech.DataObjects.FlattenedArray historyList1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.FlattenedArray HistoryList1 {
      get { return historyList1_; }
      set {
        historyList1_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as StatHistoryDataContract);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(StatHistoryDataContract other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // object.Equals makes two nulls equal and a null against a non-null unequal. Otherwise the
      // comparison is FlattenedArray's own Equals.
      if (!object.Equals(HistoryList1, other.HistoryList1)) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      // A null field leaves the hash at 1, which matches Equals treating two empty wrappers as
      // equal.
      if (historyList1_ != null) hash ^= HistoryList1.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (historyList1_ != null) {
        // Tag 10 is (1 << 3) | 2, meaning field 1 is length-delimited. WriteMessage emits the
        // nested size and then its bytes.
        output.WriteRawTag(10);
        output.WriteMessage(HistoryList1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (historyList1_ != null) {
        // One tag byte plus ComputeMessageSize, which is the nested size plus the varint that
        // encodes it.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(HistoryList1);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(StatHistoryDataContract other) {
      if (other == null) {
        return;
      }
      // A missing array is created empty and then merged into, so this instance keeps its own
      // object rather than taking other's reference.
      if (other.historyList1_ != null) {
        if (historyList1_ == null) {
          historyList1_ = new global::BattleTech.DataObjects.FlattenedArray();
        }
        HistoryList1.MergeFrom(other.HistoryList1);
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
            // The existing array is reused, so if field 1 appears more than once, the occurrences
            // merge instead of the last one replacing the rest.
            if (historyList1_ == null) {
              historyList1_ = new global::BattleTech.DataObjects.FlattenedArray();
            }
            input.ReadMessage(historyList1_);
            break;
          }
        }
      }
    }

  }

  #endregion

}

#endregion Designer generated code
