/*
 * Packs two fields into a protobuf message: Region1, a nested ImplCountUnitGroup message, and the
 * bool ShowPreviewOfRegion1. A null Region1 and a false flag are the defaults and are skipped when
 * writing and sizing. Both merge paths create Region1 on demand and merge into it field by field
 * instead of replacing it, so values already present survive unless the incoming data overrides
 * them.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace BattleTech.DataObjects {

  /// <summary>
  /// ShowRegionPreviewResultMessage
  /// </summary>
  public sealed partial class ShowRegionPreviewResultDataContract : pb::IMessage<ShowRegionPreviewResultDataContract> {
    private static readonly pb::MessageParser<ShowRegionPreviewResultDataContract> _parser = new pb::MessageParser<ShowRegionPreviewResultDataContract>(() => new ShowRegionPreviewResultDataContract());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<ShowRegionPreviewResultDataContract> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[663]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ShowRegionPreviewResultDataContract() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ShowRegionPreviewResultDataContract(ShowRegionPreviewResultDataContract other) : this() {
      // The copy calls Region1.Clone() instead of sharing the reference, and keeps null as null;
      // the bool is copied by value.
      Region1 = other.region1_ != null ? other.Region1.Clone() : null;
      showPreviewOfRegion1_ = other.showPreviewOfRegion1_;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ShowRegionPreviewResultDataContract Clone() {
      return new ShowRegionPreviewResultDataContract(this);
    }

    /// <summary>Field number for the "region1" field.</summary>
    public const int Region1FieldNumber = 1;
    private global::BattleTech.DataObjects.ShowRegionPreviewResultDataContract.Types.@ImplCountUnitGroup region1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.ShowRegionPreviewResultDataContract.Types.@ImplCountUnitGroup Region1 {
      get { return region1_; }
      // Unlike a checked string setter, this one accepts null, which clears the field so it is
      // neither written nor counted in the size.
      set {
        region1_ = value;
      }
    }

    /// <summary>Field number for the "show_preview_of_region1" field.</summary>
    public const int ShowPreviewOfRegion1FieldNumber = 2;
    private bool showPreviewOfRegion1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool ShowPreviewOfRegion1 {
      get { return showPreviewOfRegion1_; }
      set {
        showPreviewOfRegion1_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as ShowRegionPreviewResultDataContract);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(ShowRegionPreviewResultDataContract other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // object.Equals handles a null on either side and otherwise defers to the nested message's
      // own Equals.
      if (!object.Equals(Region1, other.Region1)) return false;
      if (ShowPreviewOfRegion1 != other.ShowPreviewOfRegion1) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      // The null test reads the backing field; a null Region1 and a false flag add nothing, so a
      // default instance hashes to 1.
      if (region1_ != null) hash ^= Region1.GetHashCode();
      if (ShowPreviewOfRegion1 != false) hash ^= ShowPreviewOfRegion1.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (region1_ != null) {
        // Tag 10 is field 1 with wire type 2 (length-delimited); WriteMessage puts the nested
        // message's length before its bytes.
        output.WriteRawTag(10);
        output.WriteMessage(Region1);
      }
      if (ShowPreviewOfRegion1 != false) {
        // Tag 16 is field 2 as a varint; true goes out as the single byte 1.
        output.WriteRawTag(16);
        output.WriteBool(ShowPreviewOfRegion1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (region1_ != null) {
        // ComputeMessageSize adds the length prefix to the nested size, so a nested message of 3
        // bytes gives 1 + (1 + 3) = 5.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Region1);
      }
      if (ShowPreviewOfRegion1 != false) {
        // One tag byte and one byte for the bool, so a true flag costs 2 bytes.
        size += 1 + 1;
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(ShowRegionPreviewResultDataContract other) {
      if (other == null) {
        return;
      }
      if (other.region1_ != null) {
        // A missing destination Region1 is created empty first, so the merge copies the source's
        // set fields into a separate object instead of aliasing the source's.
        if (region1_ == null) {
          region1_ = new global::BattleTech.DataObjects.ShowRegionPreviewResultDataContract.Types.@ImplCountUnitGroup();
        }
        Region1.MergeFrom(other.Region1);
      }
      // Only true is merged, so a false source cannot clear a true flag here.
      if (other.ShowPreviewOfRegion1 != false) {
        ShowPreviewOfRegion1 = other.ShowPreviewOfRegion1;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            input.SkipLastField();
            break;
          case 10: {
            // Reusing an existing Region1 means that repeated occurrences of field 1 in the stream
            // are merged together instead of the last one replacing the others.
            if (region1_ == null) {
              region1_ = new global::BattleTech.DataObjects.ShowRegionPreviewResultDataContract.Types.@ImplCountUnitGroup();
            }
            input.ReadMessage(region1_);
            break;
          }
          case 16: {
            ShowPreviewOfRegion1 = input.ReadBool();
            break;
          }
        }
      }
    }

  }

}

#endregion Designer generated code
