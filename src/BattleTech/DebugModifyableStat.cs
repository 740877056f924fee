namespace BattleTech
{
	/// <summary>
	/// Which DebugModifyStatMessage stat a receiver acts on: a team takes MORALE as its morale.
	/// </summary>
	public static class DebugModifyableStat
	{
		public const DebugModifyStatMessage.AvailableStat Team_Morale = DebugModifyStatMessage.AvailableStat.MORALE;
	}
}
