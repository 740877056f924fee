/*
 * Builds the content of one mech performance tooltip from a MechDef and a stat type. The content
 * is a description def, a rating string and a dictionary that maps localized labels to formatted
 * values. The constructor takes a supplied description or resolves one by stat type. SetData then
 * dispatches to the matching Set*Data method, and that method scans def.Inventory and fills
 * dataList. GetEffectMod extracts one numeric modifier from a component's status effect when all
 * its targeting fields match. The Set*Data methods add, subtract or multiply those modifiers into
 * their totals.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

namespace BattleTech
{
    public class StatTooltipData
    {
        public StatType dataType;
        public BaseDescriptionDef description;
        public string rating;
        /// <summary>
        /// Starts false and becomes true only after the looked-up def is in hand, possibly inside
        /// the load callback. When a description is passed to the constructor, this flag stays
        /// false even though description is set.
        /// </summary>
        public bool descriptionSet = false;

        /// <summary>
        /// Keys are localized labels and values are formatted strings. Each Set*Data method adds
        /// distinct labels once, since Dictionary.Add throws on a repeated key. The map is replaced
        /// with null for StatType.Invalid.
        /// </summary>
        public Dictionary<string, string> dataList = new Dictionary<string, string>();

        /// <summary>
        /// Remains null for StatType.Invalid, because no case in SetDescription assigns it.
        /// </summary>
        private string descriptionDefId;

        public const string TOOLTIP_SPEED_DEF = "TooltipMechPerformanceSpeed";
        public const string TOOLTIP_HEAT_DEF = "TooltipMechPerformanceHeat";
        public const string TOOLTIP_DURABILITY_DEF = "TooltipMechPerformanceDurability";
        public const string TOOLTIP_RANGE_DEF = "TooltipMechPerformanceRange";
        public const string TOOLTIP_MELEE_DEF = "TooltipMechPerformanceMelee";
        public const string TOOLTIP_FIREPOWER_DEF = "TooltipMechPerformanceFirepower";

        /// <summary>
        /// def is read by every stat type except Invalid, so it must be non-null for those types.
        /// The description is resolved before SetData runs, but the two steps do not depend on each
        /// other.
        /// </summary>
        public StatTooltipData(StatType type, MechDef def, BaseDescriptionDef bdd = null)
        {
            dataType = type;

            if (bdd != null)
            {
                description = bdd;
            }
            else
            {
                SetDescription();
            }

            SetData(def);
        }

        private void SetDescription()
        {
            switch (dataType)
            {
                case StatType.Movement:
                    descriptionDefId = TOOLTIP_SPEED_DEF;
                    break;
                case StatType.HeatEffeciency:
                    descriptionDefId = TOOLTIP_HEAT_DEF;
                    break;
                case StatType.Durability:
                    descriptionDefId = TOOLTIP_DURABILITY_DEF;
                    break;
                case StatType.AvgRange:
                    descriptionDefId = TOOLTIP_RANGE_DEF;
                    break;
                case StatType.Melee:
                    descriptionDefId = TOOLTIP_MELEE_DEF;
                    break;
                case StatType.Firepower:
                    descriptionDefId = TOOLTIP_FIREPOWER_DEF;
                    break;
                case StatType.Invalid:
                    break;
            }

            descriptionSet = false;
            // A def already held by the DataManager is used at once. Otherwise a load request is
            // queued, and description is filled when its callback fires.
            if (!string.IsNullOrEmpty(descriptionDefId) && UnityGameInstance.BattleTechGame.DataManager.BaseDescriptionDefs.Exists(descriptionDefId))
            {
                description = UnityGameInstance.BattleTechGame.DataManager.BaseDescriptionDefs.Get(descriptionDefId);
                descriptionSet = true;
            }
            else
            {
                BattleTech.Data.LoadRequest loadRequest = UnityGameInstance.BattleTechGame.DataManager.CreateLoadRequest(null, false);
                loadRequest.AddLoadRequest<BaseDescriptionDef>(BattleTechResourceType.BaseDescriptionDef, descriptionDefId, delegate (string id, BaseDescriptionDef def)
                {
                    description = def;
                    descriptionSet = true;
                }, false);
                loadRequest.ProcessRequests(0xA);
            }
        }

        private void SetData(MechDef def)
        {
            // value and maxValue are passed by reference to MechStatisticsRules, which may
            // overwrite them. maxValue is not kept afterwards. For StatType.Invalid neither is
            // touched, so the rating is "0".
            float value = 0;
            float maxValue = 10;

            switch (dataType)
            {
                case StatType.Invalid:
                    dataList = null;
                    break;
                case StatType.Movement:
                    SetMovementData(def);
                    MechStatisticsRules.CalculateMovementStat(def, ref value, ref maxValue);
                    break;
                case StatType.HeatEffeciency:
                    SetHeatData(def);
                    MechStatisticsRules.CalculateHeatEfficiencyStat(def, ref value, ref maxValue);
                    break;
                case StatType.Durability:
                    SetDurabilityData(def);
                    MechStatisticsRules.CalculateDurabilityStat(def, ref value, ref maxValue);
                    break;
                case StatType.AvgRange:
                    SetRangeData(def);
                    MechStatisticsRules.CalculateRangeStat(def, ref value, ref maxValue);
                    break;
                case StatType.Melee:
                    SetMeleeData(def);
                    MechStatisticsRules.CalculateMeleeStat(def, ref value, ref maxValue);
                    break;
                case StatType.Firepower:
                    SetFirepowerData(def);
                    MechStatisticsRules.CalculateFirepowerStat(def, ref value, ref maxValue);
                    break;
            }

            // Negative ratings are floored at zero before formatting; for example, -1.5 becomes
            // "0". ToString uses the current culture.
            value = value > 0 ? value : 0;
            rating = value.ToString();
        }

        /// <summary>
        /// Walk and sprint come straight from the chassis. Jump distance is looked up in MoveTable
        /// by the number of jump jets that are not destroyed, and a count past the end uses the
        /// last entry. For example, with a nine-entry table, 3 jets read MoveTable[3] and 12 jets
        /// read MoveTable[8].
        /// </summary>
        private void SetMovementData(MechDef def)
        {
            var combat = MechStatisticsRules.Combat;
            float walk = def.Chassis.MovementCapDef.MaxWalkDistance;
            float sprint = def.Chassis.MovementCapDef.MaxSprintDistance;

            int numJumpJets = 0;
            for (int i = 0; i < def.Inventory.Length; i++)
            {
                if ((def.Inventory[i].ComponentDefType == ComponentType.Upgrade &&
                      def.Inventory[i].DamageLevel != ComponentDamageLevel.Destroyed))
                {
                    continue;
                }
                if ((def.Inventory[i].ComponentDefType == ComponentType.JumpJet &&
                     def.Inventory[i].DamageLevel != ComponentDamageLevel.Destroyed))
                {
                    numJumpJets += 1;
                }
            }

            float jump = 0;
            // With no working jump jets, jump stays 0 and the multiplier below has no effect.
            if (numJumpJets > 0)
            {
                if (numJumpJets >= combat.MoveConstants.MoveTable.Length)
                {
                    jump = combat.MoveConstants.MoveTable[combat.MoveConstants.MoveTable.Length - 1];
                }
                else
                {
                    jump = combat.MoveConstants.MoveTable[numJumpJets];
                }
            }
            // The multiplier starts at 1 and adds every JumpDistanceMultiplier Float_Add modifier
            // on working jets. Two jets carrying +0.1 each give 1.2, so a table value of 120
            // becomes 144.
            float jumpMod = 1;
            for (int i = 0; i < def.Inventory.Length; i++)
            {
                if ((def.Inventory[i].ComponentDefType == ComponentType.JumpJet &&
                     def.Inventory[i].DamageLevel != ComponentDamageLevel.Destroyed))
                {
                    JumpJetDef j = def.Inventory[i].Def as JumpJetDef;
                    if (j != null)
                    {
                        for (int e = 0; e < j.statusEffects.Length; e++)
                        {
                            jumpMod += GetEffectMod(j.statusEffects[e], "JumpDistanceMultiplier", StatisticEffectData.TargetCollection.NotSet,
                                StatCollection.StatOperation.Float_Add);
                        }
                    }
                }
            }

            jump *= jumpMod;

            dataList.Add(Localize.Strings.T("Max Move"), Localize.Strings.T("{0}m", walk.ToString()));
            dataList.Add(Localize.Strings.T("Max Sprint"), Localize.Strings.T("{0}m", sprint.ToString()));
            dataList.Add(Localize.Strings.T("Max Jump"), Localize.Strings.T("{0}m", jump.ToString()));
        }

        /// <summary>
        /// Heat sinks are counted whatever their damage level. Jump jets and weapons are counted
        /// only when not destroyed.
        /// </summary>
        private void SetHeatData(MechDef def)
        {
            CombatGameConstants combat = CombatGameConstants.GetInstance(UnityGameInstance.BattleTechGame);

            // Multiplication binds first, so this is chassis Heatsinks plus InternalHeatSinkCount
            // times DefaultHeatSinkDissipationCapacity. Each heat sink in the inventory then adds
            // its own DissipationCapacity.
            float sinking = def.Chassis.Heatsinks + combat.Heat.InternalHeatSinkCount * combat.Heat.DefaultHeatSinkDissipationCapacity;
            float alphaStrike = 0;
            float avgJump = 0;
            // Shutdown starts at 100, and each MaxHeat Int_Add modifier on a heat sink raises it.
            float shutdown = 100;

            List<float> statusMultList = new List<float>();
            int numJumpJets = 0;

            for (int i = 0, length = def.Inventory.Length; i < length; i++)
            {
                if (def.Inventory[i].ComponentDefType == ComponentType.HeatSink)
                {
                    HeatSinkDef s = def.Inventory[i].Def as HeatSinkDef;
                    if (s != null)
                    {
                        sinking += s.DissipationCapacity;
                        for (int e = 0; e < s.statusEffects.Length; e++)
                        {
                            float ef = GetEffectMod(s.statusEffects[e], "HeatGenerated", StatisticEffectData.TargetCollection.Weapon,
                                StatCollection.StatOperation.Float_Multiply);
                            // Only positive HeatGenerated multipliers are kept, because
                            // GetEffectMod returns 0 for effects that do not match.
                            if (ef > 0)
                            {
                                statusMultList.Add(ef);
                            }

                            shutdown += GetEffectMod(s.statusEffects[e], "MaxHeat", StatisticEffectData.TargetCollection.NotSet, StatCollection.StatOperation.Int_Add);
                        }
                    }
                }
                else if (def.Inventory[i].ComponentDefType == ComponentType.JumpJet && def.Inventory[i].DamageLevel != ComponentDamageLevel.Destroyed)
                {
                    numJumpJets += 1;
                }
                else if (def.Inventory[i].ComponentDefType == ComponentType.Weapon && def.Inventory[i].DamageLevel != ComponentDamageLevel.Destroyed)
                {
                    WeaponDef w = def.Inventory[i].Def as WeaponDef;
                    if (w != null)
                    {
                        alphaStrike += w.HeatGenerated;
                    }
                }
            }

            for (int i = 0; i < statusMultList.Count; i++)
            {
                // Every kept multiplier scales the summed weapon heat. For example, 50 heat with
                // multipliers 0.9 and 0.8 becomes 36.
                alphaStrike *= statusMultList[i];
            }

            // Scales linearly with working jets. For example, 4 jets with JumpHeatPerUnit 3 and
            // JumpHeatUnitSize 10 give 4 * 30 / 3 = 40.
            avgJump = numJumpJets * (combat.Heat.JumpHeatPerUnit * combat.Heat.JumpHeatUnitSize) / 3;

            dataList.Add(Localize.Strings.T("Heat Sinking"), Localize.Strings.T("{0} Heat", sinking.ToString()));
            dataList.Add(Localize.Strings.T("Alpha Strike"), Localize.Strings.T("{0} Heat", alphaStrike.ToString()));
            dataList.Add(Localize.Strings.T("Avg. Jump Heat"), Localize.Strings.T("{0} Heat", avgJump.ToString()));
            dataList.Add(Localize.Strings.T("Shutdown"), Localize.Strings.T("{0} Heat", shutdown.ToString()));
        }

        /// <summary>
        /// Structure and armor are the mech's current values. Stability and DFA self damage read
        /// modifiers only from upgrades that are not destroyed.
        /// </summary>
        private void SetDurabilityData(MechDef def)
        {
            float structure = def.MechDefCurrentStructure;
            float armor = def.MechDefCurrentArmor;
            float stabilityDef = 0;

            float dfaSelfDmg = def.Chassis.DFASelfDamage;

            List<float> statusMultList = new List<float>();
            for (int i = 0; i < def.Inventory.Length; i++)
            {
                if ((def.Inventory[i].ComponentDefType == ComponentType.Upgrade &&
                   def.Inventory[i].DamageLevel != ComponentDamageLevel.Destroyed))
                {
                    UpgradeDef u = def.Inventory[i].Def as UpgradeDef;
                    if (u != null)
                    {
                        for (int e = 0; e < u.statusEffects.Length; e++)
                        {
                            float ef = GetEffectMod(u.statusEffects[e], "ReceivedInstabilityMultiplier", StatisticEffectData.TargetCollection.NotSet,
                                StatCollection.StatOperation.Float_Multiply);
                            // dfaSelfDmg is lowered by each DFA-subtype DFASelfDamage
                            // Float_Subtract modifier. Effects that do not match subtract 0.
                            dfaSelfDmg -= GetEffectMod(u.statusEffects[e], "DFASelfDamage", StatisticEffectData.TargetCollection.NotSet,
                                StatCollection.StatOperation.Float_Subtract, WeaponSubType.DFA);
                            if (ef > 0)
                            {
                                statusMultList.Add(ef);
                            }
                        }
                    }
                }
            }

            // Because stabilityDef starts at 0, the first kept multiplier seeds the product, and
            // the later ones multiply into it.
            for (int i = 0; i < statusMultList.Count; i++)
            {
                if (i > 0)
                {
                    stabilityDef *= statusMultList[i];
                }
                else
                {
                    stabilityDef = statusMultList[i];
                }
            }

            // The product is shown as a percentage reduction: multipliers 0.8 and 0.9 give 0.72,
            // shown as 28%. With no multipliers the value stays 0 and shows as "0%".
            if (stabilityDef != 0)
            {
                stabilityDef = stabilityDef * 100f;
                stabilityDef = 100f - stabilityDef;
            }

            string sdString = string.Format("{0}%", stabilityDef.ToString());

            dataList.Add(Localize.Strings.T("Structure"), structure.ToString());
            dataList.Add(Localize.Strings.T("Armor"), armor.ToString());
            dataList.Add(Localize.Strings.T("Stability Def"), sdString);
            dataList.Add(Localize.Strings.T("DFA Self Dmg"), dfaSelfDmg.ToString());
        }

        /// <summary>
        /// Only weapons that are not destroyed count. Max Range is the largest MaxRange among them,
        /// and Optimal Range is the mean of their MediumRange values.
        /// </summary>
        private void SetRangeData(MechDef def)
        {
            float maxRange = 0;
            float optRange = 0;
            float optRangeSum = 0;
            int weaponCount = 0;

            for (int i = 0; i < def.Inventory.Length; i++)
            {
                if ((def.Inventory[i].ComponentDefType == ComponentType.Weapon &&
                     def.Inventory[i].DamageLevel != ComponentDamageLevel.Destroyed))
                {
                    WeaponDef w = def.Inventory[i].Def as WeaponDef;
                    if (w != null)
                    {
                        weaponCount += 1;
                        if (w.MaxRange > maxRange)
                        {
                            maxRange = w.MaxRange;
                        }

                        optRangeSum += w.MediumRange;
                    }
                }
            }

            // Mean of medium ranges; for example, 270, 270 and 360 give 300. A mech with no
            // working weapons shows 0 instead of dividing by zero.
            optRange = weaponCount > 0 ? (optRangeSum / weaponCount) : 0;

            dataList.Add(Localize.Strings.T("Max Range"), Localize.Strings.T("{0}m", maxRange.ToString()));
            dataList.Add(Localize.Strings.T("Optimal Range"), Localize.Strings.T("{0}m", optRange.ToString()));
        }

        /// <summary>
        /// Base damage is chassis tonnage, and the quirk is the difference from chassis
        /// MeleeDamage. For example, tonnage 50 and MeleeDamage 60 give base 50 and quirk 10. Total
        /// damage and instability add melee-subtype Float_Add modifiers, and DFA damage is twice
        /// the chassis DFADamage plus DFA-subtype additions. Here upgrades are read whatever their
        /// damage level.
        /// </summary>
        private void SetMeleeData(MechDef def)
        {
            float baseDmg = def.Chassis.Tonnage;
            float quirkDmg = (def.Chassis.MeleeDamage - def.Chassis.Tonnage);

            float totalDmg = def.Chassis.MeleeDamage;
            float totalInstability = def.Chassis.MeleeInstability;
            float dfaDmg = def.Chassis.DFADamage * 2;

            for (int i = 0; i < def.Inventory.Length; i++)
            {
                if ((def.Inventory[i].ComponentDefType == ComponentType.Upgrade))
                {
                    UpgradeDef u = def.Inventory[i].Def as UpgradeDef;
                    if (u != null)
                    {
                        for (int e = 0; e < u.statusEffects.Length; e++)
                        {
                            totalDmg += GetEffectMod(u.statusEffects[e], "DamagePerShot", StatisticEffectData.TargetCollection.Weapon,
                                StatCollection.StatOperation.Float_Add, WeaponSubType.Melee);
                            totalInstability += GetEffectMod(u.statusEffects[e], "Instability", StatisticEffectData.TargetCollection.Weapon,
                                StatCollection.StatOperation.Float_Add, WeaponSubType.Melee);

                            dfaDmg += GetEffectMod(u.statusEffects[e], "DamagePerShot", StatisticEffectData.TargetCollection.Weapon,
                                   StatCollection.StatOperation.Float_Add, WeaponSubType.DFA);
                        }
                    }
                }
            }

            dataList.Add(Localize.Strings.T("Base Dmg"), baseDmg.ToString());
            dataList.Add(Localize.Strings.T("Chassis Quirk"), quirkDmg.ToString());
            dataList.Add(Localize.Strings.T("Total Dmg"), totalDmg.ToString());
            dataList.Add(Localize.Strings.T("Stability Dmg"), totalInstability.ToString());
            dataList.Add(Localize.Strings.T("DFA Dmg"), dfaDmg.ToString());
        }

        /// <summary>
        /// Sums damage and instability over weapons that are not destroyed, each multiplied by
        /// ShotsWhenFired. For example, 5 damage at 4 shots adds 20.
        /// </summary>
        private void SetFirepowerData(MechDef def)
        {
            float maxDmg = 0;
            float instDmg = 0;

            for (int i = 0; i < def.Inventory.Length; i++)
            {
                if ((def.Inventory[i].ComponentDefType == ComponentType.Weapon &&
                     def.Inventory[i].DamageLevel != ComponentDamageLevel.Destroyed))
                {
                    WeaponDef w = def.Inventory[i].Def as WeaponDef;
                    if (w != null)
                    {
                        if (w.ShotsWhenFired > 0)
                        {
                            maxDmg += (w.Damage * w.ShotsWhenFired);
                            instDmg += (w.Instability * w.ShotsWhenFired);
                        }
                        else
                        {
                            // A ShotsWhenFired of zero or less counts as a single shot.
                            maxDmg += w.Damage;
                            instDmg += w.Instability;
                        }
                    }
                }
            }

            dataList.Add(Localize.Strings.T("Max Dmg"), maxDmg.ToString());
            dataList.Add(Localize.Strings.T("Max Stability Dmg"), instDmg.ToString());
        }

        /// <summary>
        /// Returns the modifier only when the effect's stat name, target collection, operation and
        /// weapon subtype all match exactly. The default subTarget, NotSet, therefore matches only
        /// effects whose subtype is also NotSet. Every mismatch returns 0, which adds nothing to
        /// sums but would zero a product, so multiply callers keep only positive results.
        /// </summary>
        private float GetEffectMod(EffectData def, string statName, StatisticEffectData.TargetCollection target, StatCollection.StatOperation operation,
            WeaponSubType subTarget = WeaponSubType.NotSet)
        {
            StatisticEffectData e = def.statisticData;
            if (e != null && e.statName == statName && e.targetCollection == target &&
                e.operation == operation && e.targetWeaponSubType == subTarget)
            {
                // Parsed with the invariant culture so "1.5" reads the same under any locale. A
                // modValue that is not numeric throws here.
                return float.Parse(e.modValue, CultureInfo.InvariantCulture);
            }

            return 0;
        }
    }
}
