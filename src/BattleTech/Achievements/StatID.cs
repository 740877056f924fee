/*
 * Names the statistics tracked for achievements; values count up from none at 0, so adding a
 * member anywhere but the end renumbers the rest.
 */
namespace BattleTech.Achievements
{
	public enum StatID
	{
		/// <summary>
		/// At 0, so a default-initialized StatID reads as none.
		/// </summary>
		none,
		mech_kill_count,
		mech_assault_kill_count,
		mech_heavy_kill_count,
		mech_medium_kill_count,
		mech_light_kill_count,
		mech_dfa_kill_count,
		mech_melee_kill_count,
		vehicle_melee_kill_count,
		eject_count,
		skirmish_win_count,
		online_match_count,
		online_win_count,
		online_loss_count,
		mw_hire_count,
		contract_complete,
		contract_retreat,
		ml_repair_count,
		ml_refit_count,
		ml_built_count,
		ml_scavenger_count
	}
}
