/*
 * Holds one record of a TargetGUID1 string, an int Priority1 and a GUID1 string, and converts it
 * to and from the protobuf wire format. Parser supplies empty instances for
 * MergeFrom(CodedInputStream) to fill. WriteTo emits the fields in number order, and CalculateSize
 * must count the same bytes. Empty strings and zero count as unset in every method: they are left
 * off the wire, left out of the hash, and never copied over existing values by MergeFrom.
 */
using pb = global::Google.Protobuf;
using gcs = global::System.Collections.Generic;
using sd = global::System.Diagnostics;
using st = global::System;
using st13 = global::System.IO;
using scg = global::System.Collections.Generic;
using sc = global::System.Collections;

namespace BattleTech.DataObjects {

    #region Messages
    public sealed partial class UnitTargetPriorityRecordDataContract : pb::IMessage<UnitTargetPriorityRecordDataContract> {
      private static readonly pb::MessageParser<UnitTargetPriorityRecordDataContract> _parser = new pb::MessageParser<UnitTargetPriorityRecordDataContract>(() => new UnitTargetPriorityRecordDataContract());
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public static pb::MessageParser<UnitTargetPriorityRecordDataContract> Parser { get { return _parser; } }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public static pb::Reflection.MessageDescriptor Descriptor {
        // Finds the schema by index in the shared reflection descriptor's message list. The index
        // must match this message's place in that list.
        get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[543]; }
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      pb::Reflection.MessageDescriptor pb::IMessage.Descriptor {
        get { return Descriptor; }
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public UnitTargetPriorityRecordDataContract() {
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public UnitTargetPriorityRecordDataContract(UnitTargetPriorityRecordDataContract other) : this() {
        // Strings are immutable and the int is a value, so direct field copies give a clone that
        // does not share mutable state.
        targetGUID1_ = other.targetGUID1_;
        priority1_ = other.priority1_;
        gUID1_ = other.gUID1_;
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public UnitTargetPriorityRecordDataContract Clone() {
        return new UnitTargetPriorityRecordDataContract(this);
      }

      /// <summary>Field number for the "TargetGUID1" field.</summary>
      public const int TargetGUID1FieldNumber = 1;
      private string targetGUID1_ = "";
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public string TargetGUID1 {
        get { return targetGUID1_; }
        set {
          // Throws on null, so TargetGUID1 always holds a string. The empty string stands for
          // unset.
          targetGUID1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
        }
      }

      /// <summary>Field number for the "Priority1" field.</summary>
      public const int Priority1FieldNumber = 2;
      /// <summary>
      /// The default 0 is treated as unset. A stored 0 is neither written nor merged over another
      /// priority.
      /// </summary>
      private int priority1_;
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public int Priority1 {
        get { return priority1_; }
        set {
          priority1_ = value;
        }
      }

      /// <summary>Field number for the "GUID1" field.</summary>
      public const int GUID1FieldNumber = 3;
      private string gUID1_ = "";
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public string GUID1 {
        get { return gUID1_; }
        set {
          gUID1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
        }
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public override bool Equals(object other) {
        return Equals(other as UnitTargetPriorityRecordDataContract);
      }

      /// <summary>
      /// Compares the three fields by value after the null and same-instance shortcuts. A
      /// non-matching type passed to Equals(object) arrives here as null and gives false.
      /// </summary>
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public bool Equals(UnitTargetPriorityRecordDataContract other) {
        if (ReferenceEquals(other, null)) {
          return false;
        }
        if (ReferenceEquals(other, this)) {
          return true;
        }
        if (TargetGUID1 != other.TargetGUID1) return false;
        if (Priority1 != other.Priority1) return false;
        if (GUID1 != other.GUID1) return false;
        return true;
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public override int GetHashCode() {
        // Starts at 1 and XORs in only non-default fields. A record holding only Priority1 7
        // hashes to 1 ^ 7.GetHashCode().
        int hash = 1;
        if (TargetGUID1.Length != 0) hash ^= TargetGUID1.GetHashCode();
        if (Priority1 != 0) hash ^= Priority1.GetHashCode();
        if (GUID1.Length != 0) hash ^= GUID1.GetHashCode();
        return hash;
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public override string ToString() {
        return pb::JsonFormatter.ToDiagnosticString(this);
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public void WriteTo(pb::CodedOutputStream output) {
        // Tags are (field << 3) | wire type. 10 and 26 are fields 1 and 3, length-delimited; 16 is
        // field 2 as a varint.
        if (TargetGUID1.Length != 0) {
          output.WriteRawTag(10);
          output.WriteString(TargetGUID1);
        }
        if (Priority1 != 0) {
          output.WriteRawTag(16);
          output.WriteInt32(Priority1);
        }
        if (GUID1.Length != 0) {
          output.WriteRawTag(26);
          output.WriteString(GUID1);
        }
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public int CalculateSize() {
        int size = 0;
        // Each present field adds a 1-byte tag plus payload. TargetGUID1 "xyz" adds 1 + (1 + 3) =
        // 5 bytes.
        if (TargetGUID1.Length != 0) {
          size += 1 + pb::CodedOutputStream.ComputeStringSize(TargetGUID1);
        }
        if (Priority1 != 0) {
          // Priority1 200 needs a 2-byte varint, so 3 with the tag. Negative values take 10 bytes.
          size += 1 + pb::CodedOutputStream.ComputeInt32Size(Priority1);
        }
        if (GUID1.Length != 0) {
          size += 1 + pb::CodedOutputStream.ComputeStringSize(GUID1);
        }
        return size;
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public void MergeFrom(UnitTargetPriorityRecordDataContract other) {
        if (other == null) {
          return;
        }
        // Empty or zero fields in other leave this record's values untouched. Set fields overwrite
        // them.
        if (other.TargetGUID1.Length != 0) {
          TargetGUID1 = other.TargetGUID1;
        }
        if (other.Priority1 != 0) {
          Priority1 = other.Priority1;
        }
        if (other.GUID1.Length != 0) {
          GUID1 = other.GUID1;
        }
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public void MergeFrom(pb::CodedInputStream input) {
        uint tag;
        // Reads tags until ReadTag returns 0, which marks the end of the input or length limit.
        while ((tag = input.ReadTag()) != 0) {
          switch(tag) {
            default:
              // Unlisted tags are skipped instead of failing the parse.
              input.SkipLastField();
              break;
            case 10: {
              TargetGUID1 = input.ReadString();
              break;
            }
            case 16: {
              Priority1 = input.ReadInt32();
              break;
            }
            case 26: {
              // A later copy of a field in the stream overwrites an earlier one.
              GUID1 = input.ReadString();
              break;
            }
          }
        }
      }
    }
    #endregion
}
