/*
 * Wraps one string, AbilityName1, as a Protocol Buffers message with field number 1, so the
 * Google.Protobuf runtime can parse, write, size, compare, clone and merge it. Parsing starts from
 * the static Parser: its factory makes an empty instance, and MergeFrom(CodedInputStream) then
 * fills it. Writing relies on CalculateSize and WriteTo testing the same condition, so the size
 * reserved matches the bytes emitted. An empty string is the default and counts as unset: it is
 * not written, not hashed, and not merged over an existing value.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace BattleTech.DataObjects {

  public sealed class ActiveAbilityEffectDataDataContract : pb::IMessage<ActiveAbilityEffectDataDataContract> {
    /// <summary>
    /// One parser is shared for the whole type, and its factory lambda hands every parse a fresh
    /// empty message, so parsed instances share no state.
    /// </summary>
    private static readonly pb::MessageParser<ActiveAbilityEffectDataDataContract> _parser = new pb::MessageParser<ActiveAbilityEffectDataDataContract>(() => new ActiveAbilityEffectDataDataContract());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<ActiveAbilityEffectDataDataContract> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Picks this message's schema by position 671 in the list held by DataObjectsReflection;
      // reflection and JSON output depend on that position pointing at this message.
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[671]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ActiveAbilityEffectDataDataContract() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ActiveAbilityEffectDataDataContract(ActiveAbilityEffectDataDataContract other) : this() {
      // Copying the reference is a full copy here, because .NET strings are immutable.
      abilityName1_ = other.abilityName1_;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ActiveAbilityEffectDataDataContract Clone() {
      return new ActiveAbilityEffectDataDataContract(this);
    }

    /// <summary>Field number for the "AbilityName1" field.</summary>
    public const int AbilityName1FieldNumber = 1;
    private string abilityName1_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string AbilityName1 {
      get { return abilityName1_; }
      set {
        // A null value throws instead of being stored, which keeps the field non-null so the
        // Length checks below cannot fail.
        abilityName1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as ActiveAbilityEffectDataDataContract);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(ActiveAbilityEffectDataDataContract other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (AbilityName1 != other.AbilityName1) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      // The hash starts at 1 and mixes in the name only when it is non-empty, so every empty
      // instance hashes to 1, consistent with Equals treating them as equal.
      if (AbilityName1.Length != 0) hash ^= AbilityName1.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (AbilityName1.Length != 0) {
        // Tag 10 is field number 1 shifted left three bits and combined with wire type 2
        // (length-delimited): (1 << 3) | 2 = 10.
        output.WriteRawTag(10);
        output.WriteString(AbilityName1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (AbilityName1.Length != 0) {
        // One byte for tag 10 plus the length prefix and the UTF-8 bytes; for "abc" that is 1 + 1
        // + 3 = 5.
        size += 1 + pb::CodedOutputStream.ComputeStringSize(AbilityName1);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(ActiveAbilityEffectDataDataContract other) {
      if (other == null) {
        return;
      }
      // An empty source name is skipped, so merging from an unset message leaves the current value
      // in place.
      if (other.AbilityName1.Length != 0) {
        AbilityName1 = other.AbilityName1;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // ReadTag returns 0 at end of input, which ends the loop; unknown tags are skipped rather
      // than rejected, and if field 1 appears twice the last value wins.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            input.SkipLastField();
            break;
          case 10: {
            AbilityName1 = input.ReadString();
            break;
          }
        }
      }
    }

  }

}

#endregion Designer generated code
