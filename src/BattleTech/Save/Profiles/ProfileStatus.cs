/*
 * Two connection states for a profile, with Offline as 0 and the default.
 */
namespace BattleTech.Save.Profiles
{
	public enum ProfileStatus
	{
		Offline,
		Online
	}
}
