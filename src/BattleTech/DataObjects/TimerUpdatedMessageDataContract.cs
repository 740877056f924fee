/*
 * Carries an int index and three identifier strings, and reads and writes them as protobuf fields
 * 1 to 4. The strings start empty and their setters refuse null, so every method can read Length
 * without a null test. A 0 index or an empty string counts as absent and is not written, hashed or
 * merged. Parsing runs through Parser into MergeFrom(CodedInputStream), and writing uses
 * CalculateSize and WriteTo, which test the fields identically so the computed length matches the
 * bytes. ObjectGUID1 is marked Obsolete but still takes part in every operation.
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
    public sealed class TimerUpdatedMessageDataContract : IMessage<TimerUpdatedMessageDataContract>
    {
      private static readonly MessageParser<TimerUpdatedMessageDataContract> _parser = new MessageParser<TimerUpdatedMessageDataContract>(() => new TimerUpdatedMessageDataContract());

      [DebuggerNonUserCode]
      public static MessageParser<TimerUpdatedMessageDataContract> Parser {
        get { return _parser; }
      }

      [DebuggerNonUserCode]
      public static Google.Protobuf.Reflection.MessageDescriptor Descriptor {
        // Index 295 in the DataObjectsReflection descriptor list; it must stay in step with that
        // list.
        get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[295]; }
      }

      [DebuggerNonUserCode]
      Google.Protobuf.Reflection.MessageDescriptor IMessage.Descriptor {
        get { return Descriptor; }
      }

      [DebuggerNonUserCode]
      public TimerUpdatedMessageDataContract() {
      }

      [DebuggerNonUserCode]
      public TimerUpdatedMessageDataContract(TimerUpdatedMessageDataContract other) : this() {
        messageIndex1_ = other.messageIndex1_;
        // Strings are immutable, so sharing the references gives an independent copy.
        objectGUID1_ = other.objectGUID1_;
        actingObjectGuid1_ = other.actingObjectGuid1_;
        affectedObjectGuid1_ = other.affectedObjectGuid1_;
      }

      [DebuggerNonUserCode]
      public TimerUpdatedMessageDataContract Clone() {
        return new TimerUpdatedMessageDataContract(this);
      }

      public const int MessageIndex1FieldNumber = 1;
      private int messageIndex1_;
      [DebuggerNonUserCode]
      public int MessageIndex1 {
        get { return messageIndex1_; }
        set {
          messageIndex1_ = value;
        }
      }

      public const int ObjectGUID1FieldNumber = 2;
      private string objectGUID1_ = "";
      [Obsolete]
      [DebuggerNonUserCode]
      public string ObjectGUID1 {
        get { return objectGUID1_; }
        set {
          // CheckNotNull throws ArgumentNullException for null, which keeps the Length checks in
          // the other methods from failing.
          objectGUID1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
        }
      }

      public const int ActingObjectGuid1FieldNumber = 3;
      private string actingObjectGuid1_ = "";
      [DebuggerNonUserCode]
      public string ActingObjectGuid1 {
        get { return actingObjectGuid1_; }
        set {
          actingObjectGuid1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
        }
      }

      public const int AffectedObjectGuid1FieldNumber = 4;
      private string affectedObjectGuid1_ = "";
      [DebuggerNonUserCode]
      public string AffectedObjectGuid1 {
        get { return affectedObjectGuid1_; }
        set {
          affectedObjectGuid1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
        }
      }

      [DebuggerNonUserCode]
      public override bool Equals(object other) {
        return Equals(other as TimerUpdatedMessageDataContract);
      }

      [DebuggerNonUserCode]
      public bool Equals(TimerUpdatedMessageDataContract other) {
        if (ReferenceEquals(other, null)) {
          return false;
        }
        if (ReferenceEquals(other, this)) {
          return true;
        }
        if (MessageIndex1 != other.MessageIndex1) return false;
        // String != compares the text, so equal text held by different instances counts as equal.
        if (ObjectGUID1 != other.ObjectGUID1) return false;
        if (ActingObjectGuid1 != other.ActingObjectGuid1) return false;
        if (AffectedObjectGuid1 != other.AffectedObjectGuid1) return false;
        return true;
      }

      [DebuggerNonUserCode]
      public override int GetHashCode() {
        int hash = 1;
        // Only non-default fields are folded in by XOR, starting from a seed of 1.
        if (MessageIndex1 != 0) hash ^= MessageIndex1.GetHashCode();
        if (ObjectGUID1.Length != 0) hash ^= ObjectGUID1.GetHashCode();
        if (ActingObjectGuid1.Length != 0) hash ^= ActingObjectGuid1.GetHashCode();
        if (AffectedObjectGuid1.Length != 0) hash ^= AffectedObjectGuid1.GetHashCode();
        return hash;
      }

      [DebuggerNonUserCode]
      public override string ToString() {
        return JsonFormatter.ToDiagnosticString(this);
      }

      [DebuggerNonUserCode]
      public void WriteTo(pb::CodedOutputStream output) {
        if (MessageIndex1 != 0) {
          // Tag 8 is field 1 as a varint, (1 << 3) | 0; tags 18, 26 and 34 are fields 2 to 4 with
          // wire type 2, for length-delimited strings.
          output.WriteRawTag(8);
          // A negative index is written as a 10-byte varint, because int32 values are
          // sign-extended to 64 bits on the wire.
          output.WriteInt32(MessageIndex1);
        }
        if (ObjectGUID1.Length != 0) {
          output.WriteRawTag(18);
          output.WriteString(ObjectGUID1);
        }
        if (ActingObjectGuid1.Length != 0) {
          output.WriteRawTag(26);
          output.WriteString(ActingObjectGuid1);
        }
        if (AffectedObjectGuid1.Length != 0) {
          output.WriteRawTag(34);
          output.WriteString(AffectedObjectGuid1);
        }
      }

      [DebuggerNonUserCode]
      public int CalculateSize() {
        int size = 0;
        if (MessageIndex1 != 0) {
          // ComputeInt32Size gives the varint length: 1 byte for 0 to 127, 2 for 128 to 16383, and
          // 10 for any negative value.
          size += 1 + pb::CodedOutputStream.ComputeInt32Size(MessageIndex1);
        }
        if (ObjectGUID1.Length != 0) {
          // ComputeStringSize counts the UTF-8 bytes plus their varint length prefix, so "abc"
          // costs 1 + 1 + 3 = 5 bytes here.
          size += 1 + pb::CodedOutputStream.ComputeStringSize(ObjectGUID1);
        }
        if (ActingObjectGuid1.Length != 0) {
          size += 1 + pb::CodedOutputStream.ComputeStringSize(ActingObjectGuid1);
        }
        if (AffectedObjectGuid1.Length != 0) {
          size += 1 + pb::CodedOutputStream.ComputeStringSize(AffectedObjectGuid1);
        }
        return size;
      }

      [DebuggerNonUserCode]
      public void MergeFrom(TimerUpdatedMessageDataContract other) {
        if (other == null) {
          return;
        }
        // Only non-default values in other overwrite; a 0 index or an empty string there never
        // clears a value here.
        if (other.MessageIndex1 != 0) {
          MessageIndex1 = other.MessageIndex1;
        }
        if (other.ObjectGUID1.Length != 0) {
          ObjectGUID1 = other.ObjectGUID1;
        }
        if (other.ActingObjectGuid1.Length != 0) {
          ActingObjectGuid1 = other.ActingObjectGuid1;
        }
        if (other.AffectedObjectGuid1.Length != 0) {
          AffectedObjectGuid1 = other.AffectedObjectGuid1;
        }
      }

      [DebuggerNonUserCode]
      public void MergeFrom(pb::CodedInputStream input) {
        uint tag;
        while ((tag = input.ReadTag()) != 0) {
          switch(tag) {
            default:
              // Unrecognized tags are skipped and discarded.
              input.SkipLastField();
              break;
            case 8: {
              MessageIndex1 = input.ReadInt32();
              break;
            }
            case 18: {
              // ReadString decodes UTF-8 and does not return null, so the setter's null check
              // passes; a repeated field keeps the last value read.
              ObjectGUID1 = input.ReadString();
              break;
            }
            case 26: {
              ActingObjectGuid1 = input.ReadString();
              break;
            }
            case 34: {
              AffectedObjectGuid1 = input.ReadString();
              break;
            }
          }
        }
      }
    }
}
