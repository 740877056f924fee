/*
 * Extends the base component reference with the chassis location the component is mounted on. Save
 * appends that location's enum name after the base data, and Load reads it back in the same order;
 * Size adds the storage for that string.
 */
using System;
using System.Text;
using BattleTech;
using BattleTech.Serialization;

namespace BattleTech {
    [SerializableContract("VehicleComponentRef")]
    public class VehicleComponentRef : BaseComponentRef {
        [SerializableMember(SerializationTarget.SaveGame)]
        public VehicleChassisLocations MountedLocation { get; private set; }

        public VehicleComponentRef() {
        }
        /// <summary>
        /// HardpointSlot defaults to -1 and the damage level defaults to Functional when not given.
        /// </summary>
        public VehicleComponentRef(string ID, string simGameUID, ComponentType type, VehicleChassisLocations loc, int HardpointSlot = -1, ComponentDamageLevel DamageLevel = ComponentDamageLevel.Functional) :
        base (ID, simGameUID, type, HardpointSlot, DamageLevel) {
            this.MountedLocation = loc;
        }

        public override int Size() {
            return base.Size() + ZENVORIA.Util.Serialization.StorageSpaceString(this.MountedLocation.ToString());
        }

        public override bool ShouldSave() {
            return base.ShouldSave();
        }

        public override void Save(ZENVORIA.Util.SerializationStream stream) {
            base.Save(stream);
            stream.PutString(this.MountedLocation.ToString());
        }

        /// <summary>
        /// Enum.Parse throws if the stored name is not a VehicleChassisLocations member.
        /// </summary>
        public override void Load(ZENVORIA.Util.SerializationStream stream) {
            base.Load(stream);
            this.MountedLocation = (VehicleChassisLocations)Enum.Parse(typeof(VehicleChassisLocations), stream.GetString());
        }

        public override void LoadComplete() {
            base.LoadComplete();
        }
    }
}
