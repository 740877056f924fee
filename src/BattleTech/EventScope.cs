/*
 * Scopes numbered -1 to 13, each value used once though declared out of numeric order; the default
 * value 0 is Company, not None.
 */
using BattleTech.Serialization;

namespace BattleTech
{
	[SerializableEnum("EventScope")]
	public enum EventScope
	{
		None = -1,
		Company,
		MechWarrior,
		DeadMechWarrior = 11,
		Mech = 2,
		Commander,
		StarSystem,
		Map = 12,
		Flashpoint,
		SecondaryMechWarrior = 5,
		SecondaryMech,
		TertiaryMechWarrior = 9,
		AllMechWarriors = 7,
		AllMechs,
		RandomMech = 10
	}
}
