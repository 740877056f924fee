/*
 * Holds armor and structure multipliers for light, medium, heavy, assault and vehicle units, plus
 * a global damage multiplier and a mortar building multiplier, as plain floats; a default instance
 * leaves each at 0, not 1.
 */
namespace BattleTech
{
	public struct CombatValueMultipliersDef
	{
		public float ArmorMultiplierLight;

		public float StructureMultiplierLight;

		public float ArmorMultiplierMedium;

		public float StructureMultiplierMedium;

		public float ArmorMultiplierHeavy;

		public float StructureMultiplierHeavy;

		public float ArmorMultiplierAssault;

		public float StructureMultiplierAssault;

		public float ArmorMultiplierVehicle;

		public float StructureMultiplierVehicle;

		public float GlobalDamageMultiplier;

		public float MortarBuildingDamageMultiplier;

		public float TEST_MechScaleMultiplier;
	}
}
