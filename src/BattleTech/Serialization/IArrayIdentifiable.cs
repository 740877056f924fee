/*
 * Exposes a read-only string guid for objects held in arrays.
 */
namespace BattleTech.Serialization
{
	public interface IArrayIdentifiable
	{
		string ArrayIdentifiableGuid { get; }
	}
}
