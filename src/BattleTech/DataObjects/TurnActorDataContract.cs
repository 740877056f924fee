/*
 * Holds one turn actor's state as a protocol buffer message: an identifier string, an active flag,
 * and round and phase numbers. Google.Protobuf uses this type to parse, serialize, merge and
 * compare the message. Serialization follows proto3 rules, so WriteTo and CalculateSize skip any
 * field that holds its default value. Both methods must test the same conditions, or the computed
 * size will not match the bytes written. Parser creates empty instances for the stream MergeFrom
 * to fill in, and Descriptor ties the type to the shared reflection data.
 */
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
#region Messages
namespace BattleTech.DataObjects {
  public sealed class TurnActorDataContract : pb::IMessage<TurnActorDataContract> {
    /// <summary>
    /// The factory gives the parser a fresh empty instance for each parse, which is then filled by
    /// MergeFrom(CodedInputStream).
    /// </summary>
    private static readonly pb::MessageParser<TurnActorDataContract> _parser = new pb::MessageParser<TurnActorDataContract>(() => new TurnActorDataContract());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<TurnActorDataContract> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Looks up this message's descriptor by its position in the reflection data's message list,
      // so the index must match that list's order.
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[495]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public TurnActorDataContract() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public TurnActorDataContract(TurnActorDataContract other) : this() {
      // A C# string is immutable, so sharing its reference still leaves the clone independent of
      // the original.
      gUID1_ = other.gUID1_;
      isActive1_ = other.isActive1_;
      currentRound1_ = other.currentRound1_;
      currentPhase1_ = other.currentPhase1_;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public TurnActorDataContract Clone() {
      return new TurnActorDataContract(this);
    }

    /// <summary>Field number for the "GUID1" field.</summary>
    public const int GUID1FieldNumber = 1;
    private string gUID1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string GUID1 {
      get { return gUID1_; }
      set {
        // CheckNotNull throws on null, so GUID1 is never null, and the Length checks elsewhere
        // need no null test.
        gUID1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "IsActive1" field.</summary>
    public const int IsActive1FieldNumber = 2;
    private bool isActive1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool IsActive1 {
      get { return isActive1_; }
      set {
        isActive1_ = value;
      }
    }

    /// <summary>Field number for the "CurrentRound1" field.</summary>
    public const int CurrentRound1FieldNumber = 3;
    private int currentRound1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CurrentRound1 {
      get { return currentRound1_; }
      set {
        currentRound1_ = value;
      }
    }

    /// <summary>Field number for the "CurrentPhase1" field.</summary>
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
      return Equals(other as TurnActorDataContract);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(TurnActorDataContract other) {
      // A null argument compares unequal, and so does an object of another type passed through
      // Equals(object).
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (GUID1 != other.GUID1) return false;
      if (IsActive1 != other.IsActive1) return false;
      if (CurrentRound1 != other.CurrentRound1) return false;
      if (CurrentPhase1 != other.CurrentPhase1) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      // Starts at 1 and XORs in only the non-default fields, so an all-default message hashes to
      // 1. Equal messages get equal hashes because Equals compares the same four fields.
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
      // Each tag is the field number shifted left three bits plus the wire type. 10 is field 1,
      // length-delimited (1<<3|2), and 16, 24 and 32 are fields 2 to 4 as varints.
      if (GUID1.Length != 0) {
        output.WriteRawTag(10);
        output.WriteString(GUID1);
      }
      if (IsActive1 != false) {
        output.WriteRawTag(16);
        output.WriteBool(IsActive1);
      }
      if (CurrentRound1 != 0) {
        output.WriteRawTag(24);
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
        size += 1 + pb::CodedOutputStream.ComputeStringSize(GUID1);
      }
      if (IsActive1 != false) {
        // Adds one tag byte and one byte for the varint-encoded true.
        size += 1 + 1;
      }
      if (CurrentRound1 != 0) {
        // ComputeInt32Size counts varint bytes. For example, round 5 takes 1 byte, so the field
        // costs 2, while a negative value is sign-extended to 10 bytes.
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(CurrentRound1);
      }
      if (CurrentPhase1 != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(CurrentPhase1);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(TurnActorDataContract other) {
      // Merging a null message changes nothing.
      if (other == null) {
        return;
      }
      // A default value in other cannot be told apart from an unset one, so this merge never
      // clears a field back to empty, false or zero.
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
      // ReadTag returns 0 at the end of input, which ends the loop. If a field appears twice in
      // the stream, the later value overwrites the earlier one.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Unknown tags are skipped and discarded, and so are known field numbers that arrive
            // with an unexpected wire type.
            input.SkipLastField();
            break;
          case 10: {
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
