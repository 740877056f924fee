/*
 * Names menus starting from INVALID_UNSET at 0; Argo is set to 21, the same value as Ship, so the
 * two names compare equal.
 */
using BattleTech.Serialization;

namespace BattleTech
{
	[SerializableEnum("DropshipMenu")]
	public enum DropshipMenuType
	{
		INVALID_UNSET,
		Contract,
		Mechwarrior,
		MedTech,
		MechTech,
		ShipUpgrade,
		Breakdown,
		CharCustomization,
		MechBay,
		Navigation,
		Darius,
		Sumire,
		Farah,
		Yang,
		HiringHall,
		Shop,
		Reputation,
		Kamea,
		Alexander,
		MemorialWall,
		Conference,
		Ship,
		Argo = 21
	}
}
