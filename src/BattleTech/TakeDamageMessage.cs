/*
 * Carries one instance of damage from a source to a target encounter object, holding the amount
 * and a hit location for a mech, a vehicle or a building. Each overloaded constructor sets only
 * the location field that matches its argument type, so the other two keep their defaults. The
 * message is written to and read from a SerializationStream in a fixed order, with each enum
 * stored as its name, and it can also be converted to and from JSON.
 */
using BattleTech.Serialization;
using ZENVORIA.Util;
using System;

namespace BattleTech
{
    [SerializableContract("TakeDamageMessage")]
    public class TakeDamageMessage : EncounterObjectMessage
    {
        public override MessageCenterMessageType MessageType { get { return MessageCenterMessageType.OnTakeDamage; } }
        [SerializableMember(SerializationTarget.Networking)]
        public float Damage;
        [SerializableMember(SerializationTarget.Networking)]
        public ArmorLocation MechLocation;
        [SerializableMember(SerializationTarget.Networking)]
        public VehicleChassisLocations VehicleLocation;
        [SerializableMember(SerializationTarget.Networking)]
        public BuildingLocation TurretLocation = BuildingLocation.Structure;

        /// <summary>
        /// Sets no location at all. For example, new TakeDamageMessage(src, tgt, 10f) leaves
        /// MechLocation and VehicleLocation at their zero values and TurretLocation at Structure.
        /// </summary>
        public TakeDamageMessage(string sourceGuid, string targetGuid, float Damage) :
            base(sourceGuid, targetGuid)
        {
            this.Damage = Damage;
        }
        /// <summary>
        /// Sets only MechLocation. VehicleLocation stays at its zero value and TurretLocation stays
        /// at Structure, and all three are still saved.
        /// </summary>
        public TakeDamageMessage(string sourceGuid, string targetGuid, float Damage, ArmorLocation MechLocation) :
            base(sourceGuid, targetGuid)
        {
            this.Damage = Damage;
            this.MechLocation = MechLocation;
        }
        public TakeDamageMessage(string sourceGuid, string targetGuid, float Damage, VehicleChassisLocations VehicleLocation) :
            base(sourceGuid, targetGuid)
        {
            this.Damage = Damage;
            this.VehicleLocation = VehicleLocation;
        }
        public TakeDamageMessage(string sourceGuid, string targetGuid, float Damage, BuildingLocation TurretLocation) :
            base(sourceGuid, targetGuid)
        {
            this.Damage = Damage;
            this.TurretLocation = TurretLocation;
        }
        private TakeDamageMessage() { }

        public override int Size()
        {
            // This must equal the bytes Save writes: one float, plus the stored size of each enum
            // name. Each name is measured with the same ToString call that Save uses, so the two
            // agree.
            return base.Size() +
                ZENVORIA.Util.Serialization.STORAGE_SPACE_FLOAT +
                ZENVORIA.Util.Serialization.StorageSpaceString(this.MechLocation.ToString()) +
                ZENVORIA.Util.Serialization.StorageSpaceString(this.VehicleLocation.ToString()) +
                ZENVORIA.Util.Serialization.StorageSpaceString(this.TurretLocation.ToString());
        }

        public override bool ShouldSave()
        {
            return base.ShouldSave();
        }

        public override void Save(SerializationStream stream)
        {
            base.Save(stream);
            stream.PutFloat(Damage);
            // Each enum is written by name, not by number, and Load turns each name back into a
            // value with Enum.Parse.
            stream.PutString(MechLocation.ToString());
            stream.PutString(VehicleLocation.ToString());
            stream.PutString(TurretLocation.ToString());
        }
        public override void Load(SerializationStream stream)
        {
            base.Load(stream);
            Damage = stream.GetFloat();
            // Fields are read in Save's order. Enum.Parse throws ArgumentException if a stored
            // name is not a member of the enum, for example after that member is renamed.
            MechLocation = (ArmorLocation)Enum.Parse(typeof(ArmorLocation), stream.GetString());
            VehicleLocation = (VehicleChassisLocations)Enum.Parse(typeof(VehicleChassisLocations), stream.GetString());
            TurretLocation = (BuildingLocation)Enum.Parse(typeof(BuildingLocation), stream.GetString());
        }

        public override void LoadComplete()
        {
            base.LoadComplete();
        }

        public override string ToJSON()
        {
            return JSONSerializationUtility.ToJSON<TakeDamageMessage>(this);
        }

        public override void FromJSON(string json)
        {
            JSONSerializationUtility.FromJSON<TakeDamageMessage>(this, json);
        }

        public override string GenerateJSONTemplate()
        {
            // The template uses the damage-only constructor with 0 damage, so it shows the default
            // locations.
            TakeDamageMessage t = new TakeDamageMessage("0", "0", 0);
            return JSONSerializationUtility.ToJSON<TakeDamageMessage>(t);
        }
    }
}
