/*
 * Holds the fixed build data for one chassis location: its hardpoints, tonnage, inventory slots,
 * front and rear armor caps and internal structure. All fields are readonly, so values are set
 * only through the two constructors. The copying constructor rebuilds the hardpoint array item by
 * item, while the other constructor keeps the array it is given.
 */
namespace BattleTech {
    [BattleTech.Serialization.SerializableContract("LocationDef")]
	public struct LocationDef {
        [BattleTech.Serialization.SerializableMember(BattleTech.Serialization.SerializationTarget.SaveGame)]
		public readonly ChassisLocations Location;
        [BattleTech.Serialization.SerializableMember(BattleTech.Serialization.SerializationTarget.SaveGame)]
		public readonly HardpointDef[] Hardpoints;
        [BattleTech.Serialization.SerializableMember(BattleTech.Serialization.SerializationTarget.SaveGame)]
		public readonly float Tonnage;
        [BattleTech.Serialization.SerializableMember(BattleTech.Serialization.SerializationTarget.SaveGame)]
		public readonly int InventorySlots;
        [BattleTech.Serialization.SerializableMember(BattleTech.Serialization.SerializationTarget.SaveGame)]
		public readonly float MaxArmor;
        [BattleTech.Serialization.SerializableMember(BattleTech.Serialization.SerializationTarget.SaveGame)]
		public readonly float MaxRearArmor;
        [BattleTech.Serialization.SerializableMember(BattleTech.Serialization.SerializationTarget.SaveGame)]
		public readonly float InternalStructure;

		public LocationDef(HardpointDef[] Hardpoints, ChassisLocations Location, float Tonnage = 0.0f, int InventorySlots = 0, float MaxArmor = 0.0f, float MaxRearArmor = 0.0f, float InternalStructure = 0.0f)
		{
			// Keeps the caller's array reference, so later changes to that array show through this
			// struct.
			this.Hardpoints = Hardpoints;
			this.Location = Location;
			this.Tonnage = Tonnage;
			this.InventorySlots = InventorySlots;
			this.MaxArmor = MaxArmor;
			this.MaxRearArmor = MaxRearArmor;
			this.InternalStructure = InternalStructure;
		}

		public LocationDef(LocationDef def) {
			// A null hardpoint array stays null. Otherwise a new array of the same length is
			// built.
			if (def.Hardpoints != null) {
				this.Hardpoints = new HardpointDef [def.Hardpoints.Length];
				for (int i = 0; i < def.Hardpoints.Length; i++) {
					// Each hardpoint is rebuilt through WeaponMountValue, so legacy enum data is
					// resolved to a category name in the copy.
					this.Hardpoints [i] = new HardpointDef (def.Hardpoints [i].WeaponMountValue, def.Hardpoints [i].Omni);
				}
			} else {
				this.Hardpoints = null;
			}
			this.Location = def.Location;
			this.Tonnage = def.Tonnage;
			this.InventorySlots = def.InventorySlots;
			this.MaxArmor = def.MaxArmor;
			this.MaxRearArmor = def.MaxRearArmor;
			this.InternalStructure = def.InternalStructure;
		}

		public override string ToString() {
			var hardpointString = "";
			if (Hardpoints != null) {
				for (var i = 0; i < Hardpoints.Length; i++) {
					hardpointString = hardpointString + "\n" + Hardpoints[i].ToString();;
				}
			}
			// Produces the header line, followed by each hardpoint's text on a new line.
			return string.Format("[LocationDef: Location{0}, Tonnage{1}, InventorySlots{2}, MaxArmor{3}, MaxRearArmor{4}, InternalStructure{5}]",
				Location, Tonnage, InventorySlots, MaxArmor, MaxRearArmor, InternalStructure) + hardpointString;
		}
    }
}
