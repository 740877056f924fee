/*
 * Anything that has a full name and a short name, both returned as strings.
 */
namespace BattleTech.StringInterpolation
{
	public interface INamedObject
	{
		string Name();

		string ShortName();
	}
}
