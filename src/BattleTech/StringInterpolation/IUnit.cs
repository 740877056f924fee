/*
 * Named unit that adds chassis name, chassis model and nickname strings.
 */
namespace BattleTech.StringInterpolation
{
	public interface IUnit : INamedObject
	{
		string ChassisName();

		string ChassisModel();

		string Nickname();
	}
}
