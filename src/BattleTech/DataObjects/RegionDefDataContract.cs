/*
 * Carries one Protocol Buffers message of seven fields, numbered 1 to 7: a nested Description1
 * message, four strings and two booleans, and implements the parse, write, size, equality, clone
 * and merge operations the Google.Protobuf runtime uses. Strings default to empty and booleans to
 * false, and those defaults count as unset, so they are left out of the wire bytes, the hash and
 * merges. Description1 is the only field that can be null, and null plays the same unset role for
 * it. WriteTo and CalculateSize test the same conditions in the same field order, so the size
 * computed first matches the bytes written.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace BattleTech.DataObjects {

  public sealed class RegionDefDataContract : pb::IMessage<RegionDefDataContract> {
    /// <summary>
    /// The parser is shared, but its factory gives each parse a new empty message with a null
    /// Description1, empty strings and false flags.
    /// </summary>
    private static readonly pb::MessageParser<RegionDefDataContract> _parser = new pb::MessageParser<RegionDefDataContract>(() => new RegionDefDataContract());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<RegionDefDataContract> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Selects the schema at position 667 of the message list in DataObjectsReflection; that
      // position must be this message for reflection and JSON output to line up with these seven
      // fields.
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[667]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public RegionDefDataContract() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public RegionDefDataContract(RegionDefDataContract other) : this() {
      // The nested message is cloned rather than shared, so editing the copy's Description1 cannot
      // change the original; a null stays null.
      description1_ = other.description1_ != null ? other.description1_.Clone() : null;
      // The strings and booleans are copied directly, since strings are immutable and bools are
      // values.
      futureColorHex1_ = other.futureColorHex1_;
      activeColorHex1_ = other.activeColorHex1_;
      futureLabel1_ = other.futureLabel1_;
      activeLabel1_ = other.activeLabel1_;
      activeUsesStripedTexture1_ = other.activeUsesStripedTexture1_;
      useRegionLabels1_ = other.useRegionLabels1_;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public RegionDefDataContract Clone() {
      return new RegionDefDataContract(this);
    }

    /// <summary>Field number for the "Description1" field.</summary>
    public const int Description1FieldNumber = 1;
    /// <summary>
    /// Unlike the string fields this one starts as null, and null means the field is absent
    /// throughout Equals, hashing, writing, sizing and merging.
    /// </summary>
    private global::BattleTech.DataObjects.NestedClass description1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.NestedClass Description1 {
      get { return description1_; }
      set {
        // There is no null check here, so assigning null clears the nested message.
        description1_ = value;
      }
    }

    /// <summary>Field number for the "FutureColorHex1" field.</summary>
    public const int FutureColorHex1FieldNumber = 2;
    private string futureColorHex1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string FutureColorHex1 {
      get { return futureColorHex1_; }
      set {
        // Each string setter throws on null, so the four string fields are never null.
        futureColorHex1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "ActiveColorHex1" field.</summary>
    public const int ActiveColorHex1FieldNumber = 3;
    private string activeColorHex1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string ActiveColorHex1 {
      get { return activeColorHex1_; }
      set {
        activeColorHex1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "FutureLabel1" field.</summary>
    public const int FutureLabel1FieldNumber = 4;
    private string futureLabel1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string FutureLabel1 {
      get { return futureLabel1_; }
      set {
        futureLabel1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "ActiveLabel1" field.</summary>
    public const int ActiveLabel1FieldNumber = 5;
    private string activeLabel1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string ActiveLabel1 {
      get { return activeLabel1_; }
      set {
        activeLabel1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "ActiveUsesStripedTexture1" field.</summary>
    public const int ActiveUsesStripedTexture1FieldNumber = 6;
    /// <summary>
    /// Defaults to false, and false is treated as unset when writing, sizing, hashing and merging.
    /// </summary>
    private bool activeUsesStripedTexture1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool ActiveUsesStripedTexture1 {
      get { return activeUsesStripedTexture1_; }
      set {
        activeUsesStripedTexture1_ = value;
      }
    }

    /// <summary>Field number for the "UseRegionLabels1" field.</summary>
    public const int UseRegionLabels1FieldNumber = 7;
    private bool useRegionLabels1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool UseRegionLabels1 {
      get { return useRegionLabels1_; }
      set {
        useRegionLabels1_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as RegionDefDataContract);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(RegionDefDataContract other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // object.Equals treats two nulls as equal and one null as unequal before it calls the nested
      // type's own Equals.
      if (!object.Equals(Description1, other.Description1)) return false;
      // The strings are compared by value with !=, so identical text held in different string
      // objects still counts as equal.
      if (FutureColorHex1 != other.FutureColorHex1) return false;
      if (ActiveColorHex1 != other.ActiveColorHex1) return false;
      if (FutureLabel1 != other.FutureLabel1) return false;
      if (ActiveLabel1 != other.ActiveLabel1) return false;
      if (ActiveUsesStripedTexture1 != other.ActiveUsesStripedTexture1) return false;
      if (UseRegionLabels1 != other.UseRegionLabels1) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      // Every field equal to its default is left out of the XOR, so an instance with all defaults
      // hashes to the seed 1.
      if (description1_ != null) hash ^= Description1.GetHashCode();
      if (FutureColorHex1.Length != 0) hash ^= FutureColorHex1.GetHashCode();
      if (ActiveColorHex1.Length != 0) hash ^= ActiveColorHex1.GetHashCode();
      if (FutureLabel1.Length != 0) hash ^= FutureLabel1.GetHashCode();
      if (ActiveLabel1.Length != 0) hash ^= ActiveLabel1.GetHashCode();
      if (ActiveUsesStripedTexture1 != false) hash ^= ActiveUsesStripedTexture1.GetHashCode();
      if (UseRegionLabels1 != false) hash ^= UseRegionLabels1.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // Fields go out in ascending number order, each only when it differs from its default; tag
      // 10 is (1 << 3) | 2, with the nested message written length-prefixed.
      if (description1_ != null) {
        output.WriteRawTag(10);
        output.WriteMessage(Description1);
      }
      if (FutureColorHex1.Length != 0) {
        // The string tags follow the same rule: 18 = (2 << 3) | 2 here, then 26, 34 and 42 for
        // fields 3, 4 and 5.
        output.WriteRawTag(18);
        output.WriteString(FutureColorHex1);
      }
      if (ActiveColorHex1.Length != 0) {
        output.WriteRawTag(26);
        output.WriteString(ActiveColorHex1);
      }
      if (FutureLabel1.Length != 0) {
        output.WriteRawTag(34);
        output.WriteString(FutureLabel1);
      }
      if (ActiveLabel1.Length != 0) {
        output.WriteRawTag(42);
        output.WriteString(ActiveLabel1);
      }
      if (ActiveUsesStripedTexture1 != false) {
        // Booleans use wire type 0, the varint, so tag 48 = (6 << 3) | 0 and tag 56 = (7 << 3) |
        // 0.
        output.WriteRawTag(48);
        output.WriteBool(ActiveUsesStripedTexture1);
      }
      if (UseRegionLabels1 != false) {
        output.WriteRawTag(56);
        output.WriteBool(UseRegionLabels1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (description1_ != null) {
        // ComputeMessageSize already includes the nested message's length prefix, so only the
        // one-byte tag is added.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Description1);
      }
      if (FutureColorHex1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(FutureColorHex1);
      }
      if (ActiveColorHex1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(ActiveColorHex1);
      }
      if (FutureLabel1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(FutureLabel1);
      }
      if (ActiveLabel1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(ActiveLabel1);
      }
      if (ActiveUsesStripedTexture1 != false) {
        // One tag byte plus one varint byte for true; with both flags set and everything else
        // unset, the total is 4.
        size += 1 + 1;
      }
      if (UseRegionLabels1 != false) {
        size += 1 + 1;
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(RegionDefDataContract other) {
      if (other == null) {
        return;
      }
      // A present source Description1 is merged into this side's nested message field by field
      // rather than replacing it, and an empty instance is made first when this side has none.
      if (other.description1_ != null) {
        if (description1_ == null) {
          Description1 = new global::BattleTech.DataObjects.NestedClass();
        }
        Description1.MergeFrom(other.Description1);
      }
      if (other.FutureColorHex1.Length != 0) {
        FutureColorHex1 = other.FutureColorHex1;
      }
      if (other.ActiveColorHex1.Length != 0) {
        ActiveColorHex1 = other.ActiveColorHex1;
      }
      if (other.FutureLabel1.Length != 0) {
        FutureLabel1 = other.FutureLabel1;
      }
      if (other.ActiveLabel1.Length != 0) {
        ActiveLabel1 = other.ActiveLabel1;
      }
      // Only true is copied, so a merge can set a flag but can never reset it to false.
      if (other.ActiveUsesStripedTexture1 != false) {
        ActiveUsesStripedTexture1 = other.ActiveUsesStripedTexture1;
      }
      if (other.UseRegionLabels1 != false) {
        UseRegionLabels1 = other.UseRegionLabels1;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // The loop ends when ReadTag returns 0 at end of input; tags for unknown field numbers fall
      // to the default branch and are skipped.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            input.SkipLastField();
            break;
          case 10: {
            // If field 1 appears more than once, each occurrence is merged into the same nested
            // instance rather than replacing it, the same way MergeFrom(RegionDefDataContract)
            // combines Description1.
            if (description1_ == null) {
              Description1 = new global::BattleTech.DataObjects.NestedClass();
            }
            input.ReadMessage(Description1);
            break;
          }
          case 18: {
            // For the string and bool fields, a later occurrence of the same tag overwrites the
            // earlier value.
            FutureColorHex1 = input.ReadString();
            break;
          }
          case 26: {
            ActiveColorHex1 = input.ReadString();
            break;
          }
          case 34: {
            FutureLabel1 = input.ReadString();
            break;
          }
          case 42: {
            ActiveLabel1 = input.ReadString();
            break;
          }
          case 48: {
            ActiveUsesStripedTexture1 = input.ReadBool();
            break;
          }
          case 56: {
            UseRegionLabels1 = input.ReadBool();
            break;
          }
        }
      }
    }

  }

}

#endregion Designer generated code
