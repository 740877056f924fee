/*
 * Holds one stats-compare snapshot and converts it to and from the protobuf wire format. The
 * snapshot has three FlattenedArray sub-messages plus an id, two strings, round, phase, seed and a
 * flag. Data comes in through the property setters, through MergeFrom with another instance, or
 * through MergeFrom with a CodedInputStream (the path Parser uses). It goes out through WriteTo,
 * and CalculateSize must predict WriteTo's output exactly. Zero, false, empty string and null all
 * count as unset: they are never written, never copied by a merge and never folded into the hash.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
namespace BattleTech.DataObjects {

  #region Messages
  /// <summary>
  /// StatsCompare.cs
  ///  Data used to Serialize/Deserialize data in the StatsCompare.cs
  /// </summary>
  public sealed partial class StatsCompareDataContract : pb::IMessage<StatsCompareDataContract> {
    /// <summary>
    /// Shared parser whose factory returns a fresh empty instance. Parsing therefore always fills
    /// an all-default message through MergeFrom(CodedInputStream).
    /// </summary>
    private static readonly pb::MessageParser<StatsCompareDataContract> _parser = new pb::MessageParser<StatsCompareDataContract>(() => new StatsCompareDataContract());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<StatsCompareDataContract> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // The descriptor is picked by position from the shared reflection descriptor, so this index
      // must stay in step with the message order there. With a wrong index, reflection and
      // ToString would describe another message's fields.
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[709]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public StatsCompareDataContract() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public StatsCompareDataContract(StatsCompareDataContract other) : this() {
      // Each non-null sub-message is copied through its own Clone, and a null stays null. The
      // remaining fields are value types or immutable strings, so plain assignment leaves nothing
      // that could be changed through the source.
      SerializedKeys1 = other.serializedKeys1_ != null ? other.SerializedKeys1.Clone() : null;
      SerializedValues1 = other.serializedValues1_ != null ? other.SerializedValues1.Clone() : null;
      SerializedIgnores1 = other.serializedIgnores1_ != null ? other.SerializedIgnores1.Clone() : null;
      id1_ = other.id1_;
      dataGUID1_ = other.dataGUID1_;
      dataHash1_ = other.dataHash1_;
      currentRound1_ = other.currentRound1_;
      currnetPhase1_ = other.currnetPhase1_;
      currentSeed1_ = other.currentSeed1_;
      hasData1_ = other.hasData1_;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public StatsCompareDataContract Clone() {
      // Goes through the copy constructor, so the clone receives Clone results for its
      // sub-messages rather than this instance's references.
      return new StatsCompareDataContract(this);
    }

    /// <summary>Field number for the "SerializedKeys1" field.</summary>
    public const int SerializedKeys1FieldNumber = 1;
    /// <summary>
    /// Null means absent: WriteTo and CalculateSize skip the field, and both MergeFrom overloads
    /// create an instance only when data for it arrives. The setter stores whatever it is given,
    /// null included.
    /// </summary>
    private global::BattleTech.DataObjects.FlattenedArray serializedKeys1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.FlattenedArray SerializedKeys1 {
      get { return serializedKeys1_; }
      set {
        serializedKeys1_ = value;
      }
    }

    /// <summary>Field number for the "SerializedValues1" field.</summary>
    public const int SerializedValues1FieldNumber = 2;
    private global::BattleTech.DataObjects.FlattenedArray serializedValues1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.FlattenedArray SerializedValues1 {
      get { return serializedValues1_; }
      set {
        serializedValues1_ = value;
      }
    }

    /// <summary>Field number for the "SerializedIgnores1" field.</summary>
    public const int SerializedIgnores1FieldNumber = 3;
    private global::BattleTech.DataObjects.FlattenedArray serializedIgnores1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.FlattenedArray SerializedIgnores1 {
      get { return serializedIgnores1_; }
      set {
        serializedIgnores1_ = value;
      }
    }

    /// <summary>Field number for the "Id1" field.</summary>
    public const int Id1FieldNumber = 4;
    private int id1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Id1 {
      get { return id1_; }
      set {
        id1_ = value;
      }
    }

    /// <summary>Field number for the "DataGUID1" field.</summary>
    public const int DataGUID1FieldNumber = 5;
    /// <summary>
    /// String fields start empty rather than null, and the setter rejects null through
    /// ProtoPreconditions.CheckNotNull, which throws ArgumentNullException. Every Length check
    /// below relies on these strings never being null.
    /// </summary>
    private string dataGUID1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string DataGUID1 {
      get { return dataGUID1_; }
      set {
        dataGUID1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "DataHash1" field.</summary>
    public const int DataHash1FieldNumber = 6;
    private string dataHash1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string DataHash1 {
      get { return dataHash1_; }
      set {
        dataHash1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "CurrentRound1" field.</summary>
    public const int CurrentRound1FieldNumber = 7;
    private int currentRound1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CurrentRound1 {
      get { return currentRound1_; }
      set {
        currentRound1_ = value;
      }
    }

    /// <summary>Field number for the "CurrnetPhase1" field.</summary>
    public const int CurrnetPhase1FieldNumber = 8;
    /// <summary>
    /// Zero is the default and counts as unset, so a phase of 0 is never written and never
    /// overwrites a value during a merge.
    /// </summary>
    private int currnetPhase1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CurrnetPhase1 {
      get { return currnetPhase1_; }
      set {
        currnetPhase1_ = value;
      }
    }

    /// <summary>Field number for the "CurrentSeed1" field.</summary>
    public const int CurrentSeed1FieldNumber = 9;
    private int currentSeed1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CurrentSeed1 {
      get { return currentSeed1_; }
      set {
        currentSeed1_ = value;
      }
    }

    /// <summary>Field number for the "HasData1" field.</summary>
    public const int HasData1FieldNumber = 10;
    /// <summary>
    /// False counts as unset: it costs no bytes on the wire, and a false in a merged message never
    /// clears a true here.
    /// </summary>
    private bool hasData1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool HasData1 {
      get { return hasData1_; }
      set {
        hasData1_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      // The as cast turns an object of any other type into null, which the typed overload answers
      // with false.
      return Equals(other as StatsCompareDataContract);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(StatsCompareDataContract other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // object.Equals treats two nulls as equal and a single null as unequal. Otherwise it defers
      // to FlattenedArray's own Equals.
      if (!object.Equals(SerializedKeys1, other.SerializedKeys1)) return false;
      if (!object.Equals(SerializedValues1, other.SerializedValues1)) return false;
      if (!object.Equals(SerializedIgnores1, other.SerializedIgnores1)) return false;
      if (Id1 != other.Id1) return false;
      // In C#, != on strings compares the characters ordinally, not the references.
      if (DataGUID1 != other.DataGUID1) return false;
      if (DataHash1 != other.DataHash1) return false;
      if (CurrentRound1 != other.CurrentRound1) return false;
      if (CurrnetPhase1 != other.CurrnetPhase1) return false;
      if (CurrentSeed1 != other.CurrentSeed1) return false;
      if (HasData1 != other.HasData1) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      // Starts at 1 and XORs in the hash of each non-default field. Equal messages have the same
      // non-default fields, so they always hash alike. Example: Id1 = 5 alone gives 1 ^ 5 = 4;
      // HasData1 = true alone gives 1 ^ 1 = 0, because a true bool hashes to 1.
      int hash = 1;
      if (serializedKeys1_ != null) hash ^= SerializedKeys1.GetHashCode();
      if (serializedValues1_ != null) hash ^= SerializedValues1.GetHashCode();
      if (serializedIgnores1_ != null) hash ^= SerializedIgnores1.GetHashCode();
      if (Id1 != 0) hash ^= Id1.GetHashCode();
      if (DataGUID1.Length != 0) hash ^= DataGUID1.GetHashCode();
      if (DataHash1.Length != 0) hash ^= DataHash1.GetHashCode();
      if (CurrentRound1 != 0) hash ^= CurrentRound1.GetHashCode();
      if (CurrnetPhase1 != 0) hash ^= CurrnetPhase1.GetHashCode();
      if (CurrentSeed1 != 0) hash ^= CurrentSeed1.GetHashCode();
      if (HasData1 != false) hash ^= HasData1.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      // Builds a JSON-style text from the descriptor's field list for diagnostics. It depends on
      // the descriptor index above being right.
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // Fields go out in rising field-number order, each as a one-byte tag followed by its value.
      // The tag is the field number shifted left three bits plus the wire type: field 1 as a
      // length-delimited message gives 1 << 3 | 2 = 10.
      if (serializedKeys1_ != null) {
        output.WriteRawTag(10);
        // WriteMessage puts the sub-message's byte length first, then its fields, so the reader
        // knows where the nested data stops.
        output.WriteMessage(SerializedKeys1);
      }
      if (serializedValues1_ != null) {
        output.WriteRawTag(18);
        output.WriteMessage(SerializedValues1);
      }
      if (serializedIgnores1_ != null) {
        output.WriteRawTag(26);
        output.WriteMessage(SerializedIgnores1);
      }
      if (Id1 != 0) {
        // Tag 32 is field 4 with wire type 0 (varint): 4 << 3 | 0. A negative Id1 is sign-extended
        // and takes ten bytes.
        output.WriteRawTag(32);
        output.WriteInt32(Id1);
      }
      if (DataGUID1.Length != 0) {
        output.WriteRawTag(42);
        output.WriteString(DataGUID1);
      }
      if (DataHash1.Length != 0) {
        output.WriteRawTag(50);
        output.WriteString(DataHash1);
      }
      if (CurrentRound1 != 0) {
        output.WriteRawTag(56);
        output.WriteInt32(CurrentRound1);
      }
      if (CurrnetPhase1 != 0) {
        output.WriteRawTag(64);
        output.WriteInt32(CurrnetPhase1);
      }
      if (CurrentSeed1 != 0) {
        output.WriteRawTag(72);
        output.WriteInt32(CurrentSeed1);
      }
      if (HasData1 != false) {
        // Tag 80 is field 10 as a varint; the bool itself is one byte.
        output.WriteRawTag(80);
        output.WriteBool(HasData1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      // Must match WriteTo byte for byte, because length prefixes and buffer sizes are taken from
      // it. Any field added to or removed from one method has to change in the other. Each leading
      // 1 is the one-byte tag, which is enough for field numbers up to 15.
      int size = 0;
      if (serializedKeys1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(SerializedKeys1);
      }
      if (serializedValues1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(SerializedValues1);
      }
      if (serializedIgnores1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(SerializedIgnores1);
      }
      if (Id1 != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Id1);
      }
      if (DataGUID1.Length != 0) {
        // ComputeStringSize counts the UTF-8 bytes plus their varint length prefix. A
        // three-character ASCII DataGUID1 therefore costs 1 tag + 1 length + 3 = 5 bytes.
        size += 1 + pb::CodedOutputStream.ComputeStringSize(DataGUID1);
      }
      if (DataHash1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(DataHash1);
      }
      if (CurrentRound1 != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(CurrentRound1);
      }
      if (CurrnetPhase1 != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(CurrnetPhase1);
      }
      if (CurrentSeed1 != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(CurrentSeed1);
      }
      if (HasData1 != false) {
        // One byte of tag and one byte for the bool, matching the two bytes WriteTo emits.
        size += 1 + 1;
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(StatsCompareDataContract other) {
      // A null source is a no-op rather than an error.
      if (other == null) {
        return;
      }
      // A present sub-message is merged into this one's instance, which is created empty first if
      // needed, rather than replacing it. The result is whatever FlattenedArray.MergeFrom makes of
      // the two.
      if (other.serializedKeys1_ != null) {
        if (serializedKeys1_ == null) {
          serializedKeys1_ = new global::BattleTech.DataObjects.FlattenedArray();
        }
        SerializedKeys1.MergeFrom(other.SerializedKeys1);
      }
      if (other.serializedValues1_ != null) {
        if (serializedValues1_ == null) {
          serializedValues1_ = new global::BattleTech.DataObjects.FlattenedArray();
        }
        SerializedValues1.MergeFrom(other.SerializedValues1);
      }
      if (other.serializedIgnores1_ != null) {
        if (serializedIgnores1_ == null) {
          serializedIgnores1_ = new global::BattleTech.DataObjects.FlattenedArray();
        }
        SerializedIgnores1.MergeFrom(other.SerializedIgnores1);
      }
      // Scalars are copied only when the source holds a non-default value. Merging can therefore
      // never reset a field to 0, empty or false; to clear one, assign it directly.
      if (other.Id1 != 0) {
        Id1 = other.Id1;
      }
      if (other.DataGUID1.Length != 0) {
        DataGUID1 = other.DataGUID1;
      }
      if (other.DataHash1.Length != 0) {
        DataHash1 = other.DataHash1;
      }
      if (other.CurrentRound1 != 0) {
        CurrentRound1 = other.CurrentRound1;
      }
      if (other.CurrnetPhase1 != 0) {
        CurrnetPhase1 = other.CurrnetPhase1;
      }
      if (other.CurrentSeed1 != 0) {
        CurrentSeed1 = other.CurrentSeed1;
      }
      if (other.HasData1 != false) {
        HasData1 = other.HasData1;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // Reads tags until ReadTag returns 0, which marks the end of the input or of the current
      // length-limited sub-message. If a field appears twice, the later scalar overwrites the
      // earlier one, and sub-message occurrences are merged into the same instance.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Tags not listed below are skipped and not kept, so they are lost if this message is
            // written out again. That includes a known field number arriving with a different wire
            // type, such as field 1 as a varint (tag 8).
            input.SkipLastField();
            break;
          case 10: {
            // The instance is created only when its tag arrives, so an absent field stays null and
            // is not written back out.
            if (serializedKeys1_ == null) {
              serializedKeys1_ = new global::BattleTech.DataObjects.FlattenedArray();
            }
            input.ReadMessage(serializedKeys1_);
            break;
          }
          case 18: {
            if (serializedValues1_ == null) {
              serializedValues1_ = new global::BattleTech.DataObjects.FlattenedArray();
            }
            input.ReadMessage(serializedValues1_);
            break;
          }
          case 26: {
            if (serializedIgnores1_ == null) {
              serializedIgnores1_ = new global::BattleTech.DataObjects.FlattenedArray();
            }
            input.ReadMessage(serializedIgnores1_);
            break;
          }
          case 32: {
            // Assigning through the property keeps every write on the same path as the public
            // setters.
            Id1 = input.ReadInt32();
            break;
          }
          case 42: {
            // The string setter runs its null check here as well.
            DataGUID1 = input.ReadString();
            break;
          }
          case 50: {
            DataHash1 = input.ReadString();
            break;
          }
          case 56: {
            CurrentRound1 = input.ReadInt32();
            break;
          }
          case 64: {
            CurrnetPhase1 = input.ReadInt32();
            break;
          }
          case 72: {
            CurrentSeed1 = input.ReadInt32();
            break;
          }
          case 80: {
            HasData1 = input.ReadBool();
            break;
          }
        }
      }
    }

  }

  #endregion

}

#endregion Designer generated code
