/*
 * Holds a heraldry definition, a nested description message plus four string IDs for a logo and
 * three mech colours, and converts it to and from the protobuf wire format. WriteTo writes only
 * the fields that are set, CalculateSize predicts the same byte count, and
 * MergeFrom(CodedInputStream) reads the fields back through the shared parser. A null description
 * and empty strings count as absent throughout equality, hashing, writing and merging.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
namespace BattleTech.DataObjects {

  #region Messages
  /// <summary>
  /// HeraldryDef.cs
  ///  Data used to Serialize/Deserialize data in the HeraldryDef.cs
  /// </summary>
  public sealed partial class HeraldryDefDataContract : pb::IMessage<HeraldryDefDataContract> {
    /// <summary>
    /// One shared parser whose factory makes a fresh empty instance for each parse.
    /// </summary>
    private static readonly pb::MessageParser<HeraldryDefDataContract> _parser = new pb::MessageParser<HeraldryDefDataContract>(() => new HeraldryDefDataContract());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<HeraldryDefDataContract> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Position of this message in the DataObjectsReflection file descriptor's message list, and
      // it must stay in step with that list.
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[0]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public HeraldryDefDataContract() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public HeraldryDefDataContract(HeraldryDefDataContract other) : this() {
      // Only the nested description needs Clone for a deep copy. The four strings are immutable
      // and are shared.
      Description1 = other.description1_ != null ? other.Description1.Clone() : null;
      textureLogoID1_ = other.textureLogoID1_;
      primaryMechColorID1_ = other.primaryMechColorID1_;
      secondaryMechColorID1_ = other.secondaryMechColorID1_;
      tertiaryMechColorID1_ = other.tertiaryMechColorID1_;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public HeraldryDefDataContract Clone() {
      return new HeraldryDefDataContract(this);
    }

    /// <summary>Field number for the "Description1" field.</summary>
    public const int Description1FieldNumber = 1;
    private global::BattleTech.DataObjects.NestedClass description1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.NestedClass Description1 {
      get { return description1_; }
      set {
        description1_ = value;
      }
    }

    /// <summary>Field number for the "TextureLogoID1" field.</summary>
    public const int TextureLogoID1FieldNumber = 2;
    /// <summary>
    /// Starts as "" and the setter rejects null, so the Length tests in other methods never hit
    /// null.
    /// </summary>
    private string textureLogoID1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string TextureLogoID1 {
      get { return textureLogoID1_; }
      set {
        textureLogoID1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "PrimaryMechColorID1" field.</summary>
    public const int PrimaryMechColorID1FieldNumber = 3;
    private string primaryMechColorID1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string PrimaryMechColorID1 {
      get { return primaryMechColorID1_; }
      set {
        primaryMechColorID1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "SecondaryMechColorID1" field.</summary>
    public const int SecondaryMechColorID1FieldNumber = 4;
    private string secondaryMechColorID1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string SecondaryMechColorID1 {
      get { return secondaryMechColorID1_; }
      set {
        secondaryMechColorID1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "TertiaryMechColorID1" field.</summary>
    public const int TertiaryMechColorID1FieldNumber = 5;
    private string tertiaryMechColorID1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string TertiaryMechColorID1 {
      get { return tertiaryMechColorID1_; }
      set {
        tertiaryMechColorID1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as HeraldryDefDataContract);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(HeraldryDefDataContract other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // A null Description1 and an empty NestedClass compare unequal, because the nested
      // comparison goes through object.Equals.
      if (!object.Equals(Description1, other.Description1)) return false;
      if (TextureLogoID1 != other.TextureLogoID1) return false;
      if (PrimaryMechColorID1 != other.PrimaryMechColorID1) return false;
      if (SecondaryMechColorID1 != other.SecondaryMechColorID1) return false;
      if (TertiaryMechColorID1 != other.TertiaryMechColorID1) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      // Only set fields feed the XOR, so two instances that Equals accepts get the same hash, and
      // an all-default instance hashes to 1.
      if (description1_ != null) hash ^= Description1.GetHashCode();
      if (TextureLogoID1.Length != 0) hash ^= TextureLogoID1.GetHashCode();
      if (PrimaryMechColorID1.Length != 0) hash ^= PrimaryMechColorID1.GetHashCode();
      if (SecondaryMechColorID1.Length != 0) hash ^= SecondaryMechColorID1.GetHashCode();
      if (TertiaryMechColorID1.Length != 0) hash ^= TertiaryMechColorID1.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // Tag 10 is (1 << 3) | 2, a length-delimited field 1. The string tags 18, 26, 34 and 42
      // follow the same rule for fields 2 to 5.
      if (description1_ != null) {
        output.WriteRawTag(10);
        output.WriteMessage(Description1);
      }
      if (TextureLogoID1.Length != 0) {
        output.WriteRawTag(18);
        output.WriteString(TextureLogoID1);
      }
      if (PrimaryMechColorID1.Length != 0) {
        output.WriteRawTag(26);
        output.WriteString(PrimaryMechColorID1);
      }
      if (SecondaryMechColorID1.Length != 0) {
        output.WriteRawTag(34);
        output.WriteString(SecondaryMechColorID1);
      }
      if (TertiaryMechColorID1.Length != 0) {
        output.WriteRawTag(42);
        output.WriteString(TertiaryMechColorID1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (description1_ != null) {
        // One tag byte per field, because the field numbers are at most 15. For example, a
        // TextureLogoID1 of 5 ASCII characters adds 1 + (1 length byte + 5) = 7 bytes.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Description1);
      }
      if (TextureLogoID1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(TextureLogoID1);
      }
      if (PrimaryMechColorID1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(PrimaryMechColorID1);
      }
      if (SecondaryMechColorID1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(SecondaryMechColorID1);
      }
      if (TertiaryMechColorID1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(TertiaryMechColorID1);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(HeraldryDefDataContract other) {
      if (other == null) {
        return;
      }
      // The description is merged into the existing nested instance, which is created when
      // missing, so fields it already has survive unless other overrides them.
      if (other.description1_ != null) {
        if (description1_ == null) {
          description1_ = new global::BattleTech.DataObjects.NestedClass();
        }
        Description1.MergeFrom(other.Description1);
      }
      // Only non-empty strings overwrite, so merging can never reset an ID back to "".
      if (other.TextureLogoID1.Length != 0) {
        TextureLogoID1 = other.TextureLogoID1;
      }
      if (other.PrimaryMechColorID1.Length != 0) {
        PrimaryMechColorID1 = other.PrimaryMechColorID1;
      }
      if (other.SecondaryMechColorID1.Length != 0) {
        SecondaryMechColorID1 = other.SecondaryMechColorID1;
      }
      if (other.TertiaryMechColorID1.Length != 0) {
        TertiaryMechColorID1 = other.TertiaryMechColorID1;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // Runs until ReadTag reports end of input with 0. A field that repeats simply takes its
      // later value.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Unknown fields are skipped and lost, so they are not written out again.
            input.SkipLastField();
            break;
          case 10: {
            if (description1_ == null) {
              description1_ = new global::BattleTech.DataObjects.NestedClass();
            }
            input.ReadMessage(description1_);
            break;
          }
          case 18: {
            TextureLogoID1 = input.ReadString();
            break;
          }
          case 26: {
            PrimaryMechColorID1 = input.ReadString();
            break;
          }
          case 34: {
            SecondaryMechColorID1 = input.ReadString();
            break;
          }
          case 42: {
            TertiaryMechColorID1 = input.ReadString();
            break;
          }
        }
      }
    }

  }
  #endregion

}

#endregion Designer generated code
