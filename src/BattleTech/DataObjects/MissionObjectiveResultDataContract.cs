/*
 * Records the result of a mission objective as a protobuf message: two strings, three bool flags
 * and an EnumMember status, under field numbers 1 to 6. Serialization, size calculation, hashing
 * and merging share one rule: a field at its default (empty string, false, null status) is
 * skipped. Because of this, a false flag and an absent flag are indistinguishable on the wire, and
 * merging from another instance can set a flag to true but never back to false. Parsing reads
 * tag-value pairs until the input ends and merges into the current instance.
 */
using System;
using Google.Protobuf;
using Google.Protobuf.Collections;
using Google.Protobuf.Reflection;
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;

namespace BattleTech.DataObjects {
	  public sealed class MissionObjectiveResultDataContract : pb::IMessage<MissionObjectiveResultDataContract> {
    private static readonly pb::MessageParser<MissionObjectiveResultDataContract> _parser = new pb::MessageParser<MissionObjectiveResultDataContract>(() => new MissionObjectiveResultDataContract());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<MissionObjectiveResultDataContract> Parser { get { return _parser; } }
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Returns the message type at position 546 in the shared DataObjectsReflection descriptor
      // list; this index must match that list's order.
      get { return DataObjectsReflection.Descriptor.MessageTypes[546]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public MissionObjectiveResultDataContract() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public MissionObjectiveResultDataContract(MissionObjectiveResultDataContract other) : this() {
      // Strings and bools are copied directly, and only the status sub-message is cloned, so the
      // copy shares no mutable state with the source.
      title1_ = other.title1_;
      guid1_ = other.guid1_;
      isPrimary1_ = other.isPrimary1_;
      displayToUser1_ = other.displayToUser1_;
      Status1 = other.status1_ != null ? other.Status1.Clone() : null;
      isContractObjective1_ = other.isContractObjective1_;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public MissionObjectiveResultDataContract Clone() {
      return new MissionObjectiveResultDataContract(this);
    }

    public const int Title1FieldNumber = 1;
    /// <summary>
    /// Defaults to "" and rejects null through CheckNotNull, keeping the Length checks below
    /// null-free.
    /// </summary>
    private string title1_ = "";
	    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string Title1 {
      get { return title1_; }
      set {
        title1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    public const int Guid1FieldNumber = 2;
    private string guid1_ = "";
	    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string Guid1 {
      get { return guid1_; }
      set {
        guid1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>
    /// A bool uses varint wire type 0, so its tag is (3 &lt;&lt; 3) | 0 = 24.
    /// </summary>
    public const int IsPrimary1FieldNumber = 3;
    private bool isPrimary1_;
	    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool IsPrimary1 {
      get { return isPrimary1_; }
      set {
        isPrimary1_ = value;
      }
    }

    public const int DisplayToUser1FieldNumber = 4;
    private bool displayToUser1_;
	    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool DisplayToUser1 {
      get { return displayToUser1_; }
      set {
        displayToUser1_ = value;
      }
    }

    public const int Status1FieldNumber = 5;
    /// <summary>
    /// Null means no status was set; such a status is omitted from output and size and contributes
    /// nothing to the hash.
    /// </summary>
    private global::BattleTech.DataObjects.EnumMember status1_;
	    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.EnumMember Status1 {
      get { return status1_; }
      set {
        status1_ = value;
      }
    }

    public const int IsContractObjective1FieldNumber = 6;
    private bool isContractObjective1_;
	    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool IsContractObjective1 {
      get { return isContractObjective1_; }
      set {
        isContractObjective1_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as MissionObjectiveResultDataContract);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(MissionObjectiveResultDataContract other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (Title1 != other.Title1) return false;
      if (Guid1 != other.Guid1) return false;
      if (IsPrimary1 != other.IsPrimary1) return false;
      if (DisplayToUser1 != other.DisplayToUser1) return false;
      if (!object.Equals(Status1, other.Status1)) return false;
      if (IsContractObjective1 != other.IsContractObjective1) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      // Only non-empty strings, true flags and a non-null status change the seed of 1, keeping the
      // hash consistent with Equals for instances that differ only in unset fields.
      int hash = 1;
      if (Title1.Length != 0) hash ^= Title1.GetHashCode();
      if (Guid1.Length != 0) hash ^= Guid1.GetHashCode();
      if (IsPrimary1 != false) hash ^= IsPrimary1.GetHashCode();
      if (DisplayToUser1 != false) hash ^= DisplayToUser1.GetHashCode();
      if (status1_ != null) hash ^= Status1.GetHashCode();
      if (IsContractObjective1 != false) hash ^= IsContractObjective1.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (Title1.Length != 0) {
        output.WriteRawTag(10);
        output.WriteString(Title1);
      }
      if (Guid1.Length != 0) {
        output.WriteRawTag(18);
        output.WriteString(Guid1);
      }
      if (IsPrimary1 != false) {
        // Written only when true, as tag 24 followed by the varint byte 1.
        output.WriteRawTag(24);
        output.WriteBool(IsPrimary1);
      }
      if (DisplayToUser1 != false) {
        output.WriteRawTag(32);
        output.WriteBool(DisplayToUser1);
      }
      if (status1_ != null) {
        // The status is length-delimited, tag (5 << 3) | 2 = 42, written as a length prefix and
        // then the sub-message bytes.
        output.WriteRawTag(42);
        output.WriteMessage(Status1);
      }
      if (IsContractObjective1 != false) {
        output.WriteRawTag(48);
        output.WriteBool(IsContractObjective1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (Title1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Title1);
      }
      if (Guid1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Guid1);
      }
      if (IsPrimary1 != false) {
        // One tag byte plus one byte for the varint-encoded true value.
        size += 1 + 1;
      }
      if (DisplayToUser1 != false) {
        size += 1 + 1;
      }
      if (status1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Status1);
      }
      if (IsContractObjective1 != false) {
        size += 1 + 1;
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(MissionObjectiveResultDataContract other) {
      if (ReferenceEquals(other, null)) {
        return;
      }
      // Empty strings in the source are ignored, so merging never blanks a title or guid already
      // present.
      if (other.Title1.Length != 0) {
        Title1 = other.Title1;
      }
      if (other.Guid1.Length != 0) {
        Guid1 = other.Guid1;
      }
      // Only a true source value is copied, so a target flag that is already true stays true even
      // when the source holds false.
      if (other.IsPrimary1 != false) {
        IsPrimary1 = other.IsPrimary1;
      }
      if (other.DisplayToUser1 != false) {
        DisplayToUser1 = other.DisplayToUser1;
      }
      if (other.status1_ != null) {
        // A fresh EnumMember is created only when the target has none, so an existing status is
        // merged into rather than replaced.
        if (status1_ == null) {
          status1_ = new global::BattleTech.DataObjects.EnumMember();
        }
        Status1.MergeFrom(other.Status1);
      }
      if (other.IsContractObjective1 != false) {
        IsContractObjective1 = other.IsContractObjective1;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // ReadTag returns 0 at the end of input; the loop stops there, and unknown tags in the
      // default branch are skipped and discarded.
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            input.SkipLastField();
            break;
          case 10: {
            Title1 = input.ReadString();
            break;
          }
          case 18: {
            Guid1 = input.ReadString();
            break;
          }
          case 24: {
            // A repeated tag overwrites the flag, so the last occurrence read decides its value.
            IsPrimary1 = input.ReadBool();
            break;
          }
          case 32: {
            DisplayToUser1 = input.ReadBool();
            break;
          }
          case 42: {
            // The status instance is reused across repeated tag 42 occurrences, so their contents
            // merge into one message.
            if (status1_ == null) {
              status1_ = new global::BattleTech.DataObjects.EnumMember();
            }
            input.ReadMessage(status1_);
            break;
          }
          case 48: {
            IsContractObjective1 = input.ReadBool();
            break;
          }
        }
      }
    }

  }
}
