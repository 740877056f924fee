/*
 * Reasons a save was made, tagged for serialization; the values cover 1 to 15 once each, and 0 has
 * no name.
 */
using BattleTech.Serialization;

namespace BattleTech.Save.SaveGameStructure
{
	[SerializableEnum("GameInstanceSave.SaveReason")]
	public enum SaveReason
	{
		MANUAL = 1,
		COMBAT_GAME_DESIGNER_TRIGGER,
		SIM_GAME_QUARTERLY_REPORT,
		SIM_GAME_EVENT_FIRED,
		SIM_GAME_EVENT_OPTION_SELECTED,
		SIM_GAME_CONTRACT_ACCEPTED,
		/// <summary>
		/// Explicit values break source order: this is 12, then 7, 9, 10, 11, 8, 13, 14 and 15
		/// follow.
		/// </summary>
		SIM_GAME_BREADCRUMB_COMPLETE = 12,
		SIM_GAME_EVENT_RESOLVED = 7,
		SIM_GAME_FIRST_SAVE = 9,
		SIM_GAME_ARRIVED_AT_PLANET,
		SIM_GAME_COMPLETED_CONTRACT,
		COMBAT_SIM_STORY_MISSION_RESTART = 8,
		COMBAT_IRONMAN_AUTO_SAVE = 13,
		SIM_GAME_IRONMAN_AUTO_SAVE,
		CAMPAIGN_RESULT
	}
}
