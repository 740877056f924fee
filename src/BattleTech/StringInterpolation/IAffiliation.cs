/*
 * Named object that also returns demonym and government strings.
 */
namespace BattleTech.StringInterpolation
{
	public interface IAffiliation : INamedObject
	{
		string Demonym();

		string Government();
	}
}
