using System.Linq;
using System.Reflection;
using BattleTech;
using BattleTech.Save;
using BattleTech.UI;
using UnityEngine;

namespace Tests
{
    /// <summary>
    /// A skirmish reached as a player reaches it: the main menu that the start opened, Skirmish, Skirmish_Singleplayer
    /// and Play with the lances that the setup starts with (a trainer on each side), then the briefing's Begin Mission.
    /// The host lays out the scenes on the way; the game spawns both lances and begins round one by itself.
    /// </summary>
    static class SkirmishCombat
    {
        /// <param name="atMainMenu">What the player does at the main menu before Skirmish (a debug command, say).</param>
        public static CombatGameState ToRoundOne(System.Action atMainMenu = null)
        {
            var menu = FrontEnd.StartToMainMenu();
            // Custom and last used lances that an earlier run saved would change the lances the setup starts with.
            ActiveOrDefaultSettings.ResetSavedSettings();
            atMainMenu?.Invoke();
            menu.ReceiveButtonPress("Skirmish");
            menu.ReceiveButtonPress("Skirmish_Singleplayer");
            EngineLoop.RunFrames(60);
            FrontEnd.UI.GetFirstModule<SkirmishSettings_Beta>().ReceiveButtonPress("Play");
            HBSDOTweenButton begin = null;
            for (int i = 0; i < 600 && (begin == null || begin.State != ButtonState.Enabled); i++)
            {
                EngineLoop.RunFrame();
                Briefing briefing = FrontEnd.UI.GetFirstModule<Briefing>();
                begin = briefing == null ? null : FrontEnd.Field<HBSDOTweenButton>(briefing, "startButton");
            }
            FrontEnd.Click(begin);
            CombatGameState combat = UnityGameInstance.BattleTechGame.Combat;
            for (int i = 0; i < 600 && combat.TurnDirector.CurrentRound < 1; i++) EngineLoop.RunFrame();
            return combat;
        }

        /// <summary>The player's unit and the opponent's, as the skirmish spawned them.</summary>
        public static (Mech player, Mech opponent) Units(CombatGameState combat) =>
            ((Mech)combat.LocalPlayerTeam.units.Single(), (Mech)combat.AllActors.Single(a => a.team != combat.LocalPlayerTeam));

        /// <summary>
        /// Leaves the combat as the game leaves it (GameInstance.ClearCombat), so that its handlers stop listening on the
        /// game's message center, and clears what a new process starts without: the voice queues made on the first
        /// scene's audio object, the store's ownership and the level loader's load.
        /// </summary>
        public static void Leave()
        {
            UnityGameInstance.BattleTechGame?.ClearCombat();
            AudioEventManager.ClearAllQueues();
            FreshProcess.ClearStore();
            FreshProcess.ClearLevelLoader();
        }
    }
}
