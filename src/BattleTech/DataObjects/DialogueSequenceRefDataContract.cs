/*
 * Holds one string field and moves it to and from the protobuf wire format through the
 * Google.Protobuf IMessage contract. The shared Parser creates blank instances, and
 * MergeFrom(CodedInputStream) fills them tag by tag. WriteTo writes the field and CalculateSize
 * measures it under one rule: an empty string counts as unset and takes no bytes. Equals,
 * GetHashCode and MergeFrom(other) follow the same rule, so an empty value never overwrites a set
 * one.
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
  /// DialogueSequence.cs
  ///  Data used to Serialize/Deserialize data in the DialogueSequence.cs
  /// </summary>
  public sealed partial class DialogueSequenceRefDataContract : pb::IMessage<DialogueSequenceRefDataContract> {
    /// <summary>
    /// A single parser is shared by all callers. Its factory gives each parse a fresh instance, so
    /// parsed messages never share state.
    /// </summary>
    private static readonly pb::MessageParser<DialogueSequenceRefDataContract> _parser = new pb::MessageParser<DialogueSequenceRefDataContract>(() => new DialogueSequenceRefDataContract());
    public static pb::MessageParser<DialogueSequenceRefDataContract> Parser { get { return _parser; } }

    public static pbr::MessageDescriptor Descriptor {
      // Finds this type's schema by its position in the reflection descriptor's message list, so
      // the index must stay in step with that list.
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[674]; }
    }

    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public DialogueSequenceRefDataContract() {
      OnConstruction();
    }

    /// <summary>
    /// Partial hook that both constructors run, the copy constructor included, before any field is
    /// copied.
    /// </summary>
    partial void OnConstruction();

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public DialogueSequenceRefDataContract(DialogueSequenceRefDataContract other) : this() {
      // Strings are immutable, so copying the reference is enough for an independent copy.
      encounterObjectGuid1_ = other.encounterObjectGuid1_;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public DialogueSequenceRefDataContract Clone() {
      return new DialogueSequenceRefDataContract(this);
    }

    /// <summary>Field number for the "EncounterObjectGuid1" field.</summary>
    public const int EncounterObjectGuid1FieldNumber = 1;
    private string encounterObjectGuid1_ = "";
    /// <summary>
    /// Converted Fields
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string EncounterObjectGuid1 {
      get { return encounterObjectGuid1_; }
      set {
        // A null value throws an exception here; assign the empty string to mean unset.
        encounterObjectGuid1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as DialogueSequenceRefDataContract);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(DialogueSequenceRefDataContract other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // String comparison uses ==, which compares contents rather than references.
      if (EncounterObjectGuid1 != other.EncounterObjectGuid1) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      // An empty string adds nothing and leaves the hash at 1, which matches the field being left
      // off the wire.
      if (EncounterObjectGuid1.Length != 0) hash ^= EncounterObjectGuid1.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (EncounterObjectGuid1.Length != 0) {
        // Tag 10 is field number 1 shifted left three bits (8) plus wire type 2 for
        // length-delimited data.
        output.WriteRawTag(10);
        output.WriteString(EncounterObjectGuid1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (EncounterObjectGuid1.Length != 0) {
        // One byte for tag 10, plus the length prefix and the UTF-8 bytes of the string.
        size += 1 + pb::CodedOutputStream.ComputeStringSize(EncounterObjectGuid1);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(DialogueSequenceRefDataContract other) {
      if (other == null) {
        return;
      }
      // Only a non-empty source value replaces the current one.
      if (other.EncounterObjectGuid1.Length != 0) {
        EncounterObjectGuid1 = other.EncounterObjectGuid1;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // ReadTag returns 0 at the end of input, which ends the loop.
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            // Tags this type does not know are read past and not kept, so they are gone if the
            // message is written again.
            input.SkipLastField();
            break;
          case 10: {
            // The property setter runs here, so the null check applies to parsed values too.
            EncounterObjectGuid1 = input.ReadString();
            break;
          }
        }
      }
    }

  }

  #endregion

}

#endregion Designer generated code
