/*
 * Holds a weapon component's stats, set through private setters either by the long constructor or
 * by JSON via FromJSON. Weapon and ammo categories are serialized as string IDs, with cached
 * lookup objects resolved lazily from the category enumerations. Data that only carries the legacy
 * enum properties gets IDs in UpgradeToDataDrivenEnums. The loader calls GatherDependencies to
 * request the effect prefab, the matching ammunition and ammo box definitions, and icons.
 * DependenciesLoaded then checks the same resources using the data manager that GatherDependencies
 * stored.
 */
using System;
using fastJSON;
using UnityEngine;
using BattleTech.Data;
using ZENVORIA.Collections;
using ZENVORIA.Data;
using ZENVORIA.Logging;
using ZENVORIA.Util;

namespace BattleTech {
    public class WeaponDef : MechComponentDef, IJsonTemplated, DataManager.ILoadDependencies {
        /// <summary>
        /// An empty ID is first filled from the legacy enum. The cached value is looked up again
        /// whenever it is missing or its name no longer matches the ID, so a changed ID is picked
        /// up on the next read. The setter reads value.Name, so value must not be null, and it
        /// keeps the ID and cache in step.
        /// </summary>
        public WeaponCategoryValue WeaponCategoryValue {
            get {
                if (string.IsNullOrEmpty(this.weaponCategoryID)) {
                    this.UpgradeToDataDrivenEnums();
                }
                if (this.weaponCategoryValue == null || this.weaponCategoryValue.Name != this.weaponCategoryID) {
                    this.weaponCategoryValue = WeaponCategoryEnumeration.GetWeaponCategoryByName(this.weaponCategoryID);
                }

                return this.weaponCategoryValue;
            }
            private set {
                this.weaponCategoryValue = value;
                this.weaponCategoryID = this.weaponCategoryValue.Name;
            }
        }

        public WeaponType Type { get; private set; }

        public WeaponSubType WeaponSubType { get; private set; }

        public float MinRange { get; private set; }

        public float MaxRange { get; private set; }

        public float[] RangeSplit { get; private set; }

        /// <summary>
        /// Null or empty RangeSplit gives 1 for all three ranges. Any other array is indexed
        /// directly, so it needs at least three entries or MediumRange and LongRange throw
        /// IndexOutOfRangeException.
        /// </summary>
        public float ShortRange {
            get {
                return this.RangeSplit == null || this.RangeSplit.Length == 0 ? 1f : this.RangeSplit[0];
            }
        }

        public float MediumRange {
            get {
                return this.RangeSplit == null || this.RangeSplit.Length == 0 ? 1f : this.RangeSplit[1];
            }
        }

        public float LongRange {
            get {
                return this.RangeSplit == null || this.RangeSplit.Length == 0 ? 1f : this.RangeSplit[2];
            }
        }

        /// <summary>
        /// Works like WeaponCategoryValue, but the upgrade runs when the ID still holds the invalid
        /// default, which is its starting value, rather than when it is empty.
        /// </summary>
        public AmmoCategoryValue AmmoCategoryValue {
            get {
                if (this.ammoCategoryID == AmmoCategoryEnumeration.INVALID_DEFAULT_ID) {
                    this.UpgradeToDataDrivenEnums();
                }
                if (this.ammoCategoryValue == null || this.ammoCategoryValue.Name != this.ammoCategoryID) {
                    this.ammoCategoryValue = AmmoCategoryEnumeration.GetAmmoCategoryByName(this.ammoCategoryID);
                }

                return this.ammoCategoryValue;
            }
            private set {
                this.ammoCategoryValue = value;
                this.ammoCategoryID = this.ammoCategoryValue.Name;
            }
        }

        public int StartingAmmoCapacity { get; private set; }

        public int HeatGenerated { get; private set; }

        public float Damage { get; private set; }

        public float OverheatedDamageMultiplier { get; private set; }

        public float EvasiveDamageMultiplier { get; private set; }

        public float EvasivePipsIgnored { get; private set; }

        public int DamageVariance { get; private set; }

        public float HeatDamage { get; private set; }

        public float StructureDamage { get; private set; }

        public float AccuracyModifier { get; private set; }

        public float CriticalChanceMultiplier { get; private set; }

        public bool AOECapable { get; private set; }

        public bool IndirectFireCapable { get; private set; }

        public int RefireModifier { get; private set; }

        public int ShotsWhenFired { get; private set; }

        public int ProjectilesPerShot { get; private set; }

        public int VolleyDivisor { get; private set; }

        public int AttackRecoil { get; private set; }

        public float Instability { get; private set; }

        public float ClusteringModifier { get; private set; }

        public string WeaponEffectID { get; private set; }

        /// <summary>
        /// Reading AmmoCategoryValue here may trigger the upgrade and lookup. An empty result means
        /// no ammo is needed, and the dependency methods skip it.
        /// </summary>
        public string AmmoCategoryToAmmoId {
            get {
                return !(this.AmmoCategoryValue.Is_NotSet) ? ("Ammunition_" + this.AmmoCategoryValue.Name) : "";
            }
        }

        public string AmmoCategoryToAmmoBoxId {
            get {
                return !(this.AmmoCategoryValue.Is_NotSet) ? ("Ammo_AmmunitionBox_Generic_" + this.AmmoCategoryValue.Name) : "";
            }
        }

        /// <summary>
        /// The category setters run first and write both ID fields. The other stats are copied as
        /// given, and ComponentSubType is set to Weapon.
        /// </summary>
        public WeaponDef(DescriptionDef Description, string BonusValueA, string BonusValueB,
            string PrefabIdentifier, int InventorySize, float Tonnage, ChassisLocations AllowedLocations,
            ChassisLocations DisallowedLocations, WeaponCategoryValue weaponCategoryValue, WeaponType Type,
            WeaponSubType WeaponSubType, AmmoCategoryValue ammoCategoryValue, float MinRange, float MaxRange,
            float[] RangeSplit, int StartingAmmoCapacity, int HeatGenerated, float Damage,
            float OverheatedDamageMultiplier, int DamageVariance, float HeatDamage, float StructureDamage,
            float AccuracyModifier, float CriticalChanceMultiplier, bool AOECapable, bool IndirectFireCapable,
            int RefireModifier, int ShotsWhenFired, int ProjectilesPerShot, int VolleyDivisor, int AttackRecoil,
            float Instability, float ClusteringModifier, string WeaponEffectID, EffectData[] effectData,
            TagSet componentTags) : base(ComponentType.Weapon, MechComponentType.Weapon, effectData, componentTags,
            Description, BonusValueA, BonusValueB, PrefabIdentifier, InventorySize, Tonnage, AllowedLocations,
            DisallowedLocations, false) {
            this.WeaponCategoryValue = weaponCategoryValue;
            this.AmmoCategoryValue = ammoCategoryValue;
            this.Type = Type;
            this.WeaponSubType = WeaponSubType;
            this.MinRange = MinRange;
            this.MaxRange = MaxRange;
            this.RangeSplit = RangeSplit;
            this.StartingAmmoCapacity = StartingAmmoCapacity;
            this.HeatGenerated = HeatGenerated;
            this.Damage = Damage;
            this.OverheatedDamageMultiplier = OverheatedDamageMultiplier;
            this.DamageVariance = DamageVariance;
            this.HeatDamage = HeatDamage;
            this.StructureDamage = StructureDamage;
            this.AccuracyModifier = AccuracyModifier;
            this.CriticalChanceMultiplier = CriticalChanceMultiplier;
            this.AOECapable = AOECapable;
            this.IndirectFireCapable = IndirectFireCapable;
            this.RefireModifier = RefireModifier;
            this.ShotsWhenFired = ShotsWhenFired;
            this.ProjectilesPerShot = ProjectilesPerShot;
            this.VolleyDivisor = VolleyDivisor;
            this.AttackRecoil = AttackRecoil;
            this.Instability = Instability;
            this.ClusteringModifier = ClusteringModifier;
            this.WeaponEffectID = WeaponEffectID;
            this.ComponentSubType = MechComponentType.Weapon;
        }

        /// <summary>
        /// Leaves all weapon stats at their defaults and the categories unresolved until FromJSON
        /// or a getter fills them. GenerateJSONTemplate builds from this constructor.
        /// </summary>
        public WeaponDef() : base(ComponentType.Weapon, MechComponentType.Weapon, new EffectData[0], new TagSet(),
            null, "", "", "", 1, 0f, ChassisLocations.All, ChassisLocations.None, false) {
        }

        public override string ToString() {
            return base.ToString() + string.Format(
                       "\n[WeaponDef: Category={0}, Type={1}, MinRange={2}, MaxRange={3}, RangeSplit={4}, ShortRange={5}, MediumRange={6}, LongRange={7}, StartingAmmoCapacity={8}, HeatGenerated={9}, DamageModifier={10}, AccuracyModifier={11}, CriticalChanceMultiplier={12}, AOECapable={13}, IndirectFireCapable={14}, RefireModifier={15}, ShotsWhenFired={16}, ProjectilesPerShot={17}, AttackRecoil={18}, Instability={19}, ClusteringModifier={20}]",
                       this.Category, this.Type, this.MinRange, this.MaxRange, this.RangeSplit, this.ShortRange,
                       this.MediumRange, this.LongRange, this.StartingAmmoCapacity, this.HeatGenerated, this.Damage,
                       this.AccuracyModifier, this.CriticalChanceMultiplier, this.AOECapable, this.IndirectFireCapable,
                       this.RefireModifier, this.ShotsWhenFired, this.ProjectilesPerShot, this.AttackRecoil,
                       this.Instability, this.ClusteringModifier);
        }

        /// <summary>
        /// Returns true only when the base dependencies, the effect prefab and any named ammo and
        /// ammo box definitions all exist. Below a load weight of 1000 the prefab is not required.
        /// GatherDependencies requests it above 10, so for weights 11 to 999 it is requested but
        /// not waited for.
        /// </summary>
        public override bool DependenciesLoaded(uint loadWeight) {
            bool baseLoaded = base.DependenciesLoaded(loadWeight);
            string ammoCategoryToAmmoId = this.AmmoCategoryToAmmoId;
            string ammoCategoryToAmmoBoxId = this.AmmoCategoryToAmmoBoxId;
            bool effectLoaded = baseLoaded && (loadWeight < 1000U ||
                         this.dataManager.Exists(BattleTechResourceType.Prefab, this.WeaponEffectID));
            if (baseLoaded && effectLoaded &&
                (string.IsNullOrEmpty(ammoCategoryToAmmoId) ||
                 ((IDataItemStore<string>)this.dataManager.AmmoDefs).Exists(ammoCategoryToAmmoId)) &&
                (string.IsNullOrEmpty(ammoCategoryToAmmoBoxId) ||
                 ((IDataItemStore<string>)this.dataManager.AmmoBoxDefs).Exists(ammoCategoryToAmmoBoxId))) {
                return true;
            }

            return false;
        }

        public override void GatherDependencies(DataManager dataManager, DataManager.DependencyLoadRequest dependencyLoad,
            uint activeRequestWeight) {
            // Kept so DependenciesLoaded can query the same manager later.
            this.dataManager = dataManager;
            if (activeRequestWeight > 10U &&
                !dataManager.Exists(BattleTechResourceType.Prefab, this.WeaponEffectID)) {
                // The prefab is requested only when the request weight is above 10 and the prefab
                // is not already present.
                dependencyLoad.RequestResource(BattleTechResourceType.Prefab, this.WeaponEffectID);
            }

            string ammoCategoryToAmmoId = this.AmmoCategoryToAmmoId;
            if (!string.IsNullOrEmpty(ammoCategoryToAmmoId) &&
                !((IDataItemStore<string>)dataManager.AmmoDefs).Exists(ammoCategoryToAmmoId)) {
                dependencyLoad.RequestResource(BattleTechResourceType.AmmunitionDef, ammoCategoryToAmmoId);
            }

            string ammoCategoryToAmmoBoxId = this.AmmoCategoryToAmmoBoxId;
            if (!string.IsNullOrEmpty(ammoCategoryToAmmoBoxId) &&
                !((IDataItemStore<string>)dataManager.AmmoBoxDefs).Exists(ammoCategoryToAmmoBoxId)) {
                dependencyLoad.RequestResource(BattleTechResourceType.AmmunitionBoxDef, ammoCategoryToAmmoBoxId);
            }

            // Icons are requested without checking whether they already exist. statusEffects must
            // be non-null here; FromJSON replaces a null array with an empty one.
            if (!string.IsNullOrEmpty(Description.Icon)) {
                dependencyLoad.RequestResource(BattleTechResourceType.SVGAsset, Description.Icon);
            }

            for (int i = 0; i < statusEffects.Length; i++) {
                if (!string.IsNullOrEmpty(statusEffects[i].Description.Icon)) {
                    dependencyLoad.RequestResource(BattleTechResourceType.SVGAsset, statusEffects[i].Description.Icon);
                }
            }
        }

        /// <summary>
        /// An ID is filled only when it is empty or the invalid default, so an existing ID is never
        /// overwritten by the legacy enum. The enum's ToString supplies the member name used as the
        /// ID.
        /// </summary>
        private void UpgradeToDataDrivenEnums() {
            if (string.IsNullOrEmpty(this.weaponCategoryID) ||
                this.weaponCategoryID == WeaponCategoryEnumeration.INVALID_DEFAULT_ID) {
                this.weaponCategoryID = this.Category.ToString();
            }

            if (string.IsNullOrEmpty(this.ammoCategoryID) ||
                this.ammoCategoryID == AmmoCategoryEnumeration.INVALID_DEFAULT_ID) {
                this.ammoCategoryID = this.AmmoCategory.ToString();
            }
        }

        public string ToJSON() {
            // The upgrade runs before serializing so the output carries IDs even for defs read
            // from legacy data.
            this.UpgradeToDataDrivenEnums();
            return JSONSerializationUtility.ToJSON<WeaponDef>(this);
        }

        public void FromJSON(string json) {
            // JSON is read first so the steps after it can override its values. ComponentSubType
            // is forced to Weapon, null arrays become empty, and category IDs are derived from the
            // legacy enums if missing.
            JSONSerializationUtility.FromJSON<WeaponDef>(this, json);
            this.ComponentSubType = MechComponentType.Weapon;
            if (this.statusEffects == null) {
                this.statusEffects = new EffectData[0];
            }

            this.UpgradeToDataDrivenEnums();
            if (this.additionalData == null) {
                this.additionalData = new SerializableVariant[0];
            }
        }

        /// <summary>
        /// The legacy enum properties are still serialized so older data loads. They are consulted
        /// only when an ID is missing.
        /// </summary>
        [JsonSerialized]
        protected WeaponCategory Category { get; private set; }

        [Obsolete("Use AmmoCategoryValue instead")]
        [JsonSerialized]
        protected AmmoCategory AmmoCategory { get; private set; }

        public string GenerateJSONTemplate() {
            // Serializes a fresh parameterless instance, so the template shows default values.
            return JSONSerializationUtility.ToJSON<WeaponDef>(new WeaponDef());
        }

        /// <summary>
        /// Starts as null, which the WeaponCategoryValue getter treats as needing an upgrade.
        /// </summary>
        [JsonSerialized]
        protected string weaponCategoryID;

        /// <summary>
        /// Not serialized; rebuilt on demand by the getter.
        /// </summary>
        private WeaponCategoryValue weaponCategoryValue;

        [JsonSerialized]
        protected string ammoCategoryID = AmmoCategoryEnumeration.INVALID_DEFAULT_ID;

        private AmmoCategoryValue ammoCategoryValue;
    }
}
