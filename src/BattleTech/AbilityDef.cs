/*
 * Defines an ability record that moves between three forms: JSON text through the shared fastJSON
 * helpers, a binary save stream through Save and Load, and live lookups through a DataManager.
 * During the data manager's dependency pass, GatherDependencies stores the DataManager and
 * requests the ability's icon, each effect's icon and the optional weapon definition.
 * DependenciesLoaded then checks that same set until every resource exists. AbilityIcon reads
 * through the stored DataManager, so it works only after that pass or after the DataManager
 * property is set. Save and Load share one field order, and every enum travels as its name.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using fastJSON;
using ZENVORIA.Util;
using BattleTech.Data;
using BattleTech.Serialization;
using SVGImporter;
using UnityEngine;


namespace BattleTech
{
    [SerializableContract("AbilityDef")]
    public class AbilityDef : IJsonTemplated, ISaveable, DataManager.ILoadDependencies
    {
        private const BattleTechResourceType iconResourceType = BattleTechResourceType.SVGAsset;
        
        /// <summary>
        /// Kept out of JSON. It is set by GatherDependencies or the DataManager setter, then read
        /// by AbilityIcon and DependenciesLoaded.
        /// </summary>
        [JsonIgnore]
        private DataManager dataManager;

        public BaseDescriptionDef Description { get; private set; }

        /// <summary>
        /// Id has no field of its own and reads through Description, so Description must be
        /// non-null before Id is read.
        /// </summary>
        public string Id => this.Description.Id;

        public string Type { get; private set; }

        public string ShortDesc { get; private set; }

        public DisplayParameters DisplayParams { get; private set; }

        public SkillType ReqSkill { get; private set; }

        public int ReqSkillLevel { get; private set; }

        public ActivationTiming ActivationTime { get; private set; }

        public int ActivationCooldown { get; private set; }

        public int DurationActivations { get; private set; }

        public int ActivationETA { get; private set; }

        public int NumberOfUses { get; private set; }

        public ResourceConsumed Resource { get; private set; }

        public List<EffectData> EffectData { get; private set; }

        public SpecialRules specialRules { get; private set; }

        public TargetingType Targeting { get; private set; }

        public int IntParam1 { get; private set; }
        public int IntParam2 { get; private set; }
        public float FloatParam1 { get; private set; }
        public float FloatParam2 { get; private set; }
        public string StringParam1 { get; private set; }
        public string StringParam2 { get; private set; }
        /// <summary>
        /// Both show flags start true, and the parameterless constructor leaves them that way.
        /// </summary>
        public bool ShowIntParam1 { get; private set; } = true;
        public bool ShowIntParam2 { get; private set; } = true;

        public string ActorResource { get; private set; }
        public int ActorWeaponIndex { get; private set; }
        public string WeaponResource { get; private set; }

        public bool IsPrimaryAbility { get; private set; }

        /// <summary>
        /// Takes every persisted field except Resource, which is not a parameter. Resource, Type,
        /// ShortDesc, DurationActivations and IsPrimaryAbility therefore keep their defaults here:
        /// ResourceConsumed.NotSet, null strings, 0 and false.
        /// </summary>
        public AbilityDef(BaseDescriptionDef description, DisplayParameters displayParams, List<EffectData> effectData, SkillType reqSkill, int reqSkillLevel, ActivationTiming timing, int activationCooldown, int activationETA, int numberOfUses, SpecialRules specialRules, TargetingType targeting, int IntParam1, int IntParam2, float FloatParam1, float FloatParam2, string StringParam1, string StringParam2, bool ShowIntParam1, bool ShowIntParam2, string actorResource, int ActorWeaponIndex, string weaponResource)
        {
            this.Description = description;
            this.DisplayParams = displayParams;
            this.EffectData = effectData;
            this.ReqSkill = reqSkill;
            this.ReqSkillLevel = reqSkillLevel;
            this.ActivationTime = timing;
            this.ActivationCooldown = activationCooldown;
            this.ActivationETA = activationETA;
            this.NumberOfUses = numberOfUses;
            this.specialRules = specialRules;
            this.Targeting = targeting;
            this.IntParam1 = IntParam1;
            this.IntParam2 = IntParam2;
            this.FloatParam1 = FloatParam1;
            this.FloatParam2 = FloatParam2;
            this.StringParam1 = StringParam1;
            this.StringParam2 = StringParam2;
            this.ShowIntParam1 = ShowIntParam1;
            this.ShowIntParam2 = ShowIntParam2;
            this.ActorResource = actorResource;
            this.ActorWeaponIndex = ActorWeaponIndex;
            this.WeaponResource = weaponResource;

        }

        /// <summary>
        /// Creates the empty Description and EffectData list that later code relies on. Load fills
        /// Description in place, and the dependency methods loop over EffectData without a null
        /// check.
        /// </summary>
        public AbilityDef()
        {
            Description = new BaseDescriptionDef();
            EffectData = new List<EffectData>();
        }

        public SVGAsset AbilityIcon
        {
            get 
            {
                // An empty icon name means no icon, and a name not yet in SVGCache also returns
                // null instead of a failed lookup. dataManager must already be set, because it is
                // dereferenced whenever Icon is non-empty.
                if (!String.IsNullOrEmpty(Description.Icon) && dataManager.SVGCache.Contains(Description.Icon))
                {
                    return dataManager.SVGCache.GetAsset(Description.Icon);
                }
                else
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Builds a storage estimate field by field. Enums cost the length-based price of their
        /// name strings, numbers cost the fixed INT or FLOAT amount, and then each effect adds its
        /// own Size. A null EffectData list adds nothing.
        /// </summary>
        public int Size()
        {
            int size = 0;
            size += Description.Size();
            // The enum is measured by its ToString name, because that name is what Save writes for
            // it.
            size += ZENVORIA.Util.Serialization.StorageSpaceString(DisplayParams.ToString());
            size += ZENVORIA.Util.Serialization.STORAGE_SPACE_INT;
            size += ZENVORIA.Util.Serialization.StorageSpaceString(ReqSkill.ToString());
            size += ZENVORIA.Util.Serialization.STORAGE_SPACE_INT;
            size += ZENVORIA.Util.Serialization.StorageSpaceString(ActivationTime.ToString());
            size += ZENVORIA.Util.Serialization.STORAGE_SPACE_INT;
            size += ZENVORIA.Util.Serialization.STORAGE_SPACE_INT;
            size += ZENVORIA.Util.Serialization.STORAGE_SPACE_INT;
            size += ZENVORIA.Util.Serialization.StorageSpaceString(Resource.ToString());
            size += ZENVORIA.Util.Serialization.StorageSpaceString(specialRules.ToString());
            size += ZENVORIA.Util.Serialization.StorageSpaceString(Targeting.ToString());
            size += ZENVORIA.Util.Serialization.STORAGE_SPACE_INT;
            size += ZENVORIA.Util.Serialization.STORAGE_SPACE_INT;
            size += ZENVORIA.Util.Serialization.STORAGE_SPACE_FLOAT;
            size += ZENVORIA.Util.Serialization.STORAGE_SPACE_FLOAT;
            size += ZENVORIA.Util.Serialization.StorageSpaceString(StringParam1);
            size += ZENVORIA.Util.Serialization.StorageSpaceString(StringParam2);
            size += ZENVORIA.Util.Serialization.StorageSpaceString(ActorResource);
            size += ZENVORIA.Util.Serialization.STORAGE_SPACE_INT;
            size += ZENVORIA.Util.Serialization.StorageSpaceString(WeaponResource);

            if (EffectData != null)
            {
                for (int i = 0; i < EffectData.Count; i++)
                {
                    size += EffectData[i].Size();
                }
            }

            return size;
        }

        /// <summary>
        /// Always true, so every ability is written.
        /// </summary>
        public bool ShouldSave()
        {
            return true;
        }

        /// <summary>
        /// Writes fields in the exact order Load reads them. Adding, removing or reordering a Put
        /// here without the matching Get in Load shifts every later field. The effect list is
        /// prefixed by its count so Load knows how many entries follow.
        /// </summary>
        public void Save(SerializationStream stream)
        {
            Description.Save(stream);
            // Enums are stored by name. Renumbering enum members keeps old saves readable, but
            // renaming a member does not.
            stream.PutString(DisplayParams.ToString());
            // A null list is written as count 0, so Load brings it back as an empty list instead
            // of null.
            if(EffectData == null)
            {
                stream.PutInt(0);
            }
            else
            {
                stream.PutInt(this.EffectData.Count);
                for (int i = 0; i < this.EffectData.Count; i++)
                {
                    this.EffectData[i].Save(stream);
                }
            }           
            stream.PutString(ReqSkill.ToString());
            stream.PutInt(ReqSkillLevel);
            stream.PutString(ActivationTime.ToString());
            stream.PutInt(ActivationCooldown);
            stream.PutInt(ActivationETA);
            stream.PutInt(NumberOfUses);
            stream.PutString(Resource.ToString());
            stream.PutString(specialRules.ToString());
            stream.PutString(Targeting.ToString());
            stream.PutInt(IntParam1);
            stream.PutInt(IntParam2);
            stream.PutFloat(FloatParam1);
            stream.PutFloat(FloatParam2);
            stream.PutString(StringParam1);
            stream.PutString(StringParam2);
            stream.PutBool(ShowIntParam1);
            stream.PutBool(ShowIntParam2);
            stream.PutString(ActorResource);
            stream.PutInt(ActorWeaponIndex);
            stream.PutString(WeaponResource);
        }

        /// <summary>
        /// Reads in Save's order. Description is loaded in place, so this relies on the Description
        /// created by the parameterless constructor.
        /// </summary>
        public void Load(SerializationStream stream)
        {
            Description.Load(stream);
            // Enum.Parse throws an ArgumentException when the stored name no longer exists in the
            // enum, which stops the rest of the load.
            DisplayParams = (DisplayParameters)Enum.Parse(typeof(DisplayParameters), stream.GetString());
            // A fresh list replaces any existing effects, so loading into the same instance twice
            // does not append a second copy.
            EffectData = new List<EffectData>();
            int count = stream.GetInt();
            for (int i = 0; i < count; i++)
            {
                // Each entry is added before it loads, so index i always points at the new
                // element. For a count of 2, the list becomes [e0] and then [e0, e1].
                this.EffectData.Add(new EffectData());
                this.EffectData[i].Load(stream);
            }
            ReqSkill = (SkillType)Enum.Parse(typeof(SkillType), stream.GetString());
            ReqSkillLevel = stream.GetInt();
            ActivationTime = (ActivationTiming)Enum.Parse(typeof(ActivationTiming), stream.GetString());
            ActivationCooldown = stream.GetInt();
            ActivationETA = stream.GetInt();
            NumberOfUses = stream.GetInt();
            Resource = (ResourceConsumed)Enum.Parse(typeof(ResourceConsumed), stream.GetString());
            specialRules = (SpecialRules)Enum.Parse(typeof(SpecialRules), stream.GetString());
            Targeting = (TargetingType)Enum.Parse(typeof(TargetingType), stream.GetString());
            IntParam1 = stream.GetInt();
            IntParam2 = stream.GetInt();
            FloatParam1 = stream.GetFloat();
            FloatParam2 = stream.GetFloat();
            StringParam1 = stream.GetString();
            StringParam2 = stream.GetString();
            ShowIntParam1 = stream.GetBool();
            ShowIntParam2 = stream.GetBool();
            ActorResource = stream.GetString();
            ActorWeaponIndex = stream.GetInt();
            WeaponResource = stream.GetString();
        }

        public void LoadComplete()
        {
        }

        public enum DisplayParameters
        {
            NotSet,
            NeverShow,
            ShowInPilotToolTip,
            ShowInMWTRay
        }

        public enum ActivationTiming
        {
            NotSet,
            Passive,
            ConsumedByMovement,
            ConsumedByFiring,
            CommandAbility
        }

        public enum ResourceConsumed
        {
            NotSet,
            ConsumesMovement,
            ConsumesFiring,
            ConsumesActivation,
            CommandAbility,
            /// <summary>
            /// None is an alias with the same value 0 as NotSet, so parsing either name gives the
            /// same value. SpecialRules.None below works the same way.
            /// </summary>
            None = NotSet
        }

        [SerializableEnum("SpecialRules")]
        public enum SpecialRules
        {
            NotSet,
            LoneWolf,
            LanceMate,
            Rally,
            Retreat,
            Strafe,
            Artillery,
            SpawnTurret,
            Aura,
            OnInjured,
            OnReserve,
            OnDoneWithMech,
            HalfArmorOrLess,
            None = NotSet
        }

        public enum TargetingType
        {
            NotSet,
            ActorSelf,
            ActorTarget,
            SensorLock,
            CommandInstant,
            CommandTargetSingleEnemy,
            CommandTargetSingleAlly,
            CommandTargetSinglePoint,
            CommandTargetTwoPoints,
            CommandSpawnPosition,
            ShadowMove,
            MultiFire,
            ConfirmCoolantVent,
            ActiveProbe
        }

        /// <summary>
        /// Delegates to the shared fastJSON helper. The [JsonIgnore] dataManager is not part of the
        /// text.
        /// </summary>
        public string ToJSON()
        {
            return JSONSerializationUtility.ToJSON<AbilityDef>(this);
        }

        public void FromJSON(string json)
        {
            JSONSerializationUtility.FromJSON<AbilityDef>(this, json);
        }

        public string GenerateJSONTemplate()
        {
            // Serializes a blank instance: every enum is NotSet, numbers are zero, strings are
            // empty and both show flags are true.
            return JSONSerializationUtility.ToJSON<AbilityDef>(new AbilityDef(new BaseDescriptionDef(), DisplayParameters.NotSet, new List<EffectData>(), SkillType.NotSet, 0, ActivationTiming.NotSet, 0, 0, 0, SpecialRules.NotSet, TargetingType.NotSet, 0, 0, 0f, 0f, "", "", true, true, "", 0, ""));
        }

        // DataManager Implementation

        public DataManager DataManager
        {
            get
            {
                return this.dataManager;
            }
            set
            {
                this.dataManager = value;
            }
        }

        /// <summary>
        /// Reports ready only when a DataManager is attached and every resource GatherDependencies
        /// would request exists. Those resources are the ability icon, each effect icon and the
        /// weapon definition, each skipped when its name is empty. For example, if icon "a" exists
        /// but WeaponResource "w" does not, this returns false. These checks must stay matched to
        /// GatherDependencies.
        /// </summary>
        public bool DependenciesLoaded(uint loadWeight)
        {
            // With no DataManager, neither GatherDependencies nor the setter has run, so nothing
            // can be checked.
            if (this.dataManager == null)
            {
                return false;
            }
            if (!string.IsNullOrEmpty(this.Description.Icon) && !this.dataManager.Exists(BattleTechResourceType.SVGAsset, this.Description.Icon))
            {
                return false;
            }
            for (int i = 0; i < this.EffectData.Count; i++)
            {
                if (!string.IsNullOrEmpty(this.EffectData[i].Description.Icon) && !this.dataManager.Exists(BattleTechResourceType.SVGAsset, this.EffectData[i].Description.Icon))
                {
                    return false;
                }
            }
            if (!string.IsNullOrEmpty(this.WeaponResource) && !this.dataManager.Exists(BattleTechResourceType.WeaponDef, this.WeaponResource))
            {
                return false;
            }

            return true;
        }


        /// <summary>
        /// Stores the DataManager for later lookups. It then queues an SVG request for each
        /// non-empty icon name and a WeaponDef request for a non-empty WeaponResource, which is the
        /// same set DependenciesLoaded checks.
        /// </summary>
        public void GatherDependencies(DataManager dataManager, DataManager.DependencyLoadRequest dependencyLoad, uint activeRequestWeight)
        {
            this.dataManager = dataManager;

            if (!string.IsNullOrEmpty(this.Description.Icon))
            {
                dependencyLoad.RequestResource(BattleTechResourceType.SVGAsset, this.Description.Icon);
            }
            for (int i = 0; i < this.EffectData.Count; i++)
            {
                if (!string.IsNullOrEmpty(this.EffectData[i].Description.Icon))
                {
                    dependencyLoad.RequestResource(BattleTechResourceType.SVGAsset, this.EffectData[i].Description.Icon);
                }
            }
            if (!string.IsNullOrEmpty(this.WeaponResource))
            {
                dependencyLoad.RequestResource(BattleTechResourceType.WeaponDef, this.WeaponResource);
            }

        }
    }
}
