/*
 * None is 0 and Rotate180 is 180, matching the number in its name.
 */
using BattleTech.Serialization;

namespace BattleTech
{
	[SerializableEnum("GroundPlateRotationType")]
	public enum GroundPlateRotationType
	{
		None = 0,
		Rotate180 = 180
	}
}
