/*
 * Turns completed mech lab work orders into achievement progress. The constructor only hands the
 * message center and the shared achievement table to the base class. SubscribeToMessages registers
 * for the order-complete message, and OnMessageRecieved filters it to the expected message type.
 * ProcessMechLabOrderComplete then inspects the order's sub-entries and the finished mech's
 * weapons and armor. Achievements are looked up by ID in the shared dictionary, so every ID used
 * here must be present or the indexer throws KeyNotFoundException.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace BattleTech.Achievements {
    public class MechLabProcessor : AchievementProcessor {
        public MechLabProcessor(MessageCenter messageCenter, Dictionary<AchievementID, Achievement> achievements) : base(messageCenter, achievements) {
        }

        public override void SubscribeToMessages(bool subscribe) {
            messageCenter.Subscribe(MessageCenterMessageType.OnSimGameMLOrderComplete, OnMessageRecieved, subscribe);
        }

        /// <summary>
        /// Messages of any other type become null through the as-cast and are ignored.
        /// </summary>
        protected override void OnMessageRecieved(MessageCenterMessage message) {
            SimGameMLOrderCompleteMessage orderMessage = message as SimGameMLOrderCompleteMessage;
            if (orderMessage != null) {
                ProcessMechLabOrderComplete(orderMessage.workOrder, orderMessage.mechDef);
            }
        }

        /// <summary>
        /// Runs only when a mech definition came with the order; a null mechDef skips every
        /// achievement, including the repair one that depends only on the work order.
        /// </summary>
        private void ProcessMechLabOrderComplete(WorkOrderEntry_MechLab workOrder, MechDef mechDef) {
            if (mechDef != null) {
                bool mechRepair = false;
                bool refit = false;

                // Scans every sub-entry, so one order can count as both a repair and a refit;
                // other sub-entry types leave both flags unchanged.
                for (int i = 0; i < workOrder.SubEntries.Count; i++) {
                    WorkOrderType subEntryType = workOrder.SubEntries[i].Type;

                    switch (subEntryType) {
                        case WorkOrderType.MechLabMechRepair:
                            mechRepair = true;
                            break;
                        case WorkOrderType.MechLabComponentInstall:
                            refit = true;
                            break;
                    }
                }

                if (mechRepair) {
                    UpdateAchievement(achievements[AchievementID.MECHLAB_REPAIR_ORDER_25]);
                }

                if (refit) {
                    UpdateAchievement(achievements[AchievementID.MECHLAB_REFIT_25]);
                    UpdateAchievement(achievements[AchievementID.MECHLAB_REFIT_50]);
                }

                // Each flag becomes true once the mech carries at least one weapon of the matching
                // category. Categories are tested in the order ballistic, energy, support,
                // missile, so a weapon that reports several categories counts only under the
                // first.
                bool noBallistics = false;
                bool noEnergy = false;
                bool noMissiles = false;
                bool noSupport = false;
                int ppcCount = 0;

                for (int i = 0; i < mechDef.Inventory.Length; i++) {
                    if (mechDef.Inventory[i].ComponentDefType == ComponentType.Weapon) {
                        WeaponDef weaponDef = mechDef.Inventory[i].Def as WeaponDef;
                        WeaponCategoryValue weaponCategory = weaponDef.WeaponCategoryValue;

                        if (weaponCategory.IsBallistic) {
                            noBallistics = true;
                        }
                        else if (weaponCategory.IsEnergy) {
                            // PPCs are counted only inside the energy branch, so ppcCount counts
                            // energy-category weapons of type PPC.
                            if (weaponDef.Type == WeaponType.PPC) {
                                ppcCount++;
                            }

                            noEnergy = true;
                        }
                        else if (weaponCategory.IsSupport) {
                            noSupport = true;
                        }
                        else if (weaponCategory.IsMissile) {
                            noMissiles = true;
                        }
                    }
                }

                // The weapon-based achievements below require that the order included a component
                // install; a repair-only order never awards them.
                if (refit) {
                    // Complete Refit of a "Awesome" is too easy.
                    if (ppcCount >= 3 && mechDef.Chassis.Description.Name != "Awesome") {
                        // Reached with three or more PPCs on any chassis whose name is not exactly
                        // "Awesome"; the string comparison is case-sensitive.
                        UpdateAchievement(achievements[AchievementID.MECHLAB_TOTALLY_AWESOME]);
                    }

                    // Each of these four checks needs exactly one category flag set. A mech armed
                    // only with ballistic weapons qualifies for the ballistic achievement. A mech
                    // that mixes ballistic and energy weapons qualifies for none of the four, and
                    // neither does a mech with no weapons.
                    if (noBallistics && !noEnergy && !noSupport && !noMissiles) {
                        UpdateAchievement(achievements[AchievementID.MECHLAB_BALLISTIC_WEAPONS]);
                    }
                    if (!noBallistics && noEnergy && !noSupport && !noMissiles) {
                        UpdateAchievement(achievements[AchievementID.MECHLAB_ENERGY_WEAPONS]);
                    }
                    if (!noBallistics && !noEnergy && noSupport && !noMissiles) {
                        UpdateAchievement(achievements[AchievementID.MECHLAB_SMALL_WEAPONS]);
                    }
                    if (!noBallistics && !noEnergy && !noSupport && noMissiles) {
                        UpdateAchievement(achievements[AchievementID.MECHLAB_MISSILE_WEAPONS]);
                    }
                }

                // Full armor means every front location equals its chassis maximum exactly and the
                // three torso rear locations equal their rear maximums; one point short anywhere
                // leaves completeArmor false. Unlike the weapon checks, this one does not depend
                // on the order being a refit.
                bool completeArmor = false;
                if (mechDef.Head.CurrentArmor == mechDef.Chassis.Head.MaxArmor
                    && mechDef.LeftArm.CurrentArmor == mechDef.Chassis.LeftArm.MaxArmor
                    && mechDef.LeftTorso.CurrentArmor == mechDef.Chassis.LeftTorso.MaxArmor
                    && mechDef.CenterTorso.CurrentArmor == mechDef.Chassis.CenterTorso.MaxArmor
                    && mechDef.RightTorso.CurrentArmor == mechDef.Chassis.RightTorso.MaxArmor
                    && mechDef.RightArm.CurrentArmor == mechDef.Chassis.RightArm.MaxArmor
                    && mechDef.LeftLeg.CurrentArmor == mechDef.Chassis.LeftLeg.MaxArmor
                    && mechDef.RightLeg.CurrentArmor == mechDef.Chassis.RightLeg.MaxArmor
                    && mechDef.LeftTorso.CurrentRearArmor == mechDef.Chassis.LeftTorso.MaxRearArmor
                    && mechDef.CenterTorso.CurrentRearArmor == mechDef.Chassis.CenterTorso.MaxRearArmor
                    && mechDef.RightTorso.CurrentRearArmor == mechDef.Chassis.RightTorso.MaxRearArmor
                    ) {
                    completeArmor = true;
                }

                if (completeArmor) {
                    UpdateAchievement(achievements[AchievementID.MECHLAB_TANK_UP]);
                }
            }
        }
    }
}
