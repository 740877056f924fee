/*
 * Holds the fixed build data for one vehicle location: its hardpoints, tonnage, inventory slots,
 * armor cap and internal structure. Unlike LocationDef, it has no rear armor and it implements
 * ISaveable directly. Size, Save and Load share one layout: the location name, the hardpoint
 * count, each hardpoint's own data, then tonnage, slots, armor and structure. All fields are
 * readonly, so Load reads everything into locals and then replaces the struct.
 */
using System.Text;
using ZENVORIA.Util;
using fastJSON;

namespace BattleTech
{
    public struct VehicleLocationDef : ISaveable
    {
        public readonly VehicleChassisLocations Location;
        public readonly HardpointDef[] Hardpoints;
        public readonly float Tonnage;
        public readonly int InventorySlots;
        public readonly float MaxArmor;
        public readonly float InternalStructure;

        public VehicleLocationDef(HardpointDef[] Hardpoints, VehicleChassisLocations Location, float Tonnage = 0.0f, int InventorySlots = 0, float MaxArmor = 0.0f, float InternalStructure = 0.0f)
        {
            // Keeps the caller's array reference instead of building a new array.
            this.Hardpoints = Hardpoints;
            this.Location = Location;
            this.Tonnage = Tonnage;
            this.InventorySlots = InventorySlots;
            this.MaxArmor = MaxArmor;
            this.InternalStructure = InternalStructure;
        }

        public override string ToString() {
            var hardpointString = "";
            if (Hardpoints != null) {
                for (var i = 0; i < Hardpoints.Length; i++) {
                    hardpointString = hardpointString + "\n" + Hardpoints[i].ToString(); ;
                }
            }
            return string.Format("[LocationDef: Location{0}, Tonnage{1}, InventorySlots{2}, Armor{3}, InternalStructure{4}]",
                Location, Tonnage, InventorySlots, MaxArmor, InternalStructure) + hardpointString;
        }

        #region Save/Load
        public int Size() {
            // Hardpoints must not be null, since its Length is read here and in Save.
            int spaceUsed = ZENVORIA.Util.Serialization.StorageSpaceString(Location.ToString());
            // The int counts the hardpoint count that Save writes before the hardpoints.
            spaceUsed += ZENVORIA.Util.Serialization.STORAGE_SPACE_INT;
            for (int i = 0; i < Hardpoints.Length; i++) {
                spaceUsed += Hardpoints[i].Size();
            }
            // Tonnage, InventorySlots, MaxArmor and InternalStructure, in Save's order.
            spaceUsed += ZENVORIA.Util.Serialization.STORAGE_SPACE_FLOAT + ZENVORIA.Util.Serialization.STORAGE_SPACE_INT + ZENVORIA.Util.Serialization.STORAGE_SPACE_FLOAT + ZENVORIA.Util.Serialization.STORAGE_SPACE_FLOAT;
            return spaceUsed;
        }

        public bool ShouldSave() {
            return true;
        }

        public void Save(SerializationStream stream) {
            // The location is stored by enum name, so Load needs a name that
            // VehicleChassisLocations defines. Otherwise Enum.Parse throws.
            stream.PutString(Location.ToString());
            stream.PutInt(Hardpoints.Length);
            for (int i = 0; i < Hardpoints.Length; i++) {
                Hardpoints[i].Save(stream);
            }
            stream.PutFloat(Tonnage);
            stream.PutInt(InventorySlots);
            stream.PutFloat(MaxArmor);
            stream.PutFloat(InternalStructure);
        }

        public void Load(SerializationStream stream) {
            VehicleChassisLocations Location = (VehicleChassisLocations)System.Enum.Parse(typeof(VehicleChassisLocations), stream.GetString());
            int length = stream.GetInt();
            HardpointDef[] Hardpoints = new HardpointDef[length];
            for (int i = 0; i < length; i++) {
                Hardpoints[i] = new HardpointDef();
                // The array element is a variable, so Load fills that element in place rather than
                // a copy.
                Hardpoints[i].Load(stream);
            }
            // C# evaluates arguments from left to right, so the four reads happen in Save's order:
            // Tonnage, InventorySlots, MaxArmor, InternalStructure.
            this = new VehicleLocationDef(Hardpoints, Location, stream.GetFloat(), stream.GetInt(), stream.GetFloat(), stream.GetFloat());
        }

        public void LoadComplete() {
        }
        #endregion
    }
}
