/*
 * Named weapon that adds full name and manufacturer strings.
 */
namespace BattleTech.StringInterpolation
{
	public interface IWeapon : INamedObject
	{
		string FullName();

		string Manufacturer();
	}
}
