namespace BattleTech.UI
{
	/// <summary>
	/// Which selection state a combat HUD button or the selection stack is in.
	/// SelectionState.GetNewSelectionStateByType builds the state for each type.
	/// </summary>
	public enum SelectionType
	{
		None,
		NoActionAvailable,
		Move,
		Sprint,
		Backward,
		Jump,
		ShadowMove,
		Fire,
		FireMulti,
		FireMorale,
		Melee,
		DFA,
		TargetDetectedEnemy,
		ActiveProbe,
		ConfirmBase,
		ConfirmEject,
		ConfirmMorale,
		VentCoolant,
		ShutDown,
		DoneWithMech,
		CommandBase,
		CommandInstant,
		CommandTargetSingleAlly,
		CommandTargetSingleEnemy,
		CommandTargetSinglePoint,
		CommandTargetTwoPoints,
		CommandSpawnTarget,
		MWInstant,
		TargetSingleAlly,
		TargetSingleEnemy
	}
}
