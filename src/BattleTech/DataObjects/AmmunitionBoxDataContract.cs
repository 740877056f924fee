/*
 * Holds an ammunition box's state as a protobuf message with two strings, five NestedClass
 * sub-messages and one FlattenedArray, under field numbers 1 to 8. WriteTo and CalculateSize visit
 * the fields in the same order and apply the same skip tests (empty string, null sub-message), so
 * the computed size matches the bytes written. MergeFrom(CodedInputStream) reads tags until the
 * input ends and merges each value into the current instance. It creates a sub-message only when
 * one is missing. MergeFrom(other) applies the same rule to an in-memory message: values set in
 * the source overwrite or merge, and defaults leave the target untouched.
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
	  public sealed class AmmunitionBoxDataContract : pb::IMessage<AmmunitionBoxDataContract> {
    /// <summary>
    /// The factory lambda gives the parser an empty instance to fill, so parsing goes through the
    /// parameterless constructor and then the stream MergeFrom.
    /// </summary>
    private static readonly pb::MessageParser<AmmunitionBoxDataContract> _parser = new pb::MessageParser<AmmunitionBoxDataContract>(() => new AmmunitionBoxDataContract());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<AmmunitionBoxDataContract> Parser { get { return _parser; } }
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Returns whichever message type sits at position 547 in the shared DataObjectsReflection
      // descriptor list, so this index has to stay aligned with that list's order.
      get { return DataObjectsReflection.Descriptor.MessageTypes[547]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public AmmunitionBoxDataContract() {
    }

    /// <summary>
    /// Deep copy: strings are immutable and shared by reference, while each non-null sub-message is
    /// cloned so later edits to either copy do not leak into the other; null sub-messages stay
    /// null.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public AmmunitionBoxDataContract(AmmunitionBoxDataContract other) : this() {
      thisUID1_ = other.thisUID1_;
      StatCollection1 = other.statCollection1_ != null ? other.StatCollection1.Clone() : null;
      MechComponentRef1 = other.mechComponentRef1_ != null ? other.MechComponentRef1.Clone() : null;
      VehicleComponentRef1 = other.vehicleComponentRef1_ != null ? other.VehicleComponentRef1.Clone() : null;
      TurretComponentRef1 = other.turretComponentRef1_ != null ? other.TurretComponentRef1.Clone() : null;
      gUID1_ = other.gUID1_;
      CreatedEffectIDs1 = other.createdEffectIDs1_ != null ? other.CreatedEffectIDs1.Clone() : null;
      SerializedStatHistory1 = other.serializedStatHistory1_ != null ? other.SerializedStatHistory1.Clone() : null;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public AmmunitionBoxDataContract Clone() {
      return new AmmunitionBoxDataContract(this);
    }

    /// <summary>
    /// Tag byte on the wire is (1 &lt;&lt; 3) | 2 = 10, where wire type 2 means length-delimited.
    /// </summary>
    public const int ThisUID1FieldNumber = 1;
    /// <summary>
    /// Starts as "" and the setter rejects null through CheckNotNull, so the Length checks
    /// elsewhere never see a null string.
    /// </summary>
    private string thisUID1_ = "";
	    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string ThisUID1 {
      get { return thisUID1_; }
      set {
        thisUID1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    public const int StatCollection1FieldNumber = 2;
    /// <summary>
    /// Null means the field is absent; it is then left out of equality hashing, size, output and
    /// merge.
    /// </summary>
    private global::BattleTech.DataObjects.NestedClass statCollection1_;
	    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.NestedClass StatCollection1 {
      get { return statCollection1_; }
      set {
        statCollection1_ = value;
      }
    }

    /// <summary>
    /// Fields 3 to 5 carry the Obsolete attribute, yet they are still copied, compared, hashed,
    /// written and merged exactly like the other sub-message fields.
    /// </summary>
    public const int MechComponentRef1FieldNumber = 3;
    private global::BattleTech.DataObjects.NestedClass mechComponentRef1_;
	    [global::System.ObsoleteAttribute()]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.NestedClass MechComponentRef1 {
      get { return mechComponentRef1_; }
      set {
        mechComponentRef1_ = value;
      }
    }

    public const int VehicleComponentRef1FieldNumber = 4;
    private global::BattleTech.DataObjects.NestedClass vehicleComponentRef1_;
	    [global::System.ObsoleteAttribute()]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.NestedClass VehicleComponentRef1 {
      get { return vehicleComponentRef1_; }
      set {
        vehicleComponentRef1_ = value;
      }
    }

    public const int TurretComponentRef1FieldNumber = 5;
    private global::BattleTech.DataObjects.NestedClass turretComponentRef1_;
	    [global::System.ObsoleteAttribute()]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.NestedClass TurretComponentRef1 {
      get { return turretComponentRef1_; }
      set {
        turretComponentRef1_ = value;
      }
    }

    public const int GUID1FieldNumber = 6;
    private string gUID1_ = "";
	    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string GUID1 {
      get { return gUID1_; }
      set {
        gUID1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    public const int CreatedEffectIDs1FieldNumber = 7;
    private global::BattleTech.DataObjects.FlattenedArray createdEffectIDs1_;
	    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.FlattenedArray CreatedEffectIDs1 {
      get { return createdEffectIDs1_; }
      set {
        createdEffectIDs1_ = value;
      }
    }

    public const int SerializedStatHistory1FieldNumber = 8;
    private global::BattleTech.DataObjects.NestedClass serializedStatHistory1_;
	    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::BattleTech.DataObjects.NestedClass SerializedStatHistory1 {
      get { return serializedStatHistory1_; }
      set {
        serializedStatHistory1_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as AmmunitionBoxDataContract);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(AmmunitionBoxDataContract other) {
      // Null gives false and the same reference gives true; after that, each field is compared in
      // field order, and object.Equals treats two null sub-messages as equal.
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (ThisUID1 != other.ThisUID1) return false;
      if (!object.Equals(StatCollection1, other.StatCollection1)) return false;
      if (!object.Equals(MechComponentRef1, other.MechComponentRef1)) return false;
      if (!object.Equals(VehicleComponentRef1, other.VehicleComponentRef1)) return false;
      if (!object.Equals(TurretComponentRef1, other.TurretComponentRef1)) return false;
      if (GUID1 != other.GUID1) return false;
      if (!object.Equals(CreatedEffectIDs1, other.CreatedEffectIDs1)) return false;
      if (!object.Equals(SerializedStatHistory1, other.SerializedStatHistory1)) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      // XORs the hashes of the non-default fields into a seed of 1, so an instance with every
      // field at its default hashes to 1, which matches Equals treating such instances as equal.
      int hash = 1;
      if (ThisUID1.Length != 0) hash ^= ThisUID1.GetHashCode();
      if (statCollection1_ != null) hash ^= StatCollection1.GetHashCode();
      if (mechComponentRef1_ != null) hash ^= MechComponentRef1.GetHashCode();
      if (vehicleComponentRef1_ != null) hash ^= VehicleComponentRef1.GetHashCode();
      if (turretComponentRef1_ != null) hash ^= TurretComponentRef1.GetHashCode();
      if (GUID1.Length != 0) hash ^= GUID1.GetHashCode();
      if (createdEffectIDs1_ != null) hash ^= CreatedEffectIDs1.GetHashCode();
      if (serializedStatHistory1_ != null) hash ^= SerializedStatHistory1.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      // Renders the message as JSON for diagnostics, not for storage.
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // Empty strings are skipped, so "" and an unset value produce the same bytes and cannot be
      // told apart after a round trip.
      if (ThisUID1.Length != 0) {
        output.WriteRawTag(10);
        output.WriteString(ThisUID1);
      }
      if (statCollection1_ != null) {
        output.WriteRawTag(18);
        output.WriteMessage(StatCollection1);
      }
      if (mechComponentRef1_ != null) {
        // Tag 26 is (3 << 3) | 2; every tag in this method is below 128 and so fits in a single
        // varint byte.
        output.WriteRawTag(26);
        output.WriteMessage(MechComponentRef1);
      }
      if (vehicleComponentRef1_ != null) {
        output.WriteRawTag(34);
        output.WriteMessage(VehicleComponentRef1);
      }
      if (turretComponentRef1_ != null) {
        output.WriteRawTag(42);
        output.WriteMessage(TurretComponentRef1);
      }
      if (GUID1.Length != 0) {
        output.WriteRawTag(50);
        output.WriteString(GUID1);
      }
      if (createdEffectIDs1_ != null) {
        output.WriteRawTag(58);
        output.WriteMessage(CreatedEffectIDs1);
      }
      if (serializedStatHistory1_ != null) {
        output.WriteRawTag(66);
        output.WriteMessage(SerializedStatHistory1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      // Each present field costs one tag byte plus its encoded body, and ComputeStringSize
      // includes the length prefix; for ThisUID1 = "abc" that is 1 + (1 + 3) = 5 bytes.
      if (ThisUID1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(ThisUID1);
      }
      if (statCollection1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(StatCollection1);
      }
      if (mechComponentRef1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(MechComponentRef1);
      }
      if (vehicleComponentRef1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(VehicleComponentRef1);
      }
      if (turretComponentRef1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(TurretComponentRef1);
      }
      if (GUID1.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(GUID1);
      }
      if (createdEffectIDs1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(CreatedEffectIDs1);
      }
      if (serializedStatHistory1_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(SerializedStatHistory1);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(AmmunitionBoxDataContract other) {
      if (ReferenceEquals(other, null)) {
        return;
      }
      // A string is copied only when the source's value is non-empty, so merging can never clear a
      // value the target already holds.
      if (other.ThisUID1.Length != 0) {
        ThisUID1 = other.ThisUID1;
      }
      if (other.statCollection1_ != null) {
        // An empty target sub-message is created first so the source merges in field by field
        // instead of replacing the whole object.
        if (statCollection1_ == null) {
          statCollection1_ = new global::BattleTech.DataObjects.NestedClass();
        }
        StatCollection1.MergeFrom(other.StatCollection1);
      }
      if (other.mechComponentRef1_ != null) {
        if (mechComponentRef1_ == null) {
          mechComponentRef1_ = new global::BattleTech.DataObjects.NestedClass();
        }
        MechComponentRef1.MergeFrom(other.MechComponentRef1);
      }
      if (other.vehicleComponentRef1_ != null) {
        if (vehicleComponentRef1_ == null) {
          vehicleComponentRef1_ = new global::BattleTech.DataObjects.NestedClass();
        }
        VehicleComponentRef1.MergeFrom(other.VehicleComponentRef1);
      }
      if (other.turretComponentRef1_ != null) {
        if (turretComponentRef1_ == null) {
          turretComponentRef1_ = new global::BattleTech.DataObjects.NestedClass();
        }
        TurretComponentRef1.MergeFrom(other.TurretComponentRef1);
      }
      if (other.GUID1.Length != 0) {
        GUID1 = other.GUID1;
      }
      if (other.createdEffectIDs1_ != null) {
        if (createdEffectIDs1_ == null) {
          createdEffectIDs1_ = new global::BattleTech.DataObjects.FlattenedArray();
        }
        CreatedEffectIDs1.MergeFrom(other.CreatedEffectIDs1);
      }
      if (other.serializedStatHistory1_ != null) {
        if (serializedStatHistory1_ == null) {
          serializedStatHistory1_ = new global::BattleTech.DataObjects.NestedClass();
        }
        SerializedStatHistory1.MergeFrom(other.SerializedStatHistory1);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // ReadTag returns 0 at the end of input, which ends the loop; a message is read by repeating
      // tag-and-value pairs in any order.
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          // Tags this type does not know are skipped and not kept, so re-serializing the instance
          // drops them.
          default:
            input.SkipLastField();
            break;
          case 10: {
            // When the same string tag appears more than once, the last value read wins.
            ThisUID1 = input.ReadString();
            break;
          }
          case 18: {
            // An existing sub-message is reused, so repeated occurrences of tag 18 merge into one
            // instance instead of replacing it.
            if (statCollection1_ == null) {
              statCollection1_ = new global::BattleTech.DataObjects.NestedClass();
            }
            input.ReadMessage(statCollection1_);
            break;
          }
          case 26: {
            if (mechComponentRef1_ == null) {
              mechComponentRef1_ = new global::BattleTech.DataObjects.NestedClass();
            }
            input.ReadMessage(mechComponentRef1_);
            break;
          }
          case 34: {
            if (vehicleComponentRef1_ == null) {
              vehicleComponentRef1_ = new global::BattleTech.DataObjects.NestedClass();
            }
            input.ReadMessage(vehicleComponentRef1_);
            break;
          }
          case 42: {
            if (turretComponentRef1_ == null) {
              turretComponentRef1_ = new global::BattleTech.DataObjects.NestedClass();
            }
            input.ReadMessage(turretComponentRef1_);
            break;
          }
          case 50: {
            GUID1 = input.ReadString();
            break;
          }
          case 58: {
            if (createdEffectIDs1_ == null) {
              createdEffectIDs1_ = new global::BattleTech.DataObjects.FlattenedArray();
            }
            input.ReadMessage(createdEffectIDs1_);
            break;
          }
          case 66: {
            if (serializedStatHistory1_ == null) {
              serializedStatHistory1_ = new global::BattleTech.DataObjects.NestedClass();
            }
            input.ReadMessage(serializedStatHistory1_);
            break;
          }
        }
      }
    }

  }
}
