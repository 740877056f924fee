/*
 * Defines a protobuf message with no fields of its own and one nested message type that carries a
 * single string. The outer message writes nothing and reads by skipping every field, so all of its
 * non-null instances are equal and serialize to zero bytes. The nested
 * ConditionalInstanceDataContract stores its string as field 1. WriteTo, CalculateSize and both
 * MergeFrom overloads agree on that field's tag and on leaving it out when empty. Both Descriptor
 * properties depend on DataObjectsReflection: the nested descriptor is looked up through the outer
 * one.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
namespace BattleTech.DataObjects {

  #region Messages
  /// <summary>
  /// Holds the reference type that DialogueSequenceMatchesConditionalDataContract uses.
  /// </summary>
  public sealed partial class DialogueSequenceMatchesConditionalTemplateDataContract : pb::IMessage<DialogueSequenceMatchesConditionalTemplateDataContract> {
    /// <summary>
    /// A single parser is shared by all callers; its factory yields an empty instance, which for
    /// this fieldless message is already complete.
    /// </summary>
    private static readonly pb::MessageParser<DialogueSequenceMatchesConditionalTemplateDataContract> _parser = new pb::MessageParser<DialogueSequenceMatchesConditionalTemplateDataContract>(() => new DialogueSequenceMatchesConditionalTemplateDataContract());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<DialogueSequenceMatchesConditionalTemplateDataContract> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Resolves by position: this message is expected at index 7 of the reflection file's message
      // list.
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[7]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public DialogueSequenceMatchesConditionalTemplateDataContract() {
    }

    /// <summary>
    /// There are no fields to copy, so the copy is a new empty instance that still equals the
    /// original.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public DialogueSequenceMatchesConditionalTemplateDataContract(DialogueSequenceMatchesConditionalTemplateDataContract other) : this() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public DialogueSequenceMatchesConditionalTemplateDataContract Clone() {
      return new DialogueSequenceMatchesConditionalTemplateDataContract(this);
    }

    #region Nested types
    /// <summary>Container for nested types declared in the DialogueSequenceMatchesConditionalTemplateDataContract message type.</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static partial class Types {
      /// <summary>
      /// An encounter object reference, by the GUID of the object it points to.
      /// </summary>
      public sealed partial class ConditionalInstanceDataContract : pb::IMessage<ConditionalInstanceDataContract> {
        private static readonly pb::MessageParser<ConditionalInstanceDataContract> _parser = new pb::MessageParser<ConditionalInstanceDataContract>(() => new ConditionalInstanceDataContract());
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public static pb::MessageParser<ConditionalInstanceDataContract> Parser { get { return _parser; } }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public static pbr::MessageDescriptor Descriptor {
          // The first nested type of the outer message's descriptor, so this works only when the
          // outer Descriptor resolves.
          get { return global::BattleTech.DataObjects.DialogueSequenceMatchesConditionalTemplateDataContract.Descriptor.NestedTypes[0]; }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        pbr::MessageDescriptor pb::IMessage.Descriptor {
          get { return Descriptor; }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public ConditionalInstanceDataContract() {
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public ConditionalInstanceDataContract(ConditionalInstanceDataContract other) : this() {
          // Strings are immutable, so sharing the same string reference gives a copy that later
          // edits cannot affect.
          encounterObjectGuid1_ = other.encounterObjectGuid1_;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public ConditionalInstanceDataContract Clone() {
          return new ConditionalInstanceDataContract(this);
        }

        /// <summary>Field number for the "EncounterObjectGuid1" field.</summary>
        public const int EncounterObjectGuid1FieldNumber = 1;
        /// <summary>
        /// Starts empty rather than null, and the setter rejects null, so the Length checks in the
        /// methods below never meet a null.
        /// </summary>
        private string encounterObjectGuid1_ = "";
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public string EncounterObjectGuid1 {
          get { return encounterObjectGuid1_; }
          set {
            encounterObjectGuid1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
          }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public override bool Equals(object other) {
          return Equals(other as ConditionalInstanceDataContract);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public bool Equals(ConditionalInstanceDataContract other) {
          if (ReferenceEquals(other, null)) {
            return false;
          }
          if (ReferenceEquals(other, this)) {
            return true;
          }
          // String inequality here is an ordinal comparison, so GUID text that differs only in
          // letter case counts as different.
          if (EncounterObjectGuid1 != other.EncounterObjectGuid1) return false;
          return true;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public override int GetHashCode() {
          int hash = 1;
          // An empty GUID leaves the hash at 1; equal strings give equal hashes, which keeps this
          // in step with Equals.
          if (EncounterObjectGuid1.Length != 0) hash ^= EncounterObjectGuid1.GetHashCode();
          return hash;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public override string ToString() {
          // Renders the message as JSON for debugging output; the format is meant for reading and
          // not for parsing back.
          return pb::JsonFormatter.ToDiagnosticString(this);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public void WriteTo(pb::CodedOutputStream output) {
          if (EncounterObjectGuid1.Length != 0) {
            // Tag 10 is field 1 with wire type 2, length-delimited. For the GUID "ab" the output
            // is 10, 2, 'a', 'b': four bytes.
            output.WriteRawTag(10);
            output.WriteString(EncounterObjectGuid1);
          }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public int CalculateSize() {
          int size = 0;
          if (EncounterObjectGuid1.Length != 0) {
            // One tag byte plus the length prefix and UTF-8 bytes counted by ComputeStringSize;
            // for "ab" that is 1 + 1 + 2 = 4, matching WriteTo.
            size += 1 + pb::CodedOutputStream.ComputeStringSize(EncounterObjectGuid1);
          }
          return size;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public void MergeFrom(ConditionalInstanceDataContract other) {
          if (other == null) {
            return;
          }
          // An empty GUID in other leaves this instance's value in place rather than clearing it.
          if (other.EncounterObjectGuid1.Length != 0) {
            EncounterObjectGuid1 = other.EncounterObjectGuid1;
          }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public void MergeFrom(pb::CodedInputStream input) {
          uint tag;
          while ((tag = input.ReadTag()) != 0) {
            switch(tag) {
              // Fields with other numbers are skipped, so input from a message with extra fields
              // still parses.
              default:
                input.SkipLastField();
                break;
              case 10: {
                // If the field appears more than once, the last occurrence wins.
                EncounterObjectGuid1 = input.ReadString();
                break;
              }
            }
          }
        }

      }
    }
    #endregion

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as DialogueSequenceMatchesConditionalTemplateDataContract);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(DialogueSequenceMatchesConditionalTemplateDataContract other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // With no fields to compare, any two non-null instances are equal.
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      // A constant hash agrees with Equals treating every instance as equal.
      int hash = 1;
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    /// <summary>
    /// Writes nothing, since the message has no fields; its encoded form is empty.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(DialogueSequenceMatchesConditionalTemplateDataContract other) {
      // Nothing to merge; a null other is simply ignored.
      if (other == null) {
        return;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // Every tag goes to SkipLastField, so this consumes the whole input and keeps none of it.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            input.SkipLastField();
            break;
        }
      }
    }

  }
  #endregion

}

#endregion Designer generated code
