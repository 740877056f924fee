/*
 * Defines four Protocol Buffers message classes in BattleTech.DataObjects, each implementing
 * IMessage and IDeepCloneable for its own type: a container of two FlattenedArray and two
 * NestedClass sub-messages, a message with one string, a message with two strings, and a message
 * with two int32 and two string fields. Every class follows the same cycle. Parser builds an empty
 * instance and fills it through MergeFrom(CodedInputStream), and WriteTo emits the fields that
 * CalculateSize has already counted. Both skip null sub-messages, empty strings and zero integers,
 * so the two must stay in step. Equals, GetHashCode and the copy constructor cover that same field
 * set, and Descriptor resolves each class by its fixed position in DataObjectsReflection.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
#region Messages
namespace BattleTech.DataObjects {
  /// <summary>
  ///test class but one that references other classes.
  /// </summary>
  public sealed class TestReferencesContainerDataContract : pb::IMessage<TestReferencesContainerDataContract>, pb::IDeepCloneable<TestReferencesContainerDataContract> {
    /// <summary>
    /// One shared parser per class; its factory supplies a fresh empty instance that the parser
    /// then fills through MergeFrom(CodedInputStream).
    /// </summary>
    private static readonly pb::MessageParser<TestReferencesContainerDataContract> _parser = new pb::MessageParser<TestReferencesContainerDataContract>(() => new TestReferencesContainerDataContract());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<TestReferencesContainerDataContract> Parser { get { return _parser; } }

    /// <summary>
    /// Looks the schema up by position in DataObjectsReflection's message list, so the index must
    /// match where this message sits in the reflection data; 430, 431 and 432 for the classes below
    /// follow the same rule.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[429]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public TestReferencesContainerDataContract() {
    }

    /// <summary>
    /// Copies each sub-message that is present through its own Clone instead of assigning the
    /// reference, and leaves absent ones null, so editing the copy's sub-messages through their
    /// setters or MergeFrom does not reach the source.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public TestReferencesContainerDataContract(TestReferencesContainerDataContract other) : this() {
      ASimpleEnumList1 = other.aSimpleEnumList1_ != null ? other.ASimpleEnumList1.Clone() : null;
      ASimpleEnumArray1 = other.aSimpleEnumArray1_ != null ? other.ASimpleEnumArray1.Clone() : null;
      TestReference1 = other.testReference1_ != null ? other.TestReference1.Clone() : null;
      TestReferenceTwo1 = other.testReferenceTwo1_ != null ? other.TestReferenceTwo1.Clone() : null;
    }

    /// <summary>
    /// Delegates to the copy constructor, which is the only copying path used here.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public TestReferencesContainerDataContract Clone() {
      return new TestReferencesContainerDataContract(this);
    }

    /// <summary>Field number for the "aSimpleEnumList1" field.</summary>
    public const int ASimpleEnumList1FieldNumber = 1;
    /// <summary>
    /// Sub-message fields start as null, and null means absent: WriteTo, CalculateSize, GetHashCode
    /// and MergeFrom all test the backing field for null before touching it.
    /// </summary>
    private global::BattleTech.DataObjects.FlattenedArray aSimpleEnumList1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.ObsoleteAttribute]
    public global::BattleTech.DataObjects.FlattenedArray ASimpleEnumList1 {
      get { return aSimpleEnumList1_; }
      set {
        aSimpleEnumList1_ = value;
      }
    }

    /// <summary>Field number for the "aSimpleEnumArray1" field.</summary>
    public const int ASimpleEnumArray1FieldNumber = 2;
    private global::BattleTech.DataObjects.FlattenedArray aSimpleEnumArray1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.ObsoleteAttribute]
    public global::BattleTech.DataObjects.FlattenedArray ASimpleEnumArray1 {
      get { return aSimpleEnumArray1_; }
      set {
        aSimpleEnumArray1_ = value;
      }
    }

    /// <summary>Field number for the "testReference1" field.</summary>
    public const int TestReference1FieldNumber = 3;
    private global::BattleTech.DataObjects.NestedClass testReference1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.ObsoleteAttribute]
    public global::BattleTech.DataObjects.NestedClass TestReference1 {
      get { return testReference1_; }
      set {
        testReference1_ = value;
      }
    }

    /// <summary>Field number for the "testReferenceTwo1" field.</summary>
    public const int TestReferenceTwo1FieldNumber = 4;
    private global::BattleTech.DataObjects.NestedClass testReferenceTwo1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.ObsoleteAttribute]
    public global::BattleTech.DataObjects.NestedClass TestReferenceTwo1 {
      get { return testReferenceTwo1_; }
      set {
        testReferenceTwo1_ = value;
      }
    }

    /// <summary>
    /// A cast to this type gives null for any other type or for null, and the typed overload then
    /// returns false.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as TestReferencesContainerDataContract);
    }

    /// <summary>
    /// Fields are compared in field-number order and the method stops at the first difference;
    /// comparing an instance with itself short-circuits to true.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(TestReferencesContainerDataContract other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // object.Equals treats two nulls as equal and one null as unequal, and otherwise defers to
      // the sub-message's own Equals, so equality compares contents rather than references.
      if (!object.Equals(ASimpleEnumList1, other.ASimpleEnumList1)) return false;
      if (!object.Equals(ASimpleEnumArray1, other.ASimpleEnumArray1)) return false;
      if (!object.Equals(TestReference1, other.TestReference1)) return false;
      if (!object.Equals(TestReferenceTwo1, other.TestReferenceTwo1)) return false;
      return true;
    }

    /// <summary>
    /// Starts at 1 and XORs in the hash of each present field only, so two instances that Equals
    /// reports equal also get the same hash; an instance with every field absent hashes to 1.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      if (aSimpleEnumList1_ != null) hash ^= ASimpleEnumList1.GetHashCode();
      if (aSimpleEnumArray1_ != null) hash ^= ASimpleEnumArray1.GetHashCode();
      if (testReference1_ != null) hash ^= TestReference1.GetHashCode();
      if (testReferenceTwo1_ != null) hash ^= TestReferenceTwo1.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    /// <summary>
    /// Each tag byte is (field number &lt;&lt; 3) | wire type, with wire type 2 for
    /// length-delimited data: field 1 gives 10, field 2 gives 18, field 3 gives 26 and field 4
    /// gives 34. Fields go out in ascending number order, and each sub-message is written as a
    /// length prefix followed by its body.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // A null sub-message is skipped entirely, so an absent field costs no bytes and reads back
      // as null.
      if (aSimpleEnumList1_ != null) {
        output.WriteRawTag(10);
        output.WriteMessage(ASimpleEnumList1);
      }
      if (aSimpleEnumArray1_ != null) {
        output.WriteRawTag(18);
        output.WriteMessage(ASimpleEnumArray1);
      }
      if (testReference1_ != null) {
        output.WriteRawTag(26);
        output.WriteMessage(TestReference1);
      }
      if (testReferenceTwo1_ != null) {
        output.WriteRawTag(34);
        output.WriteMessage(TestReferenceTwo1);
      }
    }

    /// <summary>
    /// Must count exactly what WriteTo writes. The 1 is the tag byte, since every tag here is below
    /// 128 and fits in a single varint byte, and ComputeMessageSize includes the sub-message's
    /// length prefix.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (aSimpleEnumList1_ != null) {
        // For example, a sub-message whose body is 5 bytes adds 1 tag byte + 1 length byte + 5 =
        // 7.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(ASimpleEnumList1);
      }
      if (aSimpleEnumArray1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(ASimpleEnumArray1);
      }
      if (testReference1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(TestReference1);
      }
      if (testReferenceTwo1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(TestReferenceTwo1);
      }
      return size;
    }

    /// <summary>
    /// A null argument leaves this instance unchanged. Each sub-message present in the argument is
    /// merged into the matching one here rather than replacing it, so a value this instance already
    /// holds survives unless the argument overwrites it.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(TestReferencesContainerDataContract other) {
      if (other == null) {
        return;
      }
      if (other.aSimpleEnumList1_ != null) {
        // An empty target is created first so that the nested MergeFrom has something to merge
        // into.
        if (aSimpleEnumList1_ == null) {
          aSimpleEnumList1_ = new global::BattleTech.DataObjects.FlattenedArray();
        }
        ASimpleEnumList1.MergeFrom(other.ASimpleEnumList1);
      }
      if (other.aSimpleEnumArray1_ != null) {
        if (aSimpleEnumArray1_ == null) {
          aSimpleEnumArray1_ = new global::BattleTech.DataObjects.FlattenedArray();
        }
        ASimpleEnumArray1.MergeFrom(other.ASimpleEnumArray1);
      }
      if (other.testReference1_ != null) {
        if (testReference1_ == null) {
          testReference1_ = new global::BattleTech.DataObjects.NestedClass();
        }
        TestReference1.MergeFrom(other.TestReference1);
      }
      if (other.testReferenceTwo1_ != null) {
        if (testReferenceTwo1_ == null) {
          testReferenceTwo1_ = new global::BattleTech.DataObjects.NestedClass();
        }
        TestReferenceTwo1.MergeFrom(other.TestReferenceTwo1);
      }
    }

    /// <summary>
    /// Reads tags until ReadTag returns 0, which marks the end of the input or of the enclosing
    /// length-limited message.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          // Any tag not listed, including a known field number arriving with an unexpected wire
          // type, is skipped and not kept, so those bytes are not written back out by WriteTo.
          default:
            input.SkipLastField();
            break;
          case 10: {
            // If the same field appears more than once in the input, later occurrences merge into
            // the instance built by the first, because the existing object is reused rather than
            // replaced.
            if (aSimpleEnumList1_ == null) {
              aSimpleEnumList1_ = new global::BattleTech.DataObjects.FlattenedArray();
            }
            input.ReadMessage(aSimpleEnumList1_);
            break;
          }
          case 18: {
            if (aSimpleEnumArray1_ == null) {
              aSimpleEnumArray1_ = new global::BattleTech.DataObjects.FlattenedArray();
            }
            input.ReadMessage(aSimpleEnumArray1_);
            break;
          }
          case 26: {
            if (testReference1_ == null) {
              testReference1_ = new global::BattleTech.DataObjects.NestedClass();
            }
            input.ReadMessage(testReference1_);
            break;
          }
          case 34: {
            if (testReferenceTwo1_ == null) {
              testReferenceTwo1_ = new global::BattleTech.DataObjects.NestedClass();
            }
            input.ReadMessage(testReferenceTwo1_);
            break;
          }
        }
      }
    }
  }

  /// <summary>
  /// Message with a single string field, DATA1, as field 1; every member follows the same pattern
  /// as the container above, using string rules in place of sub-message rules.
  /// </summary>
  public sealed class AbstractClassWithDataDataContract : pb::IMessage<AbstractClassWithDataDataContract>, pb::IDeepCloneable<AbstractClassWithDataDataContract> {
    private static readonly pb::MessageParser<AbstractClassWithDataDataContract> _parser = new pb::MessageParser<AbstractClassWithDataDataContract>(() => new AbstractClassWithDataDataContract());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<AbstractClassWithDataDataContract> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[430]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public AbstractClassWithDataDataContract() {
    }

    /// <summary>
    /// Strings are immutable in .NET, so sharing the reference gives an independent copy.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public AbstractClassWithDataDataContract(AbstractClassWithDataDataContract other) : this() {
      dATA1_ = other.dATA1_;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public AbstractClassWithDataDataContract Clone() {
      return new AbstractClassWithDataDataContract(this);
    }

    /// <summary>Field number for the "DATA1" field.</summary>
    public const int DATA1FieldNumber = 1;
    /// <summary>
    /// Strings start as empty rather than null, and the setter rejects null, so the Length checks
    /// used elsewhere never meet a null value.
    /// </summary>
    private string dATA1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.ObsoleteAttribute]
    public string DATA1 {
      get { return dATA1_; }
      set {
        // ProtoPreconditions.CheckNotNull throws ArgumentNullException for null and otherwise
        // returns the value unchanged.
        dATA1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as AbstractClassWithDataDataContract);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(AbstractClassWithDataDataContract other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (DATA1 != other.DATA1) return false;
      return true;
    }

    /// <summary>
    /// An empty DATA1 contributes nothing, so a default instance hashes to 1, the same as any other
    /// message whose fields are all default.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      if (DATA1.Length != 0) hash ^= DATA1.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    /// <summary>
    /// Tag 10 is field 1 with wire type 2; an empty string is not written, and reading it back
    /// yields the default "" again.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (DATA1.Length != 0) {
        output.WriteRawTag(10);
        output.WriteString(DATA1);
      }
    }

    /// <summary>
    /// ComputeStringSize counts the length prefix plus the UTF-8 byte count; for "abc" that is 1 +
    /// 3 = 4, so the total is 5 with the tag byte.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (DATA1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(DATA1);
      }
      return size;
    }

    /// <summary>
    /// An empty string in the argument does not overwrite a value here, so merging can never clear
    /// DATA1 back to "".
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(AbstractClassWithDataDataContract other) {
      if (other == null) {
        return;
      }
      if (other.DATA1.Length != 0) {
        DATA1 = other.DATA1;
      }
    }

    /// <summary>
    /// Tag 10 reads the length-prefixed UTF-8 string through the property setter; if the field
    /// repeats, the last occurrence wins.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            input.SkipLastField();
            break;
          case 10: {
            DATA1 = input.ReadString();
            break;
          }
        }
      }
    }
  }

  /// <summary>
  /// Message with two string fields, MYOWNDATA1 and DATA1; it follows the same string rules as the
  /// message above.
  /// </summary>
  public sealed class ClassMadeFromAbstractClassDataContract : pb::IMessage<ClassMadeFromAbstractClassDataContract>, pb::IDeepCloneable<ClassMadeFromAbstractClassDataContract> {
    private static readonly pb::MessageParser<ClassMadeFromAbstractClassDataContract> _parser = new pb::MessageParser<ClassMadeFromAbstractClassDataContract>(() => new ClassMadeFromAbstractClassDataContract());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<ClassMadeFromAbstractClassDataContract> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[431]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ClassMadeFromAbstractClassDataContract() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ClassMadeFromAbstractClassDataContract(ClassMadeFromAbstractClassDataContract other) : this() {
      mYOWNDATA1_ = other.mYOWNDATA1_;
      dATA1_ = other.dATA1_;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ClassMadeFromAbstractClassDataContract Clone() {
      return new ClassMadeFromAbstractClassDataContract(this);
    }

    /// <summary>Field number for the "MYOWNDATA1" field.</summary>
    public const int MYOWNDATA1FieldNumber = 1;
    /// <summary>
    /// MYOWNDATA1 holds field number 1 and DATA1 holds field 2. Bytes written by
    /// AbstractClassWithDataDataContract, whose DATA1 is field 1, would therefore land in
    /// MYOWNDATA1 if parsed as this type.
    /// </summary>
    private string mYOWNDATA1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.ObsoleteAttribute]
    public string MYOWNDATA1 {
      get { return mYOWNDATA1_; }
      set {
        mYOWNDATA1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "DATA1" field.</summary>
    public const int DATA1FieldNumber = 2;
    private string dATA1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.ObsoleteAttribute]
    public string DATA1 {
      get { return dATA1_; }
      set {
        dATA1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as ClassMadeFromAbstractClassDataContract);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(ClassMadeFromAbstractClassDataContract other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (MYOWNDATA1 != other.MYOWNDATA1) return false;
      if (DATA1 != other.DATA1) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      if (MYOWNDATA1.Length != 0) hash ^= MYOWNDATA1.GetHashCode();
      if (DATA1.Length != 0) hash ^= DATA1.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    /// <summary>
    /// Tags 10 and 18 are fields 1 and 2 with wire type 2; each string is written only when
    /// non-empty, in field order.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (MYOWNDATA1.Length != 0) {
        output.WriteRawTag(10);
        output.WriteString(MYOWNDATA1);
      }
      if (DATA1.Length != 0) {
        output.WriteRawTag(18);
        output.WriteString(DATA1);
      }
    }

    /// <summary>
    /// For example, MYOWNDATA1 = "ab" and DATA1 = "" give 1 + (1 + 2) = 4 bytes; DATA1 adds nothing
    /// because WriteTo skips it too.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (MYOWNDATA1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(MYOWNDATA1);
      }
      if (DATA1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(DATA1);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(ClassMadeFromAbstractClassDataContract other) {
      if (other == null) {
        return;
      }
      if (other.MYOWNDATA1.Length != 0) {
        MYOWNDATA1 = other.MYOWNDATA1;
      }
      if (other.DATA1.Length != 0) {
        DATA1 = other.DATA1;
      }
    }

    /// <summary>
    /// Each tag assigns through the matching setter, so a repeated field keeps its last value;
    /// unknown tags are skipped.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            input.SkipLastField();
            break;
          case 10: {
            MYOWNDATA1 = input.ReadString();
            break;
          }
          case 18: {
            DATA1 = input.ReadString();
            break;
          }
        }
      }
    }
  }

  /// <summary>
  /// Message carrying two int32 fields, MessageIndex1 and CurrentPips1, and two string fields,
  /// ActingObjectGuid1 and AffectedObjectGuid1; unlike the classes above, its properties are not
  /// marked obsolete.
  /// </summary>
  public sealed class EvasiveChangedMessageDataContract : pb::IMessage<EvasiveChangedMessageDataContract>, pb::IDeepCloneable<EvasiveChangedMessageDataContract> {
    private static readonly pb::MessageParser<EvasiveChangedMessageDataContract> _parser = new pb::MessageParser<EvasiveChangedMessageDataContract>(() => new EvasiveChangedMessageDataContract());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<EvasiveChangedMessageDataContract> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[432]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public EvasiveChangedMessageDataContract() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public EvasiveChangedMessageDataContract(EvasiveChangedMessageDataContract other) : this() {
      // All four values are either value types or immutable strings, so plain assignment yields an
      // independent copy.
      messageIndex1_ = other.messageIndex1_;
      currentPips1_ = other.currentPips1_;
      actingObjectGuid1_ = other.actingObjectGuid1_;
      affectedObjectGuid1_ = other.affectedObjectGuid1_;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public EvasiveChangedMessageDataContract Clone() {
      return new EvasiveChangedMessageDataContract(this);
    }

    /// <summary>Field number for the "MessageIndex1" field.</summary>
    public const int MessageIndex1FieldNumber = 1;
    /// <summary>
    /// Integer fields default to 0, and 0 is treated as absent: it is not written, hashed or
    /// merged.
    /// </summary>
    private int messageIndex1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int MessageIndex1 {
      get { return messageIndex1_; }
      set {
        messageIndex1_ = value;
      }
    }

    /// <summary>Field number for the "CurrentPips1" field.</summary>
    public const int CurrentPips1FieldNumber = 2;
    private int currentPips1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CurrentPips1 {
      get { return currentPips1_; }
      set {
        currentPips1_ = value;
      }
    }

    /// <summary>Field number for the "ActingObjectGuid1" field.</summary>
    public const int ActingObjectGuid1FieldNumber = 3;
    private string actingObjectGuid1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string ActingObjectGuid1 {
      get { return actingObjectGuid1_; }
      set {
        actingObjectGuid1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "AffectedObjectGuid1" field.</summary>
    public const int AffectedObjectGuid1FieldNumber = 4;
    private string affectedObjectGuid1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string AffectedObjectGuid1 {
      get { return affectedObjectGuid1_; }
      set {
        affectedObjectGuid1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as EvasiveChangedMessageDataContract);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(EvasiveChangedMessageDataContract other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (MessageIndex1 != other.MessageIndex1) return false;
      if (CurrentPips1 != other.CurrentPips1) return false;
      if (ActingObjectGuid1 != other.ActingObjectGuid1) return false;
      if (AffectedObjectGuid1 != other.AffectedObjectGuid1) return false;
      return true;
    }

    /// <summary>
    /// Zero integers and empty strings are left out of the XOR, keeping the hash consistent with
    /// Equals and with what WriteTo sends.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      if (MessageIndex1 != 0) hash ^= MessageIndex1.GetHashCode();
      if (CurrentPips1 != 0) hash ^= CurrentPips1.GetHashCode();
      if (ActingObjectGuid1.Length != 0) hash ^= ActingObjectGuid1.GetHashCode();
      if (AffectedObjectGuid1.Length != 0) hash ^= AffectedObjectGuid1.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    /// <summary>
    /// Tags 8 and 16 are fields 1 and 2 with wire type 0, a varint; tags 26 and 34 are fields 3 and
    /// 4 as length-delimited strings.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (MessageIndex1 != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(MessageIndex1);
      }
      if (CurrentPips1 != 0) {
        output.WriteRawTag(16);
        output.WriteInt32(CurrentPips1);
      }
      if (ActingObjectGuid1.Length != 0) {
        output.WriteRawTag(26);
        output.WriteString(ActingObjectGuid1);
      }
      if (AffectedObjectGuid1.Length != 0) {
        output.WriteRawTag(34);
        output.WriteString(AffectedObjectGuid1);
      }
    }

    /// <summary>
    /// ComputeInt32Size follows the varint length, so MessageIndex1 = 300 costs 1 + 2 = 3 bytes. A
    /// negative value such as CurrentPips1 = -1 is sign-extended to 64 bits and costs 1 + 10 = 11
    /// bytes.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (MessageIndex1 != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(MessageIndex1);
      }
      if (CurrentPips1 != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(CurrentPips1);
      }
      if (ActingObjectGuid1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(ActingObjectGuid1);
      }
      if (AffectedObjectGuid1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(AffectedObjectGuid1);
      }
      return size;
    }

    /// <summary>
    /// Only non-zero integers and non-empty strings are taken from the argument, so merging cannot
    /// reset a field here to 0 or "".
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(EvasiveChangedMessageDataContract other) {
      if (other == null) {
        return;
      }
      if (other.MessageIndex1 != 0) {
        MessageIndex1 = other.MessageIndex1;
      }
      if (other.CurrentPips1 != 0) {
        CurrentPips1 = other.CurrentPips1;
      }
      if (other.ActingObjectGuid1.Length != 0) {
        ActingObjectGuid1 = other.ActingObjectGuid1;
      }
      if (other.AffectedObjectGuid1.Length != 0) {
        AffectedObjectGuid1 = other.AffectedObjectGuid1;
      }
    }

    /// <summary>
    /// Varint tags 8 and 16 read int32 values and tags 26 and 34 read strings; a repeated field
    /// keeps its last value, and unknown tags are skipped.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            input.SkipLastField();
            break;
          case 8: {
            MessageIndex1 = input.ReadInt32();
            break;
          }
          case 16: {
            CurrentPips1 = input.ReadInt32();
            break;
          }
          case 26: {
            ActingObjectGuid1 = input.ReadString();
            break;
          }
          case 34: {
            AffectedObjectGuid1 = input.ReadString();
            break;
          }
        }
      }
    }
  }
}

#endregion Messages

#endregion Designer generated code
