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
    /// and Play (Enter) with the lances that the setup starts with (a trainer on each side), then the briefing's Begin Mission.
    /// The host lays out the scenes on the way; the game spawns both lances and begins round one by itself.
    /// </summary>
    static class SkirmishCombat
    {
        /// <param name="atMainMenu">What the player does at the main menu before Skirmish (a debug command, say).</param>
        /// <param name="atSetup">What the player changes in the skirmish setup before Play (the lances, say).</param>
        /// <param name="toMainMenu">How the main menu is reached (a new user's start, unless given).</param>
        public static CombatGameState ToRoundOne(System.Action atMainMenu = null, System.Action<SkirmishSettings_Beta> atSetup = null, System.Func<MainMenu> toMainMenu = null)
        {
            var setup = ToSetup(atMainMenu, toMainMenu);
            atSetup?.Invoke(setup);
            FrontEnd.Enter();
            return BeginMission();
        }

        /// <summary>The skirmish setup, opened from the main menu with no custom or last used lances saved.</summary>
        public static SkirmishSettings_Beta ToSetup(System.Action atMainMenu = null, System.Func<MainMenu> toMainMenu = null)
        {
            var menu = toMainMenu == null ? FrontEnd.StartToMainMenu() : toMainMenu();
            // Custom and last used lances that an earlier run saved would change the lances the setup starts with.
            ActiveOrDefaultSettings.ResetSavedSettings();
            atMainMenu?.Invoke();
            menu.ReceiveButtonPress("Skirmish");
            menu.ReceiveButtonPress("Skirmish_Singleplayer");
            EngineLoop.RunFrames(60);
            return FrontEnd.UI.GetFirstModule<SkirmishSettings_Beta>();
        }

        /// <summary>
        /// A launched contract's briefing, once it offers Begin Mission, clicked; frames run until round one begins.
        /// </summary>
        public static CombatGameState BeginMission()
        {
            HBSDOTweenButton begin = null;
            for (int i = 0; i < 600 && (begin == null || begin.State != ButtonState.Enabled); i++)
            {
                EngineLoop.RunFrame();
                Briefing briefing = FrontEnd.UI.GetFirstModule<Briefing>();
                begin = briefing == null ? null : FrontEnd.Field<HBSDOTweenButton>(briefing, "startButton");
            }
            FrontEnd.Click(begin);
            CombatGameState combat = UnityGameInstance.BattleTechGame.Combat;
            RunUntil(() => combat.TurnDirector.CurrentRound >= 1, 600);
            return combat;
        }

        /// <summary>The player's unit and the opponent's, as the skirmish spawned them.</summary>
        public static (Mech player, Mech opponent) Units(CombatGameState combat) =>
            ((Mech)combat.LocalPlayerTeam.units.Single(), (Mech)combat.AllActors.Single(a => a.team != combat.LocalPlayerTeam));

        /// <summary>Frames run until the condition holds, or the given number of frames have run.</summary>
        public static void RunUntil(System.Func<bool> done, int frames = 900)
        {
            for (int i = 0; i < frames && !done(); i++) EngineLoop.RunFrame();
        }

        /// <summary>
        /// The combat's debug panel, which the HUD brings up, destroys every enemy unit; frames run until the mission-end
        /// screen shows.
        /// </summary>
        public static CombatHUDMissionEnd DestroyTheEnemy()
        {
            Object.FindObjectOfType<CombatDebugHUD>().DEBUG_KillAllEnemies();
            RunUntil(() => FrontEnd.UI.GetFirstModule<CombatHUDMissionEnd>()?.Visible == true);
            return FrontEnd.UI.GetFirstModule<CombatHUDMissionEnd>();
        }

        /// <summary>Frames run until it is the player's turn; then the unit is clicked, as a player selects it.</summary>
        public static CombatHUD Select(CombatGameState combat, AbstractActor unit)
        {
            var hud = FrontEnd.UI.GetFirstModule<CombatHUD>();
            RunUntil(() => combat.LocalPlayerTeam.IsActive, 600);
            Click(unit);
            RunUntil(() => hud.SelectedActor == unit, 60);
            return hud;
        }

        /// <summary>A unit clicked with the left button, as the event system sends it to the unit's representation.</summary>
        public static void Click(ICombatant unit) => unit.GameRep.OnPointerClick(LeftClick);

        /// <summary>A HUD button clicked with the left button, as the event system sends it.</summary>
        public static void Click(CombatHUDButtonBase button) => button.OnPointerClick(LeftClick);

        /// <summary>
        /// The pointer over the ground at a world position and a left click there, as the selection handler passes them
        /// to its active state (the camera's ground position under the pointer).
        /// </summary>
        public static bool ClickGround(CombatHUD hud, Vector3 worldPos)
        {
            hud.SelectionHandler.ActiveState.ProcessMousePos(worldPos);
            return hud.SelectionHandler.ActiveState.ProcessLeftClick(worldPos);
        }

        public static UnityEngine.EventSystems.PointerEventData LeftClick =>
            new UnityEngine.EventSystems.PointerEventData(null) { button = UnityEngine.EventSystems.PointerEventData.InputButton.Left };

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
