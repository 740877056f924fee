/*
 * Lists death causes numbered 0 to 16 with no gaps; the last four members set their numbers
 * explicitly, so 16 is declared before 13, 14 and 15.
 */
using BattleTech.Serialization;

namespace BattleTech
{
	[SerializableEnum("DeathMethod")]
	public enum DeathMethod
	{
		NOT_SET,
		HeadDestruction,
		CenterTorsoDestruction,
		LegDestruction,
		AmmoExplosion,
		EngineDestroyed,
		GyroDestroyed,
		PilotKilled,
		CockpitDestroyed,
		VitalComponentDestroyed,
		Unknown,
		VehicleLocationDestroyed,
		PilotEjection,
		PilotEjectionNoMessage = 16,
		PilotEjectionActorDisabled = 13,
		DespawnedNoMessage = 14,
		DespawnedEscaped = 15
	}
}
