/*
 * Holds one optional nested message, RequiredTags1 of type NestedClass, and converts it to and
 * from the protobuf wire format. To read a message, the shared Parser builds an empty instance and
 * passes it to MergeFrom(CodedInputStream). To write one, CalculateSize gives the length and
 * WriteTo produces the bytes. A null requiredTags1_ means the field is absent, and copying,
 * equality, hashing, sizing, writing and both merges check for that null before using the nested
 * message.
 */
using Google.Protobuf;
using Google.Protobuf.Collections;
using Google.Protobuf.Reflection;
using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using pb = global::Google.Protobuf;

namespace BattleTech.DataObjects {
    [DebuggerDisplay("{ToString(),nq}")]
    public sealed class KillCombatantsWithTagResultDataContract : IMessage<KillCombatantsWithTagResultDataContract>
    {
      /// <summary>
      /// All callers share one parser; its factory lambda supplies the blank instance that parsing
      /// fills in.
      /// </summary>
      private static readonly MessageParser<KillCombatantsWithTagResultDataContract> _parser = new MessageParser<KillCombatantsWithTagResultDataContract>(() => new KillCombatantsWithTagResultDataContract());

      [DebuggerNonUserCode]
      public static MessageParser<KillCombatantsWithTagResultDataContract> Parser {
        get { return _parser; }
      }

      [DebuggerNonUserCode]
      public static Google.Protobuf.Reflection.MessageDescriptor Descriptor {
        // Index 292 is this type's position in the DataObjectsReflection descriptor list and must
        // stay in step with that list.
        get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[292]; }
      }

      [DebuggerNonUserCode]
      Google.Protobuf.Reflection.MessageDescriptor IMessage.Descriptor {
        get { return Descriptor; }
      }

      [DebuggerNonUserCode]
      public KillCombatantsWithTagResultDataContract() {
      }

      [DebuggerNonUserCode]
      public KillCombatantsWithTagResultDataContract(KillCombatantsWithTagResultDataContract other) : this() {
        // Stores the value returned by the nested message's Clone rather than other's field
        // itself; an absent field stays null.
        requiredTags1_ = other.requiredTags1_ != null ? other.RequiredTags1.Clone() : null;
      }

      [DebuggerNonUserCode]
      public KillCombatantsWithTagResultDataContract Clone() {
        return new KillCombatantsWithTagResultDataContract(this);
      }

      public const int RequiredTags1FieldNumber = 1;
      private global::BattleTech.DataObjects.NestedClass requiredTags1_;
      [DebuggerNonUserCode]
      public global::BattleTech.DataObjects.NestedClass RequiredTags1 {
        get { return requiredTags1_; }
        set {
          requiredTags1_ = value;
        }
      }

      [DebuggerNonUserCode]
      public override bool Equals(object other) {
        return Equals(other as KillCombatantsWithTagResultDataContract);
      }

      [DebuggerNonUserCode]
      public bool Equals(KillCombatantsWithTagResultDataContract other) {
        if (ReferenceEquals(other, null)) {
          return false;
        }
        if (ReferenceEquals(other, this)) {
          return true;
        }
        if (!object.Equals(RequiredTags1, other.RequiredTags1)) return false;
        return true;
      }

      [DebuggerNonUserCode]
      public override int GetHashCode() {
        int hash = 1;
        // Starts from 1 and folds in the nested hash only when it is present, so two instances
        // without the field hash alike, matching Equals, which treats two nulls as equal.
        if (requiredTags1_ != null) hash ^= RequiredTags1.GetHashCode();
        return hash;
      }

      [DebuggerNonUserCode]
      public override string ToString() {
        return JsonFormatter.ToDiagnosticString(this);
      }

      [DebuggerNonUserCode]
      public void WriteTo(pb::CodedOutputStream output) {
        if (requiredTags1_ != null) {
          // Tag 10 is field 1 with wire type 2 (length-delimited): (1 << 3) | 2.
          output.WriteRawTag(10);
          output.WriteMessage(RequiredTags1);
        }
      }

      [DebuggerNonUserCode]
      public int CalculateSize() {
        int size = 0;
        if (requiredTags1_ != null) {
          // One byte for tag 10 plus ComputeMessageSize, which counts the length prefix and the
          // nested body; a present but empty nested message costs exactly 2 bytes, the tag and a
          // zero length, so it stays different from an absent one.
          size += 1 + pb::CodedOutputStream.ComputeMessageSize(RequiredTags1);
        }
        return size;
      }

      [DebuggerNonUserCode]
      public void MergeFrom(KillCombatantsWithTagResultDataContract other) {
        if (other == null) {
          return;
        }
        // Only a present source field has any effect; the nested message is merged rather than
        // replaced, and an empty target is created first so there is something to merge into.
        if (other.requiredTags1_ != null) {
          if (requiredTags1_ == null) {
            requiredTags1_ = new global::BattleTech.DataObjects.NestedClass();
          }
          RequiredTags1.MergeFrom(other.RequiredTags1);
        }
      }

      [DebuggerNonUserCode]
      public void MergeFrom(pb::CodedInputStream input) {
        uint tag;
        // ReadTag returns 0 at the end of the input, which ends the loop.
        while ((tag = input.ReadTag()) != 0) {
          switch(tag) {
            default:
              // Any other tag is skipped and dropped; no unknown fields are kept, so they are gone
              // if this instance is written again.
              input.SkipLastField();
              break;
            case 10: {
              // If field 1 appears more than once, later occurrences merge into the same nested
              // instance instead of replacing it.
              if (requiredTags1_ == null) {
                requiredTags1_ = new global::BattleTech.DataObjects.NestedClass();
              }
              input.ReadMessage(requiredTags1_);
              break;
            }
          }
        }
      }
    }
}
