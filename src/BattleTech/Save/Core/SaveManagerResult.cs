namespace BattleTech.Save.Core
{
	/// <summary>
	/// OK is 0, so an unassigned result reads as OK. BUSY is separate from ERROR.
	/// </summary>
	public enum SaveManagerResult
	{
		OK,
		ERROR,
		BUSY
	}
}
