/*
 * Lists damage kinds from NOT_SET at 0 to DropPod at 19; MechOverheat and MechOverheatSelf reuse
 * values 7 and 8 from Overheat and OverheatSelf.
 */
using BattleTech.Serialization;

namespace BattleTech
{
	[SerializableEnum("DamageType")]
	public enum DamageType
	{
		NOT_SET,
		Unknown,
		HeadShot,
		HeadShotMelee,
		Melee,
		DFA,
		DFASelf,
		Overheat,
		OverheatSelf,
		KnockdownSelf,
		Knockdown,
		AmmoExplosion,
		Weapon,
		Enemy,
		Combat,
		Artillery,
		SideTorso,
		DropShip,
		OverrideString,
		DropPod,
		MechOverheat = Overheat,
		MechOverheatSelf = OverheatSelf
	}
}
