/*
 * Ways a target mask is compared; ISerialization defaults to HAS_ANY.
 */
namespace BattleTech.Serialization
{
	public enum TargetMaskOperation
	{
		HAS_ALL,
		EQUALS,
		HAS_ANY
	}
}
