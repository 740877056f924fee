/*
 * Wraps one optional FlattenedArray message as field 1 and converts it to and from protobuf bytes.
 * A null vector3Array1_ marks the field as absent, and copying, equality, hashing, sizing, writing
 * and both merges check for that null before using the nested message. Parser builds an empty
 * instance and fills it through MergeFrom(CodedInputStream); CalculateSize sizes the output and
 * WriteTo produces it. Vector3Array1 is marked Obsolete, yet it is still the only field
 * serialized.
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
    public sealed class Vector3ArrayHolderDataContract : IMessage<Vector3ArrayHolderDataContract>
    {
      private static readonly MessageParser<Vector3ArrayHolderDataContract> _parser = new MessageParser<Vector3ArrayHolderDataContract>(() => new Vector3ArrayHolderDataContract());

      [DebuggerNonUserCode]
      public static MessageParser<Vector3ArrayHolderDataContract> Parser {
        get { return _parser; }
      }

      [DebuggerNonUserCode]
      public static Google.Protobuf.Reflection.MessageDescriptor Descriptor {
        // Index 294 in the DataObjectsReflection descriptor list; it must stay in step with that
        // list.
        get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[294]; }
      }

      [DebuggerNonUserCode]
      Google.Protobuf.Reflection.MessageDescriptor IMessage.Descriptor {
        get { return Descriptor; }
      }

      [DebuggerNonUserCode]
      public Vector3ArrayHolderDataContract() {
      }

      [DebuggerNonUserCode]
      public Vector3ArrayHolderDataContract(Vector3ArrayHolderDataContract other) : this() {
        // Stores the nested message's Clone result instead of other's reference; null stays null.
        vector3Array1_ = other.vector3Array1_ != null ? other.Vector3Array1.Clone() : null;
      }

      [DebuggerNonUserCode]
      public Vector3ArrayHolderDataContract Clone() {
        return new Vector3ArrayHolderDataContract(this);
      }

      public const int Vector3Array1FieldNumber = 1;
      private global::BattleTech.DataObjects.FlattenedArray vector3Array1_;
      [Obsolete]
      [DebuggerNonUserCode]
      public global::BattleTech.DataObjects.FlattenedArray Vector3Array1 {
        get { return vector3Array1_; }
        set {
          vector3Array1_ = value;
        }
      }

      [DebuggerNonUserCode]
      public override bool Equals(object other) {
        return Equals(other as Vector3ArrayHolderDataContract);
      }

      [DebuggerNonUserCode]
      public bool Equals(Vector3ArrayHolderDataContract other) {
        if (ReferenceEquals(other, null)) {
          return false;
        }
        if (ReferenceEquals(other, this)) {
          return true;
        }
        // object.Equals treats two nulls as equal and otherwise calls the nested message's Equals.
        if (!object.Equals(Vector3Array1, other.Vector3Array1)) return false;
        return true;
      }

      [DebuggerNonUserCode]
      public override int GetHashCode() {
        int hash = 1;
        if (vector3Array1_ != null) hash ^= Vector3Array1.GetHashCode();
        return hash;
      }

      [DebuggerNonUserCode]
      public override string ToString() {
        return JsonFormatter.ToDiagnosticString(this);
      }

      [DebuggerNonUserCode]
      public void WriteTo(pb::CodedOutputStream output) {
        if (vector3Array1_ != null) {
          // Tag 10 is field 1 with wire type 2, because the nested message is length-delimited.
          output.WriteRawTag(10);
          output.WriteMessage(Vector3Array1);
        }
      }

      [DebuggerNonUserCode]
      public int CalculateSize() {
        int size = 0;
        if (vector3Array1_ != null) {
          // A present but empty array still costs 2 bytes, the tag and a zero length, so after a
          // round trip it is still told apart from null.
          size += 1 + pb::CodedOutputStream.ComputeMessageSize(Vector3Array1);
        }
        return size;
      }

      [DebuggerNonUserCode]
      public void MergeFrom(Vector3ArrayHolderDataContract other) {
        if (other == null) {
          return;
        }
        // An absent source leaves this field alone; otherwise the nested contents are merged into
        // an existing or newly created FlattenedArray rather than replacing it.
        if (other.vector3Array1_ != null) {
          if (vector3Array1_ == null) {
            vector3Array1_ = new global::BattleTech.DataObjects.FlattenedArray();
          }
          Vector3Array1.MergeFrom(other.Vector3Array1);
        }
      }

      [DebuggerNonUserCode]
      public void MergeFrom(pb::CodedInputStream input) {
        uint tag;
        while ((tag = input.ReadTag()) != 0) {
          switch(tag) {
            default:
              // Other tags are skipped and not kept.
              input.SkipLastField();
              break;
            case 10: {
              // Creating the instance only when it is null makes a repeated field 1 merge into the
              // earlier one.
              if (vector3Array1_ == null) {
                vector3Array1_ = new global::BattleTech.DataObjects.FlattenedArray();
              }
              input.ReadMessage(vector3Array1_);
              break;
            }
          }
        }
      }
    }
}
