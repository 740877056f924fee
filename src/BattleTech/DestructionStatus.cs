/*
 * A three-step status of NotStarted, Playing and Complete, where the default value is NotStarted.
 */
namespace BattleTech
{
	public enum DestructionStatus
	{
		NotStarted,
		Playing,
		Complete
	}
}
