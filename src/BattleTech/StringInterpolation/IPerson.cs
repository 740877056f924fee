namespace BattleTech.StringInterpolation
{
	/// <summary>
	/// A character whose name parts text can refer to.
	/// </summary>
	public interface IPerson : INamedObject
	{
		string FirstName();

		string LastName();

		string Callsign();

		string Rank();

		Gender Gender();

		string Affiliation();
	}
}
