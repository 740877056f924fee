/*
 * Builds and applies a debuff that scales down a unit's armor or structure and its ammunition.
 * CreatePoorlyMaintainedEffectData turns armor and ammo reduction fractions into effect data
 * holding the remaining multipliers, and the constructors cache the target's stat collection.
 * OnEffectBegin casts the target to each supported unit kind and calls every Apply method; the
 * ones given null return at once. All changes go through ApplyEffectsToStatistic, which scales
 * both a stat's default and its current value. The later lifecycle overrides only call their base
 * versions, so this type does not restore the scaled values itself.
 */
using System;
using BattleTech.Serialization;

namespace BattleTech
{
    [SerializableContract("PoorlyMaintainedEffect")]
    public class PoorlyMaintainedEffect : Effect
    {
        private StatCollection statCollection { get; set; }

        private PoorlyMaintainedEffect()
        {
        }

        public static EffectData CreatePoorlyMaintainedEffectData(CombatGameConstants constants, float armorReduction, float ammoReduction)
        {
            EffectData effectData = new EffectData();
            BaseDescriptionDef baseDescriptionDef;
            // The description tier depends on the armor reduction: above 0.55 uses the 75 text,
            // above 0.3 uses the 50 text, and anything else uses the 25 text. For example, 0.4
            // picks the 50 description.
            if (armorReduction > 0.55f)
            {
                baseDescriptionDef = constants.CombatUIConstants.PoorlyMaintained75Desc;
            }
            else if (armorReduction > 0.3f)
            {
                baseDescriptionDef = constants.CombatUIConstants.PoorlyMaintained50Desc;
            }
            else
            {
                baseDescriptionDef = constants.CombatUIConstants.PoorlyMaintained25Desc;
            }
            // The new description uses the fixed id PoorlyMaintained and copies the name, details
            // and icon from the chosen tier.
            effectData.Description = new BaseDescriptionDef("PoorlyMaintained", baseDescriptionDef.Name, baseDescriptionDef.Details, baseDescriptionDef.Icon);
            EffectDurationData durationData = new EffectDurationData(-1, 1, -1, true, false, false, false, false);
            effectData.durationData = durationData;
            effectData.effectType = EffectType.PoorlyMaintainedEffect;
            effectData.nature = EffectNature.Debuff;
            // The trigger is passive and the target type is the creator.
            EffectTargetingData targetingData = new EffectTargetingData(EffectTriggerType.Passive, 0, 0, AbilityDef.SpecialRules.NotSet, AuraEffectType.NotSet, EffectTargetType.Creator, false, 0f, false, false, false, true, true);
            effectData.targetingData = targetingData;
            // Reductions are stored as the fraction that remains. An armorReduction of 0.25 gives
            // an armorMod of 0.75, so armor is later scaled to three quarters.
            PoorlyMaintainedEffectData poorlyMaintainedEffectData = new PoorlyMaintainedEffectData(1f - armorReduction, 1f - ammoReduction);
            effectData.poorlyMaintainedEffectData = poorlyMaintainedEffectData;
            return effectData;
        }

        public PoorlyMaintainedEffect(CombatGameState combat, string effectID, int stackItemUID, ICombatant creator, ICombatant target, EffectData effectData, WeaponHitInfo hitInfo, int attackIndex) : base(combat, effectID, stackItemUID, creator, target, creator.GUID, target.GUID, effectData, hitInfo, attackIndex)
        {
            this.initEffects(target, effectData);
        }

        public PoorlyMaintainedEffect(CombatGameState combat, string effectID, int stackItemUID, Team creator, ICombatant target, EffectData effectData, WeaponHitInfo hitInfo, int attackIndex) : base(combat, effectID, stackItemUID, creator, target, creator.GUID, target.GUID, effectData, hitInfo, attackIndex)
        {
            this.initEffects(target, effectData);
        }

        private void initEffects(ICombatant target, EffectData effectData)
        {
            // The target's stat collection is cached for the Apply methods. A target without one
            // makes construction throw.
            this.statCollection = target.StatCollection;
            if (this.statCollection == null)
            {
                throw new ArgumentNullException("PoorlyMaintainedEffect: Couldn't find statCollection on " + target.DisplayName);
            }
        }

        private void ApplyEffectsToMech(Mech targetMech)
        {
            if (targetMech == null)
            {
                return;
            }
            // Each ArmorLocation value is looked up by its stat name on the cached collection. A
            // null result is ignored by ApplyEffectsToStatistic.
            foreach (object locationValue in Enum.GetValues(typeof(ArmorLocation)))
            {
                ArmorLocation loc = (ArmorLocation)((int)locationValue);
                Statistic armorStat = this.statCollection.GetStatistic(targetMech.GetStringForArmorLocation(loc));
                this.ApplyEffectsToStatistic(armorStat, this.effectData.poorlyMaintainedEffectData.armorMod);
            }
            foreach (Weapon weapon in targetMech.Weapons)
            {
                // Only weapons with an ammo category have their InternalAmmo scaled. Weapons whose
                // category is NotSet are left alone.
                if (!weapon.AmmoCategoryValue.Is_NotSet)
                {
                    Statistic internalAmmoStat = weapon.StatCollection.GetStatistic("InternalAmmo");
                    this.ApplyEffectsToStatistic(internalAmmoStat, this.effectData.poorlyMaintainedEffectData.ammoMod);
                }
            }
            // Ammo boxes are scaled through their own stat collections, not the unit's cached one.
            foreach (AmmunitionBox ammunitionBox in targetMech.ammoBoxes)
            {
                Statistic currentAmmoStat = ammunitionBox.StatCollection.GetStatistic("CurrentAmmo");
                this.ApplyEffectsToStatistic(currentAmmoStat, this.effectData.poorlyMaintainedEffectData.ammoMod);
            }
        }

        private void ApplyEffectsToVehicle(Vehicle targetVehicle)
        {
            if (targetVehicle == null)
            {
                return;
            }
            // Works the same way as the mech version, but iterates VehicleChassisLocations for
            // armor.
            foreach (object locationValue in Enum.GetValues(typeof(VehicleChassisLocations)))
            {
                VehicleChassisLocations loc = (VehicleChassisLocations)((int)locationValue);
                Statistic armorStat = this.statCollection.GetStatistic(targetVehicle.GetStringForArmorLocation(loc));
                this.ApplyEffectsToStatistic(armorStat, this.effectData.poorlyMaintainedEffectData.armorMod);
            }
            foreach (Weapon weapon in targetVehicle.Weapons)
            {
                if (!weapon.AmmoCategoryValue.Is_NotSet)
                {
                    Statistic internalAmmoStat = weapon.StatCollection.GetStatistic("InternalAmmo");
                    this.ApplyEffectsToStatistic(internalAmmoStat, this.effectData.poorlyMaintainedEffectData.ammoMod);
                }
            }
            foreach (AmmunitionBox ammunitionBox in targetVehicle.ammoBoxes)
            {
                Statistic currentAmmoStat = ammunitionBox.StatCollection.GetStatistic("CurrentAmmo");
                this.ApplyEffectsToStatistic(currentAmmoStat, this.effectData.poorlyMaintainedEffectData.ammoMod);
            }
        }

        private void ApplyEffectsToTurret(Turret targetTurret)
        {
            if (targetTurret == null)
            {
                return;
            }
            // A turret has a single armor stat, the one named for BuildingLocation.Structure.
            Statistic armorStat = this.statCollection.GetStatistic(targetTurret.GetStringForArmorLocation(BuildingLocation.Structure));
            this.ApplyEffectsToStatistic(armorStat, this.effectData.poorlyMaintainedEffectData.armorMod);
            foreach (Weapon weapon in targetTurret.Weapons)
            {
                if (!weapon.AmmoCategoryValue.Is_NotSet)
                {
                    Statistic internalAmmoStat = weapon.StatCollection.GetStatistic("InternalAmmo");
                    this.ApplyEffectsToStatistic(internalAmmoStat, this.effectData.poorlyMaintainedEffectData.ammoMod);
                }
            }
            foreach (AmmunitionBox ammunitionBox in targetTurret.ammoBoxes)
            {
                Statistic currentAmmoStat = ammunitionBox.StatCollection.GetStatistic("CurrentAmmo");
                this.ApplyEffectsToStatistic(currentAmmoStat, this.effectData.poorlyMaintainedEffectData.ammoMod);
            }
        }

        private void ApplyEffectsToBuilding(Building targetBuilding)
        {
            if (targetBuilding == null)
            {
                return;
            }
            // Buildings only lose structure, scaled by armorMod. They get no weapon or ammo pass.
            Statistic structureStat = this.statCollection.GetStatistic("Structure");
            this.ApplyEffectsToStatistic(structureStat, this.effectData.poorlyMaintainedEffectData.armorMod);
        }

        private void ApplyEffectsToStatistic(Statistic stat, float mod)
        {
            if (stat == null)
            {
                return;
            }
            // For float stats, both the current value and the default are multiplied by mod, and
            // the value is capped at the new default. With value 80, default 100 and mod 0.75, the
            // default becomes 75 and the value 60. A value of 120 would become 90 and then be
            // capped to 75.
            if (stat.CheckType(typeof(float)))
            {
                float scaledValue = stat.Value<float>() * mod;
                float scaledDefault = stat.DefaultValue<float>() * mod;
                if (scaledValue > scaledDefault)
                {
                    scaledValue = scaledDefault;
                }
                // Both the default variant and the value are overwritten, so the reduction changes
                // the stat's baseline as well as its current amount.
                stat.DefaultVariant.SetData<float>(scaledDefault);
                stat.SetValue<float>(scaledValue, false);
                return;
            }
            if (stat.CheckType(typeof(int)))
            {
                // Int stats are scaled in float and truncated by the casts. A value of 7 with mod
                // 0.75 gives 5.25, which is stored as 5.
                float scaledValue = stat.Value<int>() * mod;
                float scaledDefault = stat.DefaultValue<int>() * mod;
                if (scaledValue > scaledDefault)
                {
                    scaledValue = scaledDefault;
                }
                stat.DefaultVariant.SetData<int>((int)scaledDefault);
                stat.SetValue<int>((int)scaledValue, false);
                return;
            }
            // Any stat that is neither float nor int throws, since there is no scaling rule for
            // it.
            throw new ArgumentException("PoorlyMaintainedEffect.ApplyEffectsToStatistic got an invalid statistic: " + stat.name);
        }

        public override void OnEffectBegin(bool skipLogging = false)
        {
            base.OnEffectBegin(skipLogging);
            // A failed cast yields null, and the matching Apply method returns at once, so only
            // the methods for kinds the target actually is do any work.
            Mech targetMech = this.target as Mech;
            Vehicle targetVehicle = this.target as Vehicle;
            Turret targetTurret = this.target as Turret;
            Building targetBuilding = this.target as Building;
            this.ApplyEffectsToMech(targetMech);
            this.ApplyEffectsToVehicle(targetVehicle);
            this.ApplyEffectsToTurret(targetTurret);
            this.ApplyEffectsToBuilding(targetBuilding);
        }

        /// <summary>
        /// These overrides add nothing to the base behaviour, so ending or removing the effect does
        /// not undo the scaling done in OnEffectBegin.
        /// </summary>
        public override void OnEffectPhaseBegin()
        {
            base.OnEffectPhaseBegin();
        }

        public override void OnEffectActivationEnd()
        {
            base.OnEffectActivationEnd();
        }

        public override void OnEffectEnd(bool expired, bool skipLogging = false)
        {
            base.OnEffectEnd(expired, skipLogging);
        }

        public override void OnEffectRemoval(bool skipLogging = false)
        {
            base.OnEffectRemoval(skipLogging);
        }

        public override void OnEffectExpiration()
        {
            base.OnEffectExpiration();
        }

        /// <summary>
        /// True only when the object is the same actor as this effect's target.
        /// </summary>
        public override bool CheckEffectTarget(object target)
        {
            AbstractActor abstractActor = target as AbstractActor;
            return this.Target == abstractActor;
        }

        public override string ToString()
        {
            return this.effectData.Description.Details;
        }
    }
}
