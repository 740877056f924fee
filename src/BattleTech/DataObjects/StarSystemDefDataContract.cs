/*
 * Holds one star-system record as a Google.Protobuf message with 23 fields, and converts it to and
 * from the protobuf binary wire format. Values live in private backing fields behind plain
 * properties. Copying, equality, hashing, sizing, writing and both merge paths all walk those same
 * fields in field-number order. CalculateSize and WriteTo must agree byte for byte, because the
 * library writes a nested message's length prefix from its computed size before the body. Reading
 * goes through the static Parser, which builds an empty instance and fills it with the stream
 * MergeFrom, so absent fields keep their defaults: null for nested messages, zero, false or the
 * empty string.
 */
using Google.Protobuf;
using Google.Protobuf.Collections;
using Google.Protobuf.Reflection;
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;

namespace BattleTech.DataObjects {

	/// <summary>
	/// Implements pb::IMessage of itself so the library can parse, write and merge it. The class is
	/// sealed, so every field that the serialization methods must handle is declared here.
	/// </summary>
	public sealed class StarSystemDefDataContract : pb::IMessage<StarSystemDefDataContract>
	    {
		/// <summary>
		/// Each FieldNumber constant is the field's number on the wire. The methods below do not
		/// read these constants; they hard-code tags of the form (number &lt;&lt; 3) | wire type,
		/// here 1 &lt;&lt; 3 | 2 = 10, so changing a constant alone does not change the bytes
		/// written or read.
		/// </summary>
		public const int Description1FieldNumber = 1;
		/// <summary>
		/// Null means absent. WriteTo, CalculateSize, GetHashCode and the copy constructor all skip
		/// a null nested message, and both MergeFrom overloads create it on demand.
		/// </summary>
		private global::BattleTech.DataObjects.NestedClass description1_;
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public global::BattleTech.DataObjects.NestedClass Description1 {
			get { return description1_; }
			// Accepts null with no check, which marks the field absent again; OwnerID1's setter is
			// the only one that rejects null.
			set {
				description1_ = value;
			}
		}

		public const int Position1FieldNumber = 2;
		private global::BattleTech.DataObjects.NestedClass position1_;
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public global::BattleTech.DataObjects.NestedClass Position1 {
			get { return position1_; }
			set {
				position1_ = value;
			}
		}

		public const int Tags1FieldNumber = 3;
		private global::BattleTech.DataObjects.NestedClass tags1_;
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public global::BattleTech.DataObjects.NestedClass Tags1 {
			get { return tags1_; }
			set {
				tags1_ = value;
			}
		}

		/// <summary>
		/// Scalars have no absent state: false here, and zero for the ints below, counts as unset.
		/// Such values are neither written nor hashed, and MergeFrom(other) cannot use them to
		/// clear a value.
		/// </summary>
		public const int FuelingStation1FieldNumber = 4;
		private bool fuelingStation1_;
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public bool FuelingStation1 {
			get { return fuelingStation1_; }
			set {
				fuelingStation1_ = value;
			}
		}

		/// <summary>
		/// Written as a signed varint. Negative values are legal but take ten bytes on the wire, as
		/// ComputeInt32Size reports.
		/// </summary>
		public const int JumpDistance1FieldNumber = 5;
		private int jumpDistance1_;
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public int JumpDistance1 {
			get { return jumpDistance1_; }
			set {
				jumpDistance1_ = value;
			}
		}

		public const int Owner1FieldNumber = 6;
		private global::BattleTech.DataObjects.EnumMember owner1_;
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public global::BattleTech.DataObjects.EnumMember Owner1 {
			get { return owner1_; }
			set {
				owner1_ = value;
			}
		}

		/// <summary>
		/// Like every nested-message field here, this one is merged into rather than replaced by
		/// both MergeFrom overloads. Fields 22 and 23 have the same type but are separate fields
		/// with their own tags.
		/// </summary>
		public const int ContractEmployers1FieldNumber = 7;
		private global::BattleTech.DataObjects.FlattenedArray contractEmployers1_;
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public global::BattleTech.DataObjects.FlattenedArray ContractEmployers1 {
			get { return contractEmployers1_; }
			set {
				contractEmployers1_ = value;
			}
		}

		public const int ContractTargets1FieldNumber = 8;
		private global::BattleTech.DataObjects.FlattenedArray contractTargets1_;
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public global::BattleTech.DataObjects.FlattenedArray ContractTargets1 {
			get { return contractTargets1_; }
			set {
				contractTargets1_ = value;
			}
		}

		public const int ShopRefreshRate1FieldNumber = 9;
		private int shopRefreshRate1_;
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public int ShopRefreshRate1 {
			get { return shopRefreshRate1_; }
			set {
				shopRefreshRate1_ = value;
			}
		}

		public const int ShopMaxInventory1FieldNumber = 10;
		private int shopMaxInventory1_;
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public int ShopMaxInventory1 {
			get { return shopMaxInventory1_; }
			set {
				shopMaxInventory1_ = value;
			}
		}

		public const int ShopMaxSpecials1FieldNumber = 11;
		private int shopMaxSpecials1_;
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public int ShopMaxSpecials1 {
			get { return shopMaxSpecials1_; }
			set {
				shopMaxSpecials1_ = value;
			}
		}

		public const int SystemInfluence1FieldNumber = 12;
		private global::BattleTech.DataObjects.FlattenedArray systemInfluence1_;
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public global::BattleTech.DataObjects.FlattenedArray SystemInfluence1 {
			get { return systemInfluence1_; }
			set {
				systemInfluence1_ = value;
			}
		}

		/// <summary>
		/// The Obsolete attribute only marks the property. Difficulty1 is still copied, compared,
		/// hashed, sized, written and read like the other int fields.
		/// </summary>
		public const int Difficulty1FieldNumber = 13;
		private int difficulty1_;
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		[global::System.ObsoleteAttribute()]
		public int Difficulty1 {
			get { return difficulty1_; }
			set {
				difficulty1_ = value;
			}
		}

		public const int TravelRequirements1FieldNumber = 14;
		private global::BattleTech.DataObjects.FlattenedArray travelRequirements1_;
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public global::BattleTech.DataObjects.FlattenedArray TravelRequirements1 {
			get { return travelRequirements1_; }
			set {
				travelRequirements1_ = value;
			}
		}

		/// <summary>
		/// As with Difficulty1, the Obsolete attribute changes nothing in the code below. Fields
		/// 15, 17 and 18 still round-trip through every method.
		/// </summary>
		public const int ExclusionTags1FieldNumber = 15;
		private global::BattleTech.DataObjects.NestedClass exclusionTags1_;
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		[global::System.ObsoleteAttribute()]
		public global::BattleTech.DataObjects.NestedClass ExclusionTags1 {
			get { return exclusionTags1_; }
			set {
				exclusionTags1_ = value;
			}
		}

		public const int SupportedBiomes1FieldNumber = 16;
		private global::BattleTech.DataObjects.FlattenedArray supportedBiomes1_;
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public global::BattleTech.DataObjects.FlattenedArray SupportedBiomes1 {
			get { return supportedBiomes1_; }
			set {
				supportedBiomes1_ = value;
			}
		}

		public const int MapInclusionTags1FieldNumber = 17;
		private global::BattleTech.DataObjects.NestedClass mapInclusionTags1_;
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		[global::System.ObsoleteAttribute()]
		public global::BattleTech.DataObjects.NestedClass MapInclusionTags1 {
			get { return mapInclusionTags1_; }
			set {
				mapInclusionTags1_ = value;
			}
		}

		public const int MapExclusionTags1FieldNumber = 18;
		private global::BattleTech.DataObjects.NestedClass mapExclusionTags1_;
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		[global::System.ObsoleteAttribute()]
		public global::BattleTech.DataObjects.NestedClass MapExclusionTags1 {
			get { return mapExclusionTags1_; }
			set {
				mapExclusionTags1_ = value;
			}
		}

		public const int MapRequiredTags1FieldNumber = 19;
		private global::BattleTech.DataObjects.NestedClass mapRequiredTags1_;
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public global::BattleTech.DataObjects.NestedClass MapRequiredTags1 {
			get { return mapRequiredTags1_; }
			set {
				mapRequiredTags1_ = value;
			}
		}

		public const int MapExcludedTags1FieldNumber = 20;
		private global::BattleTech.DataObjects.NestedClass mapExcludedTags1_;
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public global::BattleTech.DataObjects.NestedClass MapExcludedTags1 {
			get { return mapExcludedTags1_; }
			set {
				mapExcludedTags1_ = value;
			}
		}

		public const int OwnerID1FieldNumber = 21;
		/// <summary>
		/// Starts as the empty string, and the setter rejects null, so the Length checks in
		/// GetHashCode, WriteTo, CalculateSize and MergeFrom never see null.
		/// </summary>
		private string ownerID1_ = "";
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public string OwnerID1 {
			get { return ownerID1_; }
			set {
				// ProtoPreconditions.CheckNotNull throws ArgumentNullException on null and
				// otherwise returns the value, so a failed set leaves the old string in place.
				ownerID1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
			}
		}

		public const int ContractEmployerIDs1FieldNumber = 22;
		private global::BattleTech.DataObjects.FlattenedArray contractEmployerIDs1_;
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public global::BattleTech.DataObjects.FlattenedArray ContractEmployerIDs1 {
			get { return contractEmployerIDs1_; }
			set {
				contractEmployerIDs1_ = value;
			}
		}

		public const int ContractTargetIDs1FieldNumber = 23;
		private global::BattleTech.DataObjects.FlattenedArray contractTargetIDs1_;
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public global::BattleTech.DataObjects.FlattenedArray ContractTargetIDs1 {
			get { return contractTargetIDs1_; }
			set {
				contractTargetIDs1_ = value;
			}
		}

		/// <summary>
		/// One parser is shared by the type. Its factory gives each parse a fresh empty instance,
		/// which the stream MergeFrom then fills.
		/// </summary>
		private static readonly pb::MessageParser<StarSystemDefDataContract> _parser = new pb::MessageParser<StarSystemDefDataContract>(() => new StarSystemDefDataContract());
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public static pb::MessageParser<StarSystemDefDataContract> Parser { get { return _parser; } }

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public static pbr::MessageDescriptor Descriptor {
			// Looks up the descriptor by position 405 in the file-level reflection data, so that
			// list must keep this message at that index. ToString's JSON formatter describes the
			// message through this descriptor.
			get { return global::BattleTech.DataObjects.DataObjectsReflection.Descriptor.MessageTypes[405]; }
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		pbr::MessageDescriptor pb::IMessage.Descriptor {
			get { return Descriptor; }
		}

		/// <summary>
		/// Leaves every field at its default: null nested messages, zero, false and the empty
		/// OwnerID1.
		/// </summary>
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public StarSystemDefDataContract() {
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public StarSystemDefDataContract(StarSystemDefDataContract other) : this() {
			// Nested messages are cloned rather than shared, so edits to the copy's nested values
			// do not reach other, and null stays null. Each line tests the backing field but
			// clones through the property, which returns the same reference.
			Description1 = other.description1_ != null ? other.Description1.Clone() : null;
			Position1 = other.position1_ != null ? other.Position1.Clone() : null;
			Tags1 = other.tags1_ != null ? other.Tags1.Clone() : null;
			// Value-type fields are copied straight into the backing fields; their setters have no
			// checks to run anyway.
			fuelingStation1_ = other.fuelingStation1_;
			jumpDistance1_ = other.jumpDistance1_;
			Owner1 = other.owner1_ != null ? other.Owner1.Clone() : null;
			ContractEmployers1 = other.contractEmployers1_ != null ? other.ContractEmployers1.Clone() : null;
			ContractTargets1 = other.contractTargets1_ != null ? other.ContractTargets1.Clone() : null;
			shopRefreshRate1_ = other.shopRefreshRate1_;
			shopMaxInventory1_ = other.shopMaxInventory1_;
			shopMaxSpecials1_ = other.shopMaxSpecials1_;
			SystemInfluence1 = other.systemInfluence1_ != null ? other.SystemInfluence1.Clone() : null;
			difficulty1_ = other.difficulty1_;
			TravelRequirements1 = other.travelRequirements1_ != null ? other.TravelRequirements1.Clone() : null;
			ExclusionTags1 = other.exclusionTags1_ != null ? other.ExclusionTags1.Clone() : null;
			SupportedBiomes1 = other.supportedBiomes1_ != null ? other.SupportedBiomes1.Clone() : null;
			MapInclusionTags1 = other.mapInclusionTags1_ != null ? other.MapInclusionTags1.Clone() : null;
			MapExclusionTags1 = other.mapExclusionTags1_ != null ? other.MapExclusionTags1.Clone() : null;
			MapRequiredTags1 = other.mapRequiredTags1_ != null ? other.MapRequiredTags1.Clone() : null;
			MapExcludedTags1 = other.mapExcludedTags1_ != null ? other.MapExcludedTags1.Clone() : null;
			// .NET strings are immutable, so sharing the reference is enough. The setter's null
			// check is skipped because other's field already holds a non-null string by the same
			// invariant.
			ownerID1_ = other.ownerID1_;
			ContractEmployerIDs1 = other.contractEmployerIDs1_ != null ? other.ContractEmployerIDs1.Clone() : null;
			ContractTargetIDs1 = other.contractTargetIDs1_ != null ? other.ContractTargetIDs1.Clone() : null;
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public StarSystemDefDataContract Clone() {
			// Delegates to the copy constructor, so nested messages come back as clones and not as
			// shared references.
			return new StarSystemDefDataContract(this);
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public override bool Equals(object other) {
			// The as-cast turns null, or any object of another type, into null, which the typed
			// overload reports as unequal.
			return Equals(other as StarSystemDefDataContract);
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public bool Equals(StarSystemDefDataContract other) {
			// Null is never equal. The same reference is equal without comparing any fields.
			if (ReferenceEquals(other, null)) {
				return false;
			}
			if (ReferenceEquals(other, this)) {
				return true;
			}
			// object.Equals treats two nulls as equal and one null as unequal, and otherwise calls
			// the nested type's own Equals. An absent nested message therefore differs from one
			// that is present but empty, as it also does on the wire.
			if (!object.Equals(Description1, other.Description1)) return false;
			if (!object.Equals(Position1, other.Position1)) return false;
			if (!object.Equals(Tags1, other.Tags1)) return false;
			// Scalars compare by value, so an unset field and one set to zero or false are equal.
			if (FuelingStation1 != other.FuelingStation1) return false;
			if (JumpDistance1 != other.JumpDistance1) return false;
			if (!object.Equals(Owner1, other.Owner1)) return false;
			if (!object.Equals(ContractEmployers1, other.ContractEmployers1)) return false;
			if (!object.Equals(ContractTargets1, other.ContractTargets1)) return false;
			if (ShopRefreshRate1 != other.ShopRefreshRate1) return false;
			if (ShopMaxInventory1 != other.ShopMaxInventory1) return false;
			if (ShopMaxSpecials1 != other.ShopMaxSpecials1) return false;
			if (!object.Equals(SystemInfluence1, other.SystemInfluence1)) return false;
			if (Difficulty1 != other.Difficulty1) return false;
			if (!object.Equals(TravelRequirements1, other.TravelRequirements1)) return false;
			if (!object.Equals(ExclusionTags1, other.ExclusionTags1)) return false;
			if (!object.Equals(SupportedBiomes1, other.SupportedBiomes1)) return false;
			if (!object.Equals(MapInclusionTags1, other.MapInclusionTags1)) return false;
			if (!object.Equals(MapExclusionTags1, other.MapExclusionTags1)) return false;
			if (!object.Equals(MapRequiredTags1, other.MapRequiredTags1)) return false;
			if (!object.Equals(MapExcludedTags1, other.MapExcludedTags1)) return false;
			// String inequality compares contents ordinally, not references.
			if (OwnerID1 != other.OwnerID1) return false;
			if (!object.Equals(ContractEmployerIDs1, other.ContractEmployerIDs1)) return false;
			if (!object.Equals(ContractTargetIDs1, other.ContractTargetIDs1)) return false;
			return true;
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public override int GetHashCode() {
			// Starts at 1 and XORs in the hash of each set field. Unset fields add nothing, which
			// keeps the hash consistent with Equals. Example: with only JumpDistance1 = 5 set, the
			// hash is 1 ^ 5 = 4; with only FuelingStation1 true, it is 1 ^ 1 = 0; an empty message
			// stays at 1.
			int hash = 1;
			if (description1_ != null) hash ^= Description1.GetHashCode();
			if (position1_ != null) hash ^= Position1.GetHashCode();
			if (tags1_ != null) hash ^= Tags1.GetHashCode();
			if (FuelingStation1 != false) hash ^= FuelingStation1.GetHashCode();
			if (JumpDistance1 != 0) hash ^= JumpDistance1.GetHashCode();
			if (owner1_ != null) hash ^= Owner1.GetHashCode();
			if (contractEmployers1_ != null) hash ^= ContractEmployers1.GetHashCode();
			if (contractTargets1_ != null) hash ^= ContractTargets1.GetHashCode();
			if (ShopRefreshRate1 != 0) hash ^= ShopRefreshRate1.GetHashCode();
			if (ShopMaxInventory1 != 0) hash ^= ShopMaxInventory1.GetHashCode();
			if (ShopMaxSpecials1 != 0) hash ^= ShopMaxSpecials1.GetHashCode();
			if (systemInfluence1_ != null) hash ^= SystemInfluence1.GetHashCode();
			if (Difficulty1 != 0) hash ^= Difficulty1.GetHashCode();
			if (travelRequirements1_ != null) hash ^= TravelRequirements1.GetHashCode();
			if (exclusionTags1_ != null) hash ^= ExclusionTags1.GetHashCode();
			if (supportedBiomes1_ != null) hash ^= SupportedBiomes1.GetHashCode();
			if (mapInclusionTags1_ != null) hash ^= MapInclusionTags1.GetHashCode();
			if (mapExclusionTags1_ != null) hash ^= MapExclusionTags1.GetHashCode();
			if (mapRequiredTags1_ != null) hash ^= MapRequiredTags1.GetHashCode();
			if (mapExcludedTags1_ != null) hash ^= MapExcludedTags1.GetHashCode();
			if (OwnerID1.Length != 0) hash ^= OwnerID1.GetHashCode();
			if (contractEmployerIDs1_ != null) hash ^= ContractEmployerIDs1.GetHashCode();
			if (contractTargetIDs1_ != null) hash ^= ContractTargetIDs1.GetHashCode();
			return hash;
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public override string ToString() {
			// Renders the message as JSON through the library's diagnostic formatter for logs and
			// debugging; this is not the wire format.
			return pb::JsonFormatter.ToDiagnosticString(this);
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public void WriteTo(pb::CodedOutputStream output) {
			// Fields are written in field-number order, and only when set. Each tag written here
			// must match a case label in the stream MergeFrom, or the field is skipped when read
			// back.
			if (description1_ != null) {
				// 10 is field 1 with wire type 2, length-delimited: 1 << 3 | 2. WriteMessage then
				// writes the nested size as a varint, followed by the nested bytes.
				output.WriteRawTag(10);
				output.WriteMessage(Description1);
			}
			if (position1_ != null) {
				output.WriteRawTag(18);
				output.WriteMessage(Position1);
			}
			if (tags1_ != null) {
				output.WriteRawTag(26);
				output.WriteMessage(Tags1);
			}
			if (FuelingStation1 != false) {
				// 32 is field 4 with wire type 0, varint: 4 << 3 | 0. A true bool is the single
				// byte 1.
				output.WriteRawTag(32);
				output.WriteBool(FuelingStation1);
			}
			if (JumpDistance1 != 0) {
				// 40 = 5 << 3 | 0, a varint field like the other ints.
				output.WriteRawTag(40);
				output.WriteInt32(JumpDistance1);
			}
			if (owner1_ != null) {
				output.WriteRawTag(50);
				output.WriteMessage(Owner1);
			}
			if (contractEmployers1_ != null) {
				output.WriteRawTag(58);
				output.WriteMessage(ContractEmployers1);
			}
			if (contractTargets1_ != null) {
				output.WriteRawTag(66);
				output.WriteMessage(ContractTargets1);
			}
			if (ShopRefreshRate1 != 0) {
				output.WriteRawTag(72);
				output.WriteInt32(ShopRefreshRate1);
			}
			if (ShopMaxInventory1 != 0) {
				output.WriteRawTag(80);
				output.WriteInt32(ShopMaxInventory1);
			}
			if (ShopMaxSpecials1 != 0) {
				output.WriteRawTag(88);
				output.WriteInt32(ShopMaxSpecials1);
			}
			if (systemInfluence1_ != null) {
				output.WriteRawTag(98);
				output.WriteMessage(SystemInfluence1);
			}
			if (Difficulty1 != 0) {
				output.WriteRawTag(104);
				output.WriteInt32(Difficulty1);
			}
			if (travelRequirements1_ != null) {
				output.WriteRawTag(114);
				output.WriteMessage(TravelRequirements1);
			}
			if (exclusionTags1_ != null) {
				// 122 = 15 << 3 | 2. This is the last tag that fits in one varint byte, since 127
				// is the largest single-byte varint.
				output.WriteRawTag(122);
				output.WriteMessage(ExclusionTags1);
			}
			if (supportedBiomes1_ != null) {
				// From field 16 on, a tag needs two varint bytes. 16 << 3 | 2 = 130 is written as
				// 130 (the low seven bits, 2, with the continuation bit set) and then 1 (130 >>
				// 7).
				output.WriteRawTag(130, 1);
				output.WriteMessage(SupportedBiomes1);
			}
			if (mapInclusionTags1_ != null) {
				output.WriteRawTag(138, 1);
				output.WriteMessage(MapInclusionTags1);
			}
			if (mapExclusionTags1_ != null) {
				output.WriteRawTag(146, 1);
				output.WriteMessage(MapExclusionTags1);
			}
			if (mapRequiredTags1_ != null) {
				output.WriteRawTag(154, 1);
				output.WriteMessage(MapRequiredTags1);
			}
			if (mapExcludedTags1_ != null) {
				output.WriteRawTag(162, 1);
				output.WriteMessage(MapExcludedTags1);
			}
			if (OwnerID1.Length != 0) {
				// 170 = 21 << 3 | 2; a string is length-delimited like a message. Because the
				// empty default is skipped, an explicitly empty OwnerID1 and an untouched one look
				// the same on the wire.
				output.WriteRawTag(170, 1);
				output.WriteString(OwnerID1);
			}
			if (contractEmployerIDs1_ != null) {
				output.WriteRawTag(178, 1);
				output.WriteMessage(ContractEmployerIDs1);
			}
			if (contractTargetIDs1_ != null) {
				output.WriteRawTag(186, 1);
				output.WriteMessage(ContractTargetIDs1);
			}
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public int CalculateSize() {
			// Must count exactly the bytes WriteTo emits, because the library uses this result for
			// length prefixes and buffer sizes. A field added to either method has to be added to
			// the other.
			int size = 0;
			if (description1_ != null) {
				// The 1 is the one-byte tag. ComputeMessageSize already includes the nested
				// message's length prefix.
				size += 1 + pb::CodedOutputStream.ComputeMessageSize(Description1);
			}
			if (position1_ != null) {
				size += 1 + pb::CodedOutputStream.ComputeMessageSize(Position1);
			}
			if (tags1_ != null) {
				size += 1 + pb::CodedOutputStream.ComputeMessageSize(Tags1);
			}
			if (FuelingStation1 != false) {
				// One tag byte plus the one varint byte that holds true.
				size += 1 + 1;
			}
			if (JumpDistance1 != 0) {
				// Example: JumpDistance1 = 300 encodes as the two varint bytes 0xAC 0x02, so this
				// adds 1 + 2 = 3. A negative value adds 1 + 10.
				size += 1 + pb::CodedOutputStream.ComputeInt32Size(JumpDistance1);
			}
			if (owner1_ != null) {
				size += 1 + pb::CodedOutputStream.ComputeMessageSize(Owner1);
			}
			if (contractEmployers1_ != null) {
				size += 1 + pb::CodedOutputStream.ComputeMessageSize(ContractEmployers1);
			}
			if (contractTargets1_ != null) {
				size += 1 + pb::CodedOutputStream.ComputeMessageSize(ContractTargets1);
			}
			if (ShopRefreshRate1 != 0) {
				size += 1 + pb::CodedOutputStream.ComputeInt32Size(ShopRefreshRate1);
			}
			if (ShopMaxInventory1 != 0) {
				size += 1 + pb::CodedOutputStream.ComputeInt32Size(ShopMaxInventory1);
			}
			if (ShopMaxSpecials1 != 0) {
				size += 1 + pb::CodedOutputStream.ComputeInt32Size(ShopMaxSpecials1);
			}
			if (systemInfluence1_ != null) {
				size += 1 + pb::CodedOutputStream.ComputeMessageSize(SystemInfluence1);
			}
			if (Difficulty1 != 0) {
				size += 1 + pb::CodedOutputStream.ComputeInt32Size(Difficulty1);
			}
			if (travelRequirements1_ != null) {
				size += 1 + pb::CodedOutputStream.ComputeMessageSize(TravelRequirements1);
			}
			if (exclusionTags1_ != null) {
				size += 1 + pb::CodedOutputStream.ComputeMessageSize(ExclusionTags1);
			}
			if (supportedBiomes1_ != null) {
				// Adds 2 here, not 1, because tags from field 16 on take two bytes, as in WriteTo.
				size += 2 + pb::CodedOutputStream.ComputeMessageSize(SupportedBiomes1);
			}
			if (mapInclusionTags1_ != null) {
				size += 2 + pb::CodedOutputStream.ComputeMessageSize(MapInclusionTags1);
			}
			if (mapExclusionTags1_ != null) {
				size += 2 + pb::CodedOutputStream.ComputeMessageSize(MapExclusionTags1);
			}
			if (mapRequiredTags1_ != null) {
				size += 2 + pb::CodedOutputStream.ComputeMessageSize(MapRequiredTags1);
			}
			if (mapExcludedTags1_ != null) {
				size += 2 + pb::CodedOutputStream.ComputeMessageSize(MapExcludedTags1);
			}
			if (OwnerID1.Length != 0) {
				// ComputeStringSize counts the UTF-8 byte length plus its varint length prefix,
				// not the char count.
				size += 2 + pb::CodedOutputStream.ComputeStringSize(OwnerID1);
			}
			if (contractEmployerIDs1_ != null) {
				size += 2 + pb::CodedOutputStream.ComputeMessageSize(ContractEmployerIDs1);
			}
			if (contractTargetIDs1_ != null) {
				size += 2 + pb::CodedOutputStream.ComputeMessageSize(ContractTargetIDs1);
			}
			return size;
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public void MergeFrom(StarSystemDefDataContract other) {
			// A null source is a no-op rather than an error.
			if (other == null) {
				return;
			}
			if (other.description1_ != null) {
				// A missing nested message is first created empty, so that the merge fills it in
				// place. An existing one is merged into rather than replaced, and other's instance
				// is never shared.
				if (description1_ == null) {
					description1_ = new global::BattleTech.DataObjects.NestedClass();
				}
				Description1.MergeFrom(other.Description1);
			}
			if (other.position1_ != null) {
				if (position1_ == null) {
					position1_ = new global::BattleTech.DataObjects.NestedClass();
				}
				Position1.MergeFrom(other.Position1);
			}
			if (other.tags1_ != null) {
				if (tags1_ == null) {
					tags1_ = new global::BattleTech.DataObjects.NestedClass();
				}
				Tags1.MergeFrom(other.Tags1);
			}
			// Scalars copy only when other's value is not the default. Merging an other whose
			// FuelingStation1 is false into this one with true leaves it true.
			if (other.FuelingStation1 != false) {
				FuelingStation1 = other.FuelingStation1;
			}
			// Example: if this JumpDistance1 is 7, an other holding 0 leaves it at 7, while an
			// other holding 3 sets it to 3.
			if (other.JumpDistance1 != 0) {
				JumpDistance1 = other.JumpDistance1;
			}
			if (other.owner1_ != null) {
				if (owner1_ == null) {
					owner1_ = new global::BattleTech.DataObjects.EnumMember();
				}
				Owner1.MergeFrom(other.Owner1);
			}
			if (other.contractEmployers1_ != null) {
				if (contractEmployers1_ == null) {
					contractEmployers1_ = new global::BattleTech.DataObjects.FlattenedArray();
				}
				ContractEmployers1.MergeFrom(other.ContractEmployers1);
			}
			if (other.contractTargets1_ != null) {
				if (contractTargets1_ == null) {
					contractTargets1_ = new global::BattleTech.DataObjects.FlattenedArray();
				}
				ContractTargets1.MergeFrom(other.ContractTargets1);
			}
			if (other.ShopRefreshRate1 != 0) {
				ShopRefreshRate1 = other.ShopRefreshRate1;
			}
			if (other.ShopMaxInventory1 != 0) {
				ShopMaxInventory1 = other.ShopMaxInventory1;
			}
			if (other.ShopMaxSpecials1 != 0) {
				ShopMaxSpecials1 = other.ShopMaxSpecials1;
			}
			if (other.systemInfluence1_ != null) {
				if (systemInfluence1_ == null) {
					systemInfluence1_ = new global::BattleTech.DataObjects.FlattenedArray();
				}
				SystemInfluence1.MergeFrom(other.SystemInfluence1);
			}
			if (other.Difficulty1 != 0) {
				Difficulty1 = other.Difficulty1;
			}
			if (other.travelRequirements1_ != null) {
				if (travelRequirements1_ == null) {
					travelRequirements1_ = new global::BattleTech.DataObjects.FlattenedArray();
				}
				TravelRequirements1.MergeFrom(other.TravelRequirements1);
			}
			if (other.exclusionTags1_ != null) {
				if (exclusionTags1_ == null) {
					exclusionTags1_ = new global::BattleTech.DataObjects.NestedClass();
				}
				ExclusionTags1.MergeFrom(other.ExclusionTags1);
			}
			if (other.supportedBiomes1_ != null) {
				if (supportedBiomes1_ == null) {
					supportedBiomes1_ = new global::BattleTech.DataObjects.FlattenedArray();
				}
				SupportedBiomes1.MergeFrom(other.SupportedBiomes1);
			}
			if (other.mapInclusionTags1_ != null) {
				if (mapInclusionTags1_ == null) {
					mapInclusionTags1_ = new global::BattleTech.DataObjects.NestedClass();
				}
				MapInclusionTags1.MergeFrom(other.MapInclusionTags1);
			}
			if (other.mapExclusionTags1_ != null) {
				if (mapExclusionTags1_ == null) {
					mapExclusionTags1_ = new global::BattleTech.DataObjects.NestedClass();
				}
				MapExclusionTags1.MergeFrom(other.MapExclusionTags1);
			}
			if (other.mapRequiredTags1_ != null) {
				if (mapRequiredTags1_ == null) {
					mapRequiredTags1_ = new global::BattleTech.DataObjects.NestedClass();
				}
				MapRequiredTags1.MergeFrom(other.MapRequiredTags1);
			}
			if (other.mapExcludedTags1_ != null) {
				if (mapExcludedTags1_ == null) {
					mapExcludedTags1_ = new global::BattleTech.DataObjects.NestedClass();
				}
				MapExcludedTags1.MergeFrom(other.MapExcludedTags1);
			}
			// The string follows the same rule: an empty OwnerID1 in other never clears this one.
			// The copy goes through the setter's null check.
			if (other.OwnerID1.Length != 0) {
				OwnerID1 = other.OwnerID1;
			}
			if (other.contractEmployerIDs1_ != null) {
				if (contractEmployerIDs1_ == null) {
					contractEmployerIDs1_ = new global::BattleTech.DataObjects.FlattenedArray();
				}
				ContractEmployerIDs1.MergeFrom(other.ContractEmployerIDs1);
			}
			if (other.contractTargetIDs1_ != null) {
				if (contractTargetIDs1_ == null) {
					contractTargetIDs1_ = new global::BattleTech.DataObjects.FlattenedArray();
				}
				ContractTargetIDs1.MergeFrom(other.ContractTargetIDs1);
			}
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public void MergeFrom(pb::CodedInputStream input) {
			uint tag;
			// ReadTag returns 0 at the end of the input, which ends the loop. Each tag is the
			// whole decoded varint, so two-byte tags arrive as values of 130 and up.
			while ((tag = input.ReadTag()) != 0) {
				switch(tag) {
					default:
						// Unknown tags are skipped and their data dropped. Fields this type does
						// not know therefore do not survive a read followed by a write.
						input.SkipLastField();
						break;
					// Nested messages are read into the existing instance or a new one. A field
					// that occurs more than once in the stream is merged into one message rather
					// than replaced.
					case 10: {
						if (description1_ == null) {
							description1_ = new global::BattleTech.DataObjects.NestedClass();
						}
						input.ReadMessage(description1_);
						break;
					}
					case 18: {
						if (position1_ == null) {
							position1_ = new global::BattleTech.DataObjects.NestedClass();
						}
						input.ReadMessage(position1_);
						break;
					}
					case 26: {
						if (tags1_ == null) {
							tags1_ = new global::BattleTech.DataObjects.NestedClass();
						}
						input.ReadMessage(tags1_);
						break;
					}
					case 32: {
						// Scalars are last-one-wins. A later occurrence overwrites an earlier
						// value, including with zero or false, unlike MergeFrom(other).
						FuelingStation1 = input.ReadBool();
						break;
					}
					case 40: {
						JumpDistance1 = input.ReadInt32();
						break;
					}
					case 50: {
						if (owner1_ == null) {
							owner1_ = new global::BattleTech.DataObjects.EnumMember();
						}
						input.ReadMessage(owner1_);
						break;
					}
					case 58: {
						if (contractEmployers1_ == null) {
							contractEmployers1_ = new global::BattleTech.DataObjects.FlattenedArray();
						}
						input.ReadMessage(contractEmployers1_);
						break;
					}
					case 66: {
						if (contractTargets1_ == null) {
							contractTargets1_ = new global::BattleTech.DataObjects.FlattenedArray();
						}
						input.ReadMessage(contractTargets1_);
						break;
					}
					case 72: {
						ShopRefreshRate1 = input.ReadInt32();
						break;
					}
					case 80: {
						ShopMaxInventory1 = input.ReadInt32();
						break;
					}
					case 88: {
						ShopMaxSpecials1 = input.ReadInt32();
						break;
					}
					case 98: {
						if (systemInfluence1_ == null) {
							systemInfluence1_ = new global::BattleTech.DataObjects.FlattenedArray();
						}
						input.ReadMessage(systemInfluence1_);
						break;
					}
					case 104: {
						Difficulty1 = input.ReadInt32();
						break;
					}
					case 114: {
						if (travelRequirements1_ == null) {
							travelRequirements1_ = new global::BattleTech.DataObjects.FlattenedArray();
						}
						input.ReadMessage(travelRequirements1_);
						break;
					}
					case 122: {
						if (exclusionTags1_ == null) {
							exclusionTags1_ = new global::BattleTech.DataObjects.NestedClass();
						}
						input.ReadMessage(exclusionTags1_);
						break;
					}
					// Matches field 16's two-byte tag by its decoded value, not by its first raw
					// byte.
					case 130: {
						if (supportedBiomes1_ == null) {
							supportedBiomes1_ = new global::BattleTech.DataObjects.FlattenedArray();
						}
						input.ReadMessage(supportedBiomes1_);
						break;
					}
					case 138: {
						if (mapInclusionTags1_ == null) {
							mapInclusionTags1_ = new global::BattleTech.DataObjects.NestedClass();
						}
						input.ReadMessage(mapInclusionTags1_);
						break;
					}
					case 146: {
						if (mapExclusionTags1_ == null) {
							mapExclusionTags1_ = new global::BattleTech.DataObjects.NestedClass();
						}
						input.ReadMessage(mapExclusionTags1_);
						break;
					}
					case 154: {
						if (mapRequiredTags1_ == null) {
							mapRequiredTags1_ = new global::BattleTech.DataObjects.NestedClass();
						}
						input.ReadMessage(mapRequiredTags1_);
						break;
					}
					case 162: {
						if (mapExcludedTags1_ == null) {
							mapExcludedTags1_ = new global::BattleTech.DataObjects.NestedClass();
						}
						input.ReadMessage(mapExcludedTags1_);
						break;
					}
					case 170: {
						// Assigns through the setter, so the value still passes the null check
						// before it is stored.
						OwnerID1 = input.ReadString();
						break;
					}
					case 178: {
						if (contractEmployerIDs1_ == null) {
							contractEmployerIDs1_ = new global::BattleTech.DataObjects.FlattenedArray();
						}
						input.ReadMessage(contractEmployerIDs1_);
						break;
					}
					case 186: {
						if (contractTargetIDs1_ == null) {
							contractTargetIDs1_ = new global::BattleTech.DataObjects.FlattenedArray();
						}
						input.ReadMessage(contractTargetIDs1_);
						break;
					}
				}
			}
		}

	}
}
