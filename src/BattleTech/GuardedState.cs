namespace BattleTech
{
	/// <summary>
	/// Guard levels as AbstractActor.GuardLevel reports them (an int); above NotGuarded means the
	/// unit is guarded.
	/// </summary>
	public static class GuardedState
	{
		public const int NotGuarded = 0;
	}
}
