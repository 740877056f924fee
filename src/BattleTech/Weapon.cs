/*
 * Models one weapon mounted on a mech, vehicle or turret. It exposes the weapon's combat numbers,
 * such as range, damage, heat, shots and ammo, and tracks its firing state across a round.
 * InitStats seeds a stat collection from the WeaponDef, or from the mech chassis for melee
 * weapons. The properties read those stats back, applying COIL evasive-pip scaling, design-mask
 * multipliers and global combat multipliers. Each round, ResetWeapon clears the firing flags, and
 * PreFireWeapon draws ammo (internal ammo first, then ammo boxes in list order) before FireWeapon
 * adds heat and triggers on-fire floatie effects.
 */
using BattleTech.Data;
using BattleTech.Rendering;
using BattleTech.Serialization;
using fastJSON;
using ZENVORIA.Collections;
using ZENVORIA.Logging;
using ZENVORIA.Util;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace BattleTech
{
    /// <summary>
    /// Saved through the "Weapon" serialization contract; members marked SaveGame are the
    /// per-weapon state written to save games.
    /// </summary>
    [SerializableContract("Weapon")]
    public class Weapon : MechComponent
    {
        /// <summary>
        /// Uses an `as` cast, so this is null when componentDef is not a WeaponDef; most members
        /// below dereference it without a check and need a WeaponDef in place.
        /// </summary>
        public WeaponDef weaponDef { get { return componentDef as WeaponDef; } }

        /// <summary>
        /// Stays null until InitGameRep assigns a WeaponRepresentation; every use in this class
        /// checks for null first.
        /// </summary>
        public WeaponRepresentation weaponRep { get { return componentRep as WeaponRepresentation; } }

        /// <summary>
        /// The mech constructor sets this to 99, OnNewRound adds one each round, and CompleteFiring
        /// sets it back to 0; the vehicle and turret constructors leave it at 0.
        /// </summary>
        [SerializableMember(SerializationTarget.SaveGame)]
        public int roundsSinceLastFire { get; private set; }

        /// <summary>
        /// SetAmmoBoxes replaces this list, CurrentAmmo sums it, and DecrementAmmo drains it front
        /// to back; it is excluded from JSON.
        /// </summary>
        [JsonIgnore]
        public List<AmmunitionBox> ammoBoxes = new List<AmmunitionBox>();

        [NonSerialized, JsonIgnore] private static readonly ILog logger = ZENVORIA.Logging.Logger.GetLogger("Generic", LogLevel.Warning);

#region Weapon Properties
        public WeaponCategoryValue WeaponCategoryValue => weaponDef.WeaponCategoryValue;

        public WeaponType Type => weaponDef.Type;

        public WeaponSubType WeaponSubType => weaponDef.WeaponSubType;

        // Range
        public float MinRange => Mathf.Max(0.0f, statCollection.GetValue<float>("MinRange"));

        /// <summary>
        /// Like the other range stats, it is clamped at 0, so modifiers that push the stat negative
        /// read as 0.
        /// </summary>
        public float MaxRange => Mathf.Max(0.0f, statCollection.GetValue<float>("MaxRange"));

        public float ShortRange => Mathf.Max(0.0f, statCollection.GetValue<float>("ShortRange"));

        public float MediumRange => Mathf.Max(0.0f, statCollection.GetValue<float>("MediumRange"));

        public float LongRange => Mathf.Max(0.0f, statCollection.GetValue<float>("LongRange"));

        public AmmoCategoryValue AmmoCategoryValue => weaponDef.AmmoCategoryValue;
        
        /// <summary>
        /// Scales per-shot damage by evasive pips raised to the def's "EvasiveExponent". Example:
        /// 20 damage, exponent 0.5, 4 pips gives 20 * 4^0.5 = 40. With 0 pips the power is 0, and
        /// Max keeps the base 20. No scaling happens if the exponent is missing, if COIL multiplies
        /// shots instead (see ShotsWhenFired), or if the parent sprinted. A jump blocks it unless
        /// COILUsesJumping is set.
        /// </summary>
        public float GetCOILDamageFromEvasivePips(int evasivePips, bool parentJumped, bool parentSprinted)
        {
            float dmgPerShot = statCollection.GetValue<float>("DamagePerShot");
            Variant evasivePipMultiplierExponent = weaponDef.GetAdditionalData("EvasiveExponent");
            if (evasivePipMultiplierExponent != null && !combat.Constants.ResolutionConstants.COILMultipliesShots && !parentSprinted)
            {
                if (!parentJumped || combat.Constants.ResolutionConstants.COILUsesJumping)
                {
                    dmgPerShot = Mathf.Max(
                        dmgPerShot,
                        dmgPerShot * Mathf.Pow(evasivePips, evasivePipMultiplierExponent.Value<float>())
                        );
                }
            }
            return dmgPerShot;
        }

        public float DamagePerShot
        {
            get
            {
                // Only a COIL weapon whose parent has moved this round goes through the pip
                // scaling; all other cases return the raw stat.
                if (weaponDef.Type == WeaponType.COIL && parent.HasMovedThisRound)
                {
                    return this.GetCOILDamageFromEvasivePips(
                        this.parent.EvasivePipsCurrent,
                        this.parent.JumpedLastRound,
                        this.parent.SprintedLastRound
                        );
                }
                return statCollection.GetValue<float>("DamagePerShot");
            }
        }

        /// <summary>
        /// Multiplies the possibly COIL-scaled damage by the def's evasive multiplier.
        /// </summary>
        public float EvasiveDamagePerShot => DamagePerShot * weaponDef.EvasiveDamageMultiplier;

        public float HeatDamagePerShot => statCollection.GetValue<float>("HeatDamagePerShot");

        public float StructureDamagePerShot => statCollection.GetValue<float>("StructureDamagePerShot");

        /// <summary>
        /// Null without a combat state. Otherwise it returns the first RangeStrings value whose key
        /// appears in the def's component tags; if several match, the winner depends on dictionary
        /// enumeration order. With no match it reads the "default" key, which must exist, or the
        /// indexer throws.
        /// </summary>
        public string RangeDescription
        {
            get
            {
                if (combat == null)
                {
                    return (null);
                }

                Dictionary<string, string> rangeStrings = combat.Constants.CombatUIConstants.RangeStrings;
                foreach (KeyValuePair<string, string> keyValuePair in rangeStrings)
                {
                    if (weaponDef.ComponentTags.Contains(keyValuePair.Key))
                    {
                        return keyValuePair.Value;
                    }
                }
                return rangeStrings["default"];
            }
        }
#endregion

        #region Threat Prediction
        /// <summary>
        /// Collects the design mask at worldPos and the blow quality for attacking from there, then
        /// passes them to DamagePerShotPredicted. Line of fire is left NotSet when there is no
        /// target.
        /// </summary>
        public float DamagePerShotFromPosition(MeleeAttackType attackType, Vector3 worldPos, ICombatant target)
        {
            DesignMaskDef priorityDesignMaskAtPos = combat.MapMetaData.GetPriorityDesignMaskAtPos(worldPos);
            Vector3 collisionWorldPos;
            LineOfFireLevel lof = (target == null) ? LineOfFireLevel.NotSet : combat.LOS.GetLineOfFire(parent, target, out collisionWorldPos);
            AttackImpactQuality blowQuality = combat.ToHit.GetBlowQuality(parent, worldPos, this, target, attackType);
            return DamagePerShotPredicted(priorityDesignMaskAtPos, blowQuality, target, lof);
        }

        /// <summary>
        /// Calculates damage given designMask and blowQuality. 
        /// providing ICombatant target would apply damage reduction from armor and structure.
        /// </summary>
        public float DamagePerShotPredicted(DesignMaskDef designMask, AttackImpactQuality blowQuality, ICombatant target, LineOfFireLevel lofLevel = LineOfFireLevel.NotSet)
        {
            // Mask-adjusted damage comes first; with no target the result stops here, before blow
            // quality is applied.
            float damageAhead = DamagePerShotAdjusted(designMask);
            if (target == null) { return damageAhead; }

            // A NotSet line of fire is filled from the parent's visibility cache, so callers may
            // omit it.
            if (lofLevel == LineOfFireLevel.NotSet && this.parent != null) { lofLevel = this.parent.VisibilityCache.VisibilityToTarget(target).LineOfFireLevel; }
            
            // Blow-quality scaling is applied before the target reduces the damage.
            damageAhead *= combat.ToHit.GetBlowQualityMultiplier(blowQuality);

            // Only an AbstractActor target adjusts the damage using its occupied design mask and
            // the line of fire; other ICombatant targets keep the scaled value.
            AbstractActor targetActor = target as AbstractActor;
            if (targetActor != null)
            {
                damageAhead = targetActor.GetAdjustedDamage(damageAhead, this.WeaponCategoryValue, targetActor.occupiedDesignMask, lofLevel);
            }
            return damageAhead;
        }

        /// <summary>
        /// Stacks the mask at the attack position on top of the map's biome mask. Example: 20
        /// adjusted damage, a mask with all 1.2 and energy 1.1 on an energy weapon, and a neutral
        /// biome gives 20 * 1.32 = 26.4.
        /// </summary>
        public float DamagePerShotAdjusted(DesignMaskDef designMask)
        {
            // special type of adjusted damage that takes attacker / target biome and structures into mind.
            float damageAhead = DamagePerShotAdjusted();
            damageAhead *= GetMaskDamageMultiplier(designMask);
            damageAhead *= GetMaskDamageMultiplier(combat.MapMetaData.biomeDesignMask);
            return damageAhead;
        }

        /// <summary>
        /// Same mask stacking as DamagePerShotAdjusted(mask), but starting from structure damage,
        /// which has no jumping modifier.
        /// </summary>
        public float StructureDamagePerShotAdjusted(DesignMaskDef designMask)
        {
            // special type of adjusted damage that takes attacker / target biome and structures into mind.
            float damageAhead = StructureDamagePerShotAdjusted();
            damageAhead *= GetMaskDamageMultiplier(designMask);
            damageAhead *= GetMaskDamageMultiplier(combat.MapMetaData.biomeDesignMask);
            return damageAhead;
        }

        /// <summary>
        /// Returns 1 for a null mask. Otherwise it multiplies the mask's all-damage factor by the
        /// factor for the weapon category's mask string. A string outside the four cases gets only
        /// the all-damage factor.
        /// </summary>
        public float GetMaskDamageMultiplier(DesignMaskDef designMask)
        {
            float damageAhead = 1.0f;
            if (designMask != null)
            {
                damageAhead *= designMask.allDamageDealtMultiplier;
                switch (WeaponCategoryValue.DesignMaskString)
                {
                    case "Support":
                        damageAhead *= designMask.antipersonnelDamageDealtMultiplier;
                        break;
                    case "Ballistic":
                        damageAhead *= designMask.ballisticDamageDealtMultiplier;
                        break;
                    case "Energy":
                        damageAhead *= designMask.energyDamageDealtMultiplier;
                        break;
                    case "Missile":
                        damageAhead *= designMask.missileDamageDealtMultiplier;
                        break;
                }
            }
            return damageAhead;
        }

        /// <summary>
        /// The jumping stat applies only to mechs that jumped last round, and Max with 1 lets it
        /// raise damage but never lower it. Example: 30 damage, global multiplier 1, jumping stat
        /// 1.5 gives 45; a stat of 0.8 stays at 30.
        /// </summary>
        public float DamagePerShotAdjusted()
        {
            float dmgPerShot = DamagePerShot;
            float jumpingMod = 1.0f;
            if (parent.UnitType == UnitType.Mech && parent.JumpedLastRound)
            {
                jumpingMod = Mathf.Max(jumpingMod, statCollection.GetValue<float>("JumpingWeaponDamageModifier"));
            }

            return dmgPerShot * (combat.Constants.CombatValueMultipliers.GlobalDamageMultiplier * jumpingMod);
        }

        /// <summary>
        /// Returns adjusted damage plus and minus DamageVariance, without design masks; 25 damage
        /// with variance 3 gives (22, 28).
        /// </summary>
        public Vector2 DamagePerShotRange()
        {
            float damage = DamagePerShotAdjusted();
            return new Vector2(
                damage - DamageVariance,
                damage + DamageVariance
                );
        }

        /// <summary>
        /// Returns the heat-damage stat unchanged, with no global multiplier applied.
        /// </summary>
        public float HeatDamagePerShotAdjusted(AttackImpactQuality quality)
        {
            return HeatDamagePerShot;
        }
        
        /// <summary>
        /// Applies the global damage multiplier but not the jumping modifier.
        /// </summary>
        public float StructureDamagePerShotAdjusted()
        {
            float baseStructureDmg = StructureDamagePerShot;
            return baseStructureDmg * combat.Constants.CombatValueMultipliers.GlobalDamageMultiplier;
        }

        /// <summary>
        /// Adds internal ammo to the current ammo of every attached box.
        /// </summary>
        public int CurrentAmmo
        {
            get
            {
                int ammo = InternalAmmo;
                for (int i = 0; i < ammoBoxes.Count; i++)
                {
                    ammo += ammoBoxes[i].CurrentAmmo;
                }
                return ammo;
            }
        }

        [SerializableMember(SerializationTarget.SaveGame)]
        public float AlphaStrikesRemaining { get; set; }

        /// <summary>
        /// Set true only by EnableWeapon, and only when the weapon works and has ammo. It is
        /// cleared by DisableWeapon, by damage that disables the weapon, and by ResetWeapon when
        /// ammo runs out. ResetWeapon never sets it back to true.
        /// </summary>
        [SerializableMember(SerializationTarget.SaveGame)]
        public bool IsEnabled { get; private set; }

        /// <summary>
        /// HasFired, HasPreFired and FiringComplete are all cleared by ResetWeapon at the start of
        /// each round.
        /// </summary>
        [SerializableMember(SerializationTarget.SaveGame)]
        public bool HasFired { get; private set; }

        [SerializableMember(SerializationTarget.SaveGame)]
        public bool HasPreFired { get; private set; }

        [SerializableMember(SerializationTarget.SaveGame)]
        public bool FiringComplete { get; private set; }

        /// <summary>
        /// Disabled when damage reaches NonFunctional or worse, or while the TemporarilyDisabled
        /// stat is true.
        /// </summary>
        public bool IsDisabled => DamageLevel >= ComponentDamageLevel.NonFunctional || StatCollection.GetValue<bool>("TemporarilyDisabled");

        /// <summary>
        /// A weapon with no ammo category always counts as having ammo.
        /// </summary>
        public bool HasAmmo => AmmoCategoryValue.Is_NotSet || CurrentAmmo > 0;

        public bool CanFire => !IsDisabled && HasAmmo;

        /// <summary>
        /// True for a working weapon with ammo that has not fired this round; IsEnabled is not part
        /// of it.
        /// </summary>
        public bool WillFire => CanFire && !HasFired;

        public int InternalAmmo => statCollection.GetValue<int>("InternalAmmo");

        /// <summary>
        /// For a COIL weapon with a "HeatDivisor", heat is derived from adjusted damage and
        /// replaces the stat. The result is then scaled by the global heat multiplier and the
        /// parent's WeaponHeatMultiplier, or by 1 with no parent. Example: 40 damage / 4 = 10,
        /// times 1 global, times 1.2 gives 12.
        /// </summary>
        public float HeatGenerated
        {
            get
            {
                float heatGenerated = statCollection.GetValue<float>("HeatGenerated");
                if (weaponDef.Type == WeaponType.COIL)
                {
                    Variant heatDivisorJSON = weaponDef.GetAdditionalData("HeatDivisor");
                    if (heatDivisorJSON != null)
                    {
                        heatGenerated = DamagePerShotAdjusted() / heatDivisorJSON.Value<float>();
                    }
                }
                return heatGenerated * combat.Constants.Heat.GlobalHeatIncreaseMultiplier * ((parent == null) ? 1 : parent.StatCollection.GetValue<float>("WeaponHeatMultiplier"));
            }
        }

        /// <summary>
        /// Same formula as HeatGenerated, but with caller-supplied damage, so heat can be projected
        /// for a damage value other than the current one.
        /// </summary>
        public float GetProjectedCOILHeat(float dmg)
        {
            float heat = statCollection.GetValue<float>("HeatGenerated");
            if (weaponDef.Type == WeaponType.COIL)
            {
                Variant heatDivisorJSON = weaponDef.GetAdditionalData("HeatDivisor");
                if (heatDivisorJSON != null)
                {
                    heat = dmg / heatDivisorJSON.Value<float>();
                }
            }
            return heat * combat.Constants.Heat.GlobalHeatIncreaseMultiplier * ((parent == null) ? 1 : parent.StatCollection.GetValue<float>("WeaponHeatMultiplier"));
        }

        public int DamageVariance => statCollection.GetValue<int>("DamageVariance");

        public float HeatDamageModifier => statCollection.GetValue<float>("HeatDamageModifier");

        public float AccuracyModifier => statCollection.GetValue<float>("AccuracyModifier");

        public float CriticalChanceMultiplier => statCollection.GetValue<float>("CriticalChanceMultiplier");
        
        public bool AOECapable => weaponDef.AOECapable;
        
        public bool IndirectFireCapable => weaponDef.IndirectFireCapable;

        public int RefireModifier => statCollection.GetValue<int>("RefireModifier");

        /// <summary>
        /// When COIL multiplies shots, the shot count is scaled by current evasive pips instead of
        /// damage. 2 shots with 3 pips gives 6; with 0 pips, Max keeps 2. Unlike the damage path,
        /// this checks neither sprinting nor whether the parent moved this round.
        /// </summary>
        public int ShotsWhenFired
        {
            get
            {
                int shots = statCollection.GetValue<int>("ShotsWhenFired");
                if (this.weaponDef.Type == WeaponType.COIL && this.combat.Constants.ResolutionConstants.COILMultipliesShots
                    && (!this.parent.JumpedLastRound || this.combat.Constants.ResolutionConstants.COILUsesJumping))
                {
                    shots = Mathf.Max(shots, (shots * this.parent.EvasivePipsCurrent));
                }
                return shots;
            }
        }

        public int ProjectilesPerShot => statCollection.GetValue<int>("ProjectilesPerShot");

        public float EvasivePipsIgnored => statCollection.GetValue<float>("EvasivePipsIgnored");

        public float ClusteringModifier => statCollection.GetValue<float>("ClusteringModifier");

        public float Instability() => statCollection.GetValue<float>("Instability");
        #endregion

        /// <summary>
        /// Takes the location index and chassis location def from the mount. A null parent, as in
        /// GenerateJSONTemplate, gets a default LocationDef. roundsSinceLastFire starts at 99.
        /// </summary>
        public Weapon(Mech parent, CombatGameState combat, MechComponentRef mcRef, string UID)
        {
            this.parent = parent;
            base.combat = combat;
            base.baseComponentRef = mcRef;
            mechComponentRef = mcRef;
            componentDef = mcRef.Def;
            location = (int)mcRef.MountedLocation;
            if(this.parent != null)
            {
                locationDef = parent.MechDef.GetChassisLocationDef(mcRef.MountedLocation);
            }
            else
            {
                locationDef = default(LocationDef);
            }
            _uid = UID;
            roundsSinceLastFire = 99;
        }

        /// <summary>
        /// Same wiring as the mech constructor, but with vehicle refs and location defs.
        /// </summary>
        public Weapon(Vehicle parent, CombatGameState combat, VehicleComponentRef vcRef, string UID)
        {
            this.parent = parent;
            base.combat = combat;
            base.baseComponentRef = vcRef;
            vehicleComponentRef = vcRef;
            componentDef = vcRef.Def;
            location = (int)vcRef.MountedLocation;
            if(this.parent != null)
            {
                vehicleLocationDef = parent.VehicleDef.GetChassisLocationDef(vcRef.MountedLocation);
            }
            else
            {
                vehicleLocationDef = default(VehicleLocationDef);
            }
            _uid = UID;
        }

        /// <summary>
        /// Sets no location or location def, unlike the mech and vehicle constructors.
        /// </summary>
        public Weapon(Turret parent, CombatGameState combat, TurretComponentRef tcRef, string UID)
        {
            this.parent = parent;
            base.combat = combat;
            base.baseComponentRef = tcRef;
            turretComponentRef = tcRef;
            componentDef = tcRef.Def;
            _uid = UID;
        }

        /// <summary>
        /// Registers every stat name that the properties read, so names added or renamed here must
        /// match those getters. Heat damage is stored twice, as HeatDamageModifier and
        /// HeatDamagePerShot, and structure damage twice, as StructureDamage and
        /// StructureDamagePerShot.
        /// </summary>
        public override void InitStats()
        {
            base.InitStats();
            statCollection.AddStatistic<float>("MinRange", weaponDef.MinRange);
            statCollection.AddStatistic<float>("MinRangeMultiplier", 1f);
            statCollection.AddStatistic<float>("LongRangeModifier", 0.0f);
            statCollection.AddStatistic<float>("MaxRange", weaponDef.MaxRange);
            statCollection.AddStatistic<float>("MaxRangeModifier", 0.0f);
            statCollection.AddStatistic<float>("ShortRange", weaponDef.ShortRange);
            statCollection.AddStatistic<float>("MediumRange", weaponDef.MediumRange);
            statCollection.AddStatistic<float>("LongRange", weaponDef.LongRange);
            statCollection.AddStatistic<float>("HeatGenerated", weaponDef.HeatGenerated);
            statCollection.AddStatistic<float>("HeatDamageModifier", weaponDef.HeatDamage);
            statCollection.AddStatistic<float>("StructureDamage", weaponDef.StructureDamage);
            statCollection.AddStatistic<float>("CriticalChanceMultiplier", weaponDef.CriticalChanceMultiplier);
            statCollection.AddStatistic<int>("RefireModifier", weaponDef.RefireModifier);
            statCollection.AddStatistic<int>("ShotsWhenFired", weaponDef.ShotsWhenFired);
            statCollection.AddStatistic<int>("ProjectilesPerShot", weaponDef.ProjectilesPerShot);
            statCollection.AddStatistic<int>("VolleyDivisor", weaponDef.VolleyDivisor);
            statCollection.AddStatistic<int>("AttackRecoil", weaponDef.AttackRecoil);
            statCollection.AddStatistic<int>("InternalAmmo", weaponDef.StartingAmmoCapacity);
            statCollection.AddStatistic<float>("EvasivePipsIgnored", weaponDef.EvasivePipsIgnored);
            statCollection.AddStatistic<Boolean>("TemporarilyDisabled", false);
            statCollection.AddStatistic<float>("JumpingWeaponDamageModifier", 1f);
            // Melee weapons take damage, instability and to-hit from the chassis, with DFA using
            // its own set and no variance. The cast means a melee weapon must have a Mech parent.
            if (Type == WeaponType.Melee)
            {
                ChassisDef chassis = ((Mech)parent).MechDef.Chassis;
                if (WeaponSubType == WeaponSubType.DFA)
                {
                    statCollection.AddStatistic<float>("DamagePerShot", chassis.DFADamage);
                    statCollection.AddStatistic<float>("Instability", chassis.DFAInstability);
                    statCollection.AddStatistic<float>("AccuracyModifier", (float)chassis.DFAToHitModifier);
                }
                else
                {
                    statCollection.AddStatistic<float>("DamagePerShot", chassis.MeleeDamage);
                    statCollection.AddStatistic<float>("Instability", chassis.MeleeInstability);
                    statCollection.AddStatistic<float>("AccuracyModifier", (float)chassis.MeleeToHitModifier);
                }
                statCollection.AddStatistic<int>("DamageVariance", 0);
            }
            else
            {
                statCollection.AddStatistic<float>("DamagePerShot", weaponDef.Damage);
                statCollection.AddStatistic<float>("Instability", weaponDef.Instability);
                statCollection.AddStatistic<float>("AccuracyModifier", weaponDef.AccuracyModifier);
                statCollection.AddStatistic<int>("DamageVariance", weaponDef.DamageVariance);
            }
            StatCollection.AddStatistic<float>("OverheatedDamageMultiplier", weaponDef.OverheatedDamageMultiplier);
            statCollection.AddStatistic<float>("ClusteringModifier", weaponDef.ClusteringModifier);
            statCollection.AddStatistic<float>("HeatDamagePerShot", weaponDef.HeatDamage);
            statCollection.AddStatistic<float>("StructureDamagePerShot", weaponDef.StructureDamage);
            // Runs last so the firing flags start cleared and a weapon with no ammo starts
            // disabled.
            ResetWeapon();
        }

        /// <summary>
        /// An empty prefab name leaves no representation. A failed pooled instantiate logs and
        /// returns with componentRep unchanged. A prefab with no WeaponRepresentation logs, and
        /// componentRep is still set to null, so Init is skipped.
        /// </summary>
        public override void InitGameRep(string prefabName, Transform parentBone, string parentDisplayName)
        {
            if (string.IsNullOrEmpty(prefabName))
            {
                return;
            }
            GameObject gameObject = combat.DataManager.PooledInstantiate(prefabName, BattleTechResourceType.Prefab, null, null, null);
            WeaponRepresentation component;
            if (gameObject == null)
            {
                string message = $"Null PooledInstantiate for prefabName[{prefabName}] parentBoneName[{parentBone.name}] parentDisplayName[{parentDisplayName}]";
                logger.LogError(message);
                return;
            }
            component = gameObject.GetComponent<WeaponRepresentation>();
            if (component == null)
            {
                logger.LogError($"Null WeaponRepresentation for prefabName[{prefabName}] parentBoneName[{parentBone.name}] parentDisplayName[{parentDisplayName}]");
            }
            componentRep = component;
            if (weaponRep != null)
            {
                weaponRep.Init(this, parentBone, true, parentDisplayName, Location);
            }
        }

        public override void DamageComponent(WeaponHitInfo hitInfo, ComponentDamageLevel damageLevel, bool applyEffects)
        {
            // Read before base damage is applied, so that only the transition from working to
            // disabled triggers the block below.
            bool wasDisabled = this.IsDisabled;
            base.DamageComponent(hitInfo, damageLevel, applyEffects);
            if (applyEffects)
            {
                if (damageLevel == ComponentDamageLevel.Penalized)
                {
                    // Penalized damage adds 5 to the HeatGenerated stat, recorded against the
                    // attacker and stack item.
                    this.statCollection.ModifyStat<float>(hitInfo.attackerId, hitInfo.stackItemUID, "HeatGenerated", StatCollection.StatOperation.Float_Add, 5f);
                }
            }
            if (IsDisabled && !wasDisabled)
            {
                // Tells the active attack sequence, if it is still found, that this parent's
                // weapon was destroyed, then turns the weapon off.
                AttackDirector.AttackSequence attackSequence = combat.AttackDirector.GetAttackSequence(hitInfo.attackSequenceId);
                if (attackSequence != null)
                {
                    attackSequence.FlagAttackDestroyedWeapon(parent.GUID);
                }
                IsEnabled = false;
            }
        }

        /// <summary>
        /// Keeps only boxes whose ammo category equals the weapon's, in their given order, which is
        /// also the order DecrementAmmo drains them. The caller's list is not modified.
        /// </summary>
        public void SetAmmoBoxes(List<AmmunitionBox> ammoBoxes)
        {
            List<AmmunitionBox> filteredAmmoBoxes = new List<AmmunitionBox>();
            foreach (AmmunitionBox ammos in ammoBoxes)
            {
                if (ammos.ammoCategoryValue.Equals(AmmoCategoryValue))
                {
                    filteredAmmoBoxes.Add(ammos);
                }
            }
            this.ammoBoxes = filteredAmmoBoxes;
        }
        
        /// <summary>
        /// Flags are reset before the counter is incremented, so a weapon that fired last round
        /// reads 1 here.
        /// </summary>
        public void OnNewRound()
        {
            ResetWeapon();
            roundsSinceLastFire++;
        }

        public void ResetWeapon()
        {
            HasFired = false;
            HasPreFired = false;
            FiringComplete = false;
            // Only turns the weapon off; re-enabling needs an explicit EnableWeapon call.
            if (!HasAmmo) //to ensure the weapon enabled icons work correctly
            {
                IsEnabled = false;
            }
            if (this.weaponRep != null)
            {
                weaponRep.ResetWeaponEffect();
            }
        }

        public void EnableWeapon()
        {
            // Does nothing for a disabled or empty weapon, which keeps IsEnabled consistent with
            // CanFire.
            if (!IsDisabled && HasAmmo)
            {
                IsEnabled = true;
            }
        }

        public void DisableWeapon()
        {
            IsEnabled = false;
        }

        /// <summary>
        /// Expects PreFireWeapon to have run first; if it hasn't, this only logs and carries on.
        /// Heat is truncated to an int, so 12.7 adds 12.
        /// </summary>
        public void FireWeapon()
        {
            if (!HasPreFired)
            {
                CombatGameState.gameInfoLogger.LogError($"Weapon {Name} has called FireWeapon without calling PreFireWeapon first.");
            }
            HasFired = true;
            parent.AddWeaponHeat(this, (int)HeatGenerated);
            ProcessOnFiredFloatieEffects();
        }

        /// <summary>
        /// Ammo is spent here, not in FireWeapon. A second call logs but still decrements ammo
        /// again. Returns the number of shots that ammo allowed.
        /// </summary>
        public int PreFireWeapon(int stackItemUID)
        {
            if (HasPreFired)
            {
                CombatGameState.gameInfoLogger.LogError($"Weapon {Name} has already pre fired! Has fired? {HasFired}");
            }
            HasPreFired = true;
            return DecrementAmmo(stackItemUID);
        }

        /// <summary>
        /// Separate from FlagAsComplete: this resets the rounds counter, while FlagAsComplete only
        /// sets FiringComplete.
        /// </summary>
        public void CompleteFiring()
        {
            roundsSinceLastFire = 0;
        }

        /// <summary>
        /// Triggers effects on this weapon that are floaties and fire on weapon fire; other effects
        /// targeting it are left alone.
        /// </summary>
        private void ProcessOnFiredFloatieEffects()
        {
            List<Effect> effectsTargetingMe = combat.EffectManager.GetAllEffectsTargeting(this);
            for (int i = 0; i < effectsTargetingMe.Count; i++)
            {
                if (effectsTargetingMe[i].EffectData.effectType == EffectType.FloatieEffect
                    && effectsTargetingMe[i].EffectData.targetingData.effectTriggerType == EffectTriggerType.OnWeaponFire)
                {
                    effectsTargetingMe[i].Trigger();
                }
            }
        }

        public void FlagAsComplete()
        {
            FiringComplete = true;
        }

        /// <summary>
        /// Returns the shots actually available. Weapons without an ammo category and
        /// turret-mounted weapons return the full count and spend nothing. Otherwise internal ammo
        /// is used first, then boxes in order. Example: 6 shots, internal 2, boxes [3, 5] leaves
        /// internal 0, box one 0 and box two 4, and returns 6. With boxes [1, 1], 2 shots remain
        /// unmet and it returns 4.
        /// </summary>
        public int DecrementAmmo(int stackItemUID)
        {
            int shotsFired = ShotsWhenFired;
            if (AmmoCategoryValue.Is_NotSet || (parent != null && parent.UnitType == UnitType.Turret))
            {
                return shotsFired;
            }
            if (InternalAmmo >= shotsFired)
            {
                StatCollection.ModifyStat<int>(uid, stackItemUID, "InternalAmmo", StatCollection.StatOperation.Int_Subtract, shotsFired);
                shotsFired = 0;
            }
            else
            {
                shotsFired -= InternalAmmo;
                StatCollection.ModifyStat<int>(uid, stackItemUID, "InternalAmmo", StatCollection.StatOperation.Set, 0);
            }
            if (shotsFired > 0)
            {
                for (int i = 0; i < ammoBoxes.Count; i++)
                {
                    AmmunitionBox ammunitionBox = ammoBoxes[i];
                    if (ammunitionBox.CurrentAmmo >= shotsFired)
                    {
                        ammunitionBox.StatCollection.ModifyStat<int>(uid, stackItemUID, "CurrentAmmo", StatCollection.StatOperation.Int_Subtract, shotsFired);
                        shotsFired = 0;
                    }
                    else
                    {
                        shotsFired -= ammunitionBox.CurrentAmmo;
                        ammunitionBox.StatCollection.ModifyStat<int>(uid, stackItemUID, "CurrentAmmo", StatCollection.StatOperation.Set, 0);
                    }
                    if (shotsFired <= 0)
                    {
                        break;
                    }
                }
            }
            // Re-reads ShotsWhenFired, which does not depend on ammo, so subtracting the unmet
            // remainder gives the shots fired.
            return ShotsWhenFired - shotsFired;
        }
        
        /// <summary>
        /// Builds a copy from the def's own fields, so stat changes made during combat are not
        /// carried into it.
        /// </summary>
        public WeaponDef ToWeaponDef()
        {
            return new WeaponDef(weaponDef.Description, weaponDef.BonusValueA, weaponDef.BonusValueB, weaponDef.PrefabIdentifier, weaponDef.InventorySize, weaponDef.Tonnage, weaponDef.AllowedLocations, weaponDef.DisallowedLocations, weaponDef.WeaponCategoryValue, weaponDef.Type, weaponDef.WeaponSubType, weaponDef.AmmoCategoryValue, weaponDef.MinRange, weaponDef.MaxRange, weaponDef.RangeSplit, weaponDef.StartingAmmoCapacity, weaponDef.HeatGenerated, weaponDef.Damage, weaponDef.OverheatedDamageMultiplier, weaponDef.DamageVariance, weaponDef.HeatDamage, weaponDef.StructureDamage, weaponDef.AccuracyModifier, weaponDef.CriticalChanceMultiplier, weaponDef.AOECapable, weaponDef.IndirectFireCapable, weaponDef.RefireModifier, weaponDef.ShotsWhenFired, weaponDef.ProjectilesPerShot, weaponDef.VolleyDivisor, weaponDef.AttackRecoil, weaponDef.Instability, weaponDef.ClusteringModifier, weaponDef.WeaponEffectID, weaponDef.statusEffects, weaponDef.ComponentTags);
        }

        /// <summary>
        /// Rebinds the weapon to another mech mount, resets the stat collection and reinitializes.
        /// The cast requires a Mech parent.
        /// </summary>
        public void FromWeaponRef(MechComponentRef mcRef)
        {
            baseComponentRef = mcRef;
            mechComponentRef = mcRef;
            componentDef = mcRef.Def;
            locationDef = ((Mech)parent).MechDef.GetChassisLocationDef(mcRef.MountedLocation);
            location = (int)mcRef.MountedLocation;
            statCollection.Reset(false);
            Init();
        }

        /// <summary>
        /// Vehicle counterpart of the previous method; the cast requires a Vehicle parent.
        /// </summary>
        public void FromWeaponRef(VehicleComponentRef vcRef)
        {
            baseComponentRef = vcRef;
            vehicleComponentRef = vcRef;
            componentDef = vcRef.Def;
            vehicleLocationDef = ((Vehicle)parent).VehicleDef.GetChassisLocationDef(vcRef.MountedLocation);
            location = (int)vcRef.MountedLocation;
            statCollection.Reset(false);
            Init();
        }

        public override string ToJSON()
        {
            return JSONSerializationUtility.ToJSON(this);
        }

        public override void FromJSON(string json)
        {
            JSONSerializationUtility.FromJSON(this, json);
        }

        /// <summary>
        /// Serializes a weapon built with no parent, no combat state and an empty mech ref, the
        /// case the mech constructor's null-parent branch covers.
        /// </summary>
        public override string GenerateJSONTemplate()
        {
            return JSONSerializationUtility.ToJSON(new Weapon(null, null, new MechComponentRef(), "0"));
        }

        /// <summary>
        /// For an actor target, line of sight is checked first; the rest is checked from the
        /// parent's current position and rotation.
        /// </summary>
        public bool WillFireAtTarget(ICombatant target)
        {
            if (target is AbstractActor && !parent.HasLOSToTargetUnit(target as AbstractActor))
            {
                return (false);
            }
            return (WillFireAtTargetFromPosition(target, parent.CurrentPosition, parent.CurrentRotation));
        }

        /// <summary>
        /// Uses a rotation that faces the target from the given position.
        /// </summary>
        public bool WillFireAtTargetFromPosition(ICombatant target, Vector3 position)
        {
            return (WillFireAtTargetFromPosition(target, position, Quaternion.LookRotation(target.CurrentPosition - position)));
        }

        /// <summary>
        /// Checks disabled state, ammo, and cached line of fire within MaxRange, passing
        /// indirect-fire capability. IsEnabled and HasFired are not checked.
        /// </summary>
        public bool WillFireAtTargetFromPosition(ICombatant target, Vector3 position, Quaternion rotation)
        {
            if (IsDisabled)
            {
                return (false);
            }
            if (!this.HasAmmo)
            {
                return (false);
            }
            if (!this.combat.LOFCache.UnitHasLOFToTargetAtTargetPosition(parent, target, MaxRange, position, rotation, target.CurrentPosition, target.CurrentRotation, IndirectFireCapable))
            {
                return false;
            }
            return true;
        }

        public float GetToHitFromPosition(ICombatant target, int numTargets, Vector3 attackPosition, Vector3 targetPosition, bool bakeInEvasiveModifier, bool targetIsEvasive, bool isMoraleAttack = false)
        {
            // Melee weapons are scored as a melee attack type; all others pass NotSet.
            float toHit = combat.ToHit.GetToHitChance(parent, this, target, attackPosition, targetPosition, numTargets, (Type == WeaponType.Melee ? MeleeAttackType.Melee : MeleeAttackType.NotSet), isMoraleAttack);
            // Only when both flags are set is the chance scaled by the chance of not being dodged.
            // Example: 0.8 to-hit with 0.25 dodge gives 0.6. Non-actor targets have no dodge.
            if (bakeInEvasiveModifier && targetIsEvasive)
            {
                AbstractActor targetActor = target as AbstractActor;
                float dodgeChance = 0f;
                if (targetActor != null)
                {
                    dodgeChance = targetActor.DodgeChance(parent, this);
                }
                float dodgeMultiplier = 1f - dodgeChance;
                toHit *= dodgeMultiplier;
            }
            return toHit;
        }

        #region Serialization
        /// <summary>
        /// Leaves all fields at their defaults; the JSON and save loaders fill them in afterwards.
        /// </summary>
        public Weapon() { } // needed for deserialization

        /// <summary>
        /// Adds nothing to the base hydration; Dehydrate below likewise only calls the base.
        /// </summary>
        public override void Hydrate(Save.Test.SerializableReferenceContainer References)
        {
            base.Hydrate(References);
        }

        public override void Dehydrate(Save.Test.SerializableReferenceContainer RefContainer)
        {
            base.Dehydrate(RefContainer);
        }
        #endregion
    }
}
