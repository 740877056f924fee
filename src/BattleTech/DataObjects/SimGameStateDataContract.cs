/*
 * Moves two integers between memory and the Protocol Buffers binary format, both marked obsolete
 * for callers yet still copied, compared, hashed, written and parsed. Both are varint-encoded, and
 * 0 is treated as absent: it is not written, not counted in the size or hash, and not copied by
 * MergeFrom(other), so a zero and a missing field cannot be told apart. Parser fills a new
 * instance through MergeFrom(CodedInputStream), and CalculateSize must agree with WriteTo field by
 * field.
 */
using pb = global::Google.Protobuf;
using pbr = global::Google.Protobuf.Reflection;
namespace BattleTech.DataObjects {

  public sealed class SimGameStateDataContract : pb::IMessage<SimGameStateDataContract> {
    private static readonly pb::MessageParser<SimGameStateDataContract> _parser = new pb::MessageParser<SimGameStateDataContract>(() => new SimGameStateDataContract());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<SimGameStateDataContract> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Position 423 in the DataObjectsReflection message list; the index must keep matching that
      // list's order.
      get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[423]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public SimGameStateDataContract() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public SimGameStateDataContract(SimGameStateDataContract other) : this() {
      proRateRefund1_ = other.proRateRefund1_;
      dayRemainingInQuarter1_ = other.dayRemainingInQuarter1_;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public SimGameStateDataContract Clone() {
      return new SimGameStateDataContract(this);
    }

    /// <summary>Field number for the "ProRateRefund1" field.</summary>
    public const int ProRateRefund1FieldNumber = 1;
    private int proRateRefund1_;
    [global::System.ObsoleteAttribute()]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int ProRateRefund1 {
      get { return proRateRefund1_; }
      set {
        proRateRefund1_ = value;
      }
    }

    /// <summary>Field number for the "DayRemainingInQuarter1" field.</summary>
    public const int DayRemainingInQuarter1FieldNumber = 2;
    private int dayRemainingInQuarter1_;
    [global::System.ObsoleteAttribute()]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int DayRemainingInQuarter1 {
      get { return dayRemainingInQuarter1_; }
      set {
        dayRemainingInQuarter1_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as SimGameStateDataContract);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(SimGameStateDataContract other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (ProRateRefund1 != other.ProRateRefund1) return false;
      if (DayRemainingInQuarter1 != other.DayRemainingInQuarter1) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      // Starts at 1 and XORs in only non-zero fields, so a message with both fields at 0 hashes to
      // 1.
      if (ProRateRefund1 != 0) hash ^= ProRateRefund1.GetHashCode();
      if (DayRemainingInQuarter1 != 0) hash ^= DayRemainingInQuarter1.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (ProRateRefund1 != 0) {
        // Tag 8 is field 1 with wire type 0 (1*8+0); field 2 likewise gives 16.
        output.WriteRawTag(8);
        output.WriteInt32(ProRateRefund1);
      }
      if (DayRemainingInQuarter1 != 0) {
        output.WriteRawTag(16);
        output.WriteInt32(DayRemainingInQuarter1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (ProRateRefund1 != 0) {
        // One tag byte plus the varint length, e.g. 7 costs 2 bytes in total, while -1 costs 11
        // because negative values take ten bytes.
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(ProRateRefund1);
      }
      if (DayRemainingInQuarter1 != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(DayRemainingInQuarter1);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(SimGameStateDataContract other) {
      if (other == null) {
        return;
      }
      // A zero in other never overwrites a value already set here.
      if (other.ProRateRefund1 != 0) {
        ProRateRefund1 = other.ProRateRefund1;
      }
      if (other.DayRemainingInQuarter1 != 0) {
        DayRemainingInQuarter1 = other.DayRemainingInQuarter1;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // Stops when ReadTag returns 0 at the end of the input; tags other than 8 and 16 are skipped
      // and not kept, and a repeated field keeps the last value read.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            input.SkipLastField();
            break;
          case 8: {
            ProRateRefund1 = input.ReadInt32();
            break;
          }
          case 16: {
            DayRemainingInQuarter1 = input.ReadInt32();
            break;
          }
        }
      }
    }

  }

}
