/*
 * Holds four 32-bit integers, TestBoth1, TestNet1, TestSave1 and TestNullable1, as a protocol
 * buffer message with field numbers 1 to 4, and converts them to and from the binary wire format
 * with Google.Protobuf. Serialization uses CalculateSize to size the output and WriteTo to emit
 * the fields in field-number order, while Parser creates an empty instance and fills it through
 * MergeFrom(CodedInputStream). Each field is treated as absent when it is zero, so zeros are never
 * written, never hashed and never copied by MergeFrom, and a parsed message cannot tell a zero
 * from a missing field.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace BattleTech.DataObjects {

  #region Messages
  public sealed class SerializeDataDataContract : pb::IMessage<SerializeDataDataContract> {
    /// <summary>
    /// Each parse starts from a new empty instance made by this factory.
    /// </summary>
    private static readonly pb::MessageParser<SerializeDataDataContract> _parser = new pb::MessageParser<SerializeDataDataContract>(() => new SerializeDataDataContract());

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<SerializeDataDataContract> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Looked up by position in the shared reflection data, so the index must stay in step with
      // this message's place there.
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[491]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public SerializeDataDataContract() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public SerializeDataDataContract(SerializeDataDataContract other) : this() {
      // All four fields are ints, so the copy is complete and independent, which is what Clone
      // depends on.
      testBoth1_ = other.testBoth1_;
      testNet1_ = other.testNet1_;
      testSave1_ = other.testSave1_;
      testNullable1_ = other.testNullable1_;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public SerializeDataDataContract Clone() {
      return new SerializeDataDataContract(this);
    }

    /// <summary>Field number for the "TestBoth1" field.</summary>
    public const int TestBoth1FieldNumber = 1;
    private int testBoth1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int TestBoth1 {
      get { return testBoth1_; }
      set {
        testBoth1_ = value;
      }
    }

    /// <summary>Field number for the "TestNet1" field.</summary>
    public const int TestNet1FieldNumber = 2;
    private int testNet1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int TestNet1 {
      get { return testNet1_; }
      set {
        testNet1_ = value;
      }
    }

    /// <summary>Field number for the "TestSave1" field.</summary>
    public const int TestSave1FieldNumber = 3;
    private int testSave1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int TestSave1 {
      get { return testSave1_; }
      set {
        testSave1_ = value;
      }
    }

    /// <summary>Field number for the "TestNullable1" field.</summary>
    public const int TestNullable1FieldNumber = 4;
    private int testNullable1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int TestNullable1 {
      get { return testNullable1_; }
      set {
        testNullable1_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      // The as cast turns any other type into null, which the typed overload answers with false.
      return Equals(other as SerializeDataDataContract);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(SerializeDataDataContract other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // Fields are compared by value in declaration order, returning at the first difference.
      if (TestBoth1 != other.TestBoth1) return false;
      if (TestNet1 != other.TestNet1) return false;
      if (TestSave1 != other.TestSave1) return false;
      if (TestNullable1 != other.TestNullable1) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      // Each nonzero field is XORed into a seed of 1, and Int32.GetHashCode is the value itself,
      // so TestBoth1 = 4 and TestSave1 = 2 give 1 ^ 4 ^ 2 = 7.
      if (TestBoth1 != 0) hash ^= TestBoth1.GetHashCode();
      if (TestNet1 != 0) hash ^= TestNet1.GetHashCode();
      if (TestSave1 != 0) hash ^= TestSave1.GetHashCode();
      if (TestNullable1 != 0) hash ^= TestNullable1.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (TestBoth1 != 0) {
        // Each tag is the field number times eight with wire type 0 (varint), giving 8, 16, 24 and
        // 32 for fields 1 to 4, matching the cases in MergeFrom(CodedInputStream).
        output.WriteRawTag(8);
        output.WriteInt32(TestBoth1);
      }
      if (TestNet1 != 0) {
        output.WriteRawTag(16);
        output.WriteInt32(TestNet1);
      }
      if (TestSave1 != 0) {
        output.WriteRawTag(24);
        output.WriteInt32(TestSave1);
      }
      if (TestNullable1 != 0) {
        output.WriteRawTag(32);
        output.WriteInt32(TestNullable1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (TestBoth1 != 0) {
        // Every tag fits in one byte, hence the 1 +; for example TestNet1 = 150 adds 1 + 2 = 3
        // bytes, and any negative value adds 1 + 10.
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(TestBoth1);
      }
      if (TestNet1 != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(TestNet1);
      }
      if (TestSave1 != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(TestSave1);
      }
      if (TestNullable1 != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(TestNullable1);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(SerializeDataDataContract other) {
      if (other == null) {
        return;
      }
      // A zero in other is taken as unset, so it never overwrites a nonzero value here, while
      // nonzero values replace the current ones.
      if (other.TestBoth1 != 0) {
        TestBoth1 = other.TestBoth1;
      }
      if (other.TestNet1 != 0) {
        TestNet1 = other.TestNet1;
      }
      if (other.TestSave1 != 0) {
        TestSave1 = other.TestSave1;
      }
      if (other.TestNullable1 != 0) {
        TestNullable1 = other.TestNullable1;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // The loop runs until ReadTag returns 0 at the end of the input, and a field seen twice
      // keeps its last value.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Tags not listed below, including other wire types for these field numbers, are
            // skipped and their data is not kept.
            input.SkipLastField();
            break;
          case 8: {
            TestBoth1 = input.ReadInt32();
            break;
          }
          case 16: {
            TestNet1 = input.ReadInt32();
            break;
          }
          case 24: {
            TestSave1 = input.ReadInt32();
            break;
          }
          case 32: {
            TestNullable1 = input.ReadInt32();
            break;
          }
        }
      }
    }

  }

  #endregion

}

#endregion Designer generated code
