/*
 * Carries a record of fourteen protobuf fields: two strings, an int, four flags, a float and six
 * sub-messages of type NestedClass or FlattenedArray. The copy constructor clones each
 * sub-message. Equals, GetHashCode, WriteTo and CalculateSize walk the fields in field-number
 * order and treat an empty string, zero, false or a null sub-message as absent.
 * MergeFrom(CodedInputStream) decodes the tags that WriteTo produces, creating a sub-message the
 * first time its tag appears and merging into it after that. MergeFrom(other) overlays another
 * instance by the same rule, and CalculateSize must match WriteTo byte for byte.
 */
using Google.Protobuf;
using Google.Protobuf.Reflection;
using System;

namespace BattleTech.DataObjects {
	public sealed class WeaponDataContract : IMessage<WeaponDataContract>, IMessage, IEquatable<WeaponDataContract>, IDeepCloneable<WeaponDataContract> {

		/// <summary>
		/// Each field number fixes a wire tag below, computed as the number shifted left three bits
		/// plus a wire type. Renumbering a constant stops data already written from being read into
		/// the right field.
		/// </summary>
		public const int ThisUID1FieldNumber = 1;
		private string thisUID1_ = "";
		public const int StatCollection1FieldNumber = 2;
		/// <summary>
		/// Sub-message fields start null and stay null until assigned or read. For these fields
		/// null means absent, whereas strings and numbers count as absent when they hold their
		/// default value.
		/// </summary>
		private NestedClass statCollection1_;
		public const int RoundsSinceLastFire1FieldNumber = 3;
		private int roundsSinceLastFire1_;
		public const int IsEnabled1FieldNumber = 4;
		private bool isEnabled1_;
		public const int HasFired1FieldNumber = 5;
		private bool hasFired1_;
		public const int HasPreFired1FieldNumber = 6;
		private bool hasPreFired1_;
		public const int FiringComplete1FieldNumber = 7;
		private bool firingComplete1_;
		public const int MechComponentRef1FieldNumber = 8;
		private NestedClass mechComponentRef1_;
		public const int VehicleComponentRef1FieldNumber = 9;
		private NestedClass vehicleComponentRef1_;
		public const int TurretComponentRef1FieldNumber = 10;
		private NestedClass turretComponentRef1_;
		public const int GUID1FieldNumber = 11;
		private string gUID1_ = "";
		public const int AlphaStrikesRemaining1FieldNumber = 12;
		/// <summary>
		/// Written as a fixed four-byte value, and only when it differs from 0F.
		/// </summary>
		private float alphaStrikesRemaining1_;
		public const int CreatedEffectIDs1FieldNumber = 13;
		/// <summary>
		/// The only FlattenedArray field; it is handled like the NestedClass fields in every
		/// method.
		/// </summary>
		private FlattenedArray createdEffectIDs1_;
		public const int SerializedStatHistory1FieldNumber = 14;
		private NestedClass serializedStatHistory1_;

		private static readonly MessageParser<WeaponDataContract> _parser = new MessageParser<WeaponDataContract>(() => new WeaponDataContract());
		public static MessageParser<WeaponDataContract> Parser { get { return _parser; } }

		public static MessageDescriptor Descriptor {
			get { return DataObjectsReflection.Descriptor.MessageTypes[550]; }
		}

		MessageDescriptor IMessage.Descriptor {
			get { return Descriptor; }
		}

		public WeaponDataContract() {
		}

		/// <summary>
		/// Strings and scalars are assigned directly. Each non-null sub-message is set to the
		/// result of its Clone rather than to the source's reference, and null sub-messages stay
		/// null.
		/// </summary>
		public WeaponDataContract(WeaponDataContract other) : this() {
			thisUID1_ = other.thisUID1_;
			StatCollection1 = other.statCollection1_ != null ? other.StatCollection1.Clone() : null;
			roundsSinceLastFire1_ = other.roundsSinceLastFire1_;
			isEnabled1_ = other.isEnabled1_;
			hasFired1_ = other.hasFired1_;
			hasPreFired1_ = other.hasPreFired1_;
			firingComplete1_ = other.firingComplete1_;
			MechComponentRef1 = other.mechComponentRef1_ != null ? other.MechComponentRef1.Clone() : null;
			VehicleComponentRef1 = other.vehicleComponentRef1_ != null ? other.VehicleComponentRef1.Clone() : null;
			TurretComponentRef1 = other.turretComponentRef1_ != null ? other.TurretComponentRef1.Clone() : null;
			gUID1_ = other.gUID1_;
			alphaStrikesRemaining1_ = other.alphaStrikesRemaining1_;
			CreatedEffectIDs1 = other.createdEffectIDs1_ != null ? other.CreatedEffectIDs1.Clone() : null;
			SerializedStatHistory1 = other.serializedStatHistory1_ != null ? other.SerializedStatHistory1.Clone() : null;
		}

		public WeaponDataContract Clone() {
			return new WeaponDataContract(this);
		}

		public string ThisUID1 {
			get { return thisUID1_; }
			set {
				// Rejects null with an exception, so the Length checks in Equals, GetHashCode,
				// WriteTo and both MergeFrom overloads never see a null string.
				thisUID1_ = ProtoPreconditions.CheckNotNull(value, "value");
			}
		}

		/// <summary>
		/// Unlike the string setters, the sub-message setters accept null, which clears the field
		/// so that it is neither written, sized nor hashed.
		/// </summary>
		public NestedClass StatCollection1 {
			get { return statCollection1_; }
			set {
				statCollection1_ = value;
			}
		}

		public int RoundsSinceLastFire1 {
			get { return roundsSinceLastFire1_; }
			set {
				roundsSinceLastFire1_ = value;
			}
		}

		public bool IsEnabled1 {
			get { return isEnabled1_; }
			set {
				isEnabled1_ = value;
			}
		}

		public bool HasFired1 {
			get { return hasFired1_; }
			set {
				hasFired1_ = value;
			}
		}

		public bool HasPreFired1 {
			get { return hasPreFired1_; }
			set {
				hasPreFired1_ = value;
			}
		}

		public bool FiringComplete1 {
			get { return firingComplete1_; }
			set {
				firingComplete1_ = value;
			}
		}

		/// <summary>
		/// The three component references carry ObsoleteAttribute, so code outside this class that
		/// uses them gets compiler warnings, while serialization still handles them like every
		/// other sub-message.
		/// </summary>
		[global::System.ObsoleteAttribute]
		public NestedClass MechComponentRef1 {
			get { return mechComponentRef1_; }
			set {
				mechComponentRef1_ = value;
			}
		}

		[global::System.ObsoleteAttribute]
		public NestedClass VehicleComponentRef1 {
			get { return vehicleComponentRef1_; }
			set {
				vehicleComponentRef1_ = value;
			}
		}

		[global::System.ObsoleteAttribute]
		public NestedClass TurretComponentRef1 {
			get { return turretComponentRef1_; }
			set {
				turretComponentRef1_ = value;
			}
		}

		public string GUID1 {
			get { return gUID1_; }
			set {
				gUID1_ = ProtoPreconditions.CheckNotNull(value, "value");
			}
		}

		public float AlphaStrikesRemaining1 {
			get { return alphaStrikesRemaining1_; }
			set {
				alphaStrikesRemaining1_ = value;
			}
		}

		public FlattenedArray CreatedEffectIDs1 {
			get { return createdEffectIDs1_; }
			set {
				createdEffectIDs1_ = value;
			}
		}

		public NestedClass SerializedStatHistory1 {
			get { return serializedStatHistory1_; }
			set {
				serializedStatHistory1_ = value;
			}
		}

		public override bool Equals(object other) {
			return Equals(other as WeaponDataContract);
		}

		public bool Equals(WeaponDataContract other) {
			if (ReferenceEquals(other, null)) {
				return false;
			}
			if (ReferenceEquals(other, this)) {
				return true;
			}
			if (ThisUID1 != other.ThisUID1) return false;
			// object.Equals treats two nulls as equal and a null against a non-null as unequal,
			// and otherwise defers to the sub-message's own Equals.
			if (!object.Equals(StatCollection1, other.StatCollection1)) return false;
			if (RoundsSinceLastFire1 != other.RoundsSinceLastFire1) return false;
			if (IsEnabled1 != other.IsEnabled1) return false;
			if (HasFired1 != other.HasFired1) return false;
			if (HasPreFired1 != other.HasPreFired1) return false;
			if (FiringComplete1 != other.FiringComplete1) return false;
			if (!object.Equals(MechComponentRef1, other.MechComponentRef1)) return false;
			if (!object.Equals(VehicleComponentRef1, other.VehicleComponentRef1)) return false;
			if (!object.Equals(TurretComponentRef1, other.TurretComponentRef1)) return false;
			if (GUID1 != other.GUID1) return false;
			// Compares with the float != operator, so two instances that both hold NaN compare
			// unequal.
			if (AlphaStrikesRemaining1 != other.AlphaStrikesRemaining1) return false;
			if (!object.Equals(CreatedEffectIDs1, other.CreatedEffectIDs1)) return false;
			if (!object.Equals(SerializedStatHistory1, other.SerializedStatHistory1)) return false;
			return true;
		}

		public override int GetHashCode() {
			// Starts at 1 and XORs in the hash of each field that holds a non-default value, so
			// default fields leave the hash unchanged and equal instances hash alike. For example,
			// an instance with only IsEnabled1 true hashes to 1 ^ 1 = 0, and so does one with only
			// HasFired1 true.
			int hash = 1;
			if (ThisUID1.Length != 0) hash ^= ThisUID1.GetHashCode();
			if (statCollection1_ != null) hash ^= StatCollection1.GetHashCode();
			if (RoundsSinceLastFire1 != 0) hash ^= RoundsSinceLastFire1.GetHashCode();
			if (IsEnabled1 != false) hash ^= IsEnabled1.GetHashCode();
			if (HasFired1 != false) hash ^= HasFired1.GetHashCode();
			if (HasPreFired1 != false) hash ^= HasPreFired1.GetHashCode();
			if (FiringComplete1 != false) hash ^= FiringComplete1.GetHashCode();
			if (mechComponentRef1_ != null) hash ^= MechComponentRef1.GetHashCode();
			if (vehicleComponentRef1_ != null) hash ^= VehicleComponentRef1.GetHashCode();
			if (turretComponentRef1_ != null) hash ^= TurretComponentRef1.GetHashCode();
			if (GUID1.Length != 0) hash ^= GUID1.GetHashCode();
			if (AlphaStrikesRemaining1 != 0F) hash ^= AlphaStrikesRemaining1.GetHashCode();
			if (createdEffectIDs1_ != null) hash ^= CreatedEffectIDs1.GetHashCode();
			if (serializedStatHistory1_ != null) hash ^= SerializedStatHistory1.GetHashCode();
			return hash;
		}

		public override string ToString() {
			return JsonFormatter.ToDiagnosticString(this);
		}

		public void WriteTo(CodedOutputStream output) {
			if (ThisUID1.Length != 0) {
				// Tag 10 is field 1 length-delimited (1 << 3 | 2). Every tag in this method fits
				// in one byte because all field numbers are below 16.
				output.WriteRawTag(10);
				output.WriteString(ThisUID1);
			}
			if (statCollection1_ != null) {
				// WriteMessage writes the sub-message's length prefix and then its body, which is
				// why the parse side can hand the stream to ReadMessage.
				output.WriteRawTag(18);
				output.WriteMessage(StatCollection1);
			}
			if (RoundsSinceLastFire1 != 0) {
				// Tag 24 is field 3 as a varint. Under the protobuf encoding a negative int32
				// takes ten bytes, which ComputeInt32Size accounts for on the sizing side.
				output.WriteRawTag(24);
				output.WriteInt32(RoundsSinceLastFire1);
			}
			if (IsEnabled1 != false) {
				output.WriteRawTag(32);
				output.WriteBool(IsEnabled1);
			}
			if (HasFired1 != false) {
				output.WriteRawTag(40);
				output.WriteBool(HasFired1);
			}
			if (HasPreFired1 != false) {
				output.WriteRawTag(48);
				output.WriteBool(HasPreFired1);
			}
			if (FiringComplete1 != false) {
				output.WriteRawTag(56);
				output.WriteBool(FiringComplete1);
			}
			if (mechComponentRef1_ != null) {
				output.WriteRawTag(66);
				output.WriteMessage(MechComponentRef1);
			}
			if (vehicleComponentRef1_ != null) {
				output.WriteRawTag(74);
				output.WriteMessage(VehicleComponentRef1);
			}
			if (turretComponentRef1_ != null) {
				output.WriteRawTag(82);
				output.WriteMessage(TurretComponentRef1);
			}
			if (GUID1.Length != 0) {
				output.WriteRawTag(90);
				output.WriteString(GUID1);
			}
			if (AlphaStrikesRemaining1 != 0F) {
				// Tag 101 is field 12 with fixed 32-bit wire type (12 << 3 | 5), so exactly four
				// bytes follow the tag.
				output.WriteRawTag(101);
				output.WriteFloat(AlphaStrikesRemaining1);
			}
			if (createdEffectIDs1_ != null) {
				output.WriteRawTag(106);
				output.WriteMessage(CreatedEffectIDs1);
			}
			if (serializedStatHistory1_ != null) {
				output.WriteRawTag(114);
				output.WriteMessage(SerializedStatHistory1);
			}
		}

		/// <summary>
		/// Mirrors WriteTo field by field: each present field costs one tag byte plus its encoded
		/// body. For example, if ThisUID1 is a three-character ASCII string and nothing else is
		/// set, the total is 1 + (1 length byte + 3) = 5 bytes.
		/// </summary>
		public int CalculateSize() {
			int size = 0;
			if (ThisUID1.Length != 0) {
				size += 1 + CodedOutputStream.ComputeStringSize(ThisUID1);
			}
			if (statCollection1_ != null) {
				size += 1 + CodedOutputStream.ComputeMessageSize(StatCollection1);
			}
			if (RoundsSinceLastFire1 != 0) {
				size += 1 + CodedOutputStream.ComputeInt32Size(RoundsSinceLastFire1);
			}
			if (IsEnabled1 != false) {
				// One tag byte plus one varint byte holding true; a false flag is not written at
				// all.
				size += 1 + 1;
			}
			if (HasFired1 != false) {
				size += 1 + 1;
			}
			if (HasPreFired1 != false) {
				size += 1 + 1;
			}
			if (FiringComplete1 != false) {
				size += 1 + 1;
			}
			if (mechComponentRef1_ != null) {
				size += 1 + CodedOutputStream.ComputeMessageSize(MechComponentRef1);
			}
			if (vehicleComponentRef1_ != null) {
				size += 1 + CodedOutputStream.ComputeMessageSize(VehicleComponentRef1);
			}
			if (turretComponentRef1_ != null) {
				size += 1 + CodedOutputStream.ComputeMessageSize(TurretComponentRef1);
			}
			if (GUID1.Length != 0) {
				size += 1 + CodedOutputStream.ComputeStringSize(GUID1);
			}
			if (AlphaStrikesRemaining1 != 0F) {
				// One tag byte plus the fixed four bytes that WriteFloat emits.
				size += 1 + 4;
			}
			if (createdEffectIDs1_ != null) {
				size += 1 + CodedOutputStream.ComputeMessageSize(CreatedEffectIDs1);
			}
			if (serializedStatHistory1_ != null) {
				size += 1 + CodedOutputStream.ComputeMessageSize(SerializedStatHistory1);
			}
			return size;
		}

		public void MergeFrom(WeaponDataContract other) {
			if (other == null) {
				return;
			}
			// Only non-default values overwrite, so merging can never reset a field to empty, zero
			// or false. For example, merging a source whose RoundsSinceLastFire1 is 0 into a
			// target holding 3 leaves the target at 3.
			if (other.ThisUID1.Length != 0) {
				ThisUID1 = other.ThisUID1;
			}
			// Sub-messages are merged rather than replaced. If the target has none yet, an empty
			// one is created first, and then the source is merged into it through that type's
			// MergeFrom.
			if (other.statCollection1_ != null) {
				if (statCollection1_ == null) {
					statCollection1_ = new NestedClass();
				}
				StatCollection1.MergeFrom(other.StatCollection1);
			}
			if (other.RoundsSinceLastFire1 != 0) {
				RoundsSinceLastFire1 = other.RoundsSinceLastFire1;
			}
			if (other.IsEnabled1 != false) {
				IsEnabled1 = other.IsEnabled1;
			}
			if (other.HasFired1 != false) {
				HasFired1 = other.HasFired1;
			}
			if (other.HasPreFired1 != false) {
				HasPreFired1 = other.HasPreFired1;
			}
			if (other.FiringComplete1 != false) {
				FiringComplete1 = other.FiringComplete1;
			}
			if (other.mechComponentRef1_ != null) {
				if (mechComponentRef1_ == null) {
					mechComponentRef1_ = new NestedClass();
				}
				MechComponentRef1.MergeFrom(other.MechComponentRef1);
			}
			if (other.vehicleComponentRef1_ != null) {
				if (vehicleComponentRef1_ == null) {
					vehicleComponentRef1_ = new NestedClass();
				}
				VehicleComponentRef1.MergeFrom(other.VehicleComponentRef1);
			}
			if (other.turretComponentRef1_ != null) {
				if (turretComponentRef1_ == null) {
					turretComponentRef1_ = new NestedClass();
				}
				TurretComponentRef1.MergeFrom(other.TurretComponentRef1);
			}
			if (other.GUID1.Length != 0) {
				GUID1 = other.GUID1;
			}
			if (other.AlphaStrikesRemaining1 != 0F) {
				AlphaStrikesRemaining1 = other.AlphaStrikesRemaining1;
			}
			if (other.createdEffectIDs1_ != null) {
				if (createdEffectIDs1_ == null) {
					createdEffectIDs1_ = new FlattenedArray();
				}
				CreatedEffectIDs1.MergeFrom(other.CreatedEffectIDs1);
			}
			if (other.serializedStatHistory1_ != null) {
				if (serializedStatHistory1_ == null) {
					serializedStatHistory1_ = new NestedClass();
				}
				SerializedStatHistory1.MergeFrom(other.SerializedStatHistory1);
			}
		}

		public void MergeFrom(CodedInputStream input) {
			uint tag;
			// ReadTag returns 0 at end of input, which ends the loop. Unknown tags fall to default
			// and are skipped without being kept.
			while ((tag = input.ReadTag()) != 0) {
				switch(tag) {
					default:
						input.SkipLastField();
						break;
					case 10: {
						ThisUID1 = input.ReadString();
						break;
					}
					// A repeated tag for a sub-message merges into the existing instance instead
					// of replacing it, while a repeated scalar tag simply keeps the last value
					// read.
					case 18: {
						if (statCollection1_ == null) {
							statCollection1_ = new NestedClass();
						}
						input.ReadMessage(statCollection1_);
						break;
					}
					case 24: {
						RoundsSinceLastFire1 = input.ReadInt32();
						break;
					}
					case 32: {
						IsEnabled1 = input.ReadBool();
						break;
					}
					case 40: {
						HasFired1 = input.ReadBool();
						break;
					}
					case 48: {
						HasPreFired1 = input.ReadBool();
						break;
					}
					case 56: {
						FiringComplete1 = input.ReadBool();
						break;
					}
					case 66: {
						if (mechComponentRef1_ == null) {
							mechComponentRef1_ = new NestedClass();
						}
						input.ReadMessage(mechComponentRef1_);
						break;
					}
					case 74: {
						if (vehicleComponentRef1_ == null) {
							vehicleComponentRef1_ = new NestedClass();
						}
						input.ReadMessage(vehicleComponentRef1_);
						break;
					}
					case 82: {
						if (turretComponentRef1_ == null) {
							turretComponentRef1_ = new NestedClass();
						}
						input.ReadMessage(turretComponentRef1_);
						break;
					}
					case 90: {
						GUID1 = input.ReadString();
						break;
					}
					case 101: {
						// Tag 101 carries a fixed 32-bit value, so exactly four bytes are read
						// here.
						AlphaStrikesRemaining1 = input.ReadFloat();
						break;
					}
					case 106: {
						if (createdEffectIDs1_ == null) {
							createdEffectIDs1_ = new FlattenedArray();
						}
						input.ReadMessage(createdEffectIDs1_);
						break;
					}
					case 114: {
						if (serializedStatHistory1_ == null) {
							serializedStatHistory1_ = new NestedClass();
						}
						input.ReadMessage(serializedStatHistory1_);
						break;
					}
				}
			}
		}
	}
}
