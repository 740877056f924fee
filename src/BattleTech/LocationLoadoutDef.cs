/*
 * Records the armor and structure state of one chassis location, both its current values and its
 * assigned ones, along with a damage level. Instances are built empty, from explicit values with
 * defaults, or as a copy of another instance. All members are marked for save-game serialization.
 */
using System;
using BattleTech.Serialization;

namespace BattleTech
{
	[Serializable]
	[SerializableContract("LocationLoadoutDef")]
	public class LocationLoadoutDef
	{
		/// <summary>
		/// Readonly, so only a constructor can set it; the parameterless constructor leaves it at
		/// its type's default.
		/// </summary>
		[SerializableMember(SerializationTarget.SaveGame)]
		public readonly ChassisLocations Location;

		[SerializableMember(SerializationTarget.SaveGame)]
		public float CurrentArmor;

		[SerializableMember(SerializationTarget.SaveGame)]
		public float CurrentRearArmor;

		[SerializableMember(SerializationTarget.SaveGame)]
		public float CurrentInternalStructure;

		[SerializableMember(SerializationTarget.SaveGame)]
		public float AssignedArmor;

		[SerializableMember(SerializationTarget.SaveGame)]
		public float AssignedRearArmor;

		/// <summary>
		/// The private setter leaves the constructors as the only shown code that sets this value.
		/// </summary>
		[SerializableMember(SerializationTarget.SaveGame)]
		public LocationDamageLevel DamageLevel { get; private set; }

		public LocationLoadoutDef()
		{
		}

		/// <summary>
		/// Every value except Location is optional: the floats default to 0 and the damage level
		/// defaults to Functional.
		/// </summary>
		public LocationLoadoutDef(ChassisLocations Location, float CurrentArmor = 0f, float CurrentRearArmor = 0f, float CurrentInternalStructure = 0f, float AssignedArmor = 0f, float AssignedRearArmor = 0f, LocationDamageLevel DamageLevel = LocationDamageLevel.Functional)
		{
			this.Location = Location;
			this.CurrentArmor = CurrentArmor;
			this.CurrentRearArmor = CurrentRearArmor;
			this.CurrentInternalStructure = CurrentInternalStructure;
			this.AssignedArmor = AssignedArmor;
			this.AssignedRearArmor = AssignedRearArmor;
			this.DamageLevel = DamageLevel;
		}

		/// <summary>
		/// Copies field by field, and the float fields are values, so later edits to one copy do
		/// not change the other; a null def throws.
		/// </summary>
		public LocationLoadoutDef(LocationLoadoutDef def)
		{
			Location = def.Location;
			CurrentArmor = def.CurrentArmor;
			CurrentRearArmor = def.CurrentRearArmor;
			CurrentInternalStructure = def.CurrentInternalStructure;
			AssignedArmor = def.AssignedArmor;
			AssignedRearArmor = def.AssignedRearArmor;
			DamageLevel = def.DamageLevel;
		}

		public override string ToString()
		{
			return $"[LocationDef: Location={Location}, CurrentArmor{CurrentArmor}, CurrentRearArmor{CurrentRearArmor}, CurrentInternalStructure{CurrentInternalStructure}, AssignedArmor{AssignedArmor}, AssignedRearArmor{AssignedRearArmor}, DamageLevel={DamageLevel}]";
		}
	}
}
