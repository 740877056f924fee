/*
 * Holds one shop's saved state as a protocol buffer message and converts it to and from the binary
 * wire format. Integer fields and two strings sit beside five nested FlattenedArray messages,
 * which stay null until they are assigned, merged or read from input. WriteTo and CalculateSize
 * must agree field for field, because the library sizes the output with CalculateSize before
 * WriteTo fills it. Parsing goes through Parser, which builds an empty instance and feeds it to
 * MergeFrom(CodedInputStream). Clone uses the copy constructor, and Equals and GetHashCode cover
 * the same thirteen fields.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace BattleTech.DataObjects {

  #region Messages
  /// <summary>
  /// Sealed message type whose state is reached only through properties; the nested array
  /// properties can return null, which stands for an absent field.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class ShopDataContract : pb::IMessage<ShopDataContract> {
    /// <summary>
    /// The factory builds a fresh empty instance on each call, so a parse never starts from state
    /// left behind by an earlier parse.
    /// </summary>
    private static readonly pb::MessageParser<ShopDataContract> _parser = new pb::MessageParser<ShopDataContract>(() => new ShopDataContract());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pb::MessageParser<ShopDataContract> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pbr::MessageDescriptor Descriptor {
      // The descriptor is fetched by position 421 in the file-level list of message types, so it
      // stays correct only while that list's order matches this class.
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[421]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public ShopDataContract() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public ShopDataContract(ShopDataContract other) : this() {
      // Ints copy by value, and strings are immutable, so the copy can share them with the source
      // without risk.
      potentialInvMax1_ = other.potentialInvMax1_;
      potentialSpecialMax1_ = other.potentialSpecialMax1_;
      maxInventory1_ = other.maxInventory1_;
      maxSpecials1_ = other.maxSpecials1_;
      lastRefreshDay1_ = other.lastRefreshDay1_;
      specialRefreshRate1_ = other.specialRefreshRate1_;
      gUID1_ = other.gUID1_;
      // Each nested array gets its own Clone() result, so the copy holds a different
      // FlattenedArray object than the source; a null source field stays null, meaning absent.
      PotentialInventory1 = other.potentialInventory1_ != null ? other.PotentialInventory1.Clone() : null;
      PotentialSpecials1 = other.potentialSpecials1_ != null ? other.PotentialSpecials1.Clone() : null;
      ActiveInventory1 = other.activeInventory1_ != null ? other.ActiveInventory1.Clone() : null;
      ActiveSpecials1 = other.activeSpecials1_ != null ? other.ActiveSpecials1.Clone() : null;
      ActiveSalvage1 = other.activeSalvage1_ != null ? other.ActiveSalvage1.Clone() : null;
      attachedSystemID1_ = other.attachedSystemID1_;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public ShopDataContract Clone() {
      return new ShopDataContract(this);
    }

    /// <summary>Field number for the "PotentialInvMax1" field.</summary>
    public const int PotentialInvMax1FieldNumber = 1;
    /// <summary>
    /// Zero is both the default and the "not set" value: a field holding 0 is neither written by
    /// WriteTo nor applied by MergeFrom.
    /// </summary>
    private int potentialInvMax1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.ObsoleteAttribute()]
    public int PotentialInvMax1 {
      get { return potentialInvMax1_; }
      set {
        potentialInvMax1_ = value;
      }
    }

    /// <summary>Field number for the "PotentialSpecialMax1" field.</summary>
    public const int PotentialSpecialMax1FieldNumber = 2;
    private int potentialSpecialMax1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.ObsoleteAttribute()]
    public int PotentialSpecialMax1 {
      get { return potentialSpecialMax1_; }
      set {
        potentialSpecialMax1_ = value;
      }
    }

    /// <summary>Field number for the "MaxInventory1" field.</summary>
    public const int MaxInventory1FieldNumber = 3;
    private int maxInventory1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.ObsoleteAttribute()]
    public int MaxInventory1 {
      get { return maxInventory1_; }
      set {
        maxInventory1_ = value;
      }
    }

    /// <summary>Field number for the "MaxSpecials1" field.</summary>
    public const int MaxSpecials1FieldNumber = 4;
    private int maxSpecials1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.ObsoleteAttribute()]
    public int MaxSpecials1 {
      get { return maxSpecials1_; }
      set {
        maxSpecials1_ = value;
      }
    }

    /// <summary>Field number for the "LastRefreshDay1" field.</summary>
    public const int LastRefreshDay1FieldNumber = 5;
    private int lastRefreshDay1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int LastRefreshDay1 {
      get { return lastRefreshDay1_; }
      set {
        lastRefreshDay1_ = value;
      }
    }

    /// <summary>Field number for the "SpecialRefreshRate1" field.</summary>
    public const int SpecialRefreshRate1FieldNumber = 6;
    private int specialRefreshRate1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.ObsoleteAttribute()]
    public int SpecialRefreshRate1 {
      get { return specialRefreshRate1_; }
      set {
        specialRefreshRate1_ = value;
      }
    }

    /// <summary>Field number for the "GUID1" field.</summary>
    public const int GUID1FieldNumber = 7;
    /// <summary>
    /// Starts as "" and the setter rejects null through CheckNotNull, which throws
    /// ArgumentNullException, so GUID1 is never null and the .Length checks elsewhere cannot throw.
    /// </summary>
    private string gUID1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public string GUID1 {
      get { return gUID1_; }
      set {
        gUID1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "PotentialInventory1" field.</summary>
    public const int PotentialInventory1FieldNumber = 8;
    /// <summary>
    /// Null means the field is absent; WriteTo, CalculateSize, GetHashCode and MergeFrom test this
    /// backing field for null before they touch the property.
    /// </summary>
    private global::BattleTech.DataObjects.FlattenedArray potentialInventory1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.ObsoleteAttribute()]
    public global::BattleTech.DataObjects.FlattenedArray PotentialInventory1 {
      get { return potentialInventory1_; }
      set {
        potentialInventory1_ = value;
      }
    }

    /// <summary>Field number for the "PotentialSpecials1" field.</summary>
    public const int PotentialSpecials1FieldNumber = 9;
    private global::BattleTech.DataObjects.FlattenedArray potentialSpecials1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.ObsoleteAttribute()]
    public global::BattleTech.DataObjects.FlattenedArray PotentialSpecials1 {
      get { return potentialSpecials1_; }
      set {
        potentialSpecials1_ = value;
      }
    }

    /// <summary>Field number for the "ActiveInventory1" field.</summary>
    public const int ActiveInventory1FieldNumber = 10;
    private global::BattleTech.DataObjects.FlattenedArray activeInventory1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public global::BattleTech.DataObjects.FlattenedArray ActiveInventory1 {
      get { return activeInventory1_; }
      set {
        activeInventory1_ = value;
      }
    }

    /// <summary>Field number for the "ActiveSpecials1" field.</summary>
    public const int ActiveSpecials1FieldNumber = 11;
    private global::BattleTech.DataObjects.FlattenedArray activeSpecials1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.ObsoleteAttribute()]
    public global::BattleTech.DataObjects.FlattenedArray ActiveSpecials1 {
      get { return activeSpecials1_; }
      set {
        activeSpecials1_ = value;
      }
    }

    /// <summary>Field number for the "ActiveSalvage1" field.</summary>
    public const int ActiveSalvage1FieldNumber = 12;
    private global::BattleTech.DataObjects.FlattenedArray activeSalvage1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.ObsoleteAttribute()]
    public global::BattleTech.DataObjects.FlattenedArray ActiveSalvage1 {
      get { return activeSalvage1_; }
      set {
        activeSalvage1_ = value;
      }
    }

    /// <summary>Field number for the "AttachedSystemID1" field.</summary>
    public const int AttachedSystemID1FieldNumber = 13;
    /// <summary>
    /// As with GUID1, this starts as "" and cannot be set to null.
    /// </summary>
    private string attachedSystemID1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public string AttachedSystemID1 {
      get { return attachedSystemID1_; }
      set {
        attachedSystemID1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override bool Equals(object other) {
      // The as cast turns any argument that is not a ShopDataContract, null included, into null,
      // which the typed overload reports as unequal.
      return Equals(other as ShopDataContract);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool Equals(ShopDataContract other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      // The same reference returns true at once, without comparing fields.
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (PotentialInvMax1 != other.PotentialInvMax1) return false;
      if (PotentialSpecialMax1 != other.PotentialSpecialMax1) return false;
      if (MaxInventory1 != other.MaxInventory1) return false;
      if (MaxSpecials1 != other.MaxSpecials1) return false;
      if (LastRefreshDay1 != other.LastRefreshDay1) return false;
      if (SpecialRefreshRate1 != other.SpecialRefreshRate1) return false;
      // Strings compare by content through ==. object.Equals on the nested arrays is true when
      // both are null, false when only one is null, and otherwise defers to FlattenedArray's own
      // Equals.
      if (GUID1 != other.GUID1) return false;
      if (!object.Equals(PotentialInventory1, other.PotentialInventory1)) return false;
      if (!object.Equals(PotentialSpecials1, other.PotentialSpecials1)) return false;
      if (!object.Equals(ActiveInventory1, other.ActiveInventory1)) return false;
      if (!object.Equals(ActiveSpecials1, other.ActiveSpecials1)) return false;
      if (!object.Equals(ActiveSalvage1, other.ActiveSalvage1)) return false;
      if (AttachedSystemID1 != other.AttachedSystemID1) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override int GetHashCode() {
      // Starts at 1 and XORs in the hash of each field that differs from its default, so a default
      // field adds nothing. Two equal messages have the same non-default fields, so they get the
      // same hash.
      int hash = 1;
      if (PotentialInvMax1 != 0) hash ^= PotentialInvMax1.GetHashCode();
      if (PotentialSpecialMax1 != 0) hash ^= PotentialSpecialMax1.GetHashCode();
      if (MaxInventory1 != 0) hash ^= MaxInventory1.GetHashCode();
      if (MaxSpecials1 != 0) hash ^= MaxSpecials1.GetHashCode();
      if (LastRefreshDay1 != 0) hash ^= LastRefreshDay1.GetHashCode();
      if (SpecialRefreshRate1 != 0) hash ^= SpecialRefreshRate1.GetHashCode();
      if (GUID1.Length != 0) hash ^= GUID1.GetHashCode();
      if (potentialInventory1_ != null) hash ^= PotentialInventory1.GetHashCode();
      if (potentialSpecials1_ != null) hash ^= PotentialSpecials1.GetHashCode();
      if (activeInventory1_ != null) hash ^= ActiveInventory1.GetHashCode();
      if (activeSpecials1_ != null) hash ^= ActiveSpecials1.GetHashCode();
      if (activeSalvage1_ != null) hash ^= ActiveSalvage1.GetHashCode();
      if (AttachedSystemID1.Length != 0) hash ^= AttachedSystemID1.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override string ToString() {
      // Renders the message as JSON text for logs and debugging; this output is not the wire
      // format.
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void WriteTo(pb::CodedOutputStream output) {
      // Fields go out in field-number order, each as a tag byte followed by its value. A field
      // equal to its default (0, "" or null) is left out, and reading the output back gives the
      // same default. The tag is the field number shifted left three bits, OR'd with the wire
      // type: field 1 as a varint (type 0) gives 1<<3|0 = 8.
      if (PotentialInvMax1 != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(PotentialInvMax1);
      }
      if (PotentialSpecialMax1 != 0) {
        output.WriteRawTag(16);
        output.WriteInt32(PotentialSpecialMax1);
      }
      if (MaxInventory1 != 0) {
        output.WriteRawTag(24);
        output.WriteInt32(MaxInventory1);
      }
      if (MaxSpecials1 != 0) {
        output.WriteRawTag(32);
        output.WriteInt32(MaxSpecials1);
      }
      if (LastRefreshDay1 != 0) {
        output.WriteRawTag(40);
        output.WriteInt32(LastRefreshDay1);
      }
      if (SpecialRefreshRate1 != 0) {
        output.WriteRawTag(48);
        output.WriteInt32(SpecialRefreshRate1);
      }
      if (GUID1.Length != 0) {
        // Strings use wire type 2 (length-delimited): field 7 gives 7<<3|2 = 58, and the tag is
        // followed by a length prefix and the UTF-8 bytes.
        output.WriteRawTag(58);
        output.WriteString(GUID1);
      }
      if (potentialInventory1_ != null) {
        // Nested arrays are also written as length-delimited messages: field 8 gives 8<<3|2 = 66,
        // followed by the array's encoded size and then its bytes.
        output.WriteRawTag(66);
        output.WriteMessage(PotentialInventory1);
      }
      if (potentialSpecials1_ != null) {
        output.WriteRawTag(74);
        output.WriteMessage(PotentialSpecials1);
      }
      if (activeInventory1_ != null) {
        output.WriteRawTag(82);
        output.WriteMessage(ActiveInventory1);
      }
      if (activeSpecials1_ != null) {
        output.WriteRawTag(90);
        output.WriteMessage(ActiveSpecials1);
      }
      if (activeSalvage1_ != null) {
        output.WriteRawTag(98);
        output.WriteMessage(ActiveSalvage1);
      }
      if (AttachedSystemID1.Length != 0) {
        output.WriteRawTag(106);
        output.WriteString(AttachedSystemID1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int CalculateSize() {
      // This must count exactly the bytes WriteTo emits. Every field number here is at most 15, so
      // each tag fits in one byte, which is the 1 added to each payload. For example,
      // PotentialInvMax1 = 300 is a two-byte varint and adds 3. A negative int32 is encoded in ten
      // bytes and adds 11.
      int size = 0;
      if (PotentialInvMax1 != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(PotentialInvMax1);
      }
      if (PotentialSpecialMax1 != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(PotentialSpecialMax1);
      }
      if (MaxInventory1 != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(MaxInventory1);
      }
      if (MaxSpecials1 != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(MaxSpecials1);
      }
      if (LastRefreshDay1 != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(LastRefreshDay1);
      }
      if (SpecialRefreshRate1 != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(SpecialRefreshRate1);
      }
      if (GUID1.Length != 0) {
        // Example: GUID1 = "abc" adds 1 for the tag, 1 for the length prefix and 3 for the bytes,
        // 5 in total.
        size += 1 + pb::CodedOutputStream.ComputeStringSize(GUID1);
      }
      if (potentialInventory1_ != null) {
        // ComputeMessageSize counts the nested array's length prefix as well as its body, which
        // matches what WriteMessage writes.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(PotentialInventory1);
      }
      if (potentialSpecials1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(PotentialSpecials1);
      }
      if (activeInventory1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(ActiveInventory1);
      }
      if (activeSpecials1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(ActiveSpecials1);
      }
      if (activeSalvage1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(ActiveSalvage1);
      }
      if (AttachedSystemID1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(AttachedSystemID1);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void MergeFrom(ShopDataContract other) {
      // Merging from null leaves this message unchanged.
      if (other == null) {
        return;
      }
      // Only non-default values overwrite, so a merge can never reset a field to 0 or "". For
      // example, merging a message with MaxInventory1 = 0 into one holding 5 leaves 5.
      if (other.PotentialInvMax1 != 0) {
        PotentialInvMax1 = other.PotentialInvMax1;
      }
      if (other.PotentialSpecialMax1 != 0) {
        PotentialSpecialMax1 = other.PotentialSpecialMax1;
      }
      if (other.MaxInventory1 != 0) {
        MaxInventory1 = other.MaxInventory1;
      }
      if (other.MaxSpecials1 != 0) {
        MaxSpecials1 = other.MaxSpecials1;
      }
      if (other.LastRefreshDay1 != 0) {
        LastRefreshDay1 = other.LastRefreshDay1;
      }
      if (other.SpecialRefreshRate1 != 0) {
        SpecialRefreshRate1 = other.SpecialRefreshRate1;
      }
      if (other.GUID1.Length != 0) {
        GUID1 = other.GUID1;
      }
      // Nested arrays merge field by field instead of being replaced. If the target is absent, it
      // is first created empty, so the source's contents go into an object this message owns and
      // the source's instance is not shared.
      if (other.potentialInventory1_ != null) {
        if (potentialInventory1_ == null) {
          potentialInventory1_ = new global::BattleTech.DataObjects.FlattenedArray();
        }
        PotentialInventory1.MergeFrom(other.PotentialInventory1);
      }
      if (other.potentialSpecials1_ != null) {
        if (potentialSpecials1_ == null) {
          potentialSpecials1_ = new global::BattleTech.DataObjects.FlattenedArray();
        }
        PotentialSpecials1.MergeFrom(other.PotentialSpecials1);
      }
      if (other.activeInventory1_ != null) {
        if (activeInventory1_ == null) {
          activeInventory1_ = new global::BattleTech.DataObjects.FlattenedArray();
        }
        ActiveInventory1.MergeFrom(other.ActiveInventory1);
      }
      if (other.activeSpecials1_ != null) {
        if (activeSpecials1_ == null) {
          activeSpecials1_ = new global::BattleTech.DataObjects.FlattenedArray();
        }
        ActiveSpecials1.MergeFrom(other.ActiveSpecials1);
      }
      if (other.activeSalvage1_ != null) {
        if (activeSalvage1_ == null) {
          activeSalvage1_ = new global::BattleTech.DataObjects.FlattenedArray();
        }
        ActiveSalvage1.MergeFrom(other.ActiveSalvage1);
      }
      if (other.AttachedSystemID1.Length != 0) {
        AttachedSystemID1 = other.AttachedSystemID1;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void MergeFrom(pb::CodedInputStream input) {
      // Reads tags until ReadTag returns 0 at the end of the input. A scalar field that appears
      // twice keeps its last value, as in MergeFrom(ShopDataContract).
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Any tag not listed below is skipped and not stored, including a known field number
            // with an unexpected wire type. Such data is lost if this message is written out
            // again.
            input.SkipLastField();
            break;
          case 8: {
            PotentialInvMax1 = input.ReadInt32();
            break;
          }
          case 16: {
            PotentialSpecialMax1 = input.ReadInt32();
            break;
          }
          case 24: {
            MaxInventory1 = input.ReadInt32();
            break;
          }
          case 32: {
            MaxSpecials1 = input.ReadInt32();
            break;
          }
          case 40: {
            LastRefreshDay1 = input.ReadInt32();
            break;
          }
          case 48: {
            SpecialRefreshRate1 = input.ReadInt32();
            break;
          }
          case 58: {
            // The value goes through the setter, so the not-null rule on GUID1 still holds.
            GUID1 = input.ReadString();
            break;
          }
          case 66: {
            // A nested array that appears more than once in the input merges each occurrence into
            // the same instance instead of replacing it; if this message had none, the instance is
            // created here first.
            if (potentialInventory1_ == null) {
              potentialInventory1_ = new global::BattleTech.DataObjects.FlattenedArray();
            }
            input.ReadMessage(potentialInventory1_);
            break;
          }
          case 74: {
            if (potentialSpecials1_ == null) {
              potentialSpecials1_ = new global::BattleTech.DataObjects.FlattenedArray();
            }
            input.ReadMessage(potentialSpecials1_);
            break;
          }
          case 82: {
            if (activeInventory1_ == null) {
              activeInventory1_ = new global::BattleTech.DataObjects.FlattenedArray();
            }
            input.ReadMessage(activeInventory1_);
            break;
          }
          case 90: {
            if (activeSpecials1_ == null) {
              activeSpecials1_ = new global::BattleTech.DataObjects.FlattenedArray();
            }
            input.ReadMessage(activeSpecials1_);
            break;
          }
          case 98: {
            if (activeSalvage1_ == null) {
              activeSalvage1_ = new global::BattleTech.DataObjects.FlattenedArray();
            }
            input.ReadMessage(activeSalvage1_);
            break;
          }
          case 106: {
            AttachedSystemID1 = input.ReadString();
            break;
          }
        }
      }
    }

  }
  #endregion

}

#endregion Designer generated code
