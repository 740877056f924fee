/*
 * Awards skirmish and multiplayer achievements when a skirmish contract ends. OnMessageRecieved
 * casts the incoming message to the skirmish-complete type and hands its contract and multiplayer
 * flag to ProcessSkirmishComplete. That method branches first on single-player versus multiplayer,
 * then on the mission result. Single-player victories are graded by each side's summed battle
 * value, computed by LanceBattleValue, and by the makeup of both lances; multiplayer matches
 * update match, win and loss counters. Undecided results change nothing.
 */
using System.Collections.Generic;

namespace BattleTech.Achievements {
    public class SkirmishProcessor : AchievementProcessor {

        public SkirmishProcessor(MessageCenter messageCenter, Dictionary<AchievementID, Achievement> achievements) : base(messageCenter, achievements) {
        }

        public override void SubscribeToMessages(bool subscribe) {
            messageCenter.Subscribe(MessageCenterMessageType.OnSkirmishContractComplete, OnMessageRecieved, subscribe);
        }

        protected override void OnMessageRecieved(MessageCenterMessage message) {
            AchievementSkirmishCompleteMessage skirmishMessage = message as AchievementSkirmishCompleteMessage;
            if (skirmishMessage != null) {
                ProcessSkirmishComplete(skirmishMessage.SkirmishContract, skirmishMessage.IsMultiplayer);
            }
        }

        protected void ProcessSkirmishComplete(Contract skirmishContract, bool isMultiplayer) {
            if (skirmishContract.TheMissionResult != MissionResult.Undecided) {

                // The single-player branch needs a non-multiplayer match whose contract has
                // SimGameContract false; if either condition fails, the else branch below updates
                // the multiplayer achievements.
                if (!isMultiplayer && !skirmishContract.SimGameContract) {
                    if (skirmishContract.TheMissionResult == MissionResult.Victory) {

                        int playerLanceValue = LanceBattleValue(skirmishContract.PlayerUnitResults);
                        int enemyLanceValue = LanceBattleValue(skirmishContract.OpponentUnitResults);

                        // Both lances must fall in the same value band for a bracket win. The
                        // first test needs both sides at or under 15,000,000, but the later tests
                        // are chosen by the player's value alone. So player 12,000,000 against
                        // enemy 18,000,000 matches no bracket, while player 18,000,000 against
                        // enemy 16,000,000 earns the battle bracket.
                        if (playerLanceValue <= 15000000 && enemyLanceValue <= 15000000) {
                            UpdateAchievement(achievements[AchievementID.SKIRMISH_CLASH_WIN]);
                        }
                        else if (playerLanceValue > 15000000 && playerLanceValue <= 20000000) {
                            if (enemyLanceValue > 15000000 && enemyLanceValue <= 20000000) {
                                UpdateAchievement(achievements[AchievementID.SKIRMISH_BATTLE_WIN]);
                            }
                        }
                        else if (playerLanceValue > 20000000 && playerLanceValue <= 25000000) {
                            if (enemyLanceValue > 20000000 && enemyLanceValue <= 25000000) {
                                UpdateAchievement(achievements[AchievementID.SKIRMISH_WAR_WIN]);
                            }
                        }
                        else if (playerLanceValue > 25000000 && enemyLanceValue > 25000000) {
                            UpdateAchievement(achievements[AchievementID.SKIRMISH_UNLIMITED_WIN]);
                        }

                        // Requires fewer player units than enemy units, regardless of battle
                        // value.
                        if (skirmishContract.PlayerUnitResults.Count < skirmishContract.OpponentUnitResults.Count) {
                            UpdateAchievement(achievements[AchievementID.SKIRMISH_UNBALANCED]);
                        }

                        // The difference is positive when the enemy lance is worth more, and the
                        // bands are half-open. Enemy 22,000,000 against player 11,000,000 gives
                        // 11,000,000 and updates only the 10M achievement; a negative difference,
                        // or one under 5,000,000, updates none.
                        int battleValueDiff = enemyLanceValue - playerLanceValue;

                        if (battleValueDiff >= 5000000 && battleValueDiff < 10000000) {
                            UpdateAchievement(achievements[AchievementID.SKIRMISH_5M_LESS]);
                        }

                        if (battleValueDiff >= 10000000 && battleValueDiff < 15000000) {
                            UpdateAchievement(achievements[AchievementID.SKIRMISH_10M_LESS]);
                        }

                        if (battleValueDiff >= 15000000) {
                            UpdateAchievement(achievements[AchievementID.SKIRMISH_15M_LESS]);
                        }

                        UpdateAchievement(achievements[AchievementID.SKIRMISH_WINS_10]);
                        UpdateAchievement(achievements[AchievementID.SKIRMISH_WINS_50]);
                        UpdateAchievement(achievements[AchievementID.SKIRMISH_WINS_100]);

                        // The three lance-makeup checks below apply only to four-against-four
                        // matches.
                        if (skirmishContract.PlayerUnitResults.Count == 4 && skirmishContract.OpponentUnitResults.Count == 4) {
                            bool madeOfScrap = false;
                            // Every player mech must use the Locust chassis, and destroyed mechs
                            // still count.
                            for (int i = 0; i < skirmishContract.PlayerUnitResults.Count; i++) {
                                if (skirmishContract.PlayerUnitResults[i].mech.Chassis.Description.Name == "Locust") {
                                    madeOfScrap = true;
                                }
                                else {
                                    madeOfScrap = false;
                                    break;
                                }
                            }

                            if (madeOfScrap) {
                                UpdateAchievement(achievements[AchievementID.SKIRMISH_LOCUSTS]);
                            }

                            bool madeFromGundams = false;
                            // Each unit must be an UrbanMech or SuburbanMech chassis that was not
                            // destroyed. The continue skips the reset, while any other unit clears
                            // the flag and ends the loop.
                            for (int i = 0; i < skirmishContract.PlayerUnitResults.Count; i++) {
                                if (skirmishContract.PlayerUnitResults[i].mech.Chassis.Description.Name == "UrbanMech" ||
                                    skirmishContract.PlayerUnitResults[i].mech.Chassis.Description.Name == "SuburbanMech") {
                                    if (!skirmishContract.PlayerUnitResults[i].mech.IsDestroyed) {
                                        madeFromGundams = true;
                                        continue;
                                    }
                                }

                                madeFromGundams = false;
                                break;
                            }

                            if (madeFromGundams) {
                                UpdateAchievement(achievements[AchievementID.SECRET_TRASHMEN]);
                            }

                            bool milfordTestedCrabs = false;
                            // Every player mech must be a King Crab that was not destroyed.
                            for (int i = 0; i < skirmishContract.PlayerUnitResults.Count; i++) {
                                if (skirmishContract.PlayerUnitResults[i].mech.Chassis.Description.Name == "King Crab" && !skirmishContract.PlayerUnitResults[i].mech.IsDestroyed) {
                                    milfordTestedCrabs = true;
                                }
                                else {
                                    milfordTestedCrabs = false;
                                    break;
                                }
                            }

                            if (milfordTestedCrabs) {
                                UpdateAchievement(achievements[AchievementID.SECRET_DEADLIEST_CATCH]);
                            }
                        }
                        // Three Commando units against exactly one Atlas. Any non-Commando player
                        // unit, or a different opponent count, clears the flag.
                        bool isMachio = false;
                        if (skirmishContract.PlayerUnitResults.Count == 3) {
                            for (int i = 0; i < skirmishContract.PlayerUnitResults.Count; i++) {
                                if (skirmishContract.PlayerUnitResults[i].mech.Chassis.Description.Name == "Commando") {
                                    isMachio = true;
                                }
                                else {
                                    isMachio = false;
                                    break;
                                }
                            }

                            if (isMachio) {
                                if (skirmishContract.OpponentUnitResults.Count == 1) {
                                    // With one opponent this loop runs once, so the flag ends up
                                    // showing whether that opponent is an Atlas.
                                    for (int i = 0; i < skirmishContract.OpponentUnitResults.Count; i++) {
                                        if (skirmishContract.OpponentUnitResults[i].mech.Chassis.Description.Name == "Atlas") {
                                            isMachio = true;
                                        }
                                        else {
                                            isMachio = false;
                                        }
                                    }
                                }
                                else {
                                    isMachio = false;
                                }
                            }
                        }

                        if (isMachio) {
                            UpdateAchievement(achievements[AchievementID.SECRET_THREE_ON_ONE]);
                        }

                        // The reverse case: a single Atlas against exactly four Commandos.
                        bool oneManWolfPack = false;
                        if (skirmishContract.PlayerUnitResults.Count == 1) {
                            for (int i = 0; i < skirmishContract.PlayerUnitResults.Count; i++) {
                                if (skirmishContract.PlayerUnitResults[i].mech.Chassis.Description.Name == "Atlas") {
                                    oneManWolfPack = true;
                                }
                                else {
                                    oneManWolfPack = false;
                                }
                            }

                            if (oneManWolfPack && skirmishContract.OpponentUnitResults.Count == 4) {
                                for (int i = 0; i < skirmishContract.OpponentUnitResults.Count; i++) {
                                    if (skirmishContract.OpponentUnitResults[i].mech.Chassis.Description.Name == "Commando") {
                                        oneManWolfPack = true;
                                    }
                                    else {
                                        oneManWolfPack = false;
                                        break;
                                    }
                                }
                            }
                            else {
                                oneManWolfPack = false;
                            }
                        }

                        if (oneManWolfPack) {
                            UpdateAchievement(achievements[AchievementID.SECRET_ATLAS_SHRUGGED]);
                        }
                    }

                    // Defeats update the loss achievement; other non-victory results, such as a
                    // retreat, update nothing here.
                    if (skirmishContract.TheMissionResult == MissionResult.Defeat) {
                        UpdateAchievement(achievements[AchievementID.SKIRMISH_LOSS_1]);
                    }
                }
                else {
                    // Match counters update for every decided multiplayer match, win or lose.
                    UpdateAchievement(achievements[AchievementID.MP_MATCH_5]);
                    UpdateAchievement(achievements[AchievementID.MP_MATCH_50]);
                    UpdateAchievement(achievements[AchievementID.MP_MATCH_100]);

                    if (skirmishContract.TheMissionResult == MissionResult.Victory) {
                        UpdateAchievement(achievements[AchievementID.MP_WINS_1]);
                        UpdateAchievement(achievements[AchievementID.MP_WINS_25]);
                        UpdateAchievement(achievements[AchievementID.MP_WINS_50]);
                        UpdateAchievement(achievements[AchievementID.MP_WINS_100]);

                        // Winning three against four updates the outnumbered multiplayer
                        // achievement.
                        if (skirmishContract.PlayerUnitResults.Count == 3 && skirmishContract.OpponentUnitResults.Count == 4) {
                            UpdateAchievement(achievements[AchievementID.MP_WIN_3VS4]);
                        }
                    }

                    if (skirmishContract.TheMissionResult == MissionResult.Defeat) {
                        UpdateAchievement(achievements[AchievementID.MP_LOSSES_10]);
                    }
                }
            }
        }

        /// <summary>
        /// Sums BattleValue over the units' mechs; an empty list gives 0.
        /// </summary>
        private int LanceBattleValue(List<UnitResult> unitResults) {
            int batVal = 0;
            foreach (UnitResult unitResult in unitResults) {
                batVal += unitResult.mech.BattleValue;
            }
            return batVal;
        }
    }
}
