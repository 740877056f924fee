/*
 * Defines mech components: shared stats such as type, tonnage, size, allowed locations, tags and
 * status effects, and the two subclasses StatUpgradeDef and HeatSinkDef. A component keeps a
 * DataManager set by GatherDependencies, which queues its icon, effect icons and active-ability
 * defs. DependenciesLoaded later confirms these assets exist and rebuilds the AbilityDefs list
 * from the data manager. FromJSON turns missing arrays into empty ones so the loops over
 * statusEffects and additionalData never meet null. Static helpers pick a UI colour and icon from
 * the component type, weapon category or ammo category.
 */
using System;
using System.Collections.Generic;
using BattleTech.Data;
using BattleTech.UI;
using BattleTech.UI.Tooltips;
using fastJSON;
using ZENVORIA;
using ZENVORIA.Collections;
using ZENVORIA.Data;
using ZENVORIA.Util;
using SVGImporter;
using Random = UnityEngine.Random;

namespace BattleTech
{
    // Description:
    //  MechComponentDef is a definition for what a mech component is and does. Example: LaserMedium is a Medium Laser component def for weapons
    #region MechComponentDef
    public class MechComponentDef : IJsonTemplated, DataManager.ILoadDependencies
    {
        #region Fields
        protected const BattleTechResourceType iconResourceType = BattleTechResourceType.SVGAsset;

        [JsonIgnore]
        protected DataManager dataManager;
        #endregion

        #region Properties
        public DescriptionDef Description { get; protected set; }
        public string BonusValueA { get; protected set; }
        public string BonusValueB { get; protected set; }
        public ComponentType ComponentType { get; protected set; }
        public MechComponentType ComponentSubType { get; protected set; }
        public string PrefabIdentifier { get; protected set; }
        public int BattleValue { get; protected set; }
        public int InventorySize { get; protected set; }
        public float Tonnage { get; protected set; }
        public ChassisLocations AllowedLocations { get; protected set; }
        public ChassisLocations DisallowedLocations { get; protected set; }
        public bool CriticalComponent { get; protected set; }
        public bool CanExplode { get; protected set; }
        public EffectData[] statusEffects { get; protected set; }

        /// <summary>
        /// Not serialized; filled from statusEffects by refreshAbilityDefs and shared by reference
        /// in the copy constructor.
        /// </summary>
        [JsonIgnore]
        public List<AbilityDef> AbilityDefs { get; private set; }
        public SerializableVariant[] additionalData { get; protected set; }
        /// <summary>
        /// Linear scan returning the first entry whose statName equals name exactly, or null when
        /// none does; it relies on additionalData being non-null, which FromJSON ensures.
        /// </summary>
        public Variant GetAdditionalData(string name)
        {
            for (int i = 0; i < additionalData.Length; ++i)
            {
                if (additionalData[i].statName == name)
                {
                    return additionalData[i].ToVariant();
                }
            }
            return null;
        }
        public TagSet ComponentTags { get; private set; }

        #endregion

        #region Constructors
        //Description: Extensive constructor for the class
        public MechComponentDef(ComponentType ComponentType, MechComponentType ComponentSubType, EffectData[] statusEffects, TagSet ComponentTags, DescriptionDef Description = null, string BonusValueA = "", string BonusValueB = "", string PrefabIdentifier = "", int InventorySize = 1, float Tonnage = 0f, ChassisLocations AllowedLocations = ChassisLocations.All, ChassisLocations DisallowedLocations = ChassisLocations.None, bool CriticalComponent = false)
        {
            // BattleValue, CanExplode and additionalData are not among the parameters and keep
            // their defaults.
            this.ComponentType = ComponentType;
            this.statusEffects = statusEffects;
            this.ComponentTags = ComponentTags;
            this.Description = Description;
            this.BonusValueA = BonusValueA;
            this.BonusValueB = BonusValueB;
            this.PrefabIdentifier = PrefabIdentifier;
            this.InventorySize = InventorySize;
            this.Tonnage = Tonnage;
            this.AllowedLocations = AllowedLocations;
            this.DisallowedLocations = DisallowedLocations;
            this.ComponentSubType = ComponentSubType;
            this.CriticalComponent = CriticalComponent;
        }

        //Description: Copy constructor for the class
        public MechComponentDef(MechComponentDef other)
        {
            this.ComponentType = other.ComponentType;
            this.statusEffects = other.statusEffects;
            this.ComponentTags = new TagSet(other.ComponentTags);
            this.Description = other.Description;
            this.BonusValueA = other.BonusValueA;
            this.BonusValueB = other.BonusValueB;
            this.PrefabIdentifier = other.PrefabIdentifier;
            this.InventorySize = other.InventorySize;
            this.Tonnage = other.Tonnage;
            this.AllowedLocations = other.AllowedLocations;
            this.DisallowedLocations = other.DisallowedLocations;
            this.ComponentSubType = other.ComponentSubType;
            this.CriticalComponent = other.CriticalComponent;
            this.CanExplode = other.CanExplode;
            this.BattleValue = other.BattleValue;
            this.additionalData = other.additionalData;
            if (AbilityDefs == null)
            {
                AbilityDefs = new List<AbilityDef>();
            }
            if (other.AbilityDefs != null)
            {
                AbilityDefs.AddRange(other.AbilityDefs);
            }
        }


        /// <summary>
        /// Only ComponentTags is initialized; statusEffects and additionalData stay null until
        /// FromJSON or SetEffectData sets them.
        /// </summary>
        public MechComponentDef()
        {
            this.ComponentTags = new TagSet();
        }
        #endregion

        #region Methods
        /// <summary>
        /// Copies into a new array so that later changes to the caller's array, such as reassigning
        /// elements, do not reach this component.
        /// </summary>
        public void SetEffectData(EffectData[] statusEffectsData)
        {
            statusEffects = new EffectData[statusEffectsData.Length];
            Array.Copy(statusEffectsData, statusEffects, statusEffectsData.Length);
        }

        public override string ToString()
        {
            return string.Format("[MechComponentDef: ComponentType={0}, MechComponentSubtype={1}, Description={2}, PrefabIdentifier={3}, InventorySize={4}(componentRef.ComponentDefType, AllowedLocations={5}, DisallowedLocations={6}, CriticalComponent={7}]", ComponentType, ComponentSubType, Description, PrefabIdentifier, InventorySize, AllowedLocations, DisallowedLocations, CriticalComponent);
        }

        /// <summary>
        /// Chooses the colour by ComponentType: weapons use their weapon category colour, ammo
        /// boxes their ammo category colour, and everything else the equipment colour; a null def
        /// gives White.
        /// </summary>
        public static UI.UIColor GetUIColor(MechComponentDef componentDef)
        {

            UIColor retVal = UIColor.White;

            if (componentDef == null)
            {
                return retVal;
            }

            WeaponDef weaponDef = componentDef as WeaponDef;
            AmmunitionBoxDef abDef = componentDef as AmmunitionBoxDef;

            // Ammo boxes reload their ammo definition through the component's DataManager before
            // Ammo is read below.
            if (abDef != null)
            {
                abDef.refreshAmmo(componentDef.DataManager);
            }


            if (componentDef.ComponentType == BattleTech.ComponentType.Weapon)
            {
                retVal = weaponDef.WeaponCategoryValue.GetUIColor();
            }
            else if (componentDef.ComponentType == BattleTech.ComponentType.AmmunitionBox)
            {
                AmmunitionDef ammoDef = abDef.Ammo;
                if (ammoDef != null)
                {
                    retVal = ammoDef.AmmoCategoryValue.GetUIColor();
                }
                else
                {
                    // An ammo box whose ammo did not resolve uses the general equipment colour.
                    retVal = LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.Equipment.UIColor;
                }
            }
            else
            {
                retVal = LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.Equipment.UIColor;
            }

            return retVal;
        }

        /// <summary>
        /// Same branching as GetUIColor, but returning icons: a jump jet gets its own icon, and
        /// heat sinks, other equipment and ammo boxes without ammo get the general icon. A null def
        /// gives null.
        /// </summary>
        public static SVGAsset GetComponentTypeIconAsset(MechComponentDef componentDef)
        {

            SVGAsset retVal = null;

            if (componentDef == null)
            {
                return retVal;
            }

            WeaponDef weaponDef = componentDef as WeaponDef;
            AmmunitionBoxDef abDef = componentDef as AmmunitionBoxDef;

            if (abDef != null)
            {
                abDef.refreshAmmo(componentDef.DataManager);
            }


            if (componentDef.ComponentType == BattleTech.ComponentType.Weapon)
            {
                retVal = weaponDef.WeaponCategoryValue.GetIcon();
            }
            else if (componentDef.ComponentType == BattleTech.ComponentType.AmmunitionBox)
            {
                AmmunitionDef ammoDef = abDef.Ammo;
                if (ammoDef != null)
                {
                    retVal = ammoDef.AmmoCategoryValue.GetIcon();
                }
                else
                {
                    retVal = LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.GeneralEquipIcon;
                }
            }
            else if (componentDef.ComponentType == BattleTech.ComponentType.JumpJet)
            {
               
                retVal = LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.JumpjetEquipIcon;
            }
            else if (componentDef.ComponentType == BattleTech.ComponentType.HeatSink)
            {
                retVal = LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.GeneralEquipIcon;
            }
            else
            {
                retVal = LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.GeneralEquipIcon;
            }

            return retVal;
        }

        #endregion

        #region IJsonIO
        [JsonIgnore]
        public DataManager DataManager { get => dataManager; set => dataManager = value; }
        #endregion

        #region ILoadDependencies
        /// <summary>
        /// Public entry point for rebuilding AbilityDefs outside the dependency load.
        /// </summary>
        public void ForceRefreshAbilityDefs()
        {
            refreshAbilityDefs();
        }
        /// <summary>
        /// Clears and refills AbilityDefs with the ability def of each ActiveAbility effect that
        /// already exists in the data manager. Unknown abilities are skipped, and two effects
        /// naming the same ability add it twice. Needs dataManager and statusEffects set.
        /// </summary>
        private void refreshAbilityDefs()
        {
            if (AbilityDefs == null)
            {
                AbilityDefs = new List<AbilityDef>();
            }
            AbilityDefs.Clear();
            for (int i = 0; i < statusEffects.Length; ++i)
            {
                if (statusEffects[i].effectType == EffectType.ActiveAbility)
                {
                    if (this.dataManager.AbilityDefs.Exists(statusEffects[i].activeAbilityEffectData.abilityName))
                    {
                        AbilityDefs.Add(this.dataManager.AbilityDefs.Get(statusEffects[i].activeAbilityEffectData.abilityName));
                    }
                }
            }
        }

        /// <summary>
        /// Returns true only when the component icon, every status effect icon and every resolved
        /// ability def's own dependencies are present; an empty icon id counts as present, and with
        /// no DataManager it is always false.
        /// </summary>
        public virtual bool DependenciesLoaded(uint loadWeight)
        {
            if (dataManager == null)
            {
                return false;
            }
            bool iconLoaded = string.IsNullOrEmpty(Description.Icon) || dataManager.Exists(BattleTechResourceType.SVGAsset, Description.Icon);
            bool effectIconsLoaded = true;
            // Stops at the first effect whose icon is set but not yet in the data manager.
            for (int i = 0; i < statusEffects.Length; ++i)
            {
                if (string.IsNullOrEmpty(statusEffects[i].Description.Icon) || dataManager.Exists(BattleTechResourceType.SVGAsset, statusEffects[i].Description.Icon))
                {
                    continue;
                }
                else
                {
                    effectIconsLoaded = false;
                    break;
                }
            }

            bool abilityDefsLoaded = true;
            // The list is rebuilt here, so an ability def not yet in the data manager is absent
            // from it and is not checked in the loop below.
            refreshAbilityDefs();
            for (int i = 0; i < AbilityDefs.Count; ++i)
            {
                DataManager.ILoadDependencies abilityDefLoad = AbilityDefs[i];
                if (abilityDefLoad != null)
                {
                    // Each ability def is given this component's DataManager before being asked,
                    // since its own check needs one.
                    abilityDefLoad.DataManager = dataManager;
                    if (!abilityDefLoad.DependenciesLoaded(loadWeight))
                    {
                        abilityDefsLoaded = false;
                        break;
                    }
                }
            }

            return iconLoaded && effectIconsLoaded && abilityDefsLoaded;
        }


        /// <summary>
        /// Stores the DataManager and requests the icon, each effect icon and each active ability's
        /// def. It registers refreshAbilityDefs on completion only when at least one effect is an
        /// ActiveAbility.
        /// </summary>
        public virtual void GatherDependencies(DataManager dataManager, DataManager.DependencyLoadRequest dependencyLoad, uint activeRequestWeight)
        {
            this.dataManager = dataManager;
            if (!string.IsNullOrEmpty(Description.Icon))
            {
                dependencyLoad.RequestResource(BattleTechResourceType.SVGAsset, Description.Icon);
            }

            bool hasAbilityDefs = false;
            for (int i = 0; i < statusEffects.Length; ++i)
            {
                if (!string.IsNullOrEmpty(statusEffects[i].Description.Icon))
                {
                    dependencyLoad.RequestResource(BattleTechResourceType.SVGAsset, statusEffects[i].Description.Icon);
                }
                if (statusEffects[i].effectType == EffectType.ActiveAbility)
                {
                    dependencyLoad.RequestResource(BattleTechResourceType.AbilityDef, statusEffects[i].activeAbilityEffectData.abilityName);
                    hasAbilityDefs = true;
                }
            }
            if (hasAbilityDefs)
            {
                dependencyLoad.RegisterLoadCompleteCallback(refreshAbilityDefs);
            }

        }
        #endregion

        public string ToJSON()
        {
            string toReturn = JSONSerializationUtility.ToJSON<MechComponentDef>(this);
            return toReturn;
        }

        /// <summary>
        /// Replaces a null statusEffects or additionalData with an empty array so that
        /// GetAdditionalData, refreshAbilityDefs and the dependency checks can loop without null
        /// checks.
        /// </summary>
        public void FromJSON(string json)
        {
            JSONSerializationUtility.FromJSON<MechComponentDef>(this, json);
            if (this.statusEffects == null)
            {
                this.statusEffects = new EffectData[0];
            }
            if (this.additionalData == null)
            {
                this.additionalData = new SerializableVariant[0];
            }
        }

        public string GenerateJSONTemplate()
        {
            MechComponentDef def = new MechComponentDef();
            return JSONSerializationUtility.ToJSON<MechComponentDef>(def);
        }
    }
    #endregion

    // Description:
    //  StatUpgradeDef is a type of MechComponent that changes existing stats and stat values
    #region StatUpgradeDef
    public class StatUpgradeDef : MechComponentDef
    {
        /// <summary>
        /// Read by no code here; only ApplyModifier uses the two modifiers.
        /// </summary>
        public string StatName { get; private set; }
        public float RelativeModifier { get; private set; }
        public float AbsoluteModifier { get; private set; }

        #region Constructors
        /// <summary>
        /// Defaults make the modifier an identity: times 1 plus 0.
        /// </summary>
        public StatUpgradeDef() : base()
        {
            this.RelativeModifier = 1.0f;
            this.AbsoluteModifier = 0.0f;
        }
        #endregion

        #region Methods
        /// <summary>
        /// Scales and then offsets in place: with RelativeModifier 1.5 and AbsoluteModifier 2, a
        /// value of 10 becomes 10 × 1.5 + 2 = 17.
        /// </summary>
        public void ApplyModifier(ref float value)
        {
            value = value * this.RelativeModifier + AbsoluteModifier;

        }
        #endregion
    }
    #endregion

    // Description:
    //  HeatSinkDef is a type of MechComponentDef that handles allowing mechs to dissipate heat
    #region HeatSinkDef
    public class HeatSinkDef : MechComponentDef, IJsonTemplated
    {
        public float DissipationCapacity { get; private set; }

        #region Constructors
        public HeatSinkDef() : base()
        {

        }

        /// <summary>
        /// Fixes the type to HeatSink with an empty prefab id and CriticalComponent false, and
        /// differs from the base defaults by using a tonnage of 1.
        /// </summary>
        public HeatSinkDef(
            float dissipation,
            EffectData[] effectData,
            TagSet componentTags,
            DescriptionDef description = null,
            string BonusValueA = "",
            string BonusValueB = "",
            int inventorySize = 1,
            float tonnage = 1.0f,
            ChassisLocations allowedLocations = ChassisLocations.All,
            ChassisLocations disallowedLocations = ChassisLocations.None) : base(
                ComponentType.HeatSink,
                MechComponentType.Heatsink,
                effectData,
                componentTags,
                description,
                BonusValueA,
                BonusValueB,
                "",
                inventorySize,
                tonnage,
                allowedLocations,
                disallowedLocations,
                false)
        {
            this.DissipationCapacity = dissipation;
        }
        #endregion
        #region IJsonIO
        /// <summary>
        /// Serializes as HeatSinkDef so that DissipationCapacity is written along with the base
        /// members.
        /// </summary>
        public string ToJSON()
        {
            string toReturn = JSONSerializationUtility.ToJSON<HeatSinkDef>(this);
            return toReturn;
        }

        /// <summary>
        /// Deserializes as HeatSinkDef and repeats the base class's null-to-empty handling, since
        /// the base FromJSON is not called.
        /// </summary>
        public void FromJSON(string json)
        {
            JSONSerializationUtility.FromJSON<HeatSinkDef>(this, json);
            if (this.statusEffects == null)
            {
                this.statusEffects = new EffectData[0];
            }
            if (this.additionalData == null)
            {
                this.additionalData = new SerializableVariant[0];
            }
        }

        public string GenerateJSONTemplate()
        {
            // A template heat sink with dissipation 1 and null effects, tags and description.
            HeatSinkDef def = new HeatSinkDef(1.0f, null, null, null);
            return JSONSerializationUtility.ToJSON<HeatSinkDef>(def);
        }
        #endregion
    }
    #endregion
}
