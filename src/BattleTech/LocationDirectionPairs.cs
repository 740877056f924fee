using System;

namespace BattleTech
{
    /// <summary>Key of a mech cluster table: the location first hit and the direction of the attack.</summary>
    public struct MechLocationDirectionPair : IEquatable<MechLocationDirectionPair>
    {
        public readonly ArmorLocation location;
        public readonly AttackDirection direction;

        public MechLocationDirectionPair(ArmorLocation location, AttackDirection direction)
        {
            this.location = location;
            this.direction = direction;
        }

        public bool Equals(MechLocationDirectionPair other) => location == other.location && direction == other.direction;
        public override bool Equals(object obj) => obj is MechLocationDirectionPair && Equals((MechLocationDirectionPair)obj);
        public override int GetHashCode() => ((int)location * 397) ^ (int)direction;
    }

    /// <summary>Key of a vehicle cluster table: the location first hit and the direction of the attack.</summary>
    public struct VehicleLocationDirectionPair : IEquatable<VehicleLocationDirectionPair>
    {
        public readonly VehicleChassisLocations location;
        public readonly AttackDirection direction;

        public VehicleLocationDirectionPair(VehicleChassisLocations location, AttackDirection direction)
        {
            this.location = location;
            this.direction = direction;
        }

        public bool Equals(VehicleLocationDirectionPair other) => location == other.location && direction == other.direction;
        public override bool Equals(object obj) => obj is VehicleLocationDirectionPair && Equals((VehicleLocationDirectionPair)obj);
        public override int GetHashCode() => ((int)location * 397) ^ (int)direction;
    }
}
