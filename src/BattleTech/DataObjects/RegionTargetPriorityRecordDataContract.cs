/*
 * Holds one record of three fields, a RegionGUID1 string, an int Priority1 and a GUID1 string, and
 * converts it to and from the protobuf wire format. Parser yields empty instances that
 * MergeFrom(CodedInputStream) fills. WriteTo writes the fields in number order, and CalculateSize
 * must predict exactly that many bytes. Empty strings and a zero priority count as unset: they are
 * not written or hashed, and MergeFrom never copies them over existing values.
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
    public sealed partial class RegionTargetPriorityRecordDataContract : pb::IMessage<RegionTargetPriorityRecordDataContract> {
      private static readonly pb::MessageParser<RegionTargetPriorityRecordDataContract> _parser = new pb::MessageParser<RegionTargetPriorityRecordDataContract>(() => new RegionTargetPriorityRecordDataContract());
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public static pb::MessageParser<RegionTargetPriorityRecordDataContract> Parser { get { return _parser; } }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public static pb::Reflection.MessageDescriptor Descriptor {
        // Finds the schema by index in the shared DataObjectsReflection descriptor. The index must
        // match this message's position there.
        get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[544]; }
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      pb::Reflection.MessageDescriptor pb::IMessage.Descriptor {
        get { return Descriptor; }
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public RegionTargetPriorityRecordDataContract() {
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public RegionTargetPriorityRecordDataContract(RegionTargetPriorityRecordDataContract other) : this() {
        // All three fields are immutable strings or an int, so copying the fields gives a fully
        // independent copy.
        regionGUID1_ = other.regionGUID1_;
        priority1_ = other.priority1_;
        gUID1_ = other.gUID1_;
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public RegionTargetPriorityRecordDataContract Clone() {
        return new RegionTargetPriorityRecordDataContract(this);
      }

      /// <summary>Field number for the "RegionGUID1" field.</summary>
      public const int RegionGUID1FieldNumber = 1;
      private string regionGUID1_ = "";
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public string RegionGUID1 {
        get { return regionGUID1_; }
        set {
          // CheckNotNull throws on null, so the string fields always hold a value and "unset"
          // means empty.
          regionGUID1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
        }
      }

      /// <summary>Field number for the "Priority1" field.</summary>
      public const int Priority1FieldNumber = 2;
      /// <summary>
      /// 0 is the default and is treated as unset. A priority of 0 is never written, so a reader
      /// cannot tell it apart from a missing field.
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
        return Equals(other as RegionTargetPriorityRecordDataContract);
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public bool Equals(RegionTargetPriorityRecordDataContract other) {
        if (ReferenceEquals(other, null)) {
          return false;
        }
        if (ReferenceEquals(other, this)) {
          return true;
        }
        // String != compares by value, not by reference.
        if (RegionGUID1 != other.RegionGUID1) return false;
        if (Priority1 != other.Priority1) return false;
        if (GUID1 != other.GUID1) return false;
        return true;
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public override int GetHashCode() {
        // XORs non-default field hashes into a start of 1. A fresh record hashes to 1.
        int hash = 1;
        if (RegionGUID1.Length != 0) hash ^= RegionGUID1.GetHashCode();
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
        // 10 is field 1, length-delimited; 16 is field 2 as a varint; 26 is field 3,
        // length-delimited. Each is (field << 3) | wire type.
        if (RegionGUID1.Length != 0) {
          output.WriteRawTag(10);
          output.WriteString(RegionGUID1);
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
        // Must match WriteTo. For RegionGUID1 "ab", ComputeStringSize gives 1 length byte plus 2
        // bytes, so the field adds 1 + 3 = 4.
        if (RegionGUID1.Length != 0) {
          size += 1 + pb::CodedOutputStream.ComputeStringSize(RegionGUID1);
        }
        if (Priority1 != 0) {
          // Varint size: Priority1 5 takes 1 byte, 2 in all. A negative priority always takes 10
          // bytes, 11 in all.
          size += 1 + pb::CodedOutputStream.ComputeInt32Size(Priority1);
        }
        if (GUID1.Length != 0) {
          size += 1 + pb::CodedOutputStream.ComputeStringSize(GUID1);
        }
        return size;
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public void MergeFrom(RegionTargetPriorityRecordDataContract other) {
        // A null source does nothing.
        if (other == null) {
          return;
        }
        if (other.RegionGUID1.Length != 0) {
          RegionGUID1 = other.RegionGUID1;
        }
        // Only a non-zero source priority overwrites, so merging cannot reset Priority1 to 0.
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
        // ReadTag returns 0 at the end of the input or length limit, which ends the loop.
        while ((tag = input.ReadTag()) != 0) {
          switch(tag) {
            default:
              // Tags not listed are skipped, so unknown fields and unexpected wire types do not
              // stop the read.
              input.SkipLastField();
              break;
            case 10: {
              RegionGUID1 = input.ReadString();
              break;
            }
            case 16: {
              // If field 2 appears more than once, the last value read wins.
              Priority1 = input.ReadInt32();
              break;
            }
            case 26: {
              GUID1 = input.ReadString();
              break;
            }
          }
        }
      }
    }
    #endregion
}
