/*
 * Encodes a flattened collection as protobuf field 1, a uint element kind, plus eight repeated
 * fields numbered 2 through 9. Each repeated field pairs a RepeatedField with a static FieldCodec
 * holding its tag. WriteTo, CalculateSize, Equals and MergeFrom pass each list to RepeatedField
 * with that codec rather than handling elements one by one. Arrays holds FlattenedArray messages,
 * so nested collections encode and parse recursively through these same methods. The reader
 * accepts both packed and unpacked forms of the numeric lists.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
namespace BattleTech.DataObjects {

  #region Messages
  /// <summary>
  /// An array, list or dictionary laid out flat: the element kind (a SerializableFieldType), the
  /// length of each dimension, and the elements in order in the one list that fits their kind.
  /// Integral and bool values go in Integers, float and double in Reals, inner collections in Arrays.
  /// </summary>
  public sealed partial class FlattenedArray : pb::IMessage<FlattenedArray> {
    private static readonly pb::MessageParser<FlattenedArray> _parser = new pb::MessageParser<FlattenedArray>(() => new FlattenedArray());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<FlattenedArray> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Resolves by position: this message is expected at index 1 of the reflection file's message
      // list.
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[1]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public FlattenedArray() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public FlattenedArray(FlattenedArray other) : this() {
      // Each list is cloned into its own RepeatedField, so adding to or removing from the copy's
      // lists leaves this instance's lists unchanged.
      elementType_ = other.elementType_;
      dimensions_ = other.dimensions_.Clone();
      classes_ = other.classes_.Clone();
      enums_ = other.enums_.Clone();
      strings_ = other.strings_.Clone();
      integers_ = other.integers_.Clone();
      reals_ = other.reals_.Clone();
      binary_ = other.binary_.Clone();
      arrays_ = other.arrays_.Clone();
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public FlattenedArray Clone() {
      return new FlattenedArray(this);
    }

    /// <summary>Field number for the "ElementType" field.</summary>
    public const int ElementTypeFieldNumber = 1;
    /// <summary>
    /// Zero is the default kind; it is never written, and merging never copies it over a set value.
    /// </summary>
    private uint elementType_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public uint ElementType {
      get { return elementType_; }
      set {
        elementType_ = value;
      }
    }

    /// <summary>Field number for the "Dimensions" field.</summary>
    public const int DimensionsFieldNumber = 2;
    /// <summary>
    /// Tag 18 is field 2 with wire type 2, so the codec writes the list packed. Dimensions [2, 3]
    /// become tag 18, length 2, then bytes 2 and 3: four bytes in all.
    /// </summary>
    private static readonly pb::FieldCodec<int> _repeated_dimensions_codec
        = pb::FieldCodec.ForInt32(18);
    private readonly pbc::RepeatedField<int> dimensions_ = new pbc::RepeatedField<int>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<int> Dimensions {
      get { return dimensions_; }
    }

    /// <summary>Field number for the "Classes" field.</summary>
    public const int ClassesFieldNumber = 3;
    /// <summary>
    /// Tag 26 is field 3, length-delimited; message elements are never packed, so each NestedClass
    /// gets its own tag and length prefix.
    /// </summary>
    private static readonly pb::FieldCodec<global::BattleTech.DataObjects.NestedClass> _repeated_classes_codec
        = pb::FieldCodec.ForMessage(26, global::BattleTech.DataObjects.NestedClass.Parser);
    private readonly pbc::RepeatedField<global::BattleTech.DataObjects.NestedClass> classes_ = new pbc::RepeatedField<global::BattleTech.DataObjects.NestedClass>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<global::BattleTech.DataObjects.NestedClass> Classes {
      get { return classes_; }
    }

    /// <summary>Field number for the "Enums" field.</summary>
    public const int EnumsFieldNumber = 4;
    /// <summary>
    /// Tag 34 is field 4, length-delimited; each EnumMember is written as its own tagged message.
    /// </summary>
    private static readonly pb::FieldCodec<global::BattleTech.DataObjects.EnumMember> _repeated_enums_codec
        = pb::FieldCodec.ForMessage(34, global::BattleTech.DataObjects.EnumMember.Parser);
    private readonly pbc::RepeatedField<global::BattleTech.DataObjects.EnumMember> enums_ = new pbc::RepeatedField<global::BattleTech.DataObjects.EnumMember>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<global::BattleTech.DataObjects.EnumMember> Enums {
      get { return enums_; }
    }

    /// <summary>Field number for the "Strings" field.</summary>
    public const int StringsFieldNumber = 5;
    /// <summary>
    /// Tag 42 is field 5; strings cannot be packed, so every element, including an empty string,
    /// carries its own tag and length.
    /// </summary>
    private static readonly pb::FieldCodec<string> _repeated_strings_codec
        = pb::FieldCodec.ForString(42);
    private readonly pbc::RepeatedField<string> strings_ = new pbc::RepeatedField<string>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<string> Strings {
      get { return strings_; }
    }

    /// <summary>Field number for the "Integers" field.</summary>
    public const int IntegersFieldNumber = 6;
    /// <summary>
    /// Tag 50 is field 6, packed. Values are plain varints, so a negative long takes ten bytes; [1,
    /// 2] packs into tag, length 2 and two bytes.
    /// </summary>
    private static readonly pb::FieldCodec<long> _repeated_integers_codec
        = pb::FieldCodec.ForInt64(50);
    private readonly pbc::RepeatedField<long> integers_ = new pbc::RepeatedField<long>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<long> Integers {
      get { return integers_; }
    }

    /// <summary>Field number for the "Reals" field.</summary>
    public const int RealsFieldNumber = 7;
    /// <summary>
    /// Tag 58 is field 7, packed; each double is a fixed 8 bytes, so three reals take 1 tag + 1
    /// length + 24 = 26 bytes.
    /// </summary>
    private static readonly pb::FieldCodec<double> _repeated_reals_codec
        = pb::FieldCodec.ForDouble(58);
    private readonly pbc::RepeatedField<double> reals_ = new pbc::RepeatedField<double>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<double> Reals {
      get { return reals_; }
    }

    /// <summary>Field number for the "Binary" field.</summary>
    public const int BinaryFieldNumber = 8;
    /// <summary>
    /// Tag 66 is field 8, length-delimited; each ByteString is written with its own tag and length.
    /// </summary>
    private static readonly pb::FieldCodec<pb::ByteString> _repeated_binary_codec
        = pb::FieldCodec.ForBytes(66);
    private readonly pbc::RepeatedField<pb::ByteString> binary_ = new pbc::RepeatedField<pb::ByteString>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<pb::ByteString> Binary {
      get { return binary_; }
    }

    /// <summary>Field number for the "Arrays" field.</summary>
    public const int ArraysFieldNumber = 9;
    /// <summary>
    /// Tag 74 is field 9, and the parser is this class's own. Static initializers run in textual
    /// order, and _parser is declared earlier in the class, so it is already set here; placing this
    /// codec above _parser would hand the codec a null parser.
    /// </summary>
    private static readonly pb::FieldCodec<global::BattleTech.DataObjects.FlattenedArray> _repeated_arrays_codec
        = pb::FieldCodec.ForMessage(74, global::BattleTech.DataObjects.FlattenedArray.Parser);
    private readonly pbc::RepeatedField<global::BattleTech.DataObjects.FlattenedArray> arrays_ = new pbc::RepeatedField<global::BattleTech.DataObjects.FlattenedArray>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<global::BattleTech.DataObjects.FlattenedArray> Arrays {
      get { return arrays_; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as FlattenedArray);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(FlattenedArray other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (ElementType != other.ElementType) return false;
      // RepeatedField equality compares element by element in order, so the same values in a
      // different order make the arrays unequal.
      if(!dimensions_.Equals(other.dimensions_)) return false;
      if(!classes_.Equals(other.classes_)) return false;
      if(!enums_.Equals(other.enums_)) return false;
      if(!strings_.Equals(other.strings_)) return false;
      if(!integers_.Equals(other.integers_)) return false;
      if(!reals_.Equals(other.reals_)) return false;
      if(!binary_.Equals(other.binary_)) return false;
      if(!arrays_.Equals(other.arrays_)) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      if (ElementType != 0) hash ^= ElementType.GetHashCode();
      // RepeatedField hashes come from their contents, so instances that Equals treats as equal
      // also hash alike.
      hash ^= dimensions_.GetHashCode();
      hash ^= classes_.GetHashCode();
      hash ^= enums_.GetHashCode();
      hash ^= strings_.GetHashCode();
      hash ^= integers_.GetHashCode();
      hash ^= reals_.GetHashCode();
      hash ^= binary_.GetHashCode();
      hash ^= arrays_.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (ElementType != 0) {
        output.WriteRawTag(8);
        output.WriteUInt32(ElementType);
      }
      // An empty list writes nothing, so an array with every list empty and ElementType 0 encodes
      // to zero bytes.
      dimensions_.WriteTo(output, _repeated_dimensions_codec);
      classes_.WriteTo(output, _repeated_classes_codec);
      enums_.WriteTo(output, _repeated_enums_codec);
      strings_.WriteTo(output, _repeated_strings_codec);
      integers_.WriteTo(output, _repeated_integers_codec);
      reals_.WriteTo(output, _repeated_reals_codec);
      binary_.WriteTo(output, _repeated_binary_codec);
      arrays_.WriteTo(output, _repeated_arrays_codec);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (ElementType != 0) {
        size += 1 + pb::CodedOutputStream.ComputeUInt32Size(ElementType);
      }
      // Must stay in step with WriteTo: the length prefix written before each nested
      // FlattenedArray in Arrays comes from that nested array's CalculateSize.
      size += dimensions_.CalculateSize(_repeated_dimensions_codec);
      size += classes_.CalculateSize(_repeated_classes_codec);
      size += enums_.CalculateSize(_repeated_enums_codec);
      size += strings_.CalculateSize(_repeated_strings_codec);
      size += integers_.CalculateSize(_repeated_integers_codec);
      size += reals_.CalculateSize(_repeated_reals_codec);
      size += binary_.CalculateSize(_repeated_binary_codec);
      size += arrays_.CalculateSize(_repeated_arrays_codec);
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(FlattenedArray other) {
      if (other == null) {
        return;
      }
      if (other.ElementType != 0) {
        ElementType = other.ElementType;
      }
      // Lists are appended, not replaced. Merging Dimensions [4] into [2, 3] gives [2, 3, 4], so
      // merging is not a way to overwrite an array's contents.
      dimensions_.Add(other.dimensions_);
      classes_.Add(other.classes_);
      enums_.Add(other.enums_);
      strings_.Add(other.strings_);
      integers_.Add(other.integers_);
      reals_.Add(other.reals_);
      binary_.Add(other.binary_);
      arrays_.Add(other.arrays_);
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
            ElementType = input.ReadUInt32();
            break;
          }
          // 18 is the packed form and 16 a single unpacked varint for field 2; AddEntriesFrom
          // reads either, so both encodings load the same list.
          case 18: case 16: {
            dimensions_.AddEntriesFrom(input, _repeated_dimensions_codec);
            break;
          }
          // Message lists only come length-delimited, so each of these fields has a single tag.
          case 26: {
            classes_.AddEntriesFrom(input, _repeated_classes_codec);
            break;
          }
          case 34: {
            enums_.AddEntriesFrom(input, _repeated_enums_codec);
            break;
          }
          case 42: {
            strings_.AddEntriesFrom(input, _repeated_strings_codec);
            break;
          }
          // 50 is the packed form of field 6 and 48 a single varint element.
          case 50: case 48: {
            integers_.AddEntriesFrom(input, _repeated_integers_codec);
            break;
          }
          // 58 is the packed form of field 7 and 57 a single fixed 64-bit element, since wire type
          // 1 is 64-bit.
          case 58: case 57: {
            reals_.AddEntriesFrom(input, _repeated_reals_codec);
            break;
          }
          case 66: {
            binary_.AddEntriesFrom(input, _repeated_binary_codec);
            break;
          }
          case 74: {
            // Each nested array is parsed by this same method, so depth grows with nesting and is
            // bounded by the input stream's recursion limit.
            arrays_.AddEntriesFrom(input, _repeated_arrays_codec);
            break;
          }
        }
      }
    }

  }
  #endregion

}

#endregion Designer generated code
