/*
 * Supplies the shared key strings for analytics event payloads and a game-mode classifier.
 * GetCurrentGameMode tests in a fixed order: multiplayer first, then a skirmish contract type,
 * then an existing simulation. So a multiplayer match reports multiplayer_skirmish even when its
 * contract is a skirmish, and none comes back only when all three tests fail.
 */
namespace BattleTech.Analytics
{
    public class BattleTechAnalyticsConstants
    {
        public enum GameMode
        {
            none,
            campaign,
            single_skirmish,
            multiplayer_skirmish
        }

        public static string PLAYTHROUGH_ID = "playthrough_id";

        public static string INGAME_DAY = "ingame_day";

        public static string CONTRACT_NAME = "contract_name";

        public static string MECHWARRIRO_ID = "mechwarrior_id";

        public static string CONTRACT_TYPE = "contract_type";

        public static string STAR_SYSTEM = "star_system";

        public static string GAME_MODE = "game_mode";

        public static string ROUND_NUMBER = "round_nr";

        public static string ENCOUNTER_TYPE = "encounter_type";

        public static GameMode GetCurrentGameMode(Contract currentContract)
        {
            if (UnityGameInstance.BattleTechGame.IsMultiplayer)
            {
                return GameMode.multiplayer_skirmish;
            }
            // currentContract is read only when the game is not multiplayer, so on this path it
            // must be non-null.
            if (currentContract.ContractTypeValue.IsSkirmish)
            {
                return GameMode.single_skirmish;
            }
            if (UnityGameInstance.BattleTechGame.Simulation != null)
            {
                return GameMode.campaign;
            }
            return GameMode.none;
        }
    }
}
