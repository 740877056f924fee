/*
 * Four tonnage mixes for a drop, with None as the zero default.
 */
namespace BattleTech
{
	public enum DropTonnageTypes
	{
		None,
		Light,
		Heavy,
		Mixed
	}
}
