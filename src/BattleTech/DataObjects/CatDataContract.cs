/*
 * Holds a Protocol Buffers message with 46 fields: scalars, strings, byte strings, nested
 * FlattenedArray and NestedClass messages, and three string-keyed maps. It follows the proto3 rule
 * that a field equal to its default (zero, false, empty, or null for messages) is not written.
 * Data comes in through the copy constructor, the property setters, MergeFrom from another
 * instance, or MergeFrom from a CodedInputStream. It goes out through WriteTo, and CalculateSize
 * predicts the exact byte count WriteTo will emit. The static Parser makes empty instances and
 * fills them through the stream MergeFrom. Equals, GetHashCode, WriteTo, CalculateSize and both
 * MergeFrom overloads each walk every field, so adding or changing a field means updating all of
 * them with matching tags, sizes and default tests.
 */
using System;
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
#region Designer generated code
namespace BattleTech.DataObjects {
  /// <summary>
  /// Implementing IMessage&lt;CatDataContract&gt; lets the protobuf runtime parse, merge, clone,
  /// compare, size and write this type through the interface. Being sealed, no subclass can add
  /// state that Equals, GetHashCode or the serialisation walk would miss.
  /// </summary>
  public sealed class CatDataContract : pb::IMessage<CatDataContract> {
    /// <summary>Field number for the "test_string_field_1" field.</summary>
    public const int TestStringField1FieldNumber = 1;
    /// <summary>Field number for the "test_integer_field_1" field.</summary>
    public const int TestIntegerField1FieldNumber = 2;
    /// <summary>
    /// Backing value for field 2. Zero is the default, so a stored 0 is not written, not hashed,
    /// and is not copied over a non-zero value by MergeFrom.
    /// </summary>
    private int testIntegerField1_;
    /// <summary>Field number for the "test_long_field_1" field.</summary>
    public const int TestLongField1FieldNumber = 3;
    /// <summary>
    /// Backing value for field 3. It is encoded as a signed varint, so a negative value takes ten
    /// bytes on the wire.
    /// </summary>
    private long testLongField1_;
    /// <summary>Field number for the "test_u_long_field_1" field.</summary>
    public const int TestULongField1FieldNumber = 4;
    /// <summary>
    /// Backing value for field 4. Its unsigned varint takes one byte for 1 to 127 and ten bytes for
    /// the largest values.
    /// </summary>
    private ulong testULongField1_;
    /// <summary>Field number for the "test_u_int_field_1" field.</summary>
    public const int TestUIntField1FieldNumber = 5;
    /// <summary>
    /// Backing value for field 5. It is skipped everywhere when 0.
    /// </summary>
    private uint testUIntField1_;
    /// <summary>Field number for the "test_boolean_field_1" field.</summary>
    public const int TestBooleanField1FieldNumber = 6;
    /// <summary>
    /// Backing value for field 6. Only true is written, as a one-byte varint after a one-byte tag.
    /// </summary>
    private bool testBooleanField1_;
    /// <summary>Field number for the "test_byte_field_1" field.</summary>
    public const int TestByteField1FieldNumber = 7;
    /// <summary>Field number for the "test_byte_array_field_1" field.</summary>
    public const int TestByteArrayField1FieldNumber = 8;
    /// <summary>Field number for the "test_mixed_array_field_1" field.</summary>
    public const int TestMixedArrayField1FieldNumber = 9;
    /// <summary>
    /// Null here means the field is absent. WriteTo, CalculateSize and GetHashCode skip it, and the
    /// merge code creates an empty FlattenedArray only when a source holds one.
    /// </summary>
    private FlattenedArray testMixedArrayField1_;
    /// <summary>Field number for the "test_string_array_field_1" field.</summary>
    public const int TestStringArrayField1FieldNumber = 10;
    /// <summary>
    /// Same absent-when-null rule as the other FlattenedArray fields. It is written with tag 82,
    /// which is field 10 as a length-delimited value.
    /// </summary>
    private FlattenedArray testStringArrayField1_;
    /// <summary>Field number for the "test_float_field_1" field.</summary>
    public const int TestFloatField1FieldNumber = 11;
    /// <summary>
    /// Backing value for field 11. It is written as a fixed four-byte value, so its size does not
    /// depend on its magnitude.
    /// </summary>
    private float testFloatField1_;
    /// <summary>Field number for the "test_double_field_1" field.</summary>
    public const int TestDoubleField1FieldNumber = 12;
    /// <summary>
    /// Backing value for field 12. It is written as a fixed eight-byte value.
    /// </summary>
    private double testDoubleField1_;
    /// <summary>Field number for the "test_dictionary_field_1" field.</summary>
    public const int TestDictionaryField1FieldNumber = 13;
    /// <summary>Field number for the "test_list_field_1" field.</summary>
    public const int TestListField1FieldNumber = 14;
    /// <summary>
    /// Null means absent. When present it is written under tag 114, which is 14 * 8 + 2.
    /// </summary>
    private FlattenedArray testListField1_;
    /// <summary>Field number for the "test_kitten_field_1" field.</summary>
    public const int TestKittenField1FieldNumber = 15;
    /// <summary>
    /// Nested NestedClass message for field 15. Null means absent, and a non-null but empty
    /// instance is still written as a zero-length message.
    /// </summary>
    private NestedClass testKittenField1_;
    /// <summary>Field number for the "test_network_target_field_1" field.</summary>
    public const int TestNetworkTargetField1FieldNumber = 16;
    /// <summary>Field number for the "test_multidimensional_array_field_1" field.</summary>
    public const int TestMultidimensionalArrayField1FieldNumber = 17;
    /// <summary>
    /// Null means absent. This is the first FlattenedArray field whose tag needs two bytes, 138
    /// then 1.
    /// </summary>
    private FlattenedArray testMultidimensionalArrayField1_;
    /// <summary>Field number for the "test_private_field_1" field.</summary>
    public const int TestPrivateField1FieldNumber = 18;
    /// <summary>Field number for the "test_vector_field_1" field.</summary>
    public const int TestVectorField1FieldNumber = 19;
    /// <summary>
    /// NestedClass message for field 19. It follows the same null-means-absent rule.
    /// </summary>
    private NestedClass testVectorField1_;
    /// <summary>Field number for the "pettable_kitty_1" field.</summary>
    public const int PettableKitty1FieldNumber = 20;
    /// <summary>
    /// NestedClass message for field 20. It is merged, not replaced, when the same field arrives
    /// again.
    /// </summary>
    private NestedClass pettableKitty1_;
    /// <summary>Field number for the "nested_dictionary_list_1" field.</summary>
    public const int NestedDictionaryList1FieldNumber = 21;
    /// <summary>Field number for the "name_1" field.</summary>
    public const int Name1FieldNumber = 22;
    /// <summary>Field number for the "generic_cat_1" field.</summary>
    public const int GenericCat1FieldNumber = 23;
    /// <summary>
    /// NestedClass message for field 23.
    /// </summary>
    private NestedClass genericCat1_;
    /// <summary>Field number for the "test_string_1" field.</summary>
    public const int TestString1FieldNumber = 24;
    /// <summary>Field number for the "test_integer_1" field.</summary>
    public const int TestInteger1FieldNumber = 25;
    /// <summary>
    /// Backing value for field 25. From field 16 upward every tag costs two bytes, so each present
    /// value here adds 2 plus its varint size.
    /// </summary>
    private int testInteger1_;
    /// <summary>Field number for the "test_long_1" field.</summary>
    public const int TestLong1FieldNumber = 26;
    /// <summary>
    /// Backing value for field 26. A negative value is a ten-byte varint plus two tag bytes.
    /// </summary>
    private long testLong1_;
    /// <summary>Field number for the "test_u_long_1" field.</summary>
    public const int TestULong1FieldNumber = 27;
    /// <summary>
    /// Backing value for field 27.
    /// </summary>
    private ulong testULong1_;
    /// <summary>Field number for the "test_u_int_1" field.</summary>
    public const int TestUInt1FieldNumber = 28;
    /// <summary>
    /// Backing value for field 28.
    /// </summary>
    private uint testUInt1_;
    /// <summary>Field number for the "test_boolean_1" field.</summary>
    public const int TestBoolean1FieldNumber = 29;
    /// <summary>
    /// Backing value for field 29. When true it costs three bytes: two for the tag and one for the
    /// value.
    /// </summary>
    private bool testBoolean1_;
    /// <summary>Field number for the "test_byte_1" field.</summary>
    public const int TestByte1FieldNumber = 30;
    /// <summary>Field number for the "test_byte_array_1" field.</summary>
    public const int TestByteArray1FieldNumber = 31;
    /// <summary>Field number for the "test_mixed_array_1" field.</summary>
    public const int TestMixedArray1FieldNumber = 32;
    /// <summary>
    /// FlattenedArray for field 32. It is null when absent.
    /// </summary>
    private FlattenedArray testMixedArray1_;
    /// <summary>Field number for the "test_string_array_1" field.</summary>
    public const int TestStringArray1FieldNumber = 33;
    /// <summary>
    /// FlattenedArray for field 33. It is null when absent.
    /// </summary>
    private FlattenedArray testStringArray1_;
    /// <summary>Field number for the "test_float_1" field.</summary>
    public const int TestFloat1FieldNumber = 34;
    /// <summary>
    /// Backing value for field 34. When non-zero it costs six bytes: two for the tag and four
    /// fixed.
    /// </summary>
    private float testFloat1_;
    /// <summary>Field number for the "test_double_1" field.</summary>
    public const int TestDouble1FieldNumber = 35;
    /// <summary>
    /// Backing value for field 35. When non-zero it costs ten bytes: two for the tag and eight
    /// fixed.
    /// </summary>
    private double testDouble1_;
    /// <summary>Field number for the "test_dictionary_1" field.</summary>
    public const int TestDictionary1FieldNumber = 36;
    /// <summary>Field number for the "test_list_1" field.</summary>
    public const int TestList1FieldNumber = 37;
    /// <summary>
    /// FlattenedArray for field 37. It is null when absent.
    /// </summary>
    private FlattenedArray testList1_;
    /// <summary>Field number for the "test_kitten_1" field.</summary>
    public const int TestKitten1FieldNumber = 38;
    /// <summary>
    /// NestedClass for field 38. It is null when absent.
    /// </summary>
    private NestedClass testKitten1_;
    /// <summary>Field number for the "test_network_target_1" field.</summary>
    public const int TestNetworkTarget1FieldNumber = 39;
    /// <summary>Field number for the "test_multidimensional_array_1" field.</summary>
    public const int TestMultidimensionalArray1FieldNumber = 40;
    /// <summary>
    /// FlattenedArray for field 40. It is null when absent.
    /// </summary>
    private FlattenedArray testMultidimensionalArray1_;
    /// <summary>Field number for the "test_private_property_1" field.</summary>
    public const int TestPrivateProperty1FieldNumber = 41;
    /// <summary>Field number for the "test_save_game_field_1" field.</summary>
    public const int TestSaveGameField1FieldNumber = 42;
    /// <summary>Field number for the "test_persistence_field_1" field.</summary>
    public const int TestPersistenceField1FieldNumber = 43;
    /// <summary>Field number for the "test_string_guid_1" field.</summary>
    public const int TestStringGuid1FieldNumber = 44;
    /// <summary>Field number for the "test_guid_1" field.</summary>
    public const int TestGuid1FieldNumber = 45;
    /// <summary>
    /// NestedClass for field 45. It is null when absent.
    /// </summary>
    private NestedClass testGuid1_;
    /// <summary>Field number for the "test_nullable_int_1" field.</summary>
    public const int TestNullableInt1FieldNumber = 46;
    /// <summary>
    /// Stored as a plain int, so 0 is treated as the default. A stored 0 is not written and reads
    /// back as 0, the same as a field that was never set.
    /// </summary>
    private int testNullableInt1_;

    /// <summary>
    /// One shared parser for all callers. Its factory calls the parameterless constructor, and each
    /// parse fills that fresh instance through MergeFrom(CodedInputStream).
    /// </summary>
    private static readonly pb::MessageParser<CatDataContract> _parser = new pb::MessageParser<CatDataContract>(() => new CatDataContract());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<CatDataContract> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Looks up this type's descriptor by position in the file descriptor's message list. The
      // index must match this message's place in that list, or reflection and JSON formatting will
      // describe the wrong type.
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[281]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      // Explicit interface implementation so code holding an IMessage gets the same descriptor as
      // the static property.
      get { return Descriptor; }
    }

    /// <summary>
    /// String fields start as the empty string, never null. This lets WriteTo, CalculateSize,
    /// GetHashCode and MergeFrom test Length without a null check, and every string setter rejects
    /// null to keep that true.
    /// </summary>
    private string testStringField1_ = "";
    /// <summary>
    /// ByteString fields start as ByteString.Empty for the same reason: Length can always be read,
    /// and the setters reject null.
    /// </summary>
    private pb::ByteString testByteField1_ = pb::ByteString.Empty;
    private pb::ByteString testByteArrayField1_ = pb::ByteString.Empty;
    /// <summary>
    /// The codec writes each map entry as a small nested message. Key tag 10 is entry field 1 and
    /// value tag 18 is entry field 2, both length-delimited. The outer tag 106 is 13 * 8 + 2, field
    /// 13 as length-delimited.
    /// </summary>
    private static readonly pbc::MapField<string, string>.Codec _map_testDictionaryField1_codec
        = new pbc::MapField<string, string>.Codec(pb::FieldCodec.ForString(10), pb::FieldCodec.ForString(18), 106);
    /// <summary>
    /// The map is readonly and never null, so the Length-style checks are unnecessary. WriteTo and
    /// CalculateSize simply emit nothing for an empty map.
    /// </summary>
    private readonly pbc::MapField<string, string> testDictionaryField1_ = new pbc::MapField<string, string>();
    private string testNetworkTargetField1_ = "";
    private string testPrivateField1_ = "";
    /// <summary>
    /// The value side uses FlattenedArray's parser, so each entry's value is read as a full nested
    /// message. The outer tag 170 is 21 * 8 + 2.
    /// </summary>
    private static readonly pbc::MapField<string, global::BattleTech.DataObjects.FlattenedArray>.Codec _map_nestedDictionaryList1_codec
        = new pbc::MapField<string, global::BattleTech.DataObjects.FlattenedArray>.Codec(pb::FieldCodec.ForString(10), pb::FieldCodec.ForMessage(18, global::BattleTech.DataObjects.FlattenedArray.Parser), 170);
    /// <summary>
    /// Never null. Entries are FlattenedArray messages keyed by string.
    /// </summary>
    private readonly pbc::MapField<string, global::BattleTech.DataObjects.FlattenedArray> nestedDictionaryList1_ = new pbc::MapField<string, global::BattleTech.DataObjects.FlattenedArray>();
    private string name1_ = "";
    private string testString1_ = "";
    private pb::ByteString testByte1_ = pb::ByteString.Empty;
    private pb::ByteString testByteArray1_ = pb::ByteString.Empty;
    /// <summary>
    /// The outer tag 290 is 36 * 8 + 2. It needs two varint bytes on the wire, 162 then 2.
    /// </summary>
    private static readonly pbc::MapField<string, string>.Codec _map_testDictionary1_codec
        = new pbc::MapField<string, string>.Codec(pb::FieldCodec.ForString(10), pb::FieldCodec.ForString(18), 290);
    /// <summary>
    /// Never null. It starts empty.
    /// </summary>
    private readonly pbc::MapField<string, string> testDictionary1_ = new pbc::MapField<string, string>();
    private string testNetworkTarget1_ = "";
    private string testPrivateProperty1_ = "";
    private string testSaveGameField1_ = "";
    private string testPersistenceField1_ = "";
    private string testStringGuid1_ = "";

    /// <summary>
    /// Leaves every field at its default: zero scalars, false booleans, empty strings and byte
    /// strings, empty maps and null messages. The static Parser relies on this before merging
    /// stream data in.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public CatDataContract() {
    }

    /// <summary>
    /// Builds an independent copy of other. Strings and ByteStrings are immutable, so sharing them
    /// is harmless. Nested messages and maps are cloned so later changes to either instance do not
    /// affect the other. A null argument throws NullReferenceException on the first member read.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public CatDataContract(CatDataContract other) : this() {
      testStringField1_ = other.testStringField1_;
      testIntegerField1_ = other.testIntegerField1_;
      testLongField1_ = other.testLongField1_;
      testULongField1_ = other.testULongField1_;
      testUIntField1_ = other.testUIntField1_;
      testBooleanField1_ = other.testBooleanField1_;
      testByteField1_ = other.testByteField1_;
      testByteArrayField1_ = other.testByteArrayField1_;
      // The null test reads the backing field, and the copy goes through the property setter. An
      // absent nested message stays null here rather than becoming an empty instance, which keeps
      // WriteTo output identical for the copy.
      TestMixedArrayField1 = other.testMixedArrayField1_ != null ? other.TestMixedArrayField1.Clone() : null;
      TestStringArrayField1 = other.testStringArrayField1_ != null ? other.TestStringArrayField1.Clone() : null;
      testFloatField1_ = other.testFloatField1_;
      testDoubleField1_ = other.testDoubleField1_;
      // Assigning a readonly map is legal here because this runs inside a constructor. Clone gives
      // this instance its own map instead of a shared reference.
      testDictionaryField1_ = other.testDictionaryField1_.Clone();
      TestListField1 = other.testListField1_ != null ? other.TestListField1.Clone() : null;
      TestKittenField1 = other.testKittenField1_ != null ? other.TestKittenField1.Clone() : null;
      testNetworkTargetField1_ = other.testNetworkTargetField1_;
      TestMultidimensionalArrayField1 = other.testMultidimensionalArrayField1_ != null ? other.TestMultidimensionalArrayField1.Clone() : null;
      testPrivateField1_ = other.testPrivateField1_;
      TestVectorField1 = other.testVectorField1_ != null ? other.TestVectorField1.Clone() : null;
      PettableKitty1 = other.pettableKitty1_ != null ? other.PettableKitty1.Clone() : null;
      // Same pattern for the message-valued map. The copy gets a separate MapField rather than the
      // source's instance.
      nestedDictionaryList1_ = other.nestedDictionaryList1_.Clone();
      name1_ = other.name1_;
      GenericCat1 = other.genericCat1_ != null ? other.GenericCat1.Clone() : null;
      testString1_ = other.testString1_;
      testInteger1_ = other.testInteger1_;
      testLong1_ = other.testLong1_;
      testULong1_ = other.testULong1_;
      testUInt1_ = other.testUInt1_;
      testBoolean1_ = other.testBoolean1_;
      testByte1_ = other.testByte1_;
      testByteArray1_ = other.testByteArray1_;
      TestMixedArray1 = other.testMixedArray1_ != null ? other.TestMixedArray1.Clone() : null;
      TestStringArray1 = other.testStringArray1_ != null ? other.TestStringArray1.Clone() : null;
      testFloat1_ = other.testFloat1_;
      testDouble1_ = other.testDouble1_;
      testDictionary1_ = other.testDictionary1_.Clone();
      TestList1 = other.testList1_ != null ? other.TestList1.Clone() : null;
      TestKitten1 = other.testKitten1_ != null ? other.TestKitten1.Clone() : null;
      testNetworkTarget1_ = other.testNetworkTarget1_;
      TestMultidimensionalArray1 = other.testMultidimensionalArray1_ != null ? other.TestMultidimensionalArray1.Clone() : null;
      testPrivateProperty1_ = other.testPrivateProperty1_;
      testSaveGameField1_ = other.testSaveGameField1_;
      testPersistenceField1_ = other.testPersistenceField1_;
      testStringGuid1_ = other.testStringGuid1_;
      // Last nested message copied. Every nullable message field in this constructor uses the same
      // test-then-clone pattern.
      TestGuid1 = other.testGuid1_ != null ? other.TestGuid1.Clone() : null;
      testNullableInt1_ = other.testNullableInt1_;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public CatDataContract Clone() {
      // Delegates to the copy constructor, so Clone and new CatDataContract(x) always give the
      // same deep copy.
      return new CatDataContract(this);
    }

    /// <summary>
    /// Every public property carries ObsoleteAttribute, so code that uses it gets an obsolete
    /// warning from the compiler. The setter's CheckNotNull throws ArgumentNullException on null,
    /// which keeps the empty-string invariant the serialisation code needs.
    /// </summary>
    [global::System.ObsoleteAttribute]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string TestStringField1 {
      get { return testStringField1_; }
      set {
        testStringField1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>
    /// Accepts any int with no range check. A negative value is sign-extended to 64 bits by
    /// WriteInt32, so -1 costs one tag byte plus ten value bytes.
    /// </summary>
    [global::System.ObsoleteAttribute]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int TestIntegerField1 {
      get { return testIntegerField1_; }
      set {
        testIntegerField1_ = value;
      }
    }

    /// <summary>
    /// Any long is stored. WriteInt64 uses a plain varint, not zigzag, so small negatives are as
    /// costly as the largest values.
    /// </summary>
    [global::System.ObsoleteAttribute]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public long TestLongField1 {
      get { return testLongField1_; }
      set {
        testLongField1_ = value;
      }
    }

    /// <summary>
    /// Any ulong is stored. For example 300 needs a two-byte varint, 172 then 2.
    /// </summary>
    [global::System.ObsoleteAttribute]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ulong TestULongField1 {
      get { return testULongField1_; }
      set {
        testULongField1_ = value;
      }
    }

    [global::System.ObsoleteAttribute]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public uint TestUIntField1 {
      get { return testUIntField1_; }
      set {
        testUIntField1_ = value;
      }
    }

    /// <summary>
    /// Only true affects the wire. Setting false has the same effect on WriteTo, Equals and
    /// GetHashCode as never setting it.
    /// </summary>
    [global::System.ObsoleteAttribute]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool TestBooleanField1 {
      get { return testBooleanField1_; }
      set {
        testBooleanField1_ = value;
      }
    }

    /// <summary>
    /// Rejects null with ArgumentNullException. Assign ByteString.Empty to clear the field.
    /// </summary>
    [global::System.ObsoleteAttribute]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pb::ByteString TestByteField1 {
      get { return testByteField1_; }
      set {
        testByteField1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.ObsoleteAttribute]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pb::ByteString TestByteArrayField1 {
      get { return testByteArrayField1_; }
      set {
        testByteArrayField1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>
    /// The setter accepts null, which marks the field absent. A non-null value is stored by
    /// reference, so later changes to that object show through this message.
    /// </summary>
    [global::System.ObsoleteAttribute]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.FlattenedArray TestMixedArrayField1 {
      get { return testMixedArrayField1_; }
      set {
        testMixedArrayField1_ = value;
      }
    }

    [global::System.ObsoleteAttribute]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.FlattenedArray TestStringArrayField1 {
      get { return testStringArrayField1_; }
      set {
        testStringArrayField1_ = value;
      }
    }

    /// <summary>
    /// Only values equal to 0F count as default. Since -0F == 0F, negative zero is also skipped and
    /// reads back as positive zero. NaN is never equal to 0, so it is always written.
    /// </summary>
    [global::System.ObsoleteAttribute]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public float TestFloatField1 {
      get { return testFloatField1_; }
      set {
        testFloatField1_ = value;
      }
    }

    [global::System.ObsoleteAttribute]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public double TestDoubleField1 {
      get { return testDoubleField1_; }
      set {
        testDoubleField1_ = value;
      }
    }

    /// <summary>
    /// Get-only: the map instance is fixed for the object's lifetime, and callers change it by
    /// adding, removing or clearing entries.
    /// </summary>
    [global::System.ObsoleteAttribute]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::MapField<string, string> TestDictionaryField1 {
      get { return testDictionaryField1_; }
    }

    [global::System.ObsoleteAttribute]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.FlattenedArray TestListField1 {
      get { return testListField1_; }
      set {
        testListField1_ = value;
      }
    }

    /// <summary>
    /// Null marks the field absent. Assigning a new NestedClass, even an empty one, makes WriteTo
    /// emit tag 122 with a zero-length body.
    /// </summary>
    [global::System.ObsoleteAttribute]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.NestedClass TestKittenField1 {
      get { return testKittenField1_; }
      set {
        testKittenField1_ = value;
      }
    }

    /// <summary>
    /// Its field number is 16 or more, so its tag takes two bytes. CalculateSize adds 2 instead of
    /// 1 for it.
    /// </summary>
    [global::System.ObsoleteAttribute]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string TestNetworkTargetField1 {
      get { return testNetworkTargetField1_; }
      set {
        testNetworkTargetField1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.ObsoleteAttribute]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.FlattenedArray TestMultidimensionalArrayField1 {
      get { return testMultidimensionalArrayField1_; }
      set {
        testMultidimensionalArrayField1_ = value;
      }
    }

    [global::System.ObsoleteAttribute]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string TestPrivateField1 {
      get { return testPrivateField1_; }
      set {
        testPrivateField1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.ObsoleteAttribute]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.NestedClass TestVectorField1 {
      get { return testVectorField1_; }
      set {
        testVectorField1_ = value;
      }
    }

    [global::System.ObsoleteAttribute]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.NestedClass PettableKitty1 {
      get { return pettableKitty1_; }
      set {
        pettableKitty1_ = value;
      }
    }

    /// <summary>
    /// Get-only map whose values are FlattenedArray messages. The map itself cannot be replaced,
    /// only edited.
    /// </summary>
    [global::System.ObsoleteAttribute]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::MapField<string, global::BattleTech.DataObjects.FlattenedArray> NestedDictionaryList1 {
      get { return nestedDictionaryList1_; }
    }

    /// <summary>
    /// Rejects null. The empty string is the "not set" value and is skipped by WriteTo.
    /// </summary>
    [global::System.ObsoleteAttribute]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string Name1 {
      get { return name1_; }
      set {
        name1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>
    /// Stored by reference when assigned. Null clears it.
    /// </summary>
    [global::System.ObsoleteAttribute]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.NestedClass GenericCat1 {
      get { return genericCat1_; }
      set {
        genericCat1_ = value;
      }
    }

    [global::System.ObsoleteAttribute]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string TestString1 {
      get { return testString1_; }
      set {
        testString1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>
    /// Same storage and encoding rules as field 2, but with a two-byte tag, 200 then 1.
    /// </summary>
    [global::System.ObsoleteAttribute]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int TestInteger1 {
      get { return testInteger1_; }
      set {
        testInteger1_ = value;
      }
    }

    [global::System.ObsoleteAttribute]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public long TestLong1 {
      get { return testLong1_; }
      set {
        testLong1_ = value;
      }
    }

    [global::System.ObsoleteAttribute]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ulong TestULong1 {
      get { return testULong1_; }
      set {
        testULong1_ = value;
      }
    }

    [global::System.ObsoleteAttribute]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public uint TestUInt1 {
      get { return testUInt1_; }
      set {
        testUInt1_ = value;
      }
    }

    [global::System.ObsoleteAttribute]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool TestBoolean1 {
      get { return testBoolean1_; }
      set {
        testBoolean1_ = value;
      }
    }

    /// <summary>
    /// Rejects null, like the other ByteString properties. An empty value is not written.
    /// </summary>
    [global::System.ObsoleteAttribute]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pb::ByteString TestByte1 {
      get { return testByte1_; }
      set {
        testByte1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.ObsoleteAttribute]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pb::ByteString TestByteArray1 {
      get { return testByteArray1_; }
      set {
        testByteArray1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.ObsoleteAttribute]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.FlattenedArray TestMixedArray1 {
      get { return testMixedArray1_; }
      set {
        testMixedArray1_ = value;
      }
    }

    [global::System.ObsoleteAttribute]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.FlattenedArray TestStringArray1 {
      get { return testStringArray1_; }
      set {
        testStringArray1_ = value;
      }
    }

    /// <summary>
    /// Zero and negative zero are skipped on write. Any other value costs six bytes.
    /// </summary>
    [global::System.ObsoleteAttribute]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public float TestFloat1 {
      get { return testFloat1_; }
      set {
        testFloat1_ = value;
      }
    }

    [global::System.ObsoleteAttribute]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public double TestDouble1 {
      get { return testDouble1_; }
      set {
        testDouble1_ = value;
      }
    }

    /// <summary>
    /// Get-only. Entries are written one per occurrence of tag 290.
    /// </summary>
    [global::System.ObsoleteAttribute]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::MapField<string, string> TestDictionary1 {
      get { return testDictionary1_; }
    }

    [global::System.ObsoleteAttribute]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.FlattenedArray TestList1 {
      get { return testList1_; }
      set {
        testList1_ = value;
      }
    }

    [global::System.ObsoleteAttribute]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.NestedClass TestKitten1 {
      get { return testKitten1_; }
      set {
        testKitten1_ = value;
      }
    }

    [global::System.ObsoleteAttribute]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string TestNetworkTarget1 {
      get { return testNetworkTarget1_; }
      set {
        testNetworkTarget1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>
    /// Null means absent. The nested message is written after a two-byte tag, 194 then 2.
    /// </summary>
    [global::System.ObsoleteAttribute]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.FlattenedArray TestMultidimensionalArray1 {
      get { return testMultidimensionalArray1_; }
      set {
        testMultidimensionalArray1_ = value;
      }
    }

    [global::System.ObsoleteAttribute]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string TestPrivateProperty1 {
      get { return testPrivateProperty1_; }
      set {
        testPrivateProperty1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.ObsoleteAttribute]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string TestSaveGameField1 {
      get { return testSaveGameField1_; }
      set {
        testSaveGameField1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.ObsoleteAttribute]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string TestPersistenceField1 {
      get { return testPersistenceField1_; }
      set {
        testPersistenceField1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>
    /// A plain string with no format check. Any non-null text, including the empty string, is
    /// accepted.
    /// </summary>
    [global::System.ObsoleteAttribute]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string TestStringGuid1 {
      get { return testStringGuid1_; }
      set {
        testStringGuid1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>
    /// Null means absent. When present it is written after tag 234, 2.
    /// </summary>
    [global::System.ObsoleteAttribute]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.NestedClass TestGuid1 {
      get { return testGuid1_; }
      set {
        testGuid1_ = value;
      }
    }

    /// <summary>
    /// Accepts any int. Setting it to 0 is the same as never setting it.
    /// </summary>
    [global::System.ObsoleteAttribute]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int TestNullableInt1 {
      get { return testNullableInt1_; }
      set {
        testNullableInt1_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      // The as cast turns any object that is not a CatDataContract, and null itself, into null,
      // and the typed overload returns false for that.
      return Equals(other as CatDataContract);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(CatDataContract other) {
      // A null argument is never equal. Checking it first keeps the field comparisons below from
      // dereferencing null.
      if (ReferenceEquals(other, null)) {
        return false;
      }
      // Same-reference shortcut. It is also the only way an instance holding a NaN float or double
      // compares equal to itself, because NaN != NaN below.
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // String != compares by value, ordinal. Two empty strings are equal, which matches the "not
      // set" rule.
      if (TestStringField1 != other.TestStringField1) return false;
      if (TestIntegerField1 != other.TestIntegerField1) return false;
      if (TestLongField1 != other.TestLongField1) return false;
      if (TestULongField1 != other.TestULongField1) return false;
      if (TestUIntField1 != other.TestUIntField1) return false;
      if (TestBooleanField1 != other.TestBooleanField1) return false;
      // ByteString overloads != to compare byte content, not references.
      if (TestByteField1 != other.TestByteField1) return false;
      if (TestByteArrayField1 != other.TestByteArrayField1) return false;
      // object.Equals treats two nulls as equal and null against non-null as unequal. Only when
      // both are present does it call FlattenedArray's own Equals.
      if (!object.Equals(TestMixedArrayField1, other.TestMixedArrayField1)) return false;
      if (!object.Equals(TestStringArrayField1, other.TestStringArrayField1)) return false;
      // Plain float comparison: 0F equals -0F, and NaN is unequal to everything, including another
      // NaN.
      if (TestFloatField1 != other.TestFloatField1) return false;
      if (TestDoubleField1 != other.TestDoubleField1) return false;
      // Compares the two maps by their entries rather than by reference.
      if (!TestDictionaryField1.Equals(other.TestDictionaryField1)) return false;
      if (!object.Equals(TestListField1, other.TestListField1)) return false;
      if (!object.Equals(TestKittenField1, other.TestKittenField1)) return false;
      if (TestNetworkTargetField1 != other.TestNetworkTargetField1) return false;
      if (!object.Equals(TestMultidimensionalArrayField1, other.TestMultidimensionalArrayField1)) return false;
      if (TestPrivateField1 != other.TestPrivateField1) return false;
      if (!object.Equals(TestVectorField1, other.TestVectorField1)) return false;
      if (!object.Equals(PettableKitty1, other.PettableKitty1)) return false;
      if (!NestedDictionaryList1.Equals(other.NestedDictionaryList1)) return false;
      if (Name1 != other.Name1) return false;
      if (!object.Equals(GenericCat1, other.GenericCat1)) return false;
      if (TestString1 != other.TestString1) return false;
      if (TestInteger1 != other.TestInteger1) return false;
      if (TestLong1 != other.TestLong1) return false;
      if (TestULong1 != other.TestULong1) return false;
      if (TestUInt1 != other.TestUInt1) return false;
      if (TestBoolean1 != other.TestBoolean1) return false;
      if (TestByte1 != other.TestByte1) return false;
      if (TestByteArray1 != other.TestByteArray1) return false;
      if (!object.Equals(TestMixedArray1, other.TestMixedArray1)) return false;
      if (!object.Equals(TestStringArray1, other.TestStringArray1)) return false;
      if (TestFloat1 != other.TestFloat1) return false;
      if (TestDouble1 != other.TestDouble1) return false;
      if (!TestDictionary1.Equals(other.TestDictionary1)) return false;
      if (!object.Equals(TestList1, other.TestList1)) return false;
      if (!object.Equals(TestKitten1, other.TestKitten1)) return false;
      if (TestNetworkTarget1 != other.TestNetworkTarget1) return false;
      if (!object.Equals(TestMultidimensionalArray1, other.TestMultidimensionalArray1)) return false;
      if (TestPrivateProperty1 != other.TestPrivateProperty1) return false;
      if (TestSaveGameField1 != other.TestSaveGameField1) return false;
      if (TestPersistenceField1 != other.TestPersistenceField1) return false;
      if (TestStringGuid1 != other.TestStringGuid1) return false;
      if (!object.Equals(TestGuid1, other.TestGuid1)) return false;
      if (TestNullableInt1 != other.TestNullableInt1) return false;
      // All 46 fields matched.
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      // Starts at 1 and XORs in the hash of every field holding a non-default value, so default
      // fields leave the hash unchanged, matching the skip rules in WriteTo. Because XOR cancels,
      // equal contributions vanish: TestIntegerField1 = 5 and TestInteger1 = 5 give 1 ^ 5 ^ 5 = 1,
      // the same hash as an all-default message.
      int hash = 1;
      if (TestStringField1.Length != 0) hash ^= TestStringField1.GetHashCode();
      if (TestIntegerField1 != 0) hash ^= TestIntegerField1.GetHashCode();
      if (TestLongField1 != 0L) hash ^= TestLongField1.GetHashCode();
      if (TestULongField1 != 0UL) hash ^= TestULongField1.GetHashCode();
      if (TestUIntField1 != 0) hash ^= TestUIntField1.GetHashCode();
      if (TestBooleanField1 != false) hash ^= TestBooleanField1.GetHashCode();
      if (TestByteField1.Length != 0) hash ^= TestByteField1.GetHashCode();
      if (TestByteArrayField1.Length != 0) hash ^= TestByteArrayField1.GetHashCode();
      // The null test reads the backing field so an absent nested message adds nothing, as WriteTo
      // does.
      if (testMixedArrayField1_ != null) hash ^= TestMixedArrayField1.GetHashCode();
      if (testStringArrayField1_ != null) hash ^= TestStringArrayField1.GetHashCode();
      // The != 0F test skips both zeros. Since Equals treats 0F and -0F as equal, they must not
      // hash differently, and skipping both keeps that.
      if (TestFloatField1 != 0F) hash ^= TestFloatField1.GetHashCode();
      if (TestDoubleField1 != 0D) hash ^= TestDoubleField1.GetHashCode();
      // Maps are XORed in with no emptiness test. What an empty map adds is left to
      // MapField.GetHashCode, and it is the same for any two empty maps.
      hash ^= TestDictionaryField1.GetHashCode();
      if (testListField1_ != null) hash ^= TestListField1.GetHashCode();
      if (testKittenField1_ != null) hash ^= TestKittenField1.GetHashCode();
      if (TestNetworkTargetField1.Length != 0) hash ^= TestNetworkTargetField1.GetHashCode();
      if (testMultidimensionalArrayField1_ != null) hash ^= TestMultidimensionalArrayField1.GetHashCode();
      if (TestPrivateField1.Length != 0) hash ^= TestPrivateField1.GetHashCode();
      if (testVectorField1_ != null) hash ^= TestVectorField1.GetHashCode();
      if (pettableKitty1_ != null) hash ^= PettableKitty1.GetHashCode();
      hash ^= NestedDictionaryList1.GetHashCode();
      if (Name1.Length != 0) hash ^= Name1.GetHashCode();
      if (genericCat1_ != null) hash ^= GenericCat1.GetHashCode();
      if (TestString1.Length != 0) hash ^= TestString1.GetHashCode();
      if (TestInteger1 != 0) hash ^= TestInteger1.GetHashCode();
      if (TestLong1 != 0L) hash ^= TestLong1.GetHashCode();
      if (TestULong1 != 0UL) hash ^= TestULong1.GetHashCode();
      if (TestUInt1 != 0) hash ^= TestUInt1.GetHashCode();
      if (TestBoolean1 != false) hash ^= TestBoolean1.GetHashCode();
      if (TestByte1.Length != 0) hash ^= TestByte1.GetHashCode();
      if (TestByteArray1.Length != 0) hash ^= TestByteArray1.GetHashCode();
      if (testMixedArray1_ != null) hash ^= TestMixedArray1.GetHashCode();
      if (testStringArray1_ != null) hash ^= TestStringArray1.GetHashCode();
      if (TestFloat1 != 0F) hash ^= TestFloat1.GetHashCode();
      if (TestDouble1 != 0D) hash ^= TestDouble1.GetHashCode();
      hash ^= TestDictionary1.GetHashCode();
      if (testList1_ != null) hash ^= TestList1.GetHashCode();
      if (testKitten1_ != null) hash ^= TestKitten1.GetHashCode();
      if (TestNetworkTarget1.Length != 0) hash ^= TestNetworkTarget1.GetHashCode();
      if (testMultidimensionalArray1_ != null) hash ^= TestMultidimensionalArray1.GetHashCode();
      if (TestPrivateProperty1.Length != 0) hash ^= TestPrivateProperty1.GetHashCode();
      if (TestSaveGameField1.Length != 0) hash ^= TestSaveGameField1.GetHashCode();
      if (TestPersistenceField1.Length != 0) hash ^= TestPersistenceField1.GetHashCode();
      if (TestStringGuid1.Length != 0) hash ^= TestStringGuid1.GetHashCode();
      if (testGuid1_ != null) hash ^= TestGuid1.GetHashCode();
      if (TestNullableInt1 != 0) hash ^= TestNullableInt1.GetHashCode();
      // Any field added to Equals must also be added here, or equal messages could hash
      // differently.
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      // Renders the message as JSON through the protobuf JSON formatter for logs and debugging. It
      // is not meant as a parse-back format.
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    /// <summary>
    /// Writes present fields in ascending field-number order. Each tag is (field number &lt;&lt; 3)
    /// | wire type as a varint: wire type 0 is varint, 1 is fixed 64-bit, 2 is length-delimited and
    /// 5 is fixed 32-bit. The bytes written must match CalculateSize exactly, since enclosing
    /// messages prefix this output with that size.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (TestStringField1.Length != 0) {
        // 10 is field 1 with wire type 2: 1 * 8 + 2 = 10. WriteString then writes the UTF-8 byte
        // length followed by the bytes.
        output.WriteRawTag(10);
        output.WriteString(TestStringField1);
      }
      if (TestIntegerField1 != 0) {
        // 16 is field 2 with wire type 0: 2 * 8 + 0 = 16.
        output.WriteRawTag(16);
        output.WriteInt32(TestIntegerField1);
      }
      if (TestLongField1 != 0L) {
        output.WriteRawTag(24);
        output.WriteInt64(TestLongField1);
      }
      if (TestULongField1 != 0UL) {
        output.WriteRawTag(32);
        output.WriteUInt64(TestULongField1);
      }
      if (TestUIntField1 != 0) {
        output.WriteRawTag(40);
        output.WriteUInt32(TestUIntField1);
      }
      if (TestBooleanField1 != false) {
        output.WriteRawTag(48);
        output.WriteBool(TestBooleanField1);
      }
      if (TestByteField1.Length != 0) {
        // 58 is field 7 as length-delimited: 7 * 8 + 2. Byte strings carry a length prefix just
        // like strings.
        output.WriteRawTag(58);
        output.WriteBytes(TestByteField1);
      }
      if (TestByteArrayField1.Length != 0) {
        output.WriteRawTag(66);
        output.WriteBytes(TestByteArrayField1);
      }
      if (testMixedArrayField1_ != null) {
        // 74 is field 9 as length-delimited. WriteMessage first writes the nested message's
        // CalculateSize and then its body.
        output.WriteRawTag(74);
        output.WriteMessage(TestMixedArrayField1);
      }
      if (testStringArrayField1_ != null) {
        output.WriteRawTag(82);
        output.WriteMessage(TestStringArrayField1);
      }
      if (TestFloatField1 != 0F) {
        // 93 is field 11 with wire type 5, fixed 32-bit: 11 * 8 + 5 = 93. The float follows as
        // four little-endian bytes.
        output.WriteRawTag(93);
        output.WriteFloat(TestFloatField1);
      }
      if (TestDoubleField1 != 0D) {
        // 97 is field 12 with wire type 1, fixed 64-bit: 12 * 8 + 1 = 97.
        output.WriteRawTag(97);
        output.WriteDouble(TestDoubleField1);
      }
      // Writes one tag-106 entry per key/value pair through the codec. An empty map writes
      // nothing, so there is no Count test here.
      testDictionaryField1_.WriteTo(output, _map_testDictionaryField1_codec);
      if (testListField1_ != null) {
        output.WriteRawTag(114);
        output.WriteMessage(TestListField1);
      }
      if (testKittenField1_ != null) {
        output.WriteRawTag(122);
        output.WriteMessage(TestKittenField1);
      }
      if (TestNetworkTargetField1.Length != 0) {
        // From field 16 on, the tag no longer fits in one varint byte. 16 * 8 + 2 = 130 is written
        // as 130 (low seven bits 2 plus the continuation bit) and then 1 (130 >> 7).
        output.WriteRawTag(130, 1);
        output.WriteString(TestNetworkTargetField1);
      }
      if (testMultidimensionalArrayField1_ != null) {
        output.WriteRawTag(138, 1);
        output.WriteMessage(TestMultidimensionalArrayField1);
      }
      if (TestPrivateField1.Length != 0) {
        output.WriteRawTag(146, 1);
        output.WriteString(TestPrivateField1);
      }
      if (testVectorField1_ != null) {
        output.WriteRawTag(154, 1);
        output.WriteMessage(TestVectorField1);
      }
      if (pettableKitty1_ != null) {
        output.WriteRawTag(162, 1);
        output.WriteMessage(PettableKitty1);
      }
      // Written in field-number position 21 between fields 20 and 22. Each pair is its own tag-170
      // entry.
      nestedDictionaryList1_.WriteTo(output, _map_nestedDictionaryList1_codec);
      if (Name1.Length != 0) {
        output.WriteRawTag(178, 1);
        output.WriteString(Name1);
      }
      if (genericCat1_ != null) {
        output.WriteRawTag(186, 1);
        output.WriteMessage(GenericCat1);
      }
      if (TestString1.Length != 0) {
        output.WriteRawTag(194, 1);
        output.WriteString(TestString1);
      }
      if (TestInteger1 != 0) {
        output.WriteRawTag(200, 1);
        output.WriteInt32(TestInteger1);
      }
      if (TestLong1 != 0L) {
        output.WriteRawTag(208, 1);
        output.WriteInt64(TestLong1);
      }
      if (TestULong1 != 0UL) {
        output.WriteRawTag(216, 1);
        output.WriteUInt64(TestULong1);
      }
      if (TestUInt1 != 0) {
        output.WriteRawTag(224, 1);
        output.WriteUInt32(TestUInt1);
      }
      if (TestBoolean1 != false) {
        output.WriteRawTag(232, 1);
        output.WriteBool(TestBoolean1);
      }
      if (TestByte1.Length != 0) {
        output.WriteRawTag(242, 1);
        output.WriteBytes(TestByte1);
      }
      if (TestByteArray1.Length != 0) {
        output.WriteRawTag(250, 1);
        output.WriteBytes(TestByteArray1);
      }
      if (testMixedArray1_ != null) {
        // Field 32: 32 * 8 + 2 = 258. That is 258 & 127 = 2 with the continuation bit, giving 130,
        // then 258 >> 7 = 2.
        output.WriteRawTag(130, 2);
        output.WriteMessage(TestMixedArray1);
      }
      if (testStringArray1_ != null) {
        output.WriteRawTag(138, 2);
        output.WriteMessage(TestStringArray1);
      }
      if (TestFloat1 != 0F) {
        // Field 34 as fixed 32-bit: 34 * 8 + 5 = 277. That gives 277 & 127 = 21, plus 128 = 149,
        // then 2.
        output.WriteRawTag(149, 2);
        output.WriteFloat(TestFloat1);
      }
      if (TestDouble1 != 0D) {
        // Field 35 as fixed 64-bit: 35 * 8 + 1 = 281. That gives 281 & 127 = 25, plus 128 = 153,
        // then 2.
        output.WriteRawTag(153, 2);
        output.WriteDouble(TestDouble1);
      }
      // Tag 290 per entry. It writes nothing for an empty map.
      testDictionary1_.WriteTo(output, _map_testDictionary1_codec);
      if (testList1_ != null) {
        output.WriteRawTag(170, 2);
        output.WriteMessage(TestList1);
      }
      if (testKitten1_ != null) {
        output.WriteRawTag(178, 2);
        output.WriteMessage(TestKitten1);
      }
      if (TestNetworkTarget1.Length != 0) {
        output.WriteRawTag(186, 2);
        output.WriteString(TestNetworkTarget1);
      }
      if (testMultidimensionalArray1_ != null) {
        output.WriteRawTag(194, 2);
        output.WriteMessage(TestMultidimensionalArray1);
      }
      if (TestPrivateProperty1.Length != 0) {
        output.WriteRawTag(202, 2);
        output.WriteString(TestPrivateProperty1);
      }
      if (TestSaveGameField1.Length != 0) {
        output.WriteRawTag(210, 2);
        output.WriteString(TestSaveGameField1);
      }
      if (TestPersistenceField1.Length != 0) {
        output.WriteRawTag(218, 2);
        output.WriteString(TestPersistenceField1);
      }
      if (TestStringGuid1.Length != 0) {
        output.WriteRawTag(226, 2);
        output.WriteString(TestStringGuid1);
      }
      if (testGuid1_ != null) {
        output.WriteRawTag(234, 2);
        output.WriteMessage(TestGuid1);
      }
      if (TestNullableInt1 != 0) {
        output.WriteRawTag(240, 2);
        // Field 46 as varint: 46 * 8 = 368. That gives 368 & 127 = 112, plus 128 = 240, then 2.
        output.WriteInt32(TestNullableInt1);
      }
    }

    /// <summary>
    /// Returns the exact byte count WriteTo would produce, field for field. Each present field adds
    /// its tag length (1 for fields 1 to 15, 2 for 16 to 46) plus its encoded value. Its default
    /// tests must stay identical to WriteTo's, or length prefixes in enclosing messages will be
    /// wrong and readers will misparse.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (TestStringField1.Length != 0) {
        // ComputeStringSize includes the length prefix. For "abc" it gives 1 + 3 = 4, so the field
        // costs 5 bytes.
        size += 1 + pb::CodedOutputStream.ComputeStringSize(TestStringField1);
      }
      if (TestIntegerField1 != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(TestIntegerField1);
      }
      if (TestLongField1 != 0L) {
        size += 1 + pb::CodedOutputStream.ComputeInt64Size(TestLongField1);
      }
      if (TestULongField1 != 0UL) {
        size += 1 + pb::CodedOutputStream.ComputeUInt64Size(TestULongField1);
      }
      if (TestUIntField1 != 0) {
        size += 1 + pb::CodedOutputStream.ComputeUInt32Size(TestUIntField1);
      }
      if (TestBooleanField1 != false) {
        // A bool varint is always one byte, so true costs the one-byte tag plus 1.
        size += 1 + 1;
      }
      if (TestByteField1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeBytesSize(TestByteField1);
      }
      if (TestByteArrayField1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeBytesSize(TestByteArrayField1);
      }
      if (testMixedArrayField1_ != null) {
        // ComputeMessageSize calls the nested message's CalculateSize and adds the varint length
        // of that size, mirroring what WriteMessage emits.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(TestMixedArrayField1);
      }
      if (testStringArrayField1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(TestStringArrayField1);
      }
      if (TestFloatField1 != 0F) {
        // Fixed four-byte value after a one-byte tag. There is no size computation because the
        // width never varies.
        size += 1 + 4;
      }
      if (TestDoubleField1 != 0D) {
        size += 1 + 8;
      }
      // The map computes its own size, including a tag, length and entry body for every pair, so
      // no tag bytes are added here.
      size += testDictionaryField1_.CalculateSize(_map_testDictionaryField1_codec);
      if (testListField1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(TestListField1);
      }
      if (testKittenField1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(TestKittenField1);
      }
      if (TestNetworkTargetField1.Length != 0) {
        // Two tag bytes, matching the 130, 1 pair written for field 16.
        size += 2 + pb::CodedOutputStream.ComputeStringSize(TestNetworkTargetField1);
      }
      if (testMultidimensionalArrayField1_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(TestMultidimensionalArrayField1);
      }
      if (TestPrivateField1.Length != 0) {
        size += 2 + pb::CodedOutputStream.ComputeStringSize(TestPrivateField1);
      }
      if (testVectorField1_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(TestVectorField1);
      }
      if (pettableKitty1_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(PettableKitty1);
      }
      size += nestedDictionaryList1_.CalculateSize(_map_nestedDictionaryList1_codec);
      if (Name1.Length != 0) {
        // For Name1 = "abc": 2 tag bytes + 1 length byte + 3 = 6.
        size += 2 + pb::CodedOutputStream.ComputeStringSize(Name1);
      }
      if (genericCat1_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(GenericCat1);
      }
      if (TestString1.Length != 0) {
        size += 2 + pb::CodedOutputStream.ComputeStringSize(TestString1);
      }
      if (TestInteger1 != 0) {
        size += 2 + pb::CodedOutputStream.ComputeInt32Size(TestInteger1);
      }
      if (TestLong1 != 0L) {
        size += 2 + pb::CodedOutputStream.ComputeInt64Size(TestLong1);
      }
      if (TestULong1 != 0UL) {
        size += 2 + pb::CodedOutputStream.ComputeUInt64Size(TestULong1);
      }
      if (TestUInt1 != 0) {
        size += 2 + pb::CodedOutputStream.ComputeUInt32Size(TestUInt1);
      }
      if (TestBoolean1 != false) {
        // Two tag bytes plus the one-byte bool.
        size += 2 + 1;
      }
      if (TestByte1.Length != 0) {
        size += 2 + pb::CodedOutputStream.ComputeBytesSize(TestByte1);
      }
      if (TestByteArray1.Length != 0) {
        size += 2 + pb::CodedOutputStream.ComputeBytesSize(TestByteArray1);
      }
      if (testMixedArray1_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(TestMixedArray1);
      }
      if (testStringArray1_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(TestStringArray1);
      }
      if (TestFloat1 != 0F) {
        // Two tag bytes plus four fixed bytes.
        size += 2 + 4;
      }
      if (TestDouble1 != 0D) {
        size += 2 + 8;
      }
      size += testDictionary1_.CalculateSize(_map_testDictionary1_codec);
      if (testList1_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(TestList1);
      }
      if (testKitten1_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(TestKitten1);
      }
      if (TestNetworkTarget1.Length != 0) {
        size += 2 + pb::CodedOutputStream.ComputeStringSize(TestNetworkTarget1);
      }
      if (testMultidimensionalArray1_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(TestMultidimensionalArray1);
      }
      if (TestPrivateProperty1.Length != 0) {
        size += 2 + pb::CodedOutputStream.ComputeStringSize(TestPrivateProperty1);
      }
      if (TestSaveGameField1.Length != 0) {
        size += 2 + pb::CodedOutputStream.ComputeStringSize(TestSaveGameField1);
      }
      if (TestPersistenceField1.Length != 0) {
        size += 2 + pb::CodedOutputStream.ComputeStringSize(TestPersistenceField1);
      }
      if (TestStringGuid1.Length != 0) {
        size += 2 + pb::CodedOutputStream.ComputeStringSize(TestStringGuid1);
      }
      if (testGuid1_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(TestGuid1);
      }
      if (TestNullableInt1 != 0) {
        // A negative value costs 2 + 10 here, matching WriteInt32's sign extension.
        size += 2 + pb::CodedOutputStream.ComputeInt32Size(TestNullableInt1);
      }
      // Zero when every field is at its default, and WriteTo then writes nothing.
      return size;
    }

    /// <summary>
    /// Combines other into this instance using proto3 merge rules. Scalars and strings are
    /// overwritten only by non-default values, nested messages merge recursively, and maps gain
    /// other's entries. Unlike the copy constructor, it never clears anything here.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(CatDataContract other) {
      // Merging null is a no-op rather than an error.
      if (other == null) {
        return;
      }
      // A non-empty string in other replaces this one. An empty string in other leaves this value
      // alone, so merging can never reset a field to default.
      if (other.TestStringField1.Length != 0) {
        TestStringField1 = other.TestStringField1;
      }
      // Zero in other is indistinguishable from "not set" and is ignored. For example, this = 7
      // merged with other = 0 stays 7, while other = 3 gives 3.
      if (other.TestIntegerField1 != 0) {
        TestIntegerField1 = other.TestIntegerField1;
      }
      if (other.TestLongField1 != 0L) {
        TestLongField1 = other.TestLongField1;
      }
      if (other.TestULongField1 != 0UL) {
        TestULongField1 = other.TestULongField1;
      }
      if (other.TestUIntField1 != 0) {
        TestUIntField1 = other.TestUIntField1;
      }
      if (other.TestBooleanField1 != false) {
        TestBooleanField1 = other.TestBooleanField1;
      }
      if (other.TestByteField1.Length != 0) {
        TestByteField1 = other.TestByteField1;
      }
      if (other.TestByteArrayField1.Length != 0) {
        TestByteArrayField1 = other.TestByteArrayField1;
      }
      // Message fields merge rather than replace. If this side is absent, an empty FlattenedArray
      // is created first, then its MergeFrom folds in other's content.
      if (other.testMixedArrayField1_ != null) {
        if (testMixedArrayField1_ == null) {
          testMixedArrayField1_ = new global::BattleTech.DataObjects.FlattenedArray();
        }
        // Merges into the existing instance, so any object a caller set earlier through the
        // property is mutated in place.
        TestMixedArrayField1.MergeFrom(other.TestMixedArrayField1);
      }
      if (other.testStringArrayField1_ != null) {
        if (testStringArrayField1_ == null) {
          testStringArrayField1_ = new global::BattleTech.DataObjects.FlattenedArray();
        }
        TestStringArrayField1.MergeFrom(other.TestStringArrayField1);
      }
      // Uses != 0F, so other's -0F is ignored just like 0F.
      if (other.TestFloatField1 != 0F) {
        TestFloatField1 = other.TestFloatField1;
      }
      if (other.TestDoubleField1 != 0D) {
        TestDoubleField1 = other.TestDoubleField1;
      }
      // Adds other's entries into this readonly map.
      testDictionaryField1_.Add(other.testDictionaryField1_);
      if (other.testListField1_ != null) {
        if (testListField1_ == null) {
          testListField1_ = new global::BattleTech.DataObjects.FlattenedArray();
        }
        TestListField1.MergeFrom(other.TestListField1);
      }
      // The same create-then-merge pattern for NestedClass fields.
      if (other.testKittenField1_ != null) {
        if (testKittenField1_ == null) {
          testKittenField1_ = new global::BattleTech.DataObjects.NestedClass();
        }
        TestKittenField1.MergeFrom(other.TestKittenField1);
      }
      if (other.TestNetworkTargetField1.Length != 0) {
        TestNetworkTargetField1 = other.TestNetworkTargetField1;
      }
      if (other.testMultidimensionalArrayField1_ != null) {
        if (testMultidimensionalArrayField1_ == null) {
          testMultidimensionalArrayField1_ = new global::BattleTech.DataObjects.FlattenedArray();
        }
        TestMultidimensionalArrayField1.MergeFrom(other.TestMultidimensionalArrayField1);
      }
      if (other.TestPrivateField1.Length != 0) {
        TestPrivateField1 = other.TestPrivateField1;
      }
      if (other.testVectorField1_ != null) {
        if (testVectorField1_ == null) {
          testVectorField1_ = new global::BattleTech.DataObjects.NestedClass();
        }
        TestVectorField1.MergeFrom(other.TestVectorField1);
      }
      if (other.pettableKitty1_ != null) {
        if (pettableKitty1_ == null) {
          pettableKitty1_ = new global::BattleTech.DataObjects.NestedClass();
        }
        PettableKitty1.MergeFrom(other.PettableKitty1);
      }
      // Adds other's FlattenedArray-valued entries to this map.
      nestedDictionaryList1_.Add(other.nestedDictionaryList1_);
      if (other.Name1.Length != 0) {
        Name1 = other.Name1;
      }
      if (other.genericCat1_ != null) {
        if (genericCat1_ == null) {
          genericCat1_ = new global::BattleTech.DataObjects.NestedClass();
        }
        GenericCat1.MergeFrom(other.GenericCat1);
      }
      if (other.TestString1.Length != 0) {
        TestString1 = other.TestString1;
      }
      if (other.TestInteger1 != 0) {
        TestInteger1 = other.TestInteger1;
      }
      if (other.TestLong1 != 0L) {
        TestLong1 = other.TestLong1;
      }
      if (other.TestULong1 != 0UL) {
        TestULong1 = other.TestULong1;
      }
      if (other.TestUInt1 != 0) {
        TestUInt1 = other.TestUInt1;
      }
      if (other.TestBoolean1 != false) {
        TestBoolean1 = other.TestBoolean1;
      }
      if (other.TestByte1.Length != 0) {
        TestByte1 = other.TestByte1;
      }
      if (other.TestByteArray1.Length != 0) {
        TestByteArray1 = other.TestByteArray1;
      }
      if (other.testMixedArray1_ != null) {
        if (testMixedArray1_ == null) {
          testMixedArray1_ = new global::BattleTech.DataObjects.FlattenedArray();
        }
        TestMixedArray1.MergeFrom(other.TestMixedArray1);
      }
      if (other.testStringArray1_ != null) {
        if (testStringArray1_ == null) {
          testStringArray1_ = new global::BattleTech.DataObjects.FlattenedArray();
        }
        TestStringArray1.MergeFrom(other.TestStringArray1);
      }
      if (other.TestFloat1 != 0F) {
        TestFloat1 = other.TestFloat1;
      }
      if (other.TestDouble1 != 0D) {
        TestDouble1 = other.TestDouble1;
      }
      // Adds other's entries to this map.
      testDictionary1_.Add(other.testDictionary1_);
      if (other.testList1_ != null) {
        if (testList1_ == null) {
          testList1_ = new global::BattleTech.DataObjects.FlattenedArray();
        }
        TestList1.MergeFrom(other.TestList1);
      }
      if (other.testKitten1_ != null) {
        if (testKitten1_ == null) {
          testKitten1_ = new global::BattleTech.DataObjects.NestedClass();
        }
        TestKitten1.MergeFrom(other.TestKitten1);
      }
      if (other.TestNetworkTarget1.Length != 0) {
        TestNetworkTarget1 = other.TestNetworkTarget1;
      }
      if (other.testMultidimensionalArray1_ != null) {
        if (testMultidimensionalArray1_ == null) {
          testMultidimensionalArray1_ = new global::BattleTech.DataObjects.FlattenedArray();
        }
        TestMultidimensionalArray1.MergeFrom(other.TestMultidimensionalArray1);
      }
      if (other.TestPrivateProperty1.Length != 0) {
        TestPrivateProperty1 = other.TestPrivateProperty1;
      }
      if (other.TestSaveGameField1.Length != 0) {
        TestSaveGameField1 = other.TestSaveGameField1;
      }
      if (other.TestPersistenceField1.Length != 0) {
        TestPersistenceField1 = other.TestPersistenceField1;
      }
      if (other.TestStringGuid1.Length != 0) {
        TestStringGuid1 = other.TestStringGuid1;
      }
      if (other.testGuid1_ != null) {
        if (testGuid1_ == null) {
          testGuid1_ = new global::BattleTech.DataObjects.NestedClass();
        }
        TestGuid1.MergeFrom(other.TestGuid1);
      }
      // Zero in other is ignored here too, so this field cannot be merged back to 0.
      if (other.TestNullableInt1 != 0) {
        TestNullableInt1 = other.TestNullableInt1;
      }
    }

    /// <summary>
    /// Reads fields from a protobuf stream into this instance, merging with whatever it already
    /// holds. It is the path Parser uses after creating an empty instance. Fields may arrive in any
    /// order and any number of times.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // ReadTag returns 0 at the end of input, or at the end of the current length-limited nested
      // message, which ends the loop.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Any unrecognised tag, including a known field number sent with an unexpected wire
            // type, is skipped. This class keeps no store for unknown fields, so such data is
            // dropped and not written back by WriteTo.
            input.SkipLastField();
            break;
          case 10: {
            // Case labels are whole tag values. 10 is field 1, length-delimited. If the field
            // appears more than once, the last value read wins.
            TestStringField1 = input.ReadString();
            break;
          }
          case 16: {
            // 16 is field 2 as varint. A value on the wire wider than 32 bits is truncated to its
            // low 32 bits by ReadInt32.
            TestIntegerField1 = input.ReadInt32();
            break;
          }
          case 24: {
            TestLongField1 = input.ReadInt64();
            break;
          }
          case 32: {
            TestULongField1 = input.ReadUInt64();
            break;
          }
          case 40: {
            TestUIntField1 = input.ReadUInt32();
            break;
          }
          case 48: {
            TestBooleanField1 = input.ReadBool();
            break;
          }
          case 58: {
            TestByteField1 = input.ReadBytes();
            break;
          }
          case 66: {
            TestByteArrayField1 = input.ReadBytes();
            break;
          }
          case 74: {
            if (testMixedArrayField1_ == null) {
              testMixedArrayField1_ = new global::BattleTech.DataObjects.FlattenedArray();
            }
            // Repeated occurrences of a message field merge into the same instance rather than
            // replacing it, consistent with MergeFrom(CatDataContract).
            input.ReadMessage(testMixedArrayField1_);
            break;
          }
          case 82: {
            if (testStringArrayField1_ == null) {
              testStringArrayField1_ = new global::BattleTech.DataObjects.FlattenedArray();
            }
            input.ReadMessage(testStringArrayField1_);
            break;
          }
          case 93: {
            // 93 is field 11 as fixed 32-bit. ReadFloat consumes exactly four bytes.
            TestFloatField1 = input.ReadFloat();
            break;
          }
          case 97: {
            TestDoubleField1 = input.ReadDouble();
            break;
          }
          case 106: {
            // Each occurrence of tag 106 carries one map entry. AddEntriesFrom decodes it with the
            // key tag 10 and value tag 18 from the codec.
            testDictionaryField1_.AddEntriesFrom(input, _map_testDictionaryField1_codec);
            break;
          }
          case 114: {
            if (testListField1_ == null) {
              testListField1_ = new global::BattleTech.DataObjects.FlattenedArray();
            }
            input.ReadMessage(testListField1_);
            break;
          }
          case 122: {
            if (testKittenField1_ == null) {
              testKittenField1_ = new global::BattleTech.DataObjects.NestedClass();
            }
            input.ReadMessage(testKittenField1_);
            break;
          }
          // 130 is the whole tag for field 16, length-delimited, even though it arrived as two
          // bytes, 130 then 1.
          case 130: {
            TestNetworkTargetField1 = input.ReadString();
            break;
          }
          case 138: {
            if (testMultidimensionalArrayField1_ == null) {
              testMultidimensionalArrayField1_ = new global::BattleTech.DataObjects.FlattenedArray();
            }
            input.ReadMessage(testMultidimensionalArrayField1_);
            break;
          }
          case 146: {
            TestPrivateField1 = input.ReadString();
            break;
          }
          case 154: {
            if (testVectorField1_ == null) {
              testVectorField1_ = new global::BattleTech.DataObjects.NestedClass();
            }
            input.ReadMessage(testVectorField1_);
            break;
          }
          case 162: {
            if (pettableKitty1_ == null) {
              pettableKitty1_ = new global::BattleTech.DataObjects.NestedClass();
            }
            input.ReadMessage(pettableKitty1_);
            break;
          }
          case 170: {
            // Each tag-170 entry adds one key with a FlattenedArray value parsed through that
            // type's parser.
            nestedDictionaryList1_.AddEntriesFrom(input, _map_nestedDictionaryList1_codec);
            break;
          }
          case 178: {
            Name1 = input.ReadString();
            break;
          }
          case 186: {
            if (genericCat1_ == null) {
              genericCat1_ = new global::BattleTech.DataObjects.NestedClass();
            }
            input.ReadMessage(genericCat1_);
            break;
          }
          case 194: {
            TestString1 = input.ReadString();
            break;
          }
          case 200: {
            TestInteger1 = input.ReadInt32();
            break;
          }
          case 208: {
            TestLong1 = input.ReadInt64();
            break;
          }
          case 216: {
            TestULong1 = input.ReadUInt64();
            break;
          }
          case 224: {
            TestUInt1 = input.ReadUInt32();
            break;
          }
          case 232: {
            TestBoolean1 = input.ReadBool();
            break;
          }
          case 242: {
            TestByte1 = input.ReadBytes();
            break;
          }
          case 250: {
            TestByteArray1 = input.ReadBytes();
            break;
          }
          // 258 is field 32, length-delimited: 32 * 8 + 2.
          case 258: {
            if (testMixedArray1_ == null) {
              testMixedArray1_ = new global::BattleTech.DataObjects.FlattenedArray();
            }
            input.ReadMessage(testMixedArray1_);
            break;
          }
          case 266: {
            if (testStringArray1_ == null) {
              testStringArray1_ = new global::BattleTech.DataObjects.FlattenedArray();
            }
            input.ReadMessage(testStringArray1_);
            break;
          }
          // 277 is field 34 as fixed 32-bit: 34 * 8 + 5.
          case 277: {
            TestFloat1 = input.ReadFloat();
            break;
          }
          // 281 is field 35 as fixed 64-bit: 35 * 8 + 1.
          case 281: {
            TestDouble1 = input.ReadDouble();
            break;
          }
          case 290: {
            // Tag 290, field 36, adds one map entry per occurrence.
            testDictionary1_.AddEntriesFrom(input, _map_testDictionary1_codec);
            break;
          }
          case 298: {
            if (testList1_ == null) {
              testList1_ = new global::BattleTech.DataObjects.FlattenedArray();
            }
            input.ReadMessage(testList1_);
            break;
          }
          case 306: {
            if (testKitten1_ == null) {
              testKitten1_ = new global::BattleTech.DataObjects.NestedClass();
            }
            input.ReadMessage(testKitten1_);
            break;
          }
          case 314: {
            TestNetworkTarget1 = input.ReadString();
            break;
          }
          case 322: {
            if (testMultidimensionalArray1_ == null) {
              testMultidimensionalArray1_ = new global::BattleTech.DataObjects.FlattenedArray();
            }
            input.ReadMessage(testMultidimensionalArray1_);
            break;
          }
          case 330: {
            TestPrivateProperty1 = input.ReadString();
            break;
          }
          case 338: {
            TestSaveGameField1 = input.ReadString();
            break;
          }
          case 346: {
            TestPersistenceField1 = input.ReadString();
            break;
          }
          case 354: {
            TestStringGuid1 = input.ReadString();
            break;
          }
          // 362 is field 45, length-delimited: 45 * 8 + 2.
          case 362: {
            if (testGuid1_ == null) {
              testGuid1_ = new global::BattleTech.DataObjects.NestedClass();
            }
            input.ReadMessage(testGuid1_);
            break;
          }
          // 368 is field 46 as varint: 46 * 8 + 0.
          case 368: {
            TestNullableInt1 = input.ReadInt32();
            break;
          }
        }
      }
    }

    #region Nested types
    #endregion

  }

}

#endregion Designer generated code
