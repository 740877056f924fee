namespace BattleTech.Save.Core
{
	/// <summary>
	/// OK is 0, so an unassigned result reads as OK. BUSY is separate from ERROR.
	/// </summary>
	public enum SaveManagerResult
	{
		OK,
		ERROR,
		BUSY,
		/// <summary>The same value as OK, under the name some callers use.</summary>
		SUCCESS = OK
	}
}
