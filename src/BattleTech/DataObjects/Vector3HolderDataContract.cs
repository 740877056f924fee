/*
 * Wraps one optional NestedClass message, Vector1, as protobuf field 1. Parser fills an instance
 * through MergeFrom(CodedInputStream), and WriteTo writes it out after CalculateSize gives its
 * length. A null vector1_ means absent, and every method checks for it first. Its layout matches
 * KillCombatantsWithTagResultDataContract, which holds the same nested type under field 1 with tag
 * 10, so both write the same bytes for the same nested value.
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
    public sealed class Vector3HolderDataContract : IMessage<Vector3HolderDataContract>
    {
      private static readonly MessageParser<Vector3HolderDataContract> _parser = new MessageParser<Vector3HolderDataContract>(() => new Vector3HolderDataContract());

      [DebuggerNonUserCode]
      public static MessageParser<Vector3HolderDataContract> Parser {
        get { return _parser; }
      }

      [DebuggerNonUserCode]
      public static Google.Protobuf.Reflection.MessageDescriptor Descriptor {
        // Index 296 in the DataObjectsReflection descriptor list; it must stay in step with that
        // list.
        get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[296]; }
      }

      [DebuggerNonUserCode]
      Google.Protobuf.Reflection.MessageDescriptor IMessage.Descriptor {
        get { return Descriptor; }
      }

      [DebuggerNonUserCode]
      public Vector3HolderDataContract() {
      }

      [DebuggerNonUserCode]
      public Vector3HolderDataContract(Vector3HolderDataContract other) : this() {
        // Keeps the nested message's Clone result, not other's reference; null stays null.
        vector1_ = other.vector1_ != null ? other.Vector1.Clone() : null;
      }

      [DebuggerNonUserCode]
      public Vector3HolderDataContract Clone() {
        return new Vector3HolderDataContract(this);
      }

      public const int Vector1FieldNumber = 1;
      private global::BattleTech.DataObjects.NestedClass vector1_;
      [DebuggerNonUserCode]
      public global::BattleTech.DataObjects.NestedClass Vector1 {
        get { return vector1_; }
        set {
          vector1_ = value;
        }
      }

      [DebuggerNonUserCode]
      public override bool Equals(object other) {
        return Equals(other as Vector3HolderDataContract);
      }

      [DebuggerNonUserCode]
      public bool Equals(Vector3HolderDataContract other) {
        if (ReferenceEquals(other, null)) {
          return false;
        }
        if (ReferenceEquals(other, this)) {
          return true;
        }
        if (!object.Equals(Vector1, other.Vector1)) return false;
        return true;
      }

      [DebuggerNonUserCode]
      public override int GetHashCode() {
        int hash = 1;
        // With no vector the hash is 1, matching any other instance without one.
        if (vector1_ != null) hash ^= Vector1.GetHashCode();
        return hash;
      }

      [DebuggerNonUserCode]
      public override string ToString() {
        return JsonFormatter.ToDiagnosticString(this);
      }

      [DebuggerNonUserCode]
      public void WriteTo(pb::CodedOutputStream output) {
        if (vector1_ != null) {
          // Tag 10 = (1 << 3) | 2: field 1, length-delimited.
          output.WriteRawTag(10);
          output.WriteMessage(Vector1);
        }
      }

      [DebuggerNonUserCode]
      public int CalculateSize() {
        int size = 0;
        if (vector1_ != null) {
          // The tag byte plus ComputeMessageSize, which includes the length prefix; an empty
          // Vector1 gives 2.
          size += 1 + pb::CodedOutputStream.ComputeMessageSize(Vector1);
        }
        return size;
      }

      [DebuggerNonUserCode]
      public void MergeFrom(Vector3HolderDataContract other) {
        if (other == null) {
          return;
        }
        // A null source field changes nothing, so MergeFrom cannot clear Vector1; set the property
        // to null for that.
        if (other.vector1_ != null) {
          if (vector1_ == null) {
            vector1_ = new global::BattleTech.DataObjects.NestedClass();
          }
          Vector1.MergeFrom(other.Vector1);
        }
      }

      [DebuggerNonUserCode]
      public void MergeFrom(pb::CodedInputStream input) {
        uint tag;
        while ((tag = input.ReadTag()) != 0) {
          switch(tag) {
            default:
              // Unknown tags are skipped and lost.
              input.SkipLastField();
              break;
            case 10: {
              // A second field 1 in the input merges into the instance made for the first.
              if (vector1_ == null) {
                vector1_ = new global::BattleTech.DataObjects.NestedClass();
              }
              input.ReadMessage(vector1_);
              break;
            }
          }
        }
      }
    }
}
