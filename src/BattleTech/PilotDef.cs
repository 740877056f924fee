/*
 * Holds a pilot's lasting record: description, four skills each split into a base part and a bonus
 * part, experience, injuries, career counters, hiring flags, tags, abilities and portrait. Saving
 * runs through attribute-marked hooks. PreSerialization reduces the portrait settings to a preset
 * id or a JSON string, and PostDeserialization rebuilds JSON-stored settings.
 * SaveGameRequestResource and InitFromSave restore preset settings through the game's DataManager.
 * Abilities are saved by name and resolved into AbilityDefs by refreshAbilityDefs, which
 * GatherDependencies registers as a load callback and DependenciesLoaded reruns to judge
 * readiness. Portrait sprites are built lazily and cached per instance until Dispose drops them.
 */
using System;
using System.Collections.Generic;
using Localize;
using UnityEngine;
using BattleTech;
using BattleTech.Data;
using BattleTech.Portraits;
using BattleTech.Serialization;
using fastJSON;
using ZENVORIA.Collections;
using ZENVORIA.Logging;
using ZENVORIA.Util;

namespace BattleTech
{
    /// <summary>
    /// Most properties have private setters, so state changes go through the constructors and the
    /// Set, Add and Reset methods; RecentInjuryOverrideString is the one public field.
    /// </summary>
    [SerializableContract("PilotDef")]
    public class PilotDef: IJsonTemplated, DataManager.ILoadDependencies, IGuid, IDisposable
	{
		private const BattleTechResourceType iconResourceType = BattleTechResourceType.Sprite;

        /// <summary>
        /// Saved both in the save game and in its metadata; every other saved member below targets
        /// the save game only.
        /// </summary>
        [SerializableMember(SerializationTarget.SaveGameAndMetaData)]
        public HumanDescriptionDef Description { get; private set; }
        
        [SerializableMember(SerializationTarget.SaveGame)]
        public int BaseGunnery { get; private set; }
        [SerializableMember(SerializationTarget.SaveGame)]
        public int BonusGunnery { get; private set; }
        /// <summary>
        /// Effective skill, and the other three skills follow the same pattern: the Base part is
        /// set at creation or raised by AddBaseSkill, while the Bonus part is a separate add-on
        /// that ResetBonusStats zeroes.
        /// </summary>
        public int SkillGunnery => BaseGunnery + BonusGunnery;
        
        [SerializableMember(SerializationTarget.SaveGame)]
        public int BasePiloting { get; private set; }
        [SerializableMember(SerializationTarget.SaveGame)]
        public int BonusPiloting { get; private set; }
        public int SkillPiloting => BasePiloting + BonusPiloting;
        
        [SerializableMember(SerializationTarget.SaveGame)]
        public int BaseGuts { get; private set; }
        [SerializableMember(SerializationTarget.SaveGame)]
        public int BonusGuts { get; private set; }
        public int SkillGuts => BaseGuts + BonusGuts;
        
        [SerializableMember(SerializationTarget.SaveGame)]
        public int BaseTactics { get; private set; }
        [SerializableMember(SerializationTarget.SaveGame)]
        public int BonusTactics { get; private set; }
        public int SkillTactics => BaseTactics + BonusTactics;

        /// <summary>
        /// Sum of the four effective skills; GetPilotRank buckets this same sum, e.g. skills 5, 4,
        /// 3 and 4 give a Level of 16.
        /// </summary>
        public int Level => SkillGuts + SkillTactics + SkillGunnery + SkillPiloting;

        public bool IsElite
        {
            get
            {
                // Counts only skills at exactly 10, so a skill above 10 does not count. Two or
                // more such skills make the pilot elite, e.g. Guts 10 and Tactics 10 with the rest
                // at 7 give a count of 2 and true.
                var maxSkillCount = 0;
                if (SkillGuts == 10) maxSkillCount++;
                if (SkillTactics == 10) maxSkillCount++;
                if (SkillPiloting == 10) maxSkillCount++;
                if (SkillGunnery == 10) maxSkillCount++;
                return maxSkillCount > 1;
            }
        }

        [SerializableMember(SerializationTarget.SaveGame)]
        public int ExperienceUnspent { get; private set; }
        [SerializableMember(SerializationTarget.SaveGame)]
        public int ExperienceSpent { get; private set; }

        [SerializableMember(SerializationTarget.SaveGame)]
        public int Injuries { get; private set; }
        [SerializableMember(SerializationTarget.SaveGame)]
        public int Health { get; private set; }
        [SerializableMember(SerializationTarget.SaveGame)]
        public bool LethalInjury { get; private set; }
        [SerializableMember(SerializationTarget.SaveGame)]
        public bool Incapacitated { get; private set; }
        [SerializableMember(SerializationTarget.SaveGame)]
        public int Morale { get; private set; }
        [SerializableMember(SerializationTarget.SaveGame)]
        public string Voice { get; private set; }

        /// <summary>
        /// Ability names are the saved form; AbilityDefs below is never written to JSON and is
        /// rebuilt from these names through the DataManager.
        /// </summary>
        [SerializableMember(SerializationTarget.SaveGame)]
        public List<string> abilityDefNames { get; private set; }
        [SerializableMember(SerializationTarget.SaveGame)]
        public AIPersonality AIPersonality { get; private set; }
        [JsonIgnore]
        public List<AbilityDef> AbilityDefs { get; private set; }
        [SerializableMember(SerializationTarget.SaveGame)]
        public TagSet PilotTags { get; private set; }
        [SerializableMember(SerializationTarget.SaveGame)]
        public int PilotCost { get; private set; }

        /// <summary>
        /// Filled only for the span of a save by PreSerialization. A preset portrait is stored here
        /// by id, and any other portrait is stored as JSON in portraitSettingsJson.
        /// </summary>
        [SerializableMember(SerializationTarget.SaveGame)] 
        private string portraitSettingsID = null;

        [SerializableMember(SerializationTarget.SaveGame)]
        private string portraitSettingsJson = null;
        
        /// <summary>
        /// Runtime portrait settings; they are not saved directly but reach the save only through
        /// the two transient fields above.
        /// </summary>
        private PortraitSettings portraitSettings = null;
        public PortraitSettings PortraitSettings
        {
            get { return portraitSettings; }

            set { portraitSettings = value; }
        }

        [SerializableMember(SerializationTarget.SaveGame)]
        public int TimeoutRemaining { get; private set; }
        [SerializableMember(SerializationTarget.SaveGame)]
        public int MechKills { get; private set; }
        [SerializableMember(SerializationTarget.SaveGame)]
        public int OtherKills { get; private set; }
        [SerializableMember(SerializationTarget.SaveGame)]
        public int MissionsPiloted { get; private set; }
        [SerializableMember(SerializationTarget.SaveGame)]
        public int MissionsEjected { get; private set; }

        [SerializableMember(SerializationTarget.SaveGame)]
        public int LifetimeInjuries { get; private set; }
        [SerializableMember(SerializationTarget.SaveGame)]
        public int DateOfHire { get; private set; }

        [SerializableMember(SerializationTarget.SaveGame)]
        [Obsolete]
        public string RecentInjuryDescription { get; private set; }

        [SerializableMember(SerializationTarget.SaveGame)]
        public DamageType RecentInjuryDamageType { get; private set; }
        
        [SerializableMember(SerializationTarget.SaveGame)]
        public string RecentInjuryPilotedActorID { get; private set; }
        
        [SerializableMember(SerializationTarget.SaveGame)]
        public string RecentInjurySourceActorID { get; private set; }
        
        [SerializableMember(SerializationTarget.SaveGame)]
        public string RecentInjurySourceWeaponID { get; private set; }
        
        /// <summary>
        /// Unlike its neighbours this is a public field, so it can be written without going through
        /// SetRecentInjuryOverrideString.
        /// </summary>
        [SerializableMember(SerializationTarget.SaveGame)]
        public string RecentInjuryOverrideString;

        [SerializableMember(SerializationTarget.SaveGame)]
        public int DateOfDeath { get; private set; }
        [SerializableMember(SerializationTarget.SaveGame)]
        public string DiedInSystemID { get; private set; }

        [SerializableMember(SerializationTarget.SaveGame)]
        public bool IsImmortal { get; private set; }
        [SerializableMember(SerializationTarget.SaveGame)]
        public bool IsFree { get; private set; }
        [SerializableMember(SerializationTarget.SaveGame)]
        public bool IsExperienceLocked { get; private set; }

        [SerializableMember(SerializationTarget.SaveGame)]
        public bool IsRonin { get; private set; }

        [SerializableMember(SerializationTarget.SaveGame)]
        public bool IsVanguard { get; private set; }

        [SerializableMember(SerializationTarget.SaveGame)]
        public bool RoninRequiresWhitelist { get; private set; }

        /// <summary>
        /// Ronin and vanguard pilots are not customizable; every other pilot is.
        /// </summary>
        public bool IsCustomizable
        {
            get
            {
                return !IsRonin && !IsVanguard;
            }
        }

		/// <summary>
		/// Leaves every member at its default, including null ability lists and a null tag set;
		/// CopyToSim fills such an instance afterwards.
		/// </summary>
		public PilotDef()
		{

		}

		/// <summary>
		/// Bonus skills, counters and hiring flags stay at zero or false. The ability list is
		/// copied into a new list when given, and the pilotTags reference is stored as passed.
		/// </summary>
		public PilotDef(HumanDescriptionDef description, int gunnery, int piloting, int guts, int tactics, int injuries, int health, bool lethalInjury, int morale, string voice, List<string> abilityDefNames, AIPersonality AIPersonality, int pilotCost, TagSet pilotTags, int spentXP, int unspentXP)
		{
			// Builds a fresh HumanDescriptionDef from the argument instead of storing the caller's
			// instance.
			Description = new HumanDescriptionDef(description);
			BaseGunnery = gunnery;
			BasePiloting = piloting;
			BaseGuts = guts;
			BaseTactics = tactics;
			Injuries = injuries;
			Health = health;
			LethalInjury = lethalInjury;
			Morale = morale;
			Voice = voice;
            PilotTags = pilotTags;
            PilotCost = pilotCost;
            // A null list leaves abilityDefNames null, which refreshAbilityDefs and
            // GatherDependencies both check for.
            if (abilityDefNames != null)
            {
                this.abilityDefNames = new List<string>(abilityDefNames);
            }
			this.AIPersonality = AIPersonality;
			ExperienceSpent = spentXP;
			ExperienceUnspent = unspentXP;
		}
        
		/// <summary>
		/// Same as the constructor above but takes no tag set, so PilotTags stays null until
		/// something assigns it.
		/// </summary>
		public PilotDef(HumanDescriptionDef description, int gunnery, int piloting, int guts, int tactics, int injuries, int health, bool lethalInjury, int morale, string voice, List<string> abilityDefNames, AIPersonality AIPersonality, int pilotCost, int spentXP, int unspentXP)
		{
			Description = new HumanDescriptionDef(description);
			BaseGunnery = gunnery;
			BasePiloting = piloting;
			BaseGuts = guts;
			BaseTactics = tactics;
			Injuries = injuries;
			Health = health;
			LethalInjury = lethalInjury;
			Morale = morale;
			Voice = voice;
			PilotCost = pilotCost;
			if (abilityDefNames != null)
			{
				this.abilityDefNames = new List<string>(abilityDefNames);
			}
			this.AIPersonality = AIPersonality;
			ExperienceSpent = spentXP;
			ExperienceUnspent = unspentXP;
			LethalInjury = lethalInjury;
		}

        /// <summary>
        /// Copies another pilot through FromPilotDef, then overrides experience, injuries and kill
        /// counts with the given values.
        /// </summary>
        public PilotDef(PilotDef other, int spentXP, int unspentXP, int injuries, bool lethalInjuries, int lifetimeInjuries, int mechKills, int otherKills, TagSet tags)
        {
            FromPilotDef(other);
            ExperienceSpent = spentXP;
            ExperienceUnspent = unspentXP;
            Injuries = injuries;
            LifetimeInjuries = lifetimeInjuries;
            LethalInjury = lethalInjuries;
            MechKills = mechKills;
            OtherKills = otherKills;

            // A new TagSet is always created, so a null tags argument gives an empty set rather
            // than null, and later tag changes do not reach the caller's set.
            PilotTags = new TagSet();
            if (tags != null)
            {
                PilotTags.AddRange(tags);
            }
        }

        /// <summary>
        /// Shared copy step for the copy constructor and CopyToSim. The ability lists are rebuilt,
        /// but PortraitSettings, the cached medium sprite and the DataManager are shared by
        /// reference. Experience, injuries, tags, cost, GUID, timeout, whitelist flag and
        /// recent-injury data are not copied here, so callers set what they need.
        /// </summary>
        private void FromPilotDef(PilotDef other)
        {
            Description = new HumanDescriptionDef(other.Description);
            BaseGunnery = other.BaseGunnery;
            BasePiloting = other.BasePiloting;
            BaseGuts = other.BaseGuts;
            BaseTactics = other.BaseTactics;
            BonusGunnery = other.BonusGunnery;
            BonusPiloting = other.BonusPiloting;
            BonusGuts = other.BonusGuts;
            BonusTactics = other.BonusTactics;
            Health = other.Health;
            Morale = other.Morale;
            Voice = other.Voice;
            abilityDefNames = new List<string>();
            if (other.abilityDefNames != null)
            {
                abilityDefNames.AddRange(other.abilityDefNames);
            }

            // On a fresh instance AbilityDefs is null, so the list is created here. Already
            // resolved defs are appended, so when their count matches the names,
            // refreshAbilityDefs leaves them as they are.
            if (AbilityDefs == null)
            {
                AbilityDefs = new List<AbilityDef>();
            }

            if (other.AbilityDefs != null)
            {
                AbilityDefs.AddRange(other.AbilityDefs);
            }
            AIPersonality = other.AIPersonality;
            PortraitSettings = other.PortraitSettings;
            cachedSprite = other.cachedSprite;
            dataManager = other.dataManager;
            MissionsPiloted = other.MissionsPiloted;
            MissionsEjected = other.MissionsEjected;
            DateOfHire = other.DateOfHire;
            DateOfDeath = other.DateOfDeath;
            DiedInSystemID = other.DiedInSystemID;
            OtherKills = other.OtherKills;
            MechKills = other.MechKills;
            IsImmortal = other.IsImmortal;
            IsFree = other.IsFree;
            IsExperienceLocked = other.IsExperienceLocked;
            IsRonin = other.IsRonin;
            IsVanguard = other.IsVanguard;
        }

        /// <summary>
        /// Produces a separate PilotDef through FromPilotDef, plus experience, lifetime injuries
        /// and a fresh tag set. Current Injuries, LethalInjury, PilotCost and GUID are not carried
        /// over and stay at their defaults.
        /// </summary>
        public PilotDef CopyToSim()
        {
            PilotDef copy = new PilotDef();
            copy.FromPilotDef(this);
            copy.ExperienceSpent = ExperienceSpent;
            copy.ExperienceUnspent = ExperienceUnspent;
            copy.LifetimeInjuries = LifetimeInjuries;

            copy.PilotTags = new TagSet();
            if (PilotTags != null)
            {
                copy.PilotTags.AddRange(PilotTags);
            }

            return copy;
        }
        
		/// <summary>
		/// Overwrites a bonus value, and any other SkillType is ignored; only SetStatBarracks calls
		/// it.
		/// </summary>
		private void SetBonusSkill(SkillType type, int value)
		{
			switch (type)
			{
				case SkillType.Gunnery:
					BonusGunnery = value;
					break;
				case SkillType.Piloting:
					BonusPiloting = value;
					break;
				case SkillType.Guts:
					BonusGuts = value;
					break;
				case SkillType.Tactics:
					BonusTactics = value;
					break;
			}
		}

		/// <summary>
		/// Adds to the bonus part, so the change is lost on ResetBonusStats; AddBaseSkill below
		/// changes the lasting base part instead.
		/// </summary>
		public void AddSkill(SkillType type, int value)
		{
			switch (type)
			{
				case SkillType.Gunnery:
					BonusGunnery += value;
					break;
				case SkillType.Piloting:
					BonusPiloting += value;
					break;
				case SkillType.Guts:
					BonusGuts += value;
					break;
				case SkillType.Tactics:
					BonusTactics += value;
					break;
			}
		}

		public void AddBaseSkill(SkillType type, int value)
		{
			switch (type)
			{
				case SkillType.Gunnery:
					BaseGunnery += value;
					break;
				case SkillType.Piloting:
					BasePiloting += value;
					break;
				case SkillType.Guts:
					BaseGuts += value;
					break;
				case SkillType.Tactics:
					BaseTactics += value;
					break;
			}
		}

		/// <summary>
		/// Returns 0 for any SkillType other than the four skills.
		/// </summary>
		public int GetBaseSkill(SkillType type)
		{
			switch (type)
			{
				case SkillType.Gunnery:
					return BaseGunnery;
				case SkillType.Piloting:
					return BasePiloting;
				case SkillType.Guts:
					return BaseGuts;
				case SkillType.Tactics:
					return BaseTactics;
				default:
					return 0;
			}
		}

		/// <summary>
		/// Builds a new StatCollection on each call, holding the effective totals (base plus bonus)
		/// under the keys Piloting, Gunnery, Guts and Tactics.
		/// </summary>
		public StatCollection GetStats()
		{
			StatCollection statCollection = new StatCollection();
			statCollection.AddStatistic<int>("Piloting", this.SkillPiloting);
			statCollection.AddStatistic<int>("Gunnery", this.SkillGunnery);
			statCollection.AddStatistic<int>("Guts", this.SkillGuts);
			statCollection.AddStatistic<int>("Tactics", this.SkillTactics);
			return statCollection;
		}

        /// <summary>
        /// Buckets the summed effective skills, the same value as Level: above 25 gives 4, 16 to 25
        /// gives 3, 11 to 15 gives 2, 6 to 10 gives 1, and 5 or less gives 0. Example: skills 7, 6,
        /// 5 and 8 sum to 26, giving rank 4.
        /// </summary>
        public static int GetPilotRank(PilotDef pilot)
        {
            int level = 0;
            level += pilot.SkillGunnery;
            level += pilot.SkillTactics;
            level += pilot.SkillGuts;
            level += pilot.SkillPiloting;

            if (level > 25)
            {
                return 4;
            }
            else if (level > 15)
            {
                return 3;
            }
            else if (level > 10)
            {
                return 2;
            }
            else if (level > 5)
            {
                return 1;
            }
            else
            {
                return 0;
            }
        }

        public void SetSpentExperience(int value)
        {
            ExperienceSpent = value;
        }

        public void SetUnspentExperience(int value)
        {
            ExperienceUnspent = value;
        }

        /// <summary>
        /// Zeroes every bonus part, leaving each effective skill equal to its base skill.
        /// </summary>
        public void ResetBonusStats()
        {
            BonusGunnery = 0;
            BonusGuts = 0;
            BonusPiloting = 0;
            BonusTactics = 0;
        }

        /// <summary>
        /// Turns a target effective value into a bonus over the base. The stat string must match
        /// one of the four skill names exactly, or nothing changes. Example: BasePiloting 4 and
        /// value 6 set BonusPiloting to 2. A value of 3 gives a negative delta, so the existing
        /// bonus is kept. Any earlier bonus is replaced, not added to.
        /// </summary>
        public void SetStatBarracks(string stat, int value)
        {
            int currentValue;
            SkillType stype;

            if (stat == "Piloting")
            {
                currentValue = BasePiloting;
                stype = SkillType.Piloting;
            }
            else if (stat == "Gunnery")
            {
                currentValue = BaseGunnery;
                stype = SkillType.Gunnery;
            }
            else if (stat == "Guts")
            {
                currentValue = BaseGuts;
                stype = SkillType.Guts;
            }
            else if (stat == "Tactics")
            {
                currentValue = BaseTactics;
                stype = SkillType.Tactics;
            }
            else
            {
                return;
            }

            int delta = value - currentValue;
            if (delta < 0)
            {
                return;
            }

            SetBonusSkill(stype, delta);
        }

        /// <summary>
        /// Sets the four hiring flags together; IsVanguard and RoninRequiresWhitelist are not
        /// touched here.
        /// </summary>
        public void SetHiringHallStats(bool _isFree, bool _isRonin, bool _isImmortal, bool _isExperienceLocked)
        {
            IsFree = _isFree;
            IsRonin = _isRonin;
            IsImmortal = _isImmortal;
            IsExperienceLocked = _isExperienceLocked;
        }

        public void SetTimeoutTime(int _timeout)
        {
            TimeoutRemaining = _timeout;
        }

        public void SetVoice(string voice)
        {
            Voice = voice;
        }

        /// <summary>
        /// Medium-size portrait cache; copies made through FromPilotDef share it, and Dispose
        /// clears it.
        /// </summary>
        private Sprite cachedSprite = null;
        /// <summary>
        /// Passing null keeps any DataManager already stored. A portrait texture from the
        /// PortraitManager takes precedence, and the description icon is used only when there are
        /// no settings or the manager has no entry for them. If neither path yields a sprite, the
        /// cache stays null and the next call tries again.
        /// </summary>
        public Sprite GetPortraitSprite(DataManager dataManager)
        {
            this.dataManager = dataManager ?? this.dataManager;
            if (cachedSprite == null)
            {
                if (PortraitSettings != null && DataManager.PortraitManager != null && DataManager.PortraitManager.ContainsKey(PortraitSettings.Description.Id))
                {
                    Texture2D portraitTexture = DataManager.PortraitManager[PortraitSettings.Description.Id][PortraitManager.PortraitSizes.MEDIUM];
                    if (portraitTexture != null)
                    {
                        // Wraps the whole texture with a centred pivot at 100 pixels per unit.
                        cachedSprite = Sprite.Create(portraitTexture, new Rect(0f, 0f, portraitTexture.width, portraitTexture.height), new Vector2(0.5f, 0.5f), 100f, 0u, SpriteMeshType.FullRect, Vector4.zero);
                    }
                }
                else if (!string.IsNullOrEmpty(Description.Icon) && DependenciesLoaded(10u))
                {
                    cachedSprite = DataManager.SpriteCache.GetSprite(Description.Icon);
                }
            }
            return cachedSprite;
        }

        private Sprite cachedSpriteCombat = null;
        private Sprite cachedSpriteThumb = null;
        /// <summary>
        /// Same lookup as GetPortraitSprite but uses the VERYSMALL portrait size. On the icon path
        /// it shrinks the icon through DownsampleSprite, and the result is kept in its own cache.
        /// </summary>
        public Sprite GetPortraitSpriteThumb(DataManager dataManager)
        {
            this.dataManager = dataManager ?? this.dataManager;
            if (cachedSpriteThumb == null)
            {
                if (PortraitSettings != null && DataManager.PortraitManager != null && DataManager.PortraitManager.ContainsKey(PortraitSettings.Description.Id))
                {
                    Texture2D portraitTexture = DataManager.PortraitManager[PortraitSettings.Description.Id][PortraitManager.PortraitSizes.VERYSMALL];
                    if (portraitTexture != null)
                    {
                        cachedSpriteThumb = Sprite.Create(portraitTexture, new Rect(0f, 0f, portraitTexture.width, portraitTexture.height), new Vector2(0.5f, 0.5f), 100f, 0u, SpriteMeshType.FullRect, Vector4.zero);
                    }
                }
                else if (!string.IsNullOrEmpty(Description.Icon) && DependenciesLoaded(10u))
                {
                    cachedSpriteThumb = DownsampleSprite(DataManager.SpriteCache.GetSprite(Description.Icon));
                }
            }
            return cachedSpriteThumb;
        }

        /// <summary>
        /// Halves the texture twice through temporary render textures, e.g. 512x512 to 256x256 and
        /// then 128x128. It then copies the result into a new Texture2D. Integer division truncates
        /// odd sizes, e.g. a width of 255 becomes 127 and then 63.
        /// </summary>
        private Sprite DownsampleSprite(Sprite oldSprite) {
            var oldTexture = oldSprite.texture;
            var smallRT = RenderTexture.GetTemporary(oldTexture.width / 2, oldTexture.height / 2, 0, RenderTextureFormat.ARGB32, RenderTextureReadWrite.sRGB);
            var thumbRT = RenderTexture.GetTemporary(oldTexture.width / 4, oldTexture.height / 4, 0, RenderTextureFormat.ARGB32, RenderTextureReadWrite.sRGB);
            Graphics.Blit(oldTexture, smallRT);
            Graphics.Blit(smallRT, thumbRT);
            
            var thumbTexture = new Texture2D(oldTexture.width / 4, oldTexture.height / 4, TextureFormat.ARGB32, false);
            // ReadPixels reads from RenderTexture.active, so the quarter-size target must be made
            // active before the copy.
            RenderTexture.active = thumbRT;
            thumbTexture.ReadPixels(new Rect(0, 0, thumbTexture.width, thumbTexture.height), 0, 0);
            // Uploads the pixels without mipmaps and frees the CPU-side copy, so the texture can
            // no longer be read from script.
            thumbTexture.Apply(false, true);
            thumbTexture.name = thumbTexture.name + oldTexture.name + " Thumb";
            // The temporary render textures go back to Unity's pool once their pixels have been
            // copied out.
            RenderTexture.ReleaseTemporary(smallRT);
            RenderTexture.ReleaseTemporary(thumbRT);
            return Sprite.Create(thumbTexture, new Rect(0f, 0f, thumbTexture.width, thumbTexture.height), new Vector2(0.5f, 0.5f), 100f, 0u, SpriteMeshType.FullRect, Vector4.zero);
        }

        private Sprite DownsampleSpriteCombat(Sprite oldSprite) {
            var oldTexture = oldSprite.texture;
            var smallRT = RenderTexture.GetTemporary(oldTexture.width / 2, oldTexture.height / 2, 0, RenderTextureFormat.ARGB32, RenderTextureReadWrite.sRGB);
            Graphics.Blit(oldTexture, smallRT);
            
            var smallTexture = new Texture2D(oldTexture.width / 4, oldTexture.height / 4, TextureFormat.ARGB32, false);
            RenderTexture.active = smallRT;
            smallTexture.ReadPixels(new Rect(0, 0, smallTexture.width, smallTexture.height), 0, 0);
            smallTexture.Apply(false, true);
            smallTexture.name = smallTexture.name + oldTexture.name + " Thumb";
            RenderTexture.ReleaseTemporary(smallRT);
            return Sprite.Create(smallTexture, new Rect(0f, 0f, smallTexture.width, smallTexture.height), new Vector2(0.5f, 0.5f), 100f, 0u, SpriteMeshType.FullRect, Vector4.zero);
        }

        public void AddMechKillCount(int kills)
        {
            MechKills = MechKills + kills;
        }

        public void AddOtherKillCount(int kills)
        {
            OtherKills = OtherKills + kills;
        }

        public void AddMissionsPilotedCount(int mission)
        {
            MissionsPiloted = MissionsPiloted + mission;
        }

        public void AddMissionsEjectedCount(int mission)
        {
            MissionsEjected = MissionsEjected + mission;
        }

        public void AddLifetimeIjuriesCount(int injuries)
        {
            LifetimeInjuries = LifetimeInjuries + injuries;
        }

        public void SetDayOfHire(int day)
        {
            DateOfHire = day;
        }
        
        public void SetRecentInjuryDamageType(DamageType damageType)
        {
            RecentInjuryDamageType = damageType;
        }
        
        public void SetRecentInjuryOverrideString(string str)
        {
            RecentInjuryOverrideString = str;
        }

        public void SetRecentInjuryPilotedActorID(string ID)
        {
            RecentInjuryPilotedActorID = ID;
        }

        public void SetRecentInjurySourceActorID(string ID)
        {
            RecentInjurySourceActorID = ID;
        }
        
        public void SetRecentInjurySourceWeaponID(string ID)
        {
            RecentInjurySourceWeaponID = ID;
        }

        public void SetDayOfDeath(int day)
        {
            DateOfDeath = day;
        }

        public void SetDiedInSystemID(string ID)
        {
            DiedInSystemID = ID;
        }

        /// <summary>
        /// Sets the recent-injury damage type to Unknown and changes nothing else.
        /// </summary>
        public void GenerateMisfortuneDeathDescription()
        {
            RecentInjuryDamageType = DamageType.Unknown;
        }

        /// <summary>
        /// Assigned only through SetGuid; no constructor or copy method sets it.
        /// </summary>
        [SerializableMember(SerializationTarget.SaveGame)]
        public string GUID { get; private set; }

        public void SetGuid(string newGUID)
        {
            GUID = newGUID;
        }

        public string ToJSON()
        {
            return JSONSerializationUtility.ToJSON<PilotDef>(this);
        }

        public void FromJSON(string json)
        {
            JSONSerializationUtility.FromJSON<PilotDef>(this, json);
        }

        /// <summary>
        /// Builds a blank pilot with zero stats and a null ability list, then gives it default
        /// portrait settings so PreSerialization has portrait data to write into the template. The
        /// current instance's own values are not used.
        /// </summary>
        public string GenerateJSONTemplate()
        {
            var pilotDef = new PilotDef(new HumanDescriptionDef(), 0, 0, 0, 0, 0, 0, false, 0, "", null,
                AIPersonality.Undefined, 0, 0, 0);
            pilotDef.PortraitSettings = pilotDef.PortraitSettings ?? new PortraitSettings(true);

            return JSONSerializationUtility.ToJSON<PilotDef>(pilotDef);
        }

        [NonSerialized]
        [JsonIgnore]
        private static readonly ILog logger = ZENVORIA.Logging.Logger.GetLogger("PilotDef");

        /// <summary>
        /// Set by GatherDependencies, InitFromSave, the portrait getters or the DataManager
        /// property, and read by refreshAbilityDefs and DependenciesLoaded.
        /// </summary>
        [JsonIgnore]
        private DataManager dataManager;
        [JsonIgnore]
        public DataManager DataManager { get => dataManager; set => dataManager=value; }

        public void ForceRefreshAbilityDefs()
        {
            refreshAbilityDefs();
        }

        /// <summary>
        /// Rebuilds AbilityDefs only when its count differs from abilityDefNames, so a list of the
        /// same length is kept even if the names changed. Names the DataManager lacks are skipped,
        /// which leaves the list shorter than the names. dataManager must be set whenever a rebuild
        /// happens.
        /// </summary>
        private void refreshAbilityDefs() 
        {
            if (AbilityDefs == null)
            {
                AbilityDefs = new List<AbilityDef>();
            }
            if (abilityDefNames != null && AbilityDefs.Count != abilityDefNames.Count)
            {
                AbilityDefs.Clear();
                for (int i = 0; i < abilityDefNames.Count; i++)
                {
                    var adef = abilityDefNames[i];
                    // Exists is checked before Get, so a missing name is skipped rather than
                    // fetched.
                    if(dataManager.AbilityDefs.Exists(adef))
                        AbilityDefs.Add(dataManager.AbilityDefs.Get(adef));
                }
            }
        }

        /// <summary>
        /// Without a DataManager nothing counts as loaded. For a pilot with an icon but no portrait
        /// settings, if the icon sprite is not yet in the DataManager, the medium sprite cache is
        /// cleared and the result is false.
        /// </summary>
        public bool DependenciesLoaded(uint loadWeight)
        {
            if (dataManager == null) { return false; }

            if (!string.IsNullOrEmpty(Description.Icon) && !dataManager.Exists(BattleTechResourceType.Sprite, Description.Icon) && PortraitSettings == null)
            {
                cachedSprite = null;
                return false;
            }

            refreshAbilityDefs();
            // A named ability that the data manager does not hold yet is still to be loaded.
            if (abilityDefNames != null && AbilityDefs.Count != abilityDefNames.Count)
            {
                return false;
            }

            for (int i = 0; i < AbilityDefs.Count; i++)
            {
                // Each resolved AbilityDef is checked through its ILoadDependencies interface,
                // receiving this pilot's DataManager and the same load weight before its own
                // check.
                DataManager.ILoadDependencies iloadDependencies = AbilityDefs[i];
                if (iloadDependencies != null)
                {
                    iloadDependencies.DataManager = dataManager;
                    if (!iloadDependencies.DependenciesLoaded(loadWeight))
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Records the DataManager and queues each named ability for loading. Portrait settings,
        /// when present, are requested instead of the icon sprite, and the icon is requested only
        /// when there are no settings.
        /// </summary>
        public void GatherDependencies(DataManager dataManager, DataManager.DependencyLoadRequest dependencyLoad, uint activeRequestWeight)
        {
            this.dataManager = dataManager;
            if (abilityDefNames != null) 
            {
                for (int i = 0; i < abilityDefNames.Count; i++)
                {
                    dependencyLoad.RequestResource(BattleTechResourceType.AbilityDef, abilityDefNames[i]);
                }
                // Registered only when names exist, so AbilityDefs is filled in from the
                // DataManager once the requested defs have arrived.
                dependencyLoad.RegisterLoadCompleteCallback(refreshAbilityDefs);
            }

            if (PortraitSettings != null)
            {
                dependencyLoad.RequestResource(BattleTechResourceType.PortraitSettings, PortraitSettings.Description.Id);
            }
            else if (!string.IsNullOrEmpty(Description.Icon))
            {
                dependencyLoad.RequestResource(BattleTechResourceType.Sprite, Description.Icon);
            }
        }

        /// <summary>
        /// Runs before a save. With no settings both transient fields are cleared. An id starting
        /// with PortraitPreset is stored by id alone, to be looked up again on load, and any other
        /// settings are written in full as JSON.
        /// </summary>
        [PreSerialization]
        void PreSerialization()
        {
            if (PortraitSettings == null)
            {
                portraitSettingsJson = null;
                portraitSettingsID = null;
                return;
            }

            string id = PortraitSettings.ID;
            if (id.StartsWith("PortraitPreset"))
            {
                portraitSettingsID = id;
            }
            else {
                portraitSettingsJson = PortraitSettings.ToJSON();
            }
        }
         
        /// <summary>
        /// Clears both transient fields after the save, so only the live PortraitSettings remains
        /// on the object.
        /// </summary>
        [PostSerialization]
        void PostSerialization()
        {
            portraitSettingsJson = null;
            portraitSettingsID = null;
        }

        /// <summary>
        /// Only JSON-stored settings are restored here. A preset id stays in portraitSettingsID
        /// until InitFromSave resolves it through the game's DataManager. The JSON string is
        /// cleared once parsed.
        /// </summary>
        [PostDeserialization]
        void PostDeserialzation()
        {
            if (string.IsNullOrEmpty(portraitSettingsJson)) return;
            
            PortraitSettings = new PortraitSettings();
            PortraitSettings.FromJSON(portraitSettingsJson);
            PortraitSettings.UpdateAfterLoadFromSave();
            portraitSettingsJson = null;
        }

        /// <summary>
        /// Makes InitFromSave run once per instance; a repeat call only logs a warning and returns.
        /// </summary>
        private bool didInitFromSave = false;
        public void InitFromSave()
        {
            if (didInitFromSave) {
                logger.LogWarning("PilotDef already did Init From Save!");
                return;
            }

            didInitFromSave = true;
            // Takes the DataManager from the running game, so abilities and a saved preset id are
            // resolved against the loaded game data.
            dataManager = UnityGameInstance.BattleTechGame.DataManager;
            refreshAbilityDefs();

            if (string.IsNullOrEmpty(portraitSettingsID)) { return; }
            // Swaps the saved preset id for the settings held by the DataManager, then clears the
            // id so it is not resolved again.
            PortraitSettings = dataManager.PortraitSettings.Get(portraitSettingsID);
            portraitSettingsID = null;
        }
        
        public void UpdateTagsFromSave()
        {
            AddNameTag();
        }

        private const string NAME_TAG_START = "name_";

        private const string STARTER_PILOT_TAG = "pilot_starter";

        /// <summary>
        /// Builds a tag from the callsign with spaces turned into underscores, e.g. callsign Red
        /// Fox gives name_Red_Fox. A pilot without a description or callsign is skipped, and an
        /// existing tag returns early so the tag is never added twice.
        /// </summary>
        public void AddNameTag()
        {
            if (Description == null || string.IsNullOrEmpty(Description.Callsign)) return;

            string callSign = Description.Callsign.Replace(" ","_");
            string tag = $"{NAME_TAG_START}{callSign}";
            if (PilotTags.Contains(tag)) return;

            // Only ronin, vanguard or starter-tagged pilots get the name tag; PilotTags must be
            // non-null by this point.
            if (IsRonin || IsVanguard || PilotTags.Contains(STARTER_PILOT_TAG))
            {
                PilotTags.Add(tag);
                Debug.LogWarning($"Adding {tag} as a tag for Pilot {Description.Callsign}");
            }
        }

        /// <summary>
        /// Queues a load of the saved portrait preset by id, which InitFromSave later fetches from
        /// dataManager.PortraitSettings. A pilot without a preset id queues nothing.
        /// </summary>
        public void SaveGameRequestResource(BattleTech.Data.LoadRequest loadRequest)
        {
            if (string.IsNullOrEmpty(portraitSettingsID)) { return; }
            loadRequest.AddBlindLoadRequest(BattleTechResourceType.PortraitSettings, portraitSettingsID, false);
        }

        /// <summary>
        /// Drops the references to the medium and thumbnail sprites without destroying them; a
        /// later portrait call rebuilds whichever cache is null.
        /// </summary>
        public void Dispose()
        {
            cachedSprite = null;
            cachedSpriteThumb = null;
        }
        }
}
