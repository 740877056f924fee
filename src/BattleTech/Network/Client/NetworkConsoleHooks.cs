/*
 * Binds debug console commands under the Net scope. say publishes a chat message under the active
 * profile's callsign, and menu spawns a GameObject carrying NetworkConsoleHooksUI. Two further
 * commands log the mechs in the current combat, either as one-line summaries or with armor,
 * structure, heat and stability. All methods are static and read the global game instance.
 */
using System;
using BattleTech.UI;
using ZENVORIA.Logging;
using ZENVORIA.Scripting.Attributes;
using UnityEngine;

namespace BattleTech.Network.Client
{
    [ScriptBinding("Net")]
    public class NetworkConsoleHooks
    {
        private static ILog logger = Logger.GetLogger("Network.Client");
        [ScriptBinding("say", Help="Sends a chat message to the server.")]
        public static void ChatSay(string message)
        {
            UnityGameInstance.BattleTechGame.MessageCenter.PublishMessage(
                new ChatMessage(UnityGameInstance.BattleTechGame.ProfileManager.ActiveSession.Callsign,
                    message, true)
            );
        }

        [ScriptBinding("menu")]
        public static void Menu()
        {
            // Each call creates another GameObject; nothing here checks for an existing one.
            new GameObject("NetworkConsoleHooksUI").AddComponent<NetworkConsoleHooksUI>();
        }

        [ScriptBinding]
        public static void ListAllMechs()
        {
            // Logs an error and stops when no network game is active.
            if (!UnityGameInstance.BattleTechGame.NetworkGameInstance.IsNetworkGameActive())
            {
                logger.LogError("Game is not running");
                return;
            }
            foreach (var mech in UnityGameInstance.BattleTechGame.Combat.AllMechs)
            {
                logger.Log($"Mech {mech.UnitName} | {mech.GUID} on Team {mech.team.GUID}");
            }
        }
        [ScriptBinding(Help="matchGuid will be used to list mechs with guids that contain 'matchGuid'")]
        public static void ListMechStats(string matchGuid="")
        {
            foreach (var mech in UnityGameInstance.BattleTechGame.Combat.AllMechs)
            {
                // Matches a case-insensitive substring of the GUID. The default empty string is
                // contained in every GUID, so calling with no argument prints every mech.
                if (mech.GUID.ToLower().Contains(matchGuid.ToLower()))
                    {
                        logger.Log($"Mech {mech.UnitName} | {mech.GUID}]");
                        logger.Log("Armor");
                        foreach (ArmorLocation armorLocation in Enum.GetValues(typeof(ArmorLocation)))
                        {
                            // Enum values for which the mech returns no armor location string are
                            // skipped.
                            if (!string.IsNullOrEmpty(mech.GetStringForArmorLocation(armorLocation)))
                            {
                                logger.Log($"  {armorLocation.ToString()} = {mech.GetCurrentArmor(armorLocation)}");
                            }
                        }
                        logger.Log("Structure");
                        foreach (ChassisLocations cLocation in Enum.GetValues(typeof(ChassisLocations)))
                        {
                            // Enum values for which the mech returns no structure location string
                            // are skipped.
                            if (!string.IsNullOrEmpty(mech.GetStringForStructureLocation(cLocation)))
                            {
                                logger.Log($"  {cLocation.ToString()} = {mech.GetCurrentStructure(cLocation)}");
                            }
                        }
                        logger.Log($"Current Heat = {mech.CurrentHeat}");
                        logger.Log($"Current Stability = {mech.CurrentStability}");
                    }
            }
        }
    }
}
