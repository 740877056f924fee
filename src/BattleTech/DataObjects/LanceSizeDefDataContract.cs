/*
 * Holds two strings and an int and converts them to and from the protobuf wire format. Following
 * proto3 rules, an empty string or a zero is treated as unset: such a field is not written, not
 * counted in the size, not hashed and not copied by an object merge, so an unset field cannot be
 * told apart from a default one. Parser creates empty instances that MergeFrom(CodedInputStream)
 * fills tag by tag. WriteTo and CalculateSize check the same conditions field by field, so the
 * computed size always equals the bytes written.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
namespace BattleTech.DataObjects {

  #region Messages
  /// <summary>
  /// LanceSizeDef.cs
  ///  Data used to Serialize/Deserialize data in the LanceSizeDef.cs
  /// </summary>
  public sealed partial class LanceSizeDefDataContract : pb::IMessage<LanceSizeDefDataContract> {
    /// <summary>
    /// The parser is shared, and its factory gives each parse a new empty instance.
    /// </summary>
    private static readonly pb::MessageParser<LanceSizeDefDataContract> _parser = new pb::MessageParser<LanceSizeDefDataContract>(() => new LanceSizeDefDataContract());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<LanceSizeDefDataContract> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Finds the descriptor by its position in the file descriptor's message list, so the index
      // has to match where this message sits in that list.
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[705]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public LanceSizeDefDataContract() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public LanceSizeDefDataContract(LanceSizeDefDataContract other) : this() {
      // Strings are immutable, so copying the references is enough to make the copy independent.
      displayName1_ = other.displayName1_;
      name1_ = other.name1_;
      maxCBills1_ = other.maxCBills1_;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public LanceSizeDefDataContract Clone() {
      return new LanceSizeDefDataContract(this);
    }

    /// <summary>Field number for the "DisplayName1" field.</summary>
    public const int DisplayName1FieldNumber = 1;
    /// <summary>
    /// Starts as an empty string rather than null; since the setter also rejects null, the Length
    /// checks below never get a null.
    /// </summary>
    private string displayName1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string DisplayName1 {
      get { return displayName1_; }
      set {
        // CheckNotNull throws ArgumentNullException on null, so null can never be stored.
        displayName1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "Name1" field.</summary>
    public const int Name1FieldNumber = 2;
    private string name1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string Name1 {
      get { return name1_; }
      set {
        name1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "MaxCBills1" field.</summary>
    public const int MaxCBills1FieldNumber = 3;
    /// <summary>
    /// Zero here means "not present" on the wire.
    /// </summary>
    private int maxCBills1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int MaxCBills1 {
      get { return maxCBills1_; }
      set {
        maxCBills1_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as LanceSizeDefDataContract);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(LanceSizeDefDataContract other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // String != compares the characters, not the references.
      if (DisplayName1 != other.DisplayName1) return false;
      if (Name1 != other.Name1) return false;
      if (MaxCBills1 != other.MaxCBills1) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      // Default values are left out of the hash, in the same way WriteTo leaves them out; an
      // instance with all fields at their defaults hashes to 1.
      if (DisplayName1.Length != 0) hash ^= DisplayName1.GetHashCode();
      if (Name1.Length != 0) hash ^= Name1.GetHashCode();
      if (MaxCBills1 != 0) hash ^= MaxCBills1.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (DisplayName1.Length != 0) {
        // Tag 10 is field 1 shifted left by three bits, combined with wire type 2
        // (length-delimited): (1 << 3) | 2.
        output.WriteRawTag(10);
        output.WriteString(DisplayName1);
      }
      if (Name1.Length != 0) {
        output.WriteRawTag(18);
        output.WriteString(Name1);
      }
      if (MaxCBills1 != 0) {
        // Tag 24 is (3 << 3) | 0, a varint. A negative amount is sign-extended to 10 bytes.
        output.WriteRawTag(24);
        output.WriteInt32(MaxCBills1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (DisplayName1.Length != 0) {
        // The 1 is the single tag byte; ComputeStringSize adds the length prefix and the UTF-8
        // bytes. For example, a 6-character ASCII name counts as 1 + 1 + 6 = 8.
        size += 1 + pb::CodedOutputStream.ComputeStringSize(DisplayName1);
      }
      if (Name1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Name1);
      }
      if (MaxCBills1 != 0) {
        // Example: MaxCBills1 = 300 needs a 2-byte varint, giving 1 + 2 = 3; any negative value
        // gives 1 + 10 = 11.
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(MaxCBills1);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(LanceSizeDefDataContract other) {
      if (other == null) {
        return;
      }
      // Only non-default values from other are copied, so an empty string or a zero in other never
      // clears a value already set here.
      if (other.DisplayName1.Length != 0) {
        DisplayName1 = other.DisplayName1;
      }
      if (other.Name1.Length != 0) {
        Name1 = other.Name1;
      }
      if (other.MaxCBills1 != 0) {
        MaxCBills1 = other.MaxCBills1;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // Reads until ReadTag returns 0. A field that appears more than once is simply assigned
      // again, so the last occurrence wins.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            input.SkipLastField();
            break;
          case 10: {
            DisplayName1 = input.ReadString();
            break;
          }
          case 18: {
            Name1 = input.ReadString();
            break;
          }
          case 24: {
            // Unknown tags are skipped by the default case, so a stream written with more fields
            // still reads the three known ones.
            MaxCBills1 = input.ReadInt32();
            break;
          }
        }
      }
    }

  }

  #endregion

}

#endregion Designer generated code
