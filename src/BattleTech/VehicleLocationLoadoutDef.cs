/*
 * Tracks the current state of one vehicle location: current armor, current internal structure,
 * assigned armor and damage level. Location is readonly and DamageLevel has a private setter,
 * while the armor and structure fields can be changed directly. Size, Save and Load share one
 * layout: the location name, three floats, then the damage level name. Enums are stored as their
 * names, so a renamed enum member no longer parses when an older save is loaded.
 */
using ZENVORIA.Util;

namespace BattleTech {
    [BattleTech.Serialization.SerializableContract("VehicleLocationLoadoutDef")]
    public struct VehicleLocationLoadoutDef : ISaveable {
        [BattleTech.Serialization.SerializableMember(BattleTech.Serialization.SerializationTarget.SaveGame)]
        public readonly VehicleChassisLocations Location;
        [BattleTech.Serialization.SerializableMember(BattleTech.Serialization.SerializationTarget.SaveGame)]
        public float CurrentArmor;
        [BattleTech.Serialization.SerializableMember(BattleTech.Serialization.SerializationTarget.SaveGame)]
        public float CurrentInternalStructure;
        [BattleTech.Serialization.SerializableMember(BattleTech.Serialization.SerializationTarget.SaveGame)]
        public float AssignedArmor;
        [BattleTech.Serialization.SerializableMember(BattleTech.Serialization.SerializationTarget.SaveGame)]
        public LocationDamageLevel DamageLevel { get; private set; }

        /// <summary>
        /// DamageLevel defaults to Functional when the caller leaves it out.
        /// </summary>
        public VehicleLocationLoadoutDef(VehicleChassisLocations Location, float CurrentArmor = 0.0f, float CurrentInternalStructure = 0.0f, float AssignedArmor = 0.0f, LocationDamageLevel DamageLevel = LocationDamageLevel.Functional) {
            this.Location = Location;
            this.CurrentArmor = CurrentArmor;
            this.CurrentInternalStructure = CurrentInternalStructure;
            this.AssignedArmor = AssignedArmor;
            this.DamageLevel = DamageLevel;
        }

        public override string ToString() {
            return string.Format("[VehicleLocationLoadoutDef: Location{0}, CurrentArmor{1}, CurrentInternalStructure{2}, AssignedArmor{3}, DamageLevel={4}]", Location, CurrentArmor, CurrentInternalStructure, AssignedArmor, DamageLevel);
        }

        #region Save/Load
        public int Size() {
            // One string for the location, three floats for current armor, current structure and
            // assigned armor, and one string for the damage level.
            return ZENVORIA.Util.Serialization.StorageSpaceString(Location.ToString()) + ZENVORIA.Util.Serialization.STORAGE_SPACE_FLOAT + ZENVORIA.Util.Serialization.STORAGE_SPACE_FLOAT + ZENVORIA.Util.Serialization.STORAGE_SPACE_FLOAT
                + ZENVORIA.Util.Serialization.StorageSpaceString(DamageLevel.ToString());
        }

        public bool ShouldSave() {
            return true;
        }

        public void Save(SerializationStream stream) {
            stream.PutString(Location.ToString());
            stream.PutFloat(CurrentArmor);
            stream.PutFloat(CurrentInternalStructure);
            stream.PutFloat(AssignedArmor);
            stream.PutString(DamageLevel.ToString());
        }

        public void Load(SerializationStream stream) {
            VehicleChassisLocations Location = (VehicleChassisLocations)System.Enum.Parse(typeof(VehicleChassisLocations), stream.GetString());
            // Arguments are evaluated from left to right, so the floats fill CurrentArmor,
            // CurrentInternalStructure and AssignedArmor in the order they were saved. Functional
            // is passed here because the damage level is read only after the floats.
            this = new VehicleLocationLoadoutDef(Location, stream.GetFloat(), stream.GetFloat(), stream.GetFloat(), LocationDamageLevel.Functional);
            // Reassigning the struct above reset DamageLevel, so the saved level is applied
            // afterwards. The private setter is reachable here because this code is inside the
            // struct.
            DamageLevel = (LocationDamageLevel)System.Enum.Parse(typeof(LocationDamageLevel), stream.GetString());

        }

        public void LoadComplete() {
        }
        #endregion
    }
}
