/*
 * Ways a flashpoint can end, with None as the zero default.
 */
namespace BattleTech
{
	public enum FlashpointEndType
	{
		None,
		Completed,
		Failed,
		UserAborted,
		CompletedWithoutReward
	}
}
