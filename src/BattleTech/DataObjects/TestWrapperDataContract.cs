/*
 * Wraps a single nested FlattenedArray message as field 1, with encoding, parsing, merging, deep
 * copying and equality. Unlike the scalar contracts, presence is tracked by null: null means
 * absent and is skipped by WriteTo, CalculateSize and GetHashCode. A present value is written as a
 * length-delimited nested message. Merging from another instance or from a stream merges into the
 * existing nested object instead of replacing it.
 */
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace BattleTech.DataObjects {
  public sealed class TestWrapperDataContract : pb::IMessage<TestWrapperDataContract>, pb::IDeepCloneable<TestWrapperDataContract> {
    private static readonly pb::MessageParser<TestWrapperDataContract> _parser = new pb::MessageParser<TestWrapperDataContract>(() => new TestWrapperDataContract());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<TestWrapperDataContract> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Found by position in the shared DataObjectsReflection descriptor; the index must follow
      // that descriptor's message order.
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[452]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public TestWrapperDataContract() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public TestWrapperDataContract(TestWrapperDataContract other) : this() {
      // Calls FlattenedArray.Clone rather than copying the reference; a null field stays null.
      ListData1 = other.listData1_ != null ? other.ListData1.Clone() : null;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public TestWrapperDataContract Clone() {
      return new TestWrapperDataContract(this);
    }

    /// <summary>Field number for the "ListData1" field.</summary>
    public const int ListData1FieldNumber = 1;
    private global::BattleTech.DataObjects.FlattenedArray listData1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.FlattenedArray ListData1 {
      get { return listData1_; }
      set {
        // There is no null check, unlike the string fields; assigning null clears the field.
        listData1_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as TestWrapperDataContract);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(TestWrapperDataContract other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // object.Equals handles null on either side and otherwise defers to FlattenedArray.Equals.
      if (!object.Equals(ListData1, other.ListData1)) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      if (listData1_ != null) hash ^= ListData1.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (listData1_ != null) {
        // Tag 10 is field 1 (1<<3) with wire type 2; WriteMessage prefixes the nested bytes with
        // their varint length.
        output.WriteRawTag(10);
        output.WriteMessage(ListData1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (listData1_ != null) {
        // ComputeMessageSize includes the length prefix, e.g. a nested message of 3 bytes costs 1
        // tag + 1 length + 3 = 5 bytes.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(ListData1);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(TestWrapperDataContract other) {
      if (other == null) {
        return;
      }
      if (other.listData1_ != null) {
        // Creates an empty target when absent so that other's nested fields merge into it, not
        // replace it.
        if (listData1_ == null) {
          listData1_ = new global::BattleTech.DataObjects.FlattenedArray();
        }
        ListData1.MergeFrom(other.ListData1);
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
            // When field 1 occurs more than once, each occurrence merges into the same instance
            // rather than the last one replacing the rest.
            if (listData1_ == null) {
              listData1_ = new global::BattleTech.DataObjects.FlattenedArray();
            }
            input.ReadMessage(listData1_);
            break;
          }
        }
      }
    }

  }

}
