/*
 * Steps and end states of a session handle, starting from NotStarted at 0.
 */
namespace BattleTech.Save.Profiles
{
	public enum SessionHandleStatus
	{
		NotStarted,
		Failed,
		Aborted,
		Completed,
		OPSComplete,
		BTSComplete,
		OPSProfileComplete,
		WaitingForCallsign
	}
}
