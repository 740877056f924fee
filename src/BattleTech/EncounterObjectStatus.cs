/*
 * Object states whose default value is Active, not Nothing or Inactive.
 */
using BattleTech.Serialization;

namespace BattleTech
{
	[SerializableEnum("EncounterObjectStatus")]
	public enum EncounterObjectStatus
	{
		Active,
		Inactive,
		Finished,
		Nothing,
		ControlledByContract,
		ForceSilence
	}
}
