/*
 * Holds four protobuf fields (a string identifier, an active flag, and round and phase integers)
 * and converts them to and from the protobuf wire format with Google.Protobuf. Values reach the
 * message through the property setters, the copy constructor or either MergeFrom overload. WriteTo
 * and CalculateSize then emit or measure only the fields that differ from their defaults (empty
 * string, false, zero), and MergeFrom(CodedInputStream) reads them back by tag. Equals and
 * GetHashCode use the same four fields.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace BattleTech.DataObjects {

  #region Messages
  public sealed class EffectManagerDataContract : pb::IMessage<EffectManagerDataContract> {
    /// <summary>
    /// The parser builds a fresh instance through this factory for each parse, then fills it from
    /// the input.
    /// </summary>
    private static readonly pb::MessageParser<EffectManagerDataContract> _parser = new pb::MessageParser<EffectManagerDataContract>(() => new EffectManagerDataContract());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<EffectManagerDataContract> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // The index selects this message's entry by position in DataObjectsReflection's list of
      // message types.
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[497]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public EffectManagerDataContract() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public EffectManagerDataContract(EffectManagerDataContract other) : this() {
      // Copies field by field; each field is a string or a value type, so the copy shares nothing
      // that can be changed.
      gUID1_ = other.gUID1_;
      isActive1_ = other.isActive1_;
      currentRound1_ = other.currentRound1_;
      currentPhase1_ = other.currentPhase1_;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public EffectManagerDataContract Clone() {
      return new EffectManagerDataContract(this);
    }

    public const int GUID1FieldNumber = 1;
    /// <summary>
    /// Starts as empty rather than null, and the setter rejects null, so the Length checks below
    /// never meet a null.
    /// </summary>
    private string gUID1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string GUID1 {
      get { return gUID1_; }
      set {
        // CheckNotNull throws ArgumentNullException when given null.
        gUID1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    public const int IsActive1FieldNumber = 2;
    private bool isActive1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool IsActive1 {
      get { return isActive1_; }
      set {
        isActive1_ = value;
      }
    }

    public const int CurrentRound1FieldNumber = 3;
    private int currentRound1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CurrentRound1 {
      get { return currentRound1_; }
      set {
        currentRound1_ = value;
      }
    }

    public const int CurrentPhase1FieldNumber = 4;
    private int currentPhase1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CurrentPhase1 {
      get { return currentPhase1_; }
      set {
        currentPhase1_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as EffectManagerDataContract);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(EffectManagerDataContract other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // The string operator != compares by value, not by reference.
      if (GUID1 != other.GUID1) return false;
      if (IsActive1 != other.IsActive1) return false;
      if (CurrentRound1 != other.CurrentRound1) return false;
      if (CurrentPhase1 != other.CurrentPhase1) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      // The hash starts at 1 and XORs in each non-default field, so an all-default message hashes
      // to 1.
      if (GUID1.Length != 0) hash ^= GUID1.GetHashCode();
      if (IsActive1 != false) hash ^= IsActive1.GetHashCode();
      if (CurrentRound1 != 0) hash ^= CurrentRound1.GetHashCode();
      if (CurrentPhase1 != 0) hash ^= CurrentPhase1.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (GUID1.Length != 0) {
        // Tag 10 is field 1 shifted left by 3, ORed with wire type 2 (length-delimited); tags 16,
        // 24 and 32 are fields 2 to 4 with wire type 0 (varint).
        output.WriteRawTag(10);
        output.WriteString(GUID1);
      }
      if (IsActive1 != false) {
        output.WriteRawTag(16);
        output.WriteBool(IsActive1);
      }
      if (CurrentRound1 != 0) {
        output.WriteRawTag(24);
        // Int32 is encoded as a varint, so a negative value takes ten bytes.
        output.WriteInt32(CurrentRound1);
      }
      if (CurrentPhase1 != 0) {
        output.WriteRawTag(32);
        output.WriteInt32(CurrentPhase1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (GUID1.Length != 0) {
        // For example, GUID1 "abc" costs 1 tag byte, 1 length byte and 3 data bytes, giving 5.
        size += 1 + pb::CodedOutputStream.ComputeStringSize(GUID1);
      }
      if (IsActive1 != false) {
        // One tag byte plus one byte for the bool varint.
        size += 1 + 1;
      }
      if (CurrentRound1 != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(CurrentRound1);
      }
      if (CurrentPhase1 != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(CurrentPhase1);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(EffectManagerDataContract other) {
      if (other == null) {
        return;
      }
      // A default value in other counts as unset, so merging never resets a field here to empty,
      // false or zero.
      if (other.GUID1.Length != 0) {
        GUID1 = other.GUID1;
      }
      if (other.IsActive1 != false) {
        IsActive1 = other.IsActive1;
      }
      if (other.CurrentRound1 != 0) {
        CurrentRound1 = other.CurrentRound1;
      }
      if (other.CurrentPhase1 != 0) {
        CurrentPhase1 = other.CurrentPhase1;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // ReadTag returns 0 at the end of the input, which ends the loop.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Unknown tags are skipped and their data is dropped, not kept on the message.
            input.SkipLastField();
            break;
          case 10: {
            // A tag that appears more than once leaves the last value read.
            GUID1 = input.ReadString();
            break;
          }
          case 16: {
            IsActive1 = input.ReadBool();
            break;
          }
          case 24: {
            CurrentRound1 = input.ReadInt32();
            break;
          }
          case 32: {
            CurrentPhase1 = input.ReadInt32();
            break;
          }
        }
      }
    }

  }
  #endregion

}

#endregion Designer generated code
