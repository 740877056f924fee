/*
 * Carries five float bounds, MinX1, MaxX1, MaxY1, MinZ1 and MaxZ1, and serializes them as protobuf
 * fixed32 fields numbered 1 to 5. A value of 0 counts as the default: it is not written, not
 * counted in CalculateSize, not hashed and not copied by MergeFrom, so on the wire 0 and absence
 * look the same. Reading goes through Parser into MergeFrom(CodedInputStream). Writing calls
 * CalculateSize and then WriteTo, and both must test the same fields the same way so the length
 * matches the bytes.
 */
using Google.Protobuf;
using Google.Protobuf.Collections;
using Google.Protobuf.Reflection;
using System.CodeDom.Compiler;
using System.Diagnostics;
using pb = global::Google.Protobuf;

namespace BattleTech.DataObjects {
    [DebuggerDisplay("{ToString(),nq}")]
    public sealed class LOSTargetCalcsDataContract : IMessage<LOSTargetCalcsDataContract>
    {
      private static readonly MessageParser<LOSTargetCalcsDataContract> _parser = new MessageParser<LOSTargetCalcsDataContract>(() => new LOSTargetCalcsDataContract());

      [DebuggerNonUserCode]
      public static MessageParser<LOSTargetCalcsDataContract> Parser {
        get { return _parser; }
      }

      [DebuggerNonUserCode]
      public static Google.Protobuf.Reflection.MessageDescriptor Descriptor {
        // Index 293 in the DataObjectsReflection descriptor list; it must stay in step with that
        // list.
        get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[293]; }
      }

      [DebuggerNonUserCode]
      Google.Protobuf.Reflection.MessageDescriptor IMessage.Descriptor {
        get { return Descriptor; }
      }

      [DebuggerNonUserCode]
      public LOSTargetCalcsDataContract() {
      }

      [DebuggerNonUserCode]
      public LOSTargetCalcsDataContract(LOSTargetCalcsDataContract other) : this() {
        // All five fields are floats, so plain assignment gives an independent copy.
        minX1_ = other.minX1_;
        maxX1_ = other.maxX1_;
        maxY1_ = other.maxY1_;
        minZ1_ = other.minZ1_;
        maxZ1_ = other.maxZ1_;
      }

      [DebuggerNonUserCode]
      public LOSTargetCalcsDataContract Clone() {
        return new LOSTargetCalcsDataContract(this);
      }

      public const int MinX1FieldNumber = 1;
      private float minX1_;
      [DebuggerNonUserCode]
      public float MinX1 {
        get { return minX1_; }
        set {
          minX1_ = value;
        }
      }

      public const int MaxX1FieldNumber = 2;
      private float maxX1_;
      [DebuggerNonUserCode]
      public float MaxX1 {
        get { return maxX1_; }
        set {
          maxX1_ = value;
        }
      }

      public const int MaxY1FieldNumber = 3;
      private float maxY1_;
      [DebuggerNonUserCode]
      public float MaxY1 {
        get { return maxY1_; }
        set {
          maxY1_ = value;
        }
      }

      public const int MinZ1FieldNumber = 4;
      private float minZ1_;
      [DebuggerNonUserCode]
      public float MinZ1 {
        get { return minZ1_; }
        set {
          minZ1_ = value;
        }
      }

      public const int MaxZ1FieldNumber = 5;
      private float maxZ1_;
      [DebuggerNonUserCode]
      public float MaxZ1 {
        get { return maxZ1_; }
        set {
          maxZ1_ = value;
        }
      }

      [DebuggerNonUserCode]
      public override bool Equals(object other) {
        return Equals(other as LOSTargetCalcsDataContract);
      }

      [DebuggerNonUserCode]
      public bool Equals(LOSTargetCalcsDataContract other) {
        if (ReferenceEquals(other, null)) {
          return false;
        }
        if (ReferenceEquals(other, this)) {
          return true;
        }
        // Uses float ==, so a NaN field makes two distinct instances unequal even when both hold
        // NaN, while 0 and -0 compare equal.
        if (MinX1 != other.MinX1) return false;
        if (MaxX1 != other.MaxX1) return false;
        if (MaxY1 != other.MaxY1) return false;
        if (MinZ1 != other.MinZ1) return false;
        if (MaxZ1 != other.MaxZ1) return false;
        return true;
      }

      [DebuggerNonUserCode]
      public override int GetHashCode() {
        int hash = 1;
        // Skips zero fields and XORs the rest into a seed of 1. Equal non-zero values cancel: with
        // MinX1 = MaxX1 = 2 and the rest 0, the result is 1, the same as for an all-zero instance.
        if (MinX1 != 0F) hash ^= MinX1.GetHashCode();
        if (MaxX1 != 0F) hash ^= MaxX1.GetHashCode();
        if (MaxY1 != 0F) hash ^= MaxY1.GetHashCode();
        if (MinZ1 != 0F) hash ^= MinZ1.GetHashCode();
        if (MaxZ1 != 0F) hash ^= MaxZ1.GetHashCode();
        return hash;
      }

      [DebuggerNonUserCode]
      public override string ToString() {
        return JsonFormatter.ToDiagnosticString(this);
      }

      [DebuggerNonUserCode]
      public void WriteTo(pb::CodedOutputStream output) {
        // -0F compares equal to 0F, so a negative zero is not written and reads back as 0.
        if (MinX1 != 0F) {
          // Tag 13 is field 1 with wire type 5 (fixed32): (1 << 3) | 5. The later tags 21, 29, 37
          // and 45 follow the same rule for fields 2 to 5.
          output.WriteRawTag(13);
          output.WriteFloat(MinX1);
        }
        if (MaxX1 != 0F) {
          output.WriteRawTag(21);
          output.WriteFloat(MaxX1);
        }
        if (MaxY1 != 0F) {
          output.WriteRawTag(29);
          output.WriteFloat(MaxY1);
        }
        if (MinZ1 != 0F) {
          output.WriteRawTag(37);
          output.WriteFloat(MinZ1);
        }
        if (MaxZ1 != 0F) {
          output.WriteRawTag(45);
          output.WriteFloat(MaxZ1);
        }
      }

      [DebuggerNonUserCode]
      public int CalculateSize() {
        int size = 0;
        if (MinX1 != 0F) {
          // One tag byte plus four bytes of float; with all five fields non-zero the total is 25.
          size += 1 + 4;
        }
        if (MaxX1 != 0F) {
          size += 1 + 4;
        }
        if (MaxY1 != 0F) {
          size += 1 + 4;
        }
        if (MinZ1 != 0F) {
          size += 1 + 4;
        }
        if (MaxZ1 != 0F) {
          size += 1 + 4;
        }
        return size;
      }

      [DebuggerNonUserCode]
      public void MergeFrom(LOSTargetCalcsDataContract other) {
        if (other == null) {
          return;
        }
        // A zero in other leaves this field as it was, so MergeFrom cannot reset a value to 0;
        // assign the property directly for that.
        if (other.MinX1 != 0F) {
          MinX1 = other.MinX1;
        }
        if (other.MaxX1 != 0F) {
          MaxX1 = other.MaxX1;
        }
        if (other.MaxY1 != 0F) {
          MaxY1 = other.MaxY1;
        }
        if (other.MinZ1 != 0F) {
          MinZ1 = other.MinZ1;
        }
        if (other.MaxZ1 != 0F) {
          MaxZ1 = other.MaxZ1;
        }
      }

      [DebuggerNonUserCode]
      public void MergeFrom(pb::CodedInputStream input) {
        uint tag;
        // Loops until ReadTag returns 0 at the end of the input; a field that appears twice keeps
        // its last value.
        while ((tag = input.ReadTag()) != 0) {
          switch(tag) {
            default:
              // Unknown tags are skipped and not kept, and so is any bound sent with a different
              // wire type, since its tag then matches no case.
              input.SkipLastField();
              break;
            case 13: {
              MinX1 = input.ReadFloat();
              break;
            }
            case 21: {
              MaxX1 = input.ReadFloat();
              break;
            }
            case 29: {
              MaxY1 = input.ReadFloat();
              break;
            }
            case 37: {
              MinZ1 = input.ReadFloat();
              break;
            }
            case 45: {
              MaxZ1 = input.ReadFloat();
              break;
            }
          }
        }
      }
    }
}
