/*
 * Two protobuf message classes with the same ten fields: strings, an int32 cost, a float rarity
 * and a bool purchasable flag. They differ only in the name of the field-10 property and in their
 * position in the shared reflection descriptor. Decoding goes through the static Parser, which
 * builds an empty instance and fills it with MergeFrom(CodedInputStream), tag by tag. Encoding
 * uses CalculateSize to predict the byte count and WriteTo to emit the fields in field-number
 * order. Fields holding their default value ("", 0, 0F, false) are never written, so on the wire a
 * default field and an absent field are the same thing; equality, hashing and merging all follow
 * that rule.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace BattleTech.DataObjects {
#pragma warning disable CS1591, CS0612, CS3021
#region Messages
/// <summary>
/// Message whose ten fields are numbered 1 to 10. Each field is a plain value or an immutable
/// string, so an instance holds no nested messages and no collections.
/// </summary>
public sealed class DescriptionDefSerializerDataContract : pb::IMessage<DescriptionDefSerializerDataContract> {
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pb::MessageParser<DescriptionDefSerializerDataContract> Parser { get { return _parser; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pbr::MessageDescriptor Descriptor {
    // Looks the descriptor up by position in the file-level descriptor's message list, so the
    // index has to match where this message is declared there.
    get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[385]; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  pbr::MessageDescriptor pb::IMessage.Descriptor {
    get { return Descriptor; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public DescriptionDefSerializerDataContract() {
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public DescriptionDefSerializerDataContract(DescriptionDefSerializerDataContract other) : this() {
    // Every field is a value type or an immutable string, so copying the fields gives a fully
    // independent message; nothing mutable is shared with the source.
    id1_ = other.id1_;
    name1_ = other.name1_;
    details1_ = other.details1_;
    icon1_ = other.icon1_;
    cost1_ = other.cost1_;
    rarity1_ = other.rarity1_;
    purchasable1_ = other.purchasable1_;
    manufacturer1_ = other.manufacturer1_;
    model1_ = other.model1_;
    uiName1_ = other.uiName1_;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public DescriptionDefSerializerDataContract Clone() {
    return new DescriptionDefSerializerDataContract(this);
  }

  /// <summary>Field number for the "id_1" field.</summary>
  public const int Id1FieldNumber = 1;
  /// <summary>
  /// Strings start as "" and never hold null; "" counts as unset and is skipped by WriteTo,
  /// CalculateSize, GetHashCode and MergeFrom.
  /// </summary>
  private string id1_ = "";
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public string Id1 {
    get { return id1_; }
    set {
      // CheckNotNull throws ArgumentNullException for null, so the only way to clear a string
      // field is to assign "".
      id1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "name_1" field.</summary>
  public const int Name1FieldNumber = 2;
  private string name1_ = "";
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public string Name1 {
    get { return name1_; }
    set {
      name1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "details_1" field.</summary>
  public const int Details1FieldNumber = 3;
  private string details1_ = "";
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public string Details1 {
    get { return details1_; }
    set {
      details1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "icon_1" field.</summary>
  public const int Icon1FieldNumber = 4;
  private string icon1_ = "";
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public string Icon1 {
    get { return icon1_; }
    set {
      icon1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "cost_1" field.</summary>
  public const int Cost1FieldNumber = 5;
  /// <summary>
  /// Signed int32 whose default of 0 is treated as unset; it travels as a varint.
  /// </summary>
  private int cost1_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int Cost1 {
    get { return cost1_; }
    set {
      cost1_ = value;
    }
  }

  /// <summary>Field number for the "rarity_1" field.</summary>
  public const int Rarity1FieldNumber = 6;
  /// <summary>
  /// Float travelling as a fixed 4-byte value; only exactly 0F is treated as unset, so -0F still
  /// equals 0F under != and is also skipped.
  /// </summary>
  private float rarity1_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public float Rarity1 {
    get { return rarity1_; }
    set {
      rarity1_ = value;
    }
  }

  /// <summary>Field number for the "purchasable_1" field.</summary>
  public const int Purchasable1FieldNumber = 7;
  private bool purchasable1_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool Purchasable1 {
    get { return purchasable1_; }
    set {
      purchasable1_ = value;
    }
  }

  /// <summary>Field number for the "manufacturer_1" field.</summary>
  public const int Manufacturer1FieldNumber = 8;
  private string manufacturer1_ = "";
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public string Manufacturer1 {
    get { return manufacturer1_; }
    set {
      manufacturer1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "model_1" field.</summary>
  public const int Model1FieldNumber = 9;
  private string model1_ = "";
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public string Model1 {
    get { return model1_; }
    set {
      model1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "ui_name_1" field.</summary>
  public const int UiName1FieldNumber = 10;
  private string uiName1_ = "";
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public string UiName1 {
    get { return uiName1_; }
    set {
      uiName1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override bool Equals(object other) {
    return Equals(other as DescriptionDefSerializerDataContract);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool Equals(DescriptionDefSerializerDataContract other) {
    // Null never equals an instance, and the same reference is equal without comparing fields.
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    // Strings compare by ordinal value through the string != operator, not by reference.
    if (Id1 != other.Id1) return false;
    if (Name1 != other.Name1) return false;
    if (Details1 != other.Details1) return false;
    if (Icon1 != other.Icon1) return false;
    if (Cost1 != other.Cost1) return false;
    // Plain float comparison: an instance whose rarity is NaN is not equal to a separate copy of
    // itself, though it is equal to itself through the reference check above.
    if (Rarity1 != other.Rarity1) return false;
    if (Purchasable1 != other.Purchasable1) return false;
    if (Manufacturer1 != other.Manufacturer1) return false;
    if (Model1 != other.Model1) return false;
    if (UiName1 != other.UiName1) return false;
    return true;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override int GetHashCode() {
    // Starts at 1 and XORs in only non-default fields, so a fresh instance hashes to 1 and two
    // instances that are equal under Equals get the same hash.
    int hash = 1;
    if (Id1.Length != 0) hash ^= Id1.GetHashCode();
    if (Name1.Length != 0) hash ^= Name1.GetHashCode();
    if (Details1.Length != 0) hash ^= Details1.GetHashCode();
    if (Icon1.Length != 0) hash ^= Icon1.GetHashCode();
    if (Cost1 != 0) hash ^= Cost1.GetHashCode();
    if (Rarity1 != 0F) hash ^= Rarity1.GetHashCode();
    if (Purchasable1 != false) hash ^= Purchasable1.GetHashCode();
    if (Manufacturer1.Length != 0) hash ^= Manufacturer1.GetHashCode();
    if (Model1.Length != 0) hash ^= Model1.GetHashCode();
    if (UiName1.Length != 0) hash ^= UiName1.GetHashCode();
    return hash;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override string ToString() {
    return pb::JsonFormatter.ToDiagnosticString(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void WriteTo(pb::CodedOutputStream output) {
    // Fields go out in ascending field-number order, each as a tag followed by its value, and only
    // when non-default.
    if (Id1.Length != 0) {
      // A tag is (field number << 3) | wire type; 10 = (1 << 3) | 2, where wire type 2 is
      // length-delimited, which WriteString fills with a length prefix and then the UTF-8 bytes.
      output.WriteRawTag(10);
      output.WriteString(Id1);
    }
    if (Name1.Length != 0) {
      output.WriteRawTag(18);
      output.WriteString(Name1);
    }
    if (Details1.Length != 0) {
      output.WriteRawTag(26);
      output.WriteString(Details1);
    }
    if (Icon1.Length != 0) {
      output.WriteRawTag(34);
      output.WriteString(Icon1);
    }
    if (Cost1 != 0) {
      // 40 = (5 << 3) | 0, wire type 0 being a varint.
      output.WriteRawTag(40);
      output.WriteInt32(Cost1);
    }
    if (Rarity1 != 0F) {
      // 53 = (6 << 3) | 5, wire type 5 being a fixed 32-bit value, which is how floats are stored.
      output.WriteRawTag(53);
      output.WriteFloat(Rarity1);
    }
    if (Purchasable1 != false) {
      // 56 = (7 << 3) | 0; the bool is written as a one-byte varint, here always 1 because false
      // is skipped.
      output.WriteRawTag(56);
      output.WriteBool(Purchasable1);
    }
    if (Manufacturer1.Length != 0) {
      output.WriteRawTag(66);
      output.WriteString(Manufacturer1);
    }
    if (Model1.Length != 0) {
      output.WriteRawTag(74);
      output.WriteString(Model1);
    }
    if (UiName1.Length != 0) {
      output.WriteRawTag(82);
      output.WriteString(UiName1);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int CalculateSize() {
    // Must count exactly the bytes WriteTo emits, under the same non-default conditions; a
    // mismatch would break length-prefixed embedding of this message.
    int size = 0;
    if (Id1.Length != 0) {
      // Each leading 1 is the tag byte, which fits in one byte because every field number is at
      // most 15. Example: Id1 = "abc" costs 1 tag + 1 length + 3 bytes = 5.
      size += 1 + pb::CodedOutputStream.ComputeStringSize(Id1);
    }
    if (Name1.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeStringSize(Name1);
    }
    if (Details1.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeStringSize(Details1);
    }
    if (Icon1.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeStringSize(Icon1);
    }
    if (Cost1 != 0) {
      // ComputeInt32Size follows varint length: 300 needs 2 bytes, so 3 with the tag; a negative
      // cost is sign-extended and always takes 10 bytes, 11 with the tag.
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(Cost1);
    }
    if (Rarity1 != 0F) {
      // Tag byte plus a fixed 4-byte float, whatever the value.
      size += 1 + 4;
    }
    if (Purchasable1 != false) {
      // Tag byte plus the single varint byte for true.
      size += 1 + 1;
    }
    if (Manufacturer1.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeStringSize(Manufacturer1);
    }
    if (Model1.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeStringSize(Model1);
    }
    if (UiName1.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeStringSize(UiName1);
    }
    return size;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(DescriptionDefSerializerDataContract other) {
    // Merging null is a no-op rather than an error.
    if (other == null) {
      return;
    }
    // Only non-default source fields overwrite, so a merge can never reset a field to "", 0 or
    // false. Example: merging Cost1 = 0 into Cost1 = 50 leaves 50.
    if (other.Id1.Length != 0) {
      Id1 = other.Id1;
    }
    if (other.Name1.Length != 0) {
      Name1 = other.Name1;
    }
    if (other.Details1.Length != 0) {
      Details1 = other.Details1;
    }
    if (other.Icon1.Length != 0) {
      Icon1 = other.Icon1;
    }
    if (other.Cost1 != 0) {
      Cost1 = other.Cost1;
    }
    if (other.Rarity1 != 0F) {
      Rarity1 = other.Rarity1;
    }
    if (other.Purchasable1 != false) {
      Purchasable1 = other.Purchasable1;
    }
    if (other.Manufacturer1.Length != 0) {
      Manufacturer1 = other.Manufacturer1;
    }
    if (other.Model1.Length != 0) {
      Model1 = other.Model1;
    }
    if (other.UiName1.Length != 0) {
      UiName1 = other.UiName1;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(pb::CodedInputStream input) {
    uint tag;
    // ReadTag yields 0 at the end of the input, which ends the loop; a field that appears twice
    // keeps its last value.
    while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
        default:
          // Unrecognised tags, including a known field number sent with a different wire type, are
          // skipped and their data is dropped, so it is not kept for re-encoding.
          input.SkipLastField();
          break;
        // Each case key is the full tag (field number and wire type) as written by WriteTo.
        case 10: {
          Id1 = input.ReadString();
          break;
        }
        case 18: {
          Name1 = input.ReadString();
          break;
        }
        case 26: {
          Details1 = input.ReadString();
          break;
        }
        case 34: {
          Icon1 = input.ReadString();
          break;
        }
        case 40: {
          Cost1 = input.ReadInt32();
          break;
        }
        // Rarity is read only in its fixed 32-bit form; any other encoding of field 6 ends up in
        // the default branch.
        case 53: {
          Rarity1 = input.ReadFloat();
          break;
        }
        case 56: {
          Purchasable1 = input.ReadBool();
          break;
        }
        case 66: {
          Manufacturer1 = input.ReadString();
          break;
        }
        case 74: {
          Model1 = input.ReadString();
          break;
        }
        case 82: {
          UiName1 = input.ReadString();
          break;
        }
      }
    }
  }

  /// <summary>
  /// The factory gives the parser an empty instance to merge input into, so parsed messages start
  /// from all defaults.
  /// </summary>
  private static readonly pb::MessageParser<DescriptionDefSerializerDataContract> _parser = new pb::MessageParser<DescriptionDefSerializerDataContract>(() => new DescriptionDefSerializerDataContract());
}

/// <summary>
/// Same ten fields, types, tags and sizes as DescriptionDefSerializerDataContract, so bytes written
/// by either class decode into the other with identical values; only the field-10 property name
/// (UIName1) and the descriptor index differ.
/// </summary>
public sealed class DescriptionDefDataContract : pb::IMessage<DescriptionDefDataContract> {
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pb::MessageParser<DescriptionDefDataContract> Parser { get { return _parser; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pbr::MessageDescriptor Descriptor {
    // Read by position in the same descriptor list as the first class, one slot after it.
    get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[386]; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  pbr::MessageDescriptor pb::IMessage.Descriptor {
    get { return Descriptor; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public DescriptionDefDataContract() {
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public DescriptionDefDataContract(DescriptionDefDataContract other) : this() {
    // As in the first class, copying value-type and string fields leaves the clone sharing nothing
    // mutable with the source.
    id1_ = other.id1_;
    name1_ = other.name1_;
    details1_ = other.details1_;
    icon1_ = other.icon1_;
    cost1_ = other.cost1_;
    rarity1_ = other.rarity1_;
    purchasable1_ = other.purchasable1_;
    manufacturer1_ = other.manufacturer1_;
    model1_ = other.model1_;
    uIName1_ = other.uIName1_;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public DescriptionDefDataContract Clone() {
    return new DescriptionDefDataContract(this);
  }

  /// <summary>Field number for the "id_1" field.</summary>
  public const int Id1FieldNumber = 1;
  /// <summary>
  /// Every string field here defaults to "" and rejects null in its setter, just as in the first
  /// class.
  /// </summary>
  private string id1_ = "";
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public string Id1 {
    get { return id1_; }
    set {
      id1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "name_1" field.</summary>
  public const int Name1FieldNumber = 2;
  private string name1_ = "";
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public string Name1 {
    get { return name1_; }
    set {
      name1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "details_1" field.</summary>
  public const int Details1FieldNumber = 3;
  private string details1_ = "";
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public string Details1 {
    get { return details1_; }
    set {
      details1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "icon_1" field.</summary>
  public const int Icon1FieldNumber = 4;
  private string icon1_ = "";
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public string Icon1 {
    get { return icon1_; }
    set {
      icon1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "cost_1" field.</summary>
  public const int Cost1FieldNumber = 5;
  private int cost1_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int Cost1 {
    get { return cost1_; }
    set {
      cost1_ = value;
    }
  }

  /// <summary>Field number for the "rarity_1" field.</summary>
  public const int Rarity1FieldNumber = 6;
  private float rarity1_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public float Rarity1 {
    get { return rarity1_; }
    set {
      rarity1_ = value;
    }
  }

  /// <summary>Field number for the "purchasable_1" field.</summary>
  public const int Purchasable1FieldNumber = 7;
  private bool purchasable1_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool Purchasable1 {
    get { return purchasable1_; }
    set {
      purchasable1_ = value;
    }
  }

  /// <summary>Field number for the "manufacturer_1" field.</summary>
  public const int Manufacturer1FieldNumber = 8;
  private string manufacturer1_ = "";
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public string Manufacturer1 {
    get { return manufacturer1_; }
    set {
      manufacturer1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "model_1" field.</summary>
  public const int Model1FieldNumber = 9;
  private string model1_ = "";
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public string Model1 {
    get { return model1_; }
    set {
      model1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "UIName_1" field.</summary>
  public const int UIName1FieldNumber = 10;
  /// <summary>
  /// Backs field 10, the same number and wire type as UiName1 in the first class, which is why the
  /// two messages stay interchangeable on the wire.
  /// </summary>
  private string uIName1_ = "";
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public string UIName1 {
    get { return uIName1_; }
    set {
      uIName1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override bool Equals(object other) {
    // A non-null object of any other type becomes null under the as-cast and so compares unequal.
    return Equals(other as DescriptionDefDataContract);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool Equals(DescriptionDefDataContract other) {
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    if (Id1 != other.Id1) return false;
    if (Name1 != other.Name1) return false;
    if (Details1 != other.Details1) return false;
    if (Icon1 != other.Icon1) return false;
    if (Cost1 != other.Cost1) return false;
    // The same float rule holds here: a NaN rarity makes two separate instances unequal.
    if (Rarity1 != other.Rarity1) return false;
    if (Purchasable1 != other.Purchasable1) return false;
    if (Manufacturer1 != other.Manufacturer1) return false;
    if (Model1 != other.Model1) return false;
    if (UIName1 != other.UIName1) return false;
    return true;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override int GetHashCode() {
    // Same XOR scheme as the first class; two messages with the same values hash alike within one
    // class, but equality never crosses between the two classes.
    int hash = 1;
    if (Id1.Length != 0) hash ^= Id1.GetHashCode();
    if (Name1.Length != 0) hash ^= Name1.GetHashCode();
    if (Details1.Length != 0) hash ^= Details1.GetHashCode();
    if (Icon1.Length != 0) hash ^= Icon1.GetHashCode();
    if (Cost1 != 0) hash ^= Cost1.GetHashCode();
    if (Rarity1 != 0F) hash ^= Rarity1.GetHashCode();
    if (Purchasable1 != false) hash ^= Purchasable1.GetHashCode();
    if (Manufacturer1.Length != 0) hash ^= Manufacturer1.GetHashCode();
    if (Model1.Length != 0) hash ^= Model1.GetHashCode();
    if (UIName1.Length != 0) hash ^= UIName1.GetHashCode();
    return hash;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override string ToString() {
    return pb::JsonFormatter.ToDiagnosticString(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void WriteTo(pb::CodedOutputStream output) {
    // Same tag bytes and order as the first class's WriteTo, field 1 first through field 10 last.
    if (Id1.Length != 0) {
      output.WriteRawTag(10);
      output.WriteString(Id1);
    }
    if (Name1.Length != 0) {
      output.WriteRawTag(18);
      output.WriteString(Name1);
    }
    if (Details1.Length != 0) {
      output.WriteRawTag(26);
      output.WriteString(Details1);
    }
    if (Icon1.Length != 0) {
      output.WriteRawTag(34);
      output.WriteString(Icon1);
    }
    if (Cost1 != 0) {
      output.WriteRawTag(40);
      output.WriteInt32(Cost1);
    }
    if (Rarity1 != 0F) {
      output.WriteRawTag(53);
      output.WriteFloat(Rarity1);
    }
    if (Purchasable1 != false) {
      output.WriteRawTag(56);
      output.WriteBool(Purchasable1);
    }
    if (Manufacturer1.Length != 0) {
      output.WriteRawTag(66);
      output.WriteString(Manufacturer1);
    }
    if (Model1.Length != 0) {
      output.WriteRawTag(74);
      output.WriteString(Model1);
    }
    if (UIName1.Length != 0) {
      // 82 = (10 << 3) | 2, a length-delimited string for field 10.
      output.WriteRawTag(82);
      output.WriteString(UIName1);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int CalculateSize() {
    // Has to stay consistent with WriteTo here as well: one tag byte per present field plus its
    // payload.
    int size = 0;
    if (Id1.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeStringSize(Id1);
    }
    if (Name1.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeStringSize(Name1);
    }
    if (Details1.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeStringSize(Details1);
    }
    if (Icon1.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeStringSize(Icon1);
    }
    if (Cost1 != 0) {
      // Example: Cost1 = 1 takes a one-byte varint, so 2 bytes in all.
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(Cost1);
    }
    if (Rarity1 != 0F) {
      size += 1 + 4;
    }
    if (Purchasable1 != false) {
      size += 1 + 1;
    }
    if (Manufacturer1.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeStringSize(Manufacturer1);
    }
    if (Model1.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeStringSize(Model1);
    }
    if (UIName1.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeStringSize(UIName1);
    }
    return size;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(DescriptionDefDataContract other) {
    // A null source leaves this instance unchanged.
    if (other == null) {
      return;
    }
    if (other.Id1.Length != 0) {
      Id1 = other.Id1;
    }
    if (other.Name1.Length != 0) {
      Name1 = other.Name1;
    }
    if (other.Details1.Length != 0) {
      Details1 = other.Details1;
    }
    if (other.Icon1.Length != 0) {
      Icon1 = other.Icon1;
    }
    if (other.Cost1 != 0) {
      Cost1 = other.Cost1;
    }
    if (other.Rarity1 != 0F) {
      Rarity1 = other.Rarity1;
    }
    if (other.Purchasable1 != false) {
      Purchasable1 = other.Purchasable1;
    }
    if (other.Manufacturer1.Length != 0) {
      Manufacturer1 = other.Manufacturer1;
    }
    if (other.Model1.Length != 0) {
      Model1 = other.Model1;
    }
    if (other.UIName1.Length != 0) {
      // Like every field above, an empty UIName1 in the source keeps the current value.
      UIName1 = other.UIName1;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(pb::CodedInputStream input) {
    uint tag;
    // Reads until the input is exhausted; later occurrences of a tag overwrite earlier ones.
    while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
        default:
          // Unknown or mismatched tags are skipped and not kept.
          input.SkipLastField();
          break;
        case 10: {
          Id1 = input.ReadString();
          break;
        }
        case 18: {
          Name1 = input.ReadString();
          break;
        }
        case 26: {
          Details1 = input.ReadString();
          break;
        }
        case 34: {
          Icon1 = input.ReadString();
          break;
        }
        case 40: {
          Cost1 = input.ReadInt32();
          break;
        }
        case 53: {
          Rarity1 = input.ReadFloat();
          break;
        }
        case 56: {
          Purchasable1 = input.ReadBool();
          break;
        }
        case 66: {
          Manufacturer1 = input.ReadString();
          break;
        }
        case 74: {
          Model1 = input.ReadString();
          break;
        }
        case 82: {
          UIName1 = input.ReadString();
          break;
        }
      }
    }
  }

  /// <summary>
  /// Parser instances start empty and are filled through MergeFrom(CodedInputStream).
  /// </summary>
  private static readonly pb::MessageParser<DescriptionDefDataContract> _parser = new pb::MessageParser<DescriptionDefDataContract>(() => new DescriptionDefDataContract());
}

#endregion

}

#endregion Designer generated code
