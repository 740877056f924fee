/*
 * Keeps the in-game state of one pilot: a PilotDef with the lasting data, plus a StatCollection
 * seeded from it that holds skills, health, injuries, experience, and damage and kill tallies.
 * Stats are seeded by InitStats (via the constructors, Init or FromPilotDef). InitAbilities then
 * builds Ability objects, sorts them into lists by timing and special rule, and applies passive
 * effects. These go either straight into the stats or through the combat EffectManager when a
 * piloted actor is set. Injury calls spend bonus health, raise Injuries, record the cause on the
 * def and fire on-injured abilities. GetDeathString later turns that recorded cause into text, and
 * ToPilotDef writes the current stats back into a fresh def. Save support stores the voice as an
 * int, the team as an ID, and the parent actor and ability states through Hydrate and Dehydrate.
 */
using BattleTech.Data;
using BattleTech.Save.Test;
using BattleTech.Serialization;
using BattleTech.StringInterpolation;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using fastJSON;
using ZENVORIA;
using ZENVORIA.Logging;
using ZENVORIA.Util;

namespace BattleTech
{
    /// <summary>
    /// Runtime pilot. Most numeric and flag state is in statCollection under the PILOTSTAT keys,
    /// not in fields, so reads go through the accessor properties and writes go through ModifyStat
    /// with a source ID and stack ID. Members that touch Combat.EffectManager, Combat.MessageCenter
    /// or Combat.DataManager need Combat set first by Init or Hydrate.
    /// </summary>
    [SerializableContract("Pilot")]
    public class Pilot : IJsonTemplated, IGuid
    {
        /// <summary>
        /// Keys into statCollection. InitStats registers the ones it lists with starting values,
        /// and each accessor property reads back by the same string, so changing a value changes
        /// which statistic every reader and writer uses.
        /// </summary>
        public const string PILOTSTAT_PILOTING = "Piloting";
        public const string PILOTSTAT_GUNNERY = "Gunnery";
        public const string PILOTSTAT_TACTICS = "Tactics";
        public const string PILOTSTAT_GUTS = "Guts";
        public const string PILOTSTAT_INJURIES = "Injuries";
        public const string PILOTSTAT_INCAPACITATED = "Incapacitated";
        public const string PILOTSTAT_LETHAL_INJURY = "LethalInjury";
        public const string PILOTSTAT_HEALTH = "Health";
        public const string PILOTSTAT_BONUS_HEALTH = "BonusHealth";
        public const string PILOTSTAT_HASEJECTED = "HasEjected";
        public const string PILOTSTAT_DFA = "CanUseDFA";
        public const string PILOTSTAT_MAXTARGETS = "MaxTargets";
        public const string PILOTSTAT_CANCOOLANTVENT = "CanUseCoolantVent";
        public const string PILOTSTAT_CAN_EJECT = "CanEject";
        public const string PILOTSTAT_ARMOR_DAMAGE_INFLICTED = "ArmorDamageInflicted";
        public const string PILOTSTAT_STRUCTURE_DAMAGE_INFLICTED = "StructureDamageInflicted";
        public const string PILOTSTAT_UNITS_KILLED = "UnitsKilled";
        public const string PILOTSTAT_MECHS_KILLED = "MechsKilled";
        public const string PILOTSTAT_OTHERS_KILLED = "OthersKilled";
        public const string PILOTSTAT_SPENT_XP = "ExperienceSpent";
        public const string PILOTSTAT_UNSPENT_XP = "ExperienceUnspent";
        public const string PILOTSTAT_HIRE_DATE = "DateOfHire";
        public const string PILOTSTAT_DEATH_DATE = "DateOfDeath";

        /// <summary>
        /// Tags checked with Contains against pilotDef.PilotTags. They drive morale, ejection,
        /// headshot and player-character checks rather than anything stored in the stats.
        /// </summary>
        public const string PILOTDEFTAG_LOW_MORALE = "pilot_morale_low";
        public const string PILOTDEFTAG_HIGH_MORALE = "pilot_morale_high";
        public const string PILOTDEFTAG_CANNOT_EJECT = "pilot_cannot_eject";
        public const string PILOTDEFTAG_PLAYER_CHARACTER = "commander_player";
        public const string PILOTDEFTAG_CANNOT_BE_HEADSHOT = "pilot_cannot_be_headshot";

        /// <summary>
        /// Static and shared by every pilot; callers check IsLogEnabled first so the format strings
        /// are only built when the injury channel is on.
        /// </summary>
        [NonSerialized]
        [JsonIgnore]
        private static readonly ILog injuryLogger = ZENVORIA.Logging.Logger.GetLogger("CombatLog.Injury", LogLevel.Warning);

        /// <summary>
        /// Receives errors from Init (bad voice string) and from the activate, confirm and
        /// deactivate lookups. Those methods log here and return instead of throwing.
        /// </summary>
        [NonSerialized]
        [JsonIgnore]
        private static readonly ILog pilotErrorLog = ZENVORIA.Logging.Logger.GetLogger("ErrorLog.Pilot", LogLevel.Warning);

        /// <summary>
        /// Not marked for serialization; it is filled by Init or Hydrate and stays null for a pilot
        /// built from a def or JSON until one of those runs.
        /// </summary>
        private CombatGameState Combat { get; set; }

        /// <summary>
        /// Persistent description of the pilot. ForceRefreshDef and FromPilotDef replace it
        /// wholesale, and several injury and experience methods write back into it, so it is not a
        /// read-only template.
        /// </summary>
        [SerializableMember(SerializationTarget.SaveGameAndMetaData)]
        public PilotDef pilotDef { get; protected set; }

        /// <summary>
        /// A null tag set counts as not the player character, the same as a set without the tag.
        /// </summary>
        public bool IsPlayerCharacter => pilotDef.PilotTags != null && pilotDef.PilotTags.Contains(PILOTDEFTAG_PLAYER_CHARACTER);

        /// <summary>
        /// Identity used by IGuid. Clones keep the original's value, so two Pilot objects can share
        /// one GUID.
        /// </summary>
        [SerializableMember(SerializationTarget.SaveGame)]
        public string GUID { get; set; }

        /// <summary>
        /// Integer mirror of pilotVoice for the serializer. PreSerialization fills it,
        /// PostSerialization zeroes it, and PostDeserialization converts it back to the enum.
        /// </summary>
        [SerializableMember(SerializationTarget.SaveGame)]
        private int serializablePilotVoice;

        /// <summary>
        /// Backed by underscoreTeamID, which is serialized while _team is not. After loading, only
        /// the ID is available until AddToTeam runs again.
        /// </summary>
        public string TeamId => this.underscoreTeamID;

        public Team Team => this._team;

        public AbstractActor ParentActor => this._parentActor;

        public StatCollection StatCollection => this.statCollection;

        public bool IsElite => pilotDef.IsElite;

        /// <summary>
        /// Walks every effect the EffectManager has on the parent actor and matches on description
        /// Id against the fury constant. With no parent actor it is false without touching Combat.
        /// </summary>
        public bool HasFuryInspiredEffect
        {
            get
            {
                if (ParentActor == null) return false;

                List<Effect> allEffects = Combat.EffectManager.GetAllEffectsTargeting(ParentActor);
                for (int i = 0; i < allEffects.Count; i++)
                {
                    if (allEffects[i].EffectData.Description.Id == Combat.Constants.FuryConstants.InspiredEffect.Description.Id)
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// Same scan as HasFuryInspiredEffect, but against the morale inspired-effect Id.
        /// </summary>
        public bool HasMoraleInspiredEffect
        {
            get
            {
                if (ParentActor == null) return false;

                List<Effect> allEffects = Combat.EffectManager.GetAllEffectsTargeting(ParentActor);
                for (int i = 0; i < allEffects.Count; i++)
                {
                    if (allEffects[i].EffectData.Description.Id == Combat.Constants.MoraleConstants.InspiredEffect.Description.Id)
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// High morale takes precedence. A pilot tagged both low and high reports high only, and a
        /// null tag set reports neither.
        /// </summary>
        public bool HasLowMorale
        {
            get
            {
                return !HasHighMorale && (pilotDef.PilotTags != null && pilotDef.PilotTags.Contains(PILOTDEFTAG_LOW_MORALE));
            }
        }

        public bool HasHighMorale => pilotDef.PilotTags != null && pilotDef.PilotTags.Contains(PILOTDEFTAG_HIGH_MORALE);

        /// <summary>
        /// One pass over the actor's effects that accepts either inspired Id. CanBeInspired relies
        /// on it to stop stacking a second inspiration.
        /// </summary>
        public bool HasAnyInspiredEffect
        {
            get
            {
                if (ParentActor == null) return false;

                List<Effect> allEffects = Combat.EffectManager.GetAllEffectsTargeting(ParentActor);
                for (int i = 0; i < allEffects.Count; i++)
                {
                    if (allEffects[i].EffectData.Description.Id == Combat.Constants.MoraleConstants.InspiredEffect.Description.Id ||
                        allEffects[i].EffectData.Description.Id == Combat.Constants.FuryConstants.InspiredEffect.Description.Id)
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// Every condition must hold: a parent actor exists, the pilot is neither incapacitated nor
        /// lethally injured, the actor is a Mech that is not dead, and no inspired effect is
        /// already on it.
        /// </summary>
        public bool CanBeInspired
        {
            get
            {
                if (ParentActor == null) return false;

                if (IsIncapacitated || LethalInjuries || this.ParentActor.UnitType != UnitType.Mech || ParentActor.IsDead)
                {
                    return false;
                }
                if (HasAnyInspiredEffect) return false;

                return true;
            }
        }

        /// <summary>
        /// Name, gender and other descriptive data come from the def's Description; the stat
        /// accessors below read statCollection.
        /// </summary>
        public HumanDescriptionDef Description => this.pilotDef.Description;

        /// <summary>
        /// Each skill accessor returns the current stat value, so it already includes any modifier
        /// applied with ModifyStat. The piloting and other skill stats are clamped to 1..10 by
        /// PilotAttributeValidator.
        /// </summary>
        public int Piloting => this.statCollection.GetValue<int>(PILOTSTAT_PILOTING);

        public int Gunnery => this.statCollection.GetValue<int>(PILOTSTAT_GUNNERY);

        public int Guts => this.statCollection.GetValue<int>(PILOTSTAT_GUTS);

        public int Tactics => this.statCollection.GetValue<int>(PILOTSTAT_TACTICS);

        /// <summary>
        /// Injuries is clamped by PilotInjuryValidator to 0..Health, so it never exceeds Health
        /// even when a larger hit is added.
        /// </summary>
        public int Injuries => this.statCollection.GetValue<int>(PILOTSTAT_INJURIES);

        public int Health => this.statCollection.GetValue<int>(PILOTSTAT_HEALTH);

        /// <summary>
        /// Extra pool that InjurePilot spends before raising Injuries. InitStats starts it at 0,
        /// and only modifiers raise it.
        /// </summary>
        public int BonusHealth => this.statCollection.GetValue<int>(PILOTSTAT_BONUS_HEALTH);

        /// <summary>
        /// Example: Health 3 with BonusHealth 1 gives 4. LethalInjurePilot and MaxInjurePilot pass
        /// this sum as damage, so the bonus is used up first and the rest fills Injuries.
        /// </summary>
        public int TotalHealth => Health + BonusHealth;

        /// <summary>
        /// Bonus health is not counted here. With Health 3, three injuries incapacitate the pilot
        /// even if bonus health remains; a lethal injury flag does so at any injury count.
        /// </summary>
        public bool IsIncapacitated => Injuries >= Health || LethalInjuries;

        /// <summary>
        /// Set by SetNeedsInjury and cleared by ClearNeedsInjury; both flags are serialized with
        /// the save.
        /// </summary>
        public bool NeedsInjury => needsInjury;

        public InjuryReason InjuryReason => injuryReason;

        /// <summary>
        /// Localized label for the stored reason. NotSet, and any reason without a case, gets the
        /// fixed unlocalized default text.
        /// </summary>
        public string InjuryReasonDescription
        {
            get
            {
                switch (injuryReason)
                {
                    case InjuryReason.ActorDestroyed:
                        return Localize.Strings.T("MECH DESTROYED");
                    case InjuryReason.AmmoExplosion:
                        return Localize.Strings.T("AMMO EXPLOSION");
                    case InjuryReason.HeadHit:
                        return Localize.Strings.T("HEAD HIT");
                    case InjuryReason.Knockdown:
                        return Localize.Strings.T("KNOCKDOWN");
                    case InjuryReason.SideTorsoDestroyed:
                        return Localize.Strings.T("SIDE TORSO DESTROYED");
                    default:
                        return "ERROR - NOT SET";
                }
            }
        }

        /// <summary>
        /// The next two read flags written by EjectPilot, LethalInjurePilot and ClearInjuries.
        /// </summary>
        public bool HasEjected => this.statCollection.GetValue<bool>(PILOTSTAT_HASEJECTED);

        public bool LethalInjuries => this.statCollection.GetValue<bool>(PILOTSTAT_LETHAL_INJURY);

        /// <summary>
        /// Spent and unspent experience are separate stats; SpendExperience moves points from one
        /// to the other and mirrors both into the def.
        /// </summary>
        public int SpentXP => this.StatCollection.GetValue<int>(PILOTSTAT_SPENT_XP);

        public int UnspentXP => this.StatCollection.GetValue<int>(PILOTSTAT_UNSPENT_XP);

        public int TotalXP => SpentXP + UnspentXP;

        /// <summary>
        /// Running damage tallies, added to by LogArmorDamageInflicted and
        /// LogStructureDamageInflicted and starting at 0 from InitStats.
        /// </summary>
        public float ArmorDamageInflicted => this.statCollection.GetValue<float>(PILOTSTAT_ARMOR_DAMAGE_INFLICTED);

        public float StructureDamageInflicted => this.statCollection.GetValue<float>(PILOTSTAT_STRUCTURE_DAMAGE_INFLICTED);

        public float TotalDamageInflicted => ArmorDamageInflicted + StructureDamageInflicted;

        /// <summary>
        /// Both LogMechKillInflicted and LogOtherKillInflicted raise this too. When only those two
        /// are used, it equals MechsKilled plus OthersKilled.
        /// </summary>
        public int UnitsKilled => this.statCollection.GetValue<int>(PILOTSTAT_UNITS_KILLED);

        public int MechsKilled => this.statCollection.GetValue<int>(PILOTSTAT_MECHS_KILLED);

        public int OthersKilled => this.statCollection.GetValue<int>(PILOTSTAT_OTHERS_KILLED);

        /// <summary>
        /// InitAbilities replaces this and the sorted lists with new lists on each call; they are
        /// null until the first call. An ability can sit in more than one sorted list, for example
        /// one that is both active and an aura.
        /// </summary>
        public List<Ability> Abilities { get; private set; }

        public List<Ability> ActiveAbilities { get; private set; }

        public List<Ability> PassiveAbilities { get; private set; }

        public List<Ability> AuraAbilities { get; private set; }

        public List<Ability> OnInjuredAbilities { get; private set; }

        public List<Ability> OnReserveAbilities { get; private set; }

        /// <summary>
        /// Name and Callsign both return the callsign.
        /// </summary>
        public string Name => pilotDef.Description.Callsign;

        public string Callsign => pilotDef.Description.Callsign;

        public Gender Gender => pilotDef.Description.Gender;

        public string FirstName => pilotDef.Description.FirstName;

        public string LastName => pilotDef.Description.LastName;

        /// <summary>
        /// Each pronoun is chosen from the gender by the static helpers below and then passed
        /// through localization.
        /// </summary>
        public string Subj => Localize.Strings.T(GetSubjectiveGender(pilotDef.Description.Gender));

        public string Obj => Localize.Strings.T(GetObjectiveGender(pilotDef.Description.Gender));

        public string Refl => Localize.Strings.T(GetReflexiveGender(pilotDef.Description.Gender));

        public string Pos => Localize.Strings.T(GetPosessiveGender(pilotDef.Description.Gender));

        public string Det => Localize.Strings.T(GetDeterminerGender(pilotDef.Description.Gender));

        /// <summary>
        /// A null input stays null. Strings longer than one character get only the first letter
        /// raised ("he" becomes "He"), and a one-character or empty string is uppercased whole.
        /// </summary>
        private string UpCaseFirstLetter(string s)
        {
            if (s == null)
            {
                return null;
            }
            if (s.Length > 1)
            {
                return char.ToUpper(s[0]) + s.Substring(1);
            }
            return s.ToUpper();
        }

        /// <summary>
        /// Capitalized pronoun forms for use at the start of a sentence, built from the localized
        /// forms above.
        /// </summary>
        public string Subj_c => UpCaseFirstLetter(this.Subj);

        public string Obj_c => UpCaseFirstLetter(this.Obj);

        public string Refl_c => UpCaseFirstLetter(this.Refl);

        public string Pos_c => UpCaseFirstLetter(this.Pos);

        public string Det_c => UpCaseFirstLetter(this.Det);

        public int HireDate { get; private set; }

        public int DeathDate { get; private set; }

        /// <summary>
        /// Each pronoun helper has a case for Male, Female and NonBinary; any other gender value
        /// falls to the neuter "it" forms.
        /// </summary>
        public static string GetSubjectiveGender(Gender gender)
        {
            switch (gender)
            {
                case Gender.Male:
                    return "he";
                case Gender.Female:
                    return "she";
                case Gender.NonBinary:
                    return "they";
                default:
                    return "it";
            }
        }

        public static string GetObjectiveGender(Gender gender)
        {
            switch (gender)
            {
                case Gender.Male:
                    return "him";
                case Gender.Female:
                    return "her";
                case Gender.NonBinary:
                    return "them";
                default:
                    return "it";
            }
        }

        public static string GetReflexiveGender(Gender gender)
        {
            switch (gender)
            {
                case Gender.Male:
                    return "himself";
                case Gender.Female:
                    return "herself";
                case Gender.NonBinary:
                    return "themselves";
                default:
                    return "itself";
            }
        }

        public static string GetPosessiveGender(Gender gender)
        {
            switch (gender)
            {
                case Gender.Male:
                    return "his";
                case Gender.Female:
                    return "hers";
                case Gender.NonBinary:
                    return "theirs";
                default:
                    return "its";
            }
        }

        public static string GetDeterminerGender(Gender gender)
        {
            switch (gender)
            {
                case Gender.Male:
                    return "his";
                case Gender.Female:
                    return "her";
                case Gender.NonBinary:
                    return "their";
                default:
                    return "its";
            }
        }

        /// <summary>
        /// Serialized with the save. PostDeserialization and CombatInitFromSave attach the
        /// validators again through InitStatValidators.
        /// </summary>
        [SerializableMember(SerializationTarget.SaveGame)][JsonSerialized] protected StatCollection statCollection = new StatCollection();

        /// <summary>
        /// Saved form of the team link; see TeamId.
        /// </summary>
        [SerializableMember(SerializationTarget.SaveGame)][JsonSerialized][SerializeField]
        private string underscoreTeamID;
        /// <summary>
        /// Live references that are not serialized. _parentActor is stored and restored through the
        /// reference container in Dehydrate and Hydrate, and _team through AddToTeam.
        /// </summary>
        [NonSerialized] private Team _team;
        [NonSerialized] private AbstractActor _parentActor;

        /// <summary>
        /// With a null def nothing is seeded and the ability lists stay null. With initAbilities
        /// false the stats are seeded but the ability lists stay null until InitAbilities runs.
        /// </summary>
        public Pilot(PilotDef pilotDef, string _uid, bool initAbilities)
        {
            this.pilotDef = pilotDef;
            this.GUID = _uid;

            if (pilotDef != null)
            {
                this.InitStats();
                if (initAbilities) this.InitAbilities(true);
            }
        }

        // Clone
        public Pilot(Pilot original)
        {
            // The copy is built from ToPilotDef(true), so the original's session kills and
            // injuries are folded into the new def's lifetime counts. The new statCollection is
            // then reseeded from that def, so its damage and kill tallies start at zero.
            this.pilotDef = original.ToPilotDef(true);
            this.GUID = original.GUID;

            this.InitStats();
            this.InitAbilities(true);
        }

        /// <summary>
        /// Uses the parameterless constructor, so InitStats does not run. The def is copied without
        /// recording stats, the recent-injury details are copied across one by one, and the stat
        /// collection is cloned, so current values and tallies carry over. The ability lists are
        /// not built.
        /// </summary>
        public static Pilot MakeDumbClone(Pilot original)
        {
            Pilot pilot = new Pilot
            {
                pilotDef = original.ToPilotDef(false),
                GUID = original.GUID
            };
            pilot.pilotDef.SetRecentInjuryDamageType(original.pilotDef.RecentInjuryDamageType);
            pilot.pilotDef.SetRecentInjuryPilotedActorID(original.pilotDef.RecentInjuryPilotedActorID);
            pilot.pilotDef.SetRecentInjurySourceActorID(original.pilotDef.RecentInjurySourceActorID);
            pilot.pilotDef.SetRecentInjurySourceWeaponID(original.pilotDef.RecentInjurySourceWeaponID);
            pilot.statCollection = original.statCollection.MakeClone();
            return pilot;
        }

        // private parameterless constructor for serialization
        private Pilot()
        {
        }

        /// <summary>
        /// Attaches the pilot to a combat state and actor (FromPilotDef passes nulls) and seeds the
        /// stats again. FromPilotDef resets the collection before calling this. The voice defaults
        /// to f_pro01; an empty def voice keeps that default, and an unparsable one is logged.
        /// </summary>
        public void Init(CombatGameState Combat, AbstractActor pilotedActor)
        {
            this.Combat = Combat;
            this._parentActor = pilotedActor;
            InitStats();
            pilotVoice = AudioSwitch_dialog_character_type_pilots.f_pro01;
            if (!string.IsNullOrEmpty(pilotDef.Voice) && !Utilities.EnumTryParse<AudioSwitch_dialog_character_type_pilots>(pilotDef.Voice, out pilotVoice))
            {
                pilotErrorLog.LogError("Pilot Init for " + pilotDef.Description.Id + " had an invalid pilotVoice string: " + pilotDef.Voice);
            }
        }

        /// <summary>
        /// Seeds stats from the def's skills, injuries, health, lethal flag and experience, and
        /// fixed starting values for the rest: MaxTargets 1, coolant vent off, ejection allowed,
        /// tallies zero. Validators are attached only after all values are added.
        /// </summary>
        protected void InitStats()
        {
            // add our stats to the collection
            statCollection.AddStatistic(PILOTSTAT_PILOTING, pilotDef.SkillPiloting);
            statCollection.AddStatistic(PILOTSTAT_GUNNERY, pilotDef.SkillGunnery);
            statCollection.AddStatistic(PILOTSTAT_GUTS, pilotDef.SkillGuts);
            statCollection.AddStatistic(PILOTSTAT_TACTICS, pilotDef.SkillTactics);
            statCollection.AddStatistic(PILOTSTAT_INJURIES, pilotDef.Injuries);
            statCollection.AddStatistic(PILOTSTAT_HEALTH, pilotDef.Health);
            statCollection.AddStatistic(PILOTSTAT_BONUS_HEALTH, 0);
            statCollection.AddStatistic(PILOTSTAT_LETHAL_INJURY, pilotDef.LethalInjury);
            statCollection.AddStatistic(PILOTSTAT_HASEJECTED, false);
            statCollection.AddStatistic(PILOTSTAT_MAXTARGETS, 1);
            statCollection.AddStatistic(PILOTSTAT_CANCOOLANTVENT, false);
            statCollection.AddStatistic(PILOTSTAT_CAN_EJECT, true);
            statCollection.AddStatistic(PILOTSTAT_ARMOR_DAMAGE_INFLICTED, 0f);
            statCollection.AddStatistic(PILOTSTAT_STRUCTURE_DAMAGE_INFLICTED, 0f);
            statCollection.AddStatistic(PILOTSTAT_UNITS_KILLED, 0);
            statCollection.AddStatistic(PILOTSTAT_MECHS_KILLED, 0);
            statCollection.AddStatistic(PILOTSTAT_OTHERS_KILLED, 0);
            statCollection.AddStatistic(PILOTSTAT_UNSPENT_XP, pilotDef.ExperienceUnspent);
            statCollection.AddStatistic(PILOTSTAT_SPENT_XP, pilotDef.ExperienceSpent);

            InitStatValidators();
        }

        /// <summary>
        /// Only the four skills and Injuries get validators. The skills clamp to 1..10 and Injuries
        /// to 0..Health; the other stats accept any value.
        /// </summary>
        protected void InitStatValidators()
        {
            statCollection.SetValidator<int>(PILOTSTAT_PILOTING, new Statistic.Validator<int>(PilotAttributeValidator<int>));
            statCollection.SetValidator<int>(PILOTSTAT_GUNNERY, new Statistic.Validator<int>(PilotAttributeValidator<int>));
            statCollection.SetValidator<int>(PILOTSTAT_GUTS, new Statistic.Validator<int>(PilotAttributeValidator<int>));
            statCollection.SetValidator<int>(PILOTSTAT_TACTICS, new Statistic.Validator<int>(PilotAttributeValidator<int>));
            statCollection.SetValidator<int>(PILOTSTAT_INJURIES, new Statistic.Validator<int>(PilotInjuryValidator<int>));
        }

        /// <summary>
        /// Each log call adds through ModifyStat with the caller's source and stack IDs, so the
        /// change is attributed to that stack item.
        /// </summary>
        public void LogArmorDamageInflicted(float amount, int stackID, string sourceID)
        {
            statCollection.ModifyStat<float>(sourceID, stackID, PILOTSTAT_ARMOR_DAMAGE_INFLICTED, StatCollection.StatOperation.Float_Add, amount);
        }

        public void LogStructureDamageInflicted(float amount, int stackID, string sourceID)
        {
            statCollection.ModifyStat<float>(sourceID, stackID, PILOTSTAT_STRUCTURE_DAMAGE_INFLICTED, StatCollection.StatOperation.Float_Add, amount);
        }

        /// <summary>
        /// Shared by both kill loggers so every recorded kill raises UnitsKilled once.
        /// </summary>
        private void LogKillInflicted(int stackID, string sourceID)
        {
            statCollection.ModifyStat<int>(sourceID, stackID, PILOTSTAT_UNITS_KILLED, StatCollection.StatOperation.Int_Add, 1);
        }

        /// <summary>
        /// Raises UnitsKilled, then MechsKilled: one mech kill adds 1 to each.
        /// </summary>
        public void LogMechKillInflicted(int stackID, string sourceID)
        {
            LogKillInflicted(stackID, sourceID);
            statCollection.ModifyStat<int>(sourceID, stackID, PILOTSTAT_MECHS_KILLED, StatCollection.StatOperation.Int_Add, 1);
        }

        public void LogOtherKillInflicted(int stackID, string sourceID)
        {
            LogKillInflicted(stackID, sourceID);
            statCollection.ModifyStat<int>(sourceID, stackID, PILOTSTAT_OTHERS_KILLED, StatCollection.StatOperation.Int_Add, 1);
        }

        /// <summary>
        /// Adds to the unspent stat and then copies the resulting total into the def, so ToPilotDef
        /// and def readers see the same number. A negative value lowers the total.
        /// </summary>
        public void AddExperience(int stackID, string sourceID, int value)
        {
            statCollection.ModifyStat<int>(sourceID, stackID, PILOTSTAT_UNSPENT_XP, StatCollection.StatOperation.Int_Add, value);
            pilotDef.SetUnspentExperience(statCollection.GetValue<int>(PILOTSTAT_UNSPENT_XP));
        }

        /// <summary>
        /// The comparison widens both sides, so any request larger than the unspent total is
        /// refused with nothing changed. Example: unspent 100 and a request of 40 leaves unspent 60
        /// and spent 40; a request of 150 returns false.
        /// </summary>
        public bool SpendExperience(int stackID, string sourceID, uint value)
        {
            if (statCollection.GetValue<int>(PILOTSTAT_UNSPENT_XP) < (long)((ulong)value))
            {
                return false;
            }

            statCollection.ModifyStat<int>(sourceID, stackID, PILOTSTAT_UNSPENT_XP, StatCollection.StatOperation.Int_Subtract, (int)value);
            statCollection.ModifyStat<int>(sourceID, stackID, PILOTSTAT_SPENT_XP, StatCollection.StatOperation.Int_Add, (int)value);
            pilotDef.SetUnspentExperience(statCollection.GetValue<int>(PILOTSTAT_UNSPENT_XP));
            pilotDef.SetSpentExperience(statCollection.GetValue<int>(PILOTSTAT_SPENT_XP));
            return true;
        }
        /// <summary>
        /// Unknown stat names return false without touching the def. Otherwise the stat is set
        /// outright and the def gets the same value.
        /// </summary>
        public bool ModifyPilotStat_Barracks(int stackID, string sourceID, string stat, uint value)
        {
            if (!statCollection.ContainsStatistic(stat))
            {
                return false;
            }
            statCollection.ModifyStat<int>(sourceID, stackID, stat, StatCollection.StatOperation.Set, (int)value);
            pilotDef.SetStatBarracks(stat, (int)value);
            return true;
        }

        /// <summary>
        /// Builds one Ability per def. A saved state is found by the first entry whose AbilityDefID
        /// matches, and it is used only when FromSave is true and a match exists. With ModifyStats,
        /// multi-fire abilities set MaxTargets to 3, the coolant-vent ability enables venting, and
        /// passives are applied. SimGameInitFromSave passes false, so that path builds lists
        /// without touching stats.
        /// </summary>
        public void InitAbilities(bool ModifyStats = true, bool FromSave = false)
        {
            this.Abilities = new List<Ability>();
            this.ActiveAbilities = new List<Ability>();
            this.AuraAbilities = new List<Ability>();
            this.OnInjuredAbilities = new List<Ability>();
            this.OnReserveAbilities = new List<Ability>();
            this.PassiveAbilities = new List<Ability>();

            if (pilotDef.AbilityDefs != null)
            {
                for (int i = 0; i < pilotDef.AbilityDefs.Count; i++)
                {
                    AbilityDef abilityDef = pilotDef.AbilityDefs[i];

                    Ability ability = new Ability(abilityDef);

                    AbilityStateInfo stateInfo = null;
                    // SerializedAbilityStates is null on a pilot that was never hydrated or
                    // dehydrated, hence the guard before the lookup.
                    if (SerializedAbilityStates != null)
                    {
                        stateInfo = SerializedAbilityStates.FirstOrDefault(x => x.AbilityDefID == abilityDef.Id);
                    }

                    if (FromSave && stateInfo != null)
                    {
                        ability.InitFromSave(Combat, stateInfo);
                    }
                    else
                    {
                        ability.Init(Combat);
                    }

                    this.Abilities.Add(ability);

                    if (abilityDef.Targeting == AbilityDef.TargetingType.MultiFire && ModifyStats)
                    {
                        this.StatCollection.ModifyStat<int>("", -1, Pilot.PILOTSTAT_MAXTARGETS, StatCollection.StatOperation.Set, 3);
                    }

                    if (abilityDef.Targeting == AbilityDef.TargetingType.ConfirmCoolantVent && ModifyStats)
                    {
                        this.StatCollection.ModifyStat<bool>("", -1, Pilot.PILOTSTAT_CANCOOLANTVENT, StatCollection.StatOperation.Set, true);
                    }
                }
            }

            // Sorting happens after every ability exists so the lists are built in the same order
            // as Abilities.
            for (int i = 0; i < this.Abilities.Count; i++)
            {
                SortAbilityIntoLists(this.Abilities[i]);
            }

            if (ModifyStats)
            {
                this.ApplyPassiveAbilities(0);
            }

            // Runs last so it works on the fully built ability set; it returns at once unless
            // combat is loading from a save.
            ApplyAbilityRevisionChanges();
        }

        /// <summary>
        /// Looks the def up in Combat.DataManager, so Combat must be set, and the ability lists
        /// must already exist. ApplyPassiveAbilities then runs over the whole PassiveAbilities
        /// list, not only the new ability.
        /// </summary>
        public void AddAbility(string abilityName)
        {
            AbilityDef abilityDefFromName = Combat.DataManager.AbilityDefs.Get(abilityName);
            Ability ability = new Ability(abilityDefFromName);
            ability.Init(Combat);
            Abilities.Add(ability);

            if (abilityDefFromName.Targeting == AbilityDef.TargetingType.MultiFire)
            {
                this.StatCollection.ModifyStat<int>("", -1, Pilot.PILOTSTAT_MAXTARGETS, StatCollection.StatOperation.Set, 3);
            }

            SortAbilityIntoLists(ability);

            ApplyPassiveAbilities(0);

            ApplyAbilityRevisionChanges();
        }

        /// <summary>
        /// Active means a timing other than Passive or NotSet. Aura depends only on the special
        /// rule. The passive, on-injured and on-reserve lists need Passive timing plus the matching
        /// rule. Example: a Passive aura goes only to AuraAbilities; an ability with NotSet timing
        /// and no special rule goes to no list.
        /// </summary>
        private void SortAbilityIntoLists(Ability ability)
        {
            AbilityDef abilityDef = ability.Def;
            if (abilityDef.ActivationTime != AbilityDef.ActivationTiming.Passive && abilityDef.ActivationTime != AbilityDef.ActivationTiming.NotSet)
            {
                this.ActiveAbilities.Add(ability);
            }

            if (abilityDef.specialRules == AbilityDef.SpecialRules.Aura)
            {
                this.AuraAbilities.Add(ability);
            }

            if (abilityDef.ActivationTime == AbilityDef.ActivationTiming.Passive && abilityDef.specialRules == AbilityDef.SpecialRules.NotSet)
            {
                this.PassiveAbilities.Add(ability);
            }

            if (abilityDef.ActivationTime == AbilityDef.ActivationTiming.Passive && abilityDef.specialRules == AbilityDef.SpecialRules.OnInjured)
            {
                this.OnInjuredAbilities.Add(ability);
            }

            if (abilityDef.ActivationTime == AbilityDef.ActivationTiming.Passive && abilityDef.specialRules == AbilityDef.SpecialRules.OnReserve)
            {
                this.OnReserveAbilities.Add(ability);
            }
        }

        /// <summary>
        /// Only SensorLock is handled; it returns the first ability with SensorLock targeting, or
        /// null. Every other ID returns null.
        /// </summary>
        public Ability GetActiveAbility(ActiveAbilityID abilityID)
        {
            if (abilityID == ActiveAbilityID.SensorLock)
            {
                return this.Abilities.Find((Ability x) => x.Def.Targeting == AbilityDef.TargetingType.SensorLock);
            }
            return null;
        }

        /// <summary>
        /// Flattens the effect data of every ability, in ability order, keeping those whose trigger
        /// type matches. No match gives an empty list, not null.
        /// </summary>
        public List<EffectData> GetAbilityStatusEffectsForTriggerType(EffectTriggerType triggerType)
        {
            List<EffectData> list = new List<EffectData>();
            for (int i = 0; i < this.Abilities.Count; i++)
            {
                Ability ability = this.Abilities[i];
                for (int j = 0; j < ability.Def.EffectData.Count; j++)
                {
                    EffectData effectData = ability.Def.EffectData[j];
                    if (effectData.targetingData.effectTriggerType == triggerType)
                    {
                        list.Add(effectData);
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// Without a parent actor, only statistic effects aimed at the Pilot collection are used;
        /// each is written straight into statCollection with GUID as the source, and its value type
        /// is resolved by name with Type.GetType. With an actor, every effect of every passive goes
        /// through the EffectManager with the actor as both creator and target.
        /// </summary>
        public void ApplyPassiveAbilities(int stackItemUID)
        {
            for (int i = 0; i < PassiveAbilities.Count; i++)
            {
                if (ParentActor == null)
                {
                    for (int j = 0; j < PassiveAbilities[i].Def.EffectData.Count; j++)
                    {
                        EffectData effectData = PassiveAbilities[i].Def.EffectData[j];
                        if (effectData.effectType == EffectType.StatisticEffect && effectData.statisticData.targetCollection == StatisticEffectData.TargetCollection.Pilot)
                        {
                            Variant variant = new Variant(System.Type.GetType(effectData.statisticData.modType));
                            variant.SetValue(effectData.statisticData.modValue);
                            variant.statName = effectData.statisticData.statName;
                            statCollection.ModifyStatistic(GUID, stackItemUID, effectData.statisticData.statName, effectData.statisticData.operation, variant, -1, true);
                        }
                    }
                }
                else
                {
                    for (int j = 0; j < PassiveAbilities[i].Def.EffectData.Count; j++)
                    {
                        Combat.EffectManager.CreateEffect(PassiveAbilities[i].Def.EffectData[j], PassiveAbilities[i].Def.Id, stackItemUID, ParentActor, ParentActor, default(WeaponHitInfo), 0, false);
                    }
                }
            }
        }

        /// <summary>
        /// Runs only while combat is loading a save whose version is empty or older than the
        /// constant. It adds stats that newer code reads when they are missing, cancels effects
        /// created from the listed ability IDs, and recreates them from the pilot's current ability
        /// defs.
        /// </summary>
        public void ApplyAbilityRevisionChanges()
        {
            if (Combat == null || !Combat.IsLoadingFromSave)
                return;

            string tacticiansGuardChanges = "1.3.0";
            // IsGreaterThan is called with the constant first, so the branch runs when the
            // constant is the greater, newer version.
            if (string.IsNullOrEmpty(Combat.FromSaveVersion) || VersionNumberComparer.IsGreaterThan(tacticiansGuardChanges, Combat.FromSaveVersion))
            {
                // Each stat is added only when absent, so a save that already has it keeps its
                // value.
                if (!ParentActor.StatCollection.ContainsStatistic("GuardedIsUpgraded"))
                    ParentActor.StatCollection.AddStatistic("GuardedIsUpgraded", false);

                if (!StatCollection.ContainsStatistic(PILOTSTAT_CANCOOLANTVENT))
                    StatCollection.AddStatistic(PILOTSTAT_CANCOOLANTVENT, false);

                if (!ParentActor.StatCollection.ContainsStatistic("GainEntrenchedOnNormalMove"))
                    ParentActor.StatCollection.AddStatistic("GainEntrenchedOnNormalMove", false);

                // All matching effects are gathered for every listed ID before any is cancelled,
                // so cancellation does not interleave with the lookups.
                var deprecatedEffects = new List<Effect>();
                foreach (var deprecatedAbilityId in DEPRECATED_ABILITIES)
                {
                    deprecatedEffects.AddRange(Combat.EffectManager.GetAllEffectsTargetingWithBaseID(ParentActor, deprecatedAbilityId));
                }
                foreach (var effect in deprecatedEffects)
                {
                    Combat.EffectManager.CancelEffect(effect, true);
                }

                if (pilotDef.AbilityDefs != null)
                {
                    for (int i = 0; i < pilotDef.AbilityDefs.Count; i++)
                    {
                        AbilityDef abilityDef = pilotDef.AbilityDefs[i];

                        // This ID is also in DEPRECATED_ABILITIES, but the else-if means it only
                        // re-enables coolant venting. Its old effects were cancelled above and are
                        // not recreated.
                        if (abilityDef.Description.Id == "AbilityDefGu8")
                        {
                            StatCollection.ModifyStat<bool>("", -1, Pilot.PILOTSTAT_CANCOOLANTVENT, StatCollection.StatOperation.Set, true);
                        } else if (DEPRECATED_ABILITIES.Contains(abilityDef.Description.Id))
                        {
                            for (int j = 0; j < abilityDef.EffectData.Count; j++)
                            {
                                Combat.EffectManager.CreateEffect(abilityDef.EffectData[j], abilityDef.Id, 0, ParentActor, ParentActor, default(WeaponHitInfo), 0, false);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The null check covers a pilot whose abilities were never built. Each on-injured ability
        /// applies all its effects to the parent actor and shows a buff floatie. InjurePilot calls
        /// this even when bonus health absorbed the whole hit.
        /// </summary>
        public void ApplyInjuryAbilities(string sourceID, int stackItemUID)
        {
            if (OnInjuredAbilities == null) { return; }

            for (int i = 0; i < OnInjuredAbilities.Count; i++)
            {
                for (int j = 0; j < OnInjuredAbilities[i].Def.EffectData.Count; j++)
                {
                    Combat.EffectManager.CreateEffect(OnInjuredAbilities[i].Def.EffectData[j], OnInjuredAbilities[i].Def.Id, stackItemUID, this.ParentActor, this.ParentActor, default(WeaponHitInfo), 0, false);
                }
                Combat.MessageCenter.PublishMessage(new FloatieMessage(sourceID, this.ParentActor.GUID, OnInjuredAbilities[i].Def.Description.Name, FloatieMessage.MessageNature.Buff));
                if (injuryLogger.IsLogEnabled)
                {
                    injuryLogger.Log(string.Format("////// ZAP (>n<!): {0} Gains {1}!",
                        Description.Name, OnInjuredAbilities[i].Def.Description.Name));
                }
            }
        }

        /// <summary>
        /// Unlike ApplyInjuryAbilities there is no null check, so InitAbilities must have run;
        /// Combat and ParentActor are used for every ability.
        /// </summary>
        public void ApplyReserveAbilities(string sourceID, int stackItemUID)
        {
            for (int i = 0; i < this.OnReserveAbilities.Count; i++)
            {
                for (int j = 0; j < this.OnReserveAbilities[i].Def.EffectData.Count; j++)
                {
                    Combat.EffectManager.CreateEffect(this.OnReserveAbilities[i].Def.EffectData[j], this.OnReserveAbilities[i].Def.Id, stackItemUID, this.ParentActor, this.ParentActor, default(WeaponHitInfo), 0, false);
                }
                Combat.MessageCenter.PublishMessage(new FloatieMessage(sourceID, this.ParentActor.GUID, this.OnReserveAbilities[i].Def.Description.Name, FloatieMessage.MessageNature.Buff));
            }
        }

        public void RemovePassiveAbilities(AbstractActor pilotedActor, int stackItemUID)
        {
        }

        /// <summary>
        /// Finds the ability by def Id. The target is the piloted actor itself when the GUIDs
        /// match; otherwise the target is looked up in combat. Bad arguments, a missing ability or
        /// an unknown target are logged and the call returns without activating anything.
        /// </summary>
        public void ActivateAbility(AbstractActor pilotedActor, string abilityName, string targetGUID)
        {
            if (pilotedActor == null || string.IsNullOrEmpty(abilityName))
            {
                pilotErrorLog.LogError("Invalid parameters passes to ActivateAbility");
                return;
            }
            Ability ability = this.Abilities.Find((Ability x) => x.Def.Id == abilityName);
            if (ability == null)
            {
                pilotErrorLog.LogError("ActivateAbility: pilot " + Description.Name + " does not have ability " + abilityName);
            }
            else if (targetGUID == pilotedActor.GUID)
            {
                ability.Activate(pilotedActor, pilotedActor);
            }
            else
            {
                ICombatant combatant = this.Combat.FindCombatantByGUID(targetGUID, false);
                if (combatant != null)
                {
                    ability.Activate(pilotedActor, combatant);
                    return;
                }
                pilotErrorLog.LogError("ActivateAbility: no valid target found for id " + targetGUID);
            }
        }

        /// <summary>
        /// Same lookup as ActivateAbility. After a successful confirm, every active ability,
        /// including this one, gets a mini cooldown; failed lookups confirm nothing and start no
        /// cooldown.
        /// </summary>
        public void ConfirmAbility(AbstractActor pilotedActor, string abilityName, string targetGUID)
        {
            if (pilotedActor == null || string.IsNullOrEmpty(abilityName))
            {
                pilotErrorLog.LogError("Invalid parameters passes to ConfirmAbility");
                return;
            }
            Ability ability = this.Abilities.Find((Ability x) => x.Def.Id == abilityName);
            if (ability == null)
            {
                pilotErrorLog.LogError("ConfirmAbility: pilot " + Description.Name + " does not have ability " + abilityName);
            }
            else if (targetGUID == pilotedActor.GUID)
            {
                ability.Confirm(pilotedActor, pilotedActor);
                this.CooldownAllAbilities();
            }
            else
            {
                ICombatant combatant = this.Combat.FindCombatantByGUID(targetGUID, false);
                if (combatant != null)
                {
                    ability.Confirm(pilotedActor, combatant);
                    this.CooldownAllAbilities();
                    return;
                }
                pilotErrorLog.LogError("ConfirmAbility: no valid target found for id " + targetGUID);
            }
        }

        /// <summary>
        /// Walks ActiveAbilities only, so passive, aura and reserve abilities are never put on mini
        /// cooldown here.
        /// </summary>
        private void CooldownAllAbilities()
        {
            for (int i = 0; i < this.ActiveAbilities.Count; i++)
            {
                this.ActiveAbilities[i].ActivateMiniCooldown();
            }
        }

        /// <summary>
        /// Mirrors ActivateAbility's lookup and error handling, calling Deactivate instead.
        /// </summary>
        public void DeactivateAbility(AbstractActor pilotedActor, string abilityName, string targetGUID)
        {
            if (pilotedActor == null || string.IsNullOrEmpty(abilityName))
            {
                pilotErrorLog.LogError("Inavlid parameters passed to DeactivateAbility");
                return;
            }
            Ability ability = this.Abilities.Find((Ability x) => x.Def.Id == abilityName);
            if (ability == null)
            {
                pilotErrorLog.LogError("DeactivateAbility: pilot " + Description.Name + " does not have ability " + abilityName);
            }
            else if (targetGUID == pilotedActor.GUID)
            {
                ability.Deactivate(pilotedActor, pilotedActor);
            }
            else
            {
                ICombatant combatant = this.Combat.FindCombatantByGUID(targetGUID, false);
                if (combatant != null)
                {
                    ability.Deactivate(pilotedActor, combatant);
                    return;
                }
                pilotErrorLog.LogError("DeactivateAbility: no valid target found for id " + targetGUID);
            }
        }

        /// <summary>
        /// Forwards the end of an activation to each active ability with the same source and stack
        /// IDs.
        /// </summary>
        public void OnActivationEnd(string sourceID, int stackItemID)
        {
            for (int i = 0; i < ActiveAbilities.Count; i++)
            {
                ActiveAbilities[i].OnActivationComplete(sourceID, stackItemID);
            }
        }

        public bool CanDFA => this.StatCollection.GetValue<bool>(PILOTSTAT_DFA);

        /// <summary>
        /// Any injury at all, or any remaining timeout, blocks piloting: one injury with no timeout
        /// still returns false.
        /// </summary>
        public bool CanPilot => Injuries < 1 && pilotDef.TimeoutRemaining < 1;

        /// <summary>
        /// Returns the larger of injuries and remaining timeout. Example: 2 injuries with a timeout
        /// of 5 gives 5; 3 injuries with a timeout of 1 gives 3.
        /// </summary>
        public int GetOutOfActionTime()
        {
            int injuries = Injuries;
            if (injuries > pilotDef.TimeoutRemaining)
            {
                return injuries;
            }
            return pilotDef.TimeoutRemaining;
        }

        /// <summary>
        /// Starts at 1 from InitStats and is set to 3 when a multi-fire ability is added with stat
        /// changes enabled.
        /// </summary>
        public int MaxTargets => this.statCollection.GetValue<int>(PILOTSTAT_MAXTARGETS);

        public bool CanUseCoolantVent => this.statCollection.GetValue<bool>(PILOTSTAT_CANCOOLANTVENT);

        /// <summary>
        /// The cannot-eject tag blocks ejection whatever the stat says. The setter only writes the
        /// stat, so it cannot override the tag.
        /// </summary>
        public bool CanEject
        {
            get
            {
                return !pilotDef.PilotTags.Contains(PILOTDEFTAG_CANNOT_EJECT) && this.statCollection.GetValue<bool>(PILOTSTAT_CAN_EJECT);
            }
            set
            {
                this.statCollection.Set<bool>(PILOTSTAT_CAN_EJECT, value);
            }
        }

        /// <summary>
        /// Only the tag decides this; there is no matching statistic.
        /// </summary>
        public bool CanBeHeadShot => !pilotDef.PilotTags.Contains(PILOTDEFTAG_CANNOT_BE_HEADSHOT);

        /// <summary>
        /// Plays the ejection voice line before marking the pilot as ejected, using ParentActor for
        /// the voice.
        /// </summary>
        public void EjectPilot(string sourceID, int stackItemUID)
        {
            AudioEventManager.PlayPilotVO(VOEvents.Pilot_Ejecting, this.ParentActor, null, null, true);
            this.statCollection.ModifyStat<bool>(sourceID, stackItemUID, PILOTSTAT_HASEJECTED, StatCollection.StatOperation.Set, true);
        }

        /// <summary>
        /// The first reason is kept until ClearNeedsInjury. Example: HeadHit followed by Knockdown
        /// leaves the reason at HeadHit while the flag stays set.
        /// </summary>
        public void SetNeedsInjury(InjuryReason reason)
        {
            needsInjury = true;
            if (injuryReason == InjuryReason.NotSet)
            {
                injuryReason = reason;
            }
        }

        public void ClearNeedsInjury()
        {
            needsInjury = false;
            injuryReason = InjuryReason.NotSet;
        }

        /// <summary>
        /// The voice and music checks run before InjurePilot because both skip
        /// already-incapacitated pilots; after the injury they would be suppressed. The damage
        /// equals TotalHealth, and the lethal flag is then set to isLethal even when
        /// IgnorePilotInjuries stopped the injury.
        /// </summary>
        public void LethalInjurePilot(CombatGameConstants constants, string sourceID, int stackItemUID, bool isLethal, DamageType damageType, Weapon sourceWeapon, AbstractActor sourceActor)
        {
            PlayDeathVO();
            PlayDeathMusic();
            InjurePilot(sourceID, stackItemUID, TotalHealth, damageType, sourceWeapon, sourceActor);
            this.StatCollection.ModifyStat<bool>(sourceID, stackItemUID, PILOTSTAT_LETHAL_INJURY, StatCollection.StatOperation.Set, isLethal);
        }

        /// <summary>
        /// Same as LethalInjurePilot without writing the lethal flag, so the result is a full
        /// injury count, not a lethal injury.
        /// </summary>
        public void MaxInjurePilot(CombatGameConstants constants, string sourceID, int stackItemUID, DamageType damageType, Weapon sourceWeapon, AbstractActor sourceActor)
        {
            PlayDeathVO();
            PlayDeathMusic();
            InjurePilot(sourceID, stackItemUID, TotalHealth, damageType, sourceWeapon, sourceActor);
        }

        /// <summary>
        /// Plays only for a pilot not yet incapacitated, in combat, on the team the local player
        /// controls.
        /// </summary>
        private void PlayDeathVO()
        {
            if (!IsIncapacitated && Combat != null && ParentActor != null && ParentActor.team.LocalPlayerControlsTeam)
            {
                AudioEventManager.PlayPilotVO(VOEvents.Pilot_Death, ParentActor, null, null, true);
            }
        }

        /// <summary>
        /// Local player's pilots trigger the friendly cue and hostile pilots the enemy cue; allied
        /// teams not controlled locally trigger neither.
        /// </summary>
        private void PlayDeathMusic()
        {
            if (!IsIncapacitated && ParentActor != null && Combat != null)
            {
                if (ParentActor.team.LocalPlayerControlsTeam)
                {
                    AudioEventManager.PlayAudioEvent("audioeventdef_musictriggers_combat", "friendly_warrior_killed", null, null);
                }
                else if (!ParentActor.team.IsFriendly(ParentActor.Combat.LocalPlayerTeam))
                {
                    AudioEventManager.PlayAudioEvent("audioeventdef_musictriggers_combat", "enemy_warrior_killed", null, null);
                }
            }
        }

        /// <summary>
        /// When the actor's IgnorePilotInjuries stat is set, only a floatie is shown and on-injured
        /// abilities do not fire. Otherwise bonus health is spent first: 3 damage with 1 bonus
        /// leaves 0 bonus and adds 2 injuries, clamped to Health. The cause is recorded only if the
        /// pilot was not already incapacitated, so the hit that first incapacitated them stays on
        /// record.
        /// </summary>
        public void InjurePilot(string sourceID, int stackItemUID, int dmg, DamageType damageType, Weapon sourceWeapon, AbstractActor sourceActor)
        {
            if (ParentActor != null && ParentActor.StatCollection.GetValue<bool>("IgnorePilotInjuries"))
            {
                Combat.MessageCenter.PublishMessage(new FloatieMessage(sourceID, ParentActor.GUID, Localize.Strings.T("INJURY IGNORED"), FloatieMessage.MessageNature.PilotInjury));
                return;
            }

            int bonusHealth = BonusHealth;
            if (bonusHealth > 0)
            {
                int absorbedDamage = Mathf.Min(dmg, bonusHealth);
                this.statCollection.ModifyStat<int>(sourceID, stackItemUID, PILOTSTAT_BONUS_HEALTH, StatCollection.StatOperation.Int_Subtract, absorbedDamage);
                dmg -= absorbedDamage;
            }
            if (dmg > 0)
            {
                if (!IsIncapacitated)
                {
                    SaveInjuryInfo(damageType, ParentActor, sourceWeapon, sourceActor);
                }

                this.statCollection.ModifyStat<int>(sourceID, stackItemUID, PILOTSTAT_INJURIES, StatCollection.StatOperation.Int_Add, dmg);

                if (Combat != null)
                {
                    // Publishes the clamped injury total read back from the stat, not the damage
                    // that was added.
                    Combat.MessageCenter.PublishMessage(new PilotDamagedMessage(ParentActor.GUID, this.statCollection.GetValue<int>(PILOTSTAT_INJURIES)));
                }
                if (injuryLogger.IsLogEnabled)
                {
                    injuryLogger.Log(string.Format("////// POWPOW (>_<*): {0} Injured! ///// Cause: {1} ///// Injuries: {2}",
                        Description.Name, damageType.ToString(), Injuries));
                }
            }
            ApplyInjuryAbilities(sourceID, stackItemUID);
        }

        /// <summary>
        /// Stores def IDs, not object references, on the def. A null actor or weapon stores null,
        /// which later makes GetDeathString choose the generic text.
        /// </summary>
        private void SaveInjuryInfo(DamageType damageType, AbstractActor pilotedActor, Weapon sourceWeapon, AbstractActor sourceActor)
        {
            pilotDef.SetRecentInjuryDamageType(damageType);
            pilotDef.SetRecentInjuryPilotedActorID(pilotedActor == null ? null : pilotedActor.PilotableActorDef.Description.Id);
            pilotDef.SetRecentInjurySourceActorID(sourceActor == null ? null : sourceActor.PilotableActorDef.Description.Id);
            pilotDef.SetRecentInjurySourceWeaponID(sourceWeapon == null ? null : sourceWeapon.Description.Id);
        }

        /// <summary>
        /// With no recorded source actor, the callback runs at once. Otherwise the ID is checked as
        /// a mech, vehicle or turret def in that order, the first match is loaded, and the callback
        /// runs when that load completes. An ID of none of those types calls back immediately. It
        /// readies the def that GetPilotableActorDefByID later looks up.
        /// </summary>
        public void LoadAssetsForDeathString(DataManager dataManager, Action callback)
        {
            if (string.IsNullOrEmpty(pilotDef.RecentInjurySourceActorID))
            {
                callback();
                return;
            }
            LoadRequest loadRequest = dataManager.CreateLoadRequest(null, false);

            if (dataManager.ResourceLocator.EntryByID(pilotDef.RecentInjurySourceActorID, BattleTechResourceType.MechDef) != null)
            {
                loadRequest.AddLoadRequest<MechDef>(BattleTechResourceType.MechDef, pilotDef.RecentInjurySourceActorID, (string loadedId, MechDef def) => callback());
                loadRequest.ProcessRequests(10u);
                return;
            }
            if (dataManager.ResourceLocator.EntryByID(pilotDef.RecentInjurySourceActorID, BattleTechResourceType.VehicleDef) != null)
            {
                loadRequest.AddLoadRequest<VehicleDef>(BattleTechResourceType.VehicleDef, pilotDef.RecentInjurySourceActorID, (string loadedId, VehicleDef def) => callback());
                loadRequest.ProcessRequests(10u);
                return;
            }
            if (dataManager.ResourceLocator.EntryByID(pilotDef.RecentInjurySourceActorID, BattleTechResourceType.TurretDef) != null)
            {
                loadRequest.AddLoadRequest<TurretDef>(BattleTechResourceType.TurretDef, pilotDef.RecentInjurySourceActorID, (string loadedId, TurretDef def) => callback());
                loadRequest.ProcessRequests(10u);
                return;
            }
            callback();
        }

        /// <summary>
        /// Builds text from the cause recorded on the def. A null or empty result, including an
        /// empty override string, becomes the unknown-injury text.
        /// </summary>
        public string GetDeathString(CombatGameConstants constants)
        {
            string text = GetDeathString(constants, this, pilotDef.RecentInjuryDamageType, pilotDef.RecentInjuryPilotedActorID, pilotDef.RecentInjurySourceWeaponID, pilotDef.RecentInjurySourceActorID);
            if (string.IsNullOrEmpty(text))
            {
                text = constants.CombatUIConstants.InjuryStringUnknown;
            }
            return text;
        }

        /// <summary>
        /// Reads the global game DataManager, not the pilot's, and checks mech, then vehicle, then
        /// turret stores. An empty ID or an ID in none of them returns null.
        /// </summary>
        public static PilotableActorDef GetPilotableActorDefByID(string ID)
        {
            if (string.IsNullOrEmpty(ID))
            {
                return null;
            }
            DataManager dataManager = UnityGameInstance.Instance.Game.DataManager;
            if (((ZENVORIA.Data.IDataItemStore<string>)dataManager.MechDefs).Exists(ID))
            {
                return dataManager.MechDefs.Get(ID);
            }
            if (((ZENVORIA.Data.IDataItemStore<string>)dataManager.VehicleDefs).Exists(ID))
            {
                return dataManager.VehicleDefs.Get(ID);
            }
            if (((ZENVORIA.Data.IDataItemStore<string>)dataManager.TurretDefs).Exists(ID))
            {
                return dataManager.TurretDefs.Get(ID);
            }
            return null;
        }

        /// <summary>
        /// An override damage type returns the stored override string, or an empty string when none
        /// is set. Other types pick a UI string, and most have a specific and a generic form chosen
        /// by whether the source actor def was found. Example: Melee from a known mech gives
        /// InjuryStringMelee; from an unknown source, InjuryStringMeleeGeneric.
        /// </summary>
        public static string GetDeathString(CombatGameConstants constants, Pilot pilot, DamageType damageType, string pilotedActorID, string sourceWeaponID, string sourceActorID)
        {
            if (pilot == null)
            {
                return null;
            }
            if (damageType == DamageType.OverrideString)
            {
                string overrideText = pilot.pilotDef.RecentInjuryOverrideString;
                if (string.IsNullOrEmpty(overrideText)) { return ""; }
                return overrideText;
            }

            // Resolved once before the switch, even for self-inflicted types that ignore it, since
            // the interpolation context below uses it too.
            PilotableActorDef pilotableActorDefByID = GetPilotableActorDefByID(sourceActorID);
            string injuryText = "";

            switch (damageType)
            {
                case DamageType.AmmoExplosion:
                    injuryText = constants.CombatUIConstants.InjuryStringAmmoExplosion;
                    break;
                case DamageType.Artillery:
                    injuryText = constants.CombatUIConstants.InjuryStringArtillery;
                    break;
                case DamageType.DropShip:
                    injuryText = constants.CombatUIConstants.InjuryStringDropShip;
                    break;
                // Weapon, Enemy and Combat damage share one pair of killed-by-enemy strings.
                case DamageType.Weapon:
                case DamageType.Enemy:
                case DamageType.Combat:
                    if (pilotableActorDefByID == null)
                    {
                        injuryText = constants.CombatUIConstants.InjuryStringKilledByEnemyGeneric;
                    }
                    else
                    {
                        injuryText = constants.CombatUIConstants.InjuryStringKilledByEnemy;
                    }
                    break;
                case DamageType.DFA:
                    if (pilotableActorDefByID == null)
                    {
                        injuryText = constants.CombatUIConstants.InjuryStringDFAEnemyGeneric;
                    }
                    else
                    {
                        injuryText = constants.CombatUIConstants.InjuryStringDFAEnemy;
                    }
                    break;
                case DamageType.DFASelf:
                    injuryText = constants.CombatUIConstants.InjuryStringDFASelfGeneric;
                    break;
                case DamageType.HeadShot:
                    if (pilotableActorDefByID == null)
                    {
                        injuryText = constants.CombatUIConstants.InjuryStringHeadHitGeneric;
                    }
                    else
                    {
                        injuryText = constants.CombatUIConstants.InjuryStringHeadHit;
                    }
                    break;
                // With no known source this falls back to the ordinary head-hit generic string;
                // there is no separate generic melee head-hit text.
                case DamageType.HeadShotMelee:
                    if (pilotableActorDefByID == null)
                    {
                        injuryText = constants.CombatUIConstants.InjuryStringHeadHitGeneric;
                    }
                    else
                    {
                        injuryText = constants.CombatUIConstants.InjuryStringHeadHitMelee;
                    }
                    break;
                case DamageType.Knockdown:
                    if (pilotableActorDefByID == null)
                    {
                        injuryText = constants.CombatUIConstants.InjuryStringKnockdownGeneric;
                    }
                    else
                    {
                        injuryText = constants.CombatUIConstants.InjuryStringKnockedDownBy;
                    }
                    break;
                case DamageType.KnockdownSelf:
                    injuryText = constants.CombatUIConstants.InjuryStringKnockdownGeneric;
                    break;
                case DamageType.Melee:
                    if (pilotableActorDefByID == null)
                    {
                        injuryText = constants.CombatUIConstants.InjuryStringMeleeGeneric;
                    }
                    else
                    {
                        injuryText = constants.CombatUIConstants.InjuryStringMelee;
                    }
                    break;
                case DamageType.Overheat:
                    if (pilotableActorDefByID == null)
                    {
                        injuryText = constants.CombatUIConstants.InjuryStringOverheatedEnemyUnknown;
                    }
                    else
                    {
                        injuryText = constants.CombatUIConstants.InjuryStringOverheatedEnemy;
                    }
                    break;
                case DamageType.OverheatSelf:
                    if (pilotableActorDefByID == null)
                    {
                        injuryText = constants.CombatUIConstants.InjuryStringOverheatedSelfGeneric;
                    }
                    else
                    {
                        injuryText = constants.CombatUIConstants.InjuryStringOverheatedSelf;
                    }
                    break;
                case DamageType.Unknown:
                    injuryText = constants.CombatUIConstants.InjuryStringUnknown;
                    break;
                case DamageType.SideTorso:
                    if (pilotableActorDefByID == null)
                    {
                        injuryText = constants.CombatUIConstants.InjuryStringSideTorsoGeneric;
                    }
                    else
                    {
                        injuryText = constants.CombatUIConstants.InjuryStringSideTorso;
                    }
                    break;
            }

            // Damage types without a case leave the text empty, and this overload returns null;
            // the instance overload then substitutes the unknown-injury text.
            if (injuryText == "")
            {
                return null;
            }

            // The killer def goes into the context as KilledByUnit so the template can name it; it
            // is null when the source was not found.
            GameContext gameContext = new GameContext();
            gameContext.SetObject(GameContextObjectTagEnum.KilledByUnit, pilotableActorDefByID);
            return Interpolator.Interpolate(injuryText, gameContext, true);
        }

        /// <summary>
        /// Sets injuries to 0 and clears the lethal flag, which ends incapacitation. Recent-injury
        /// details on the def are left as they were.
        /// </summary>
        public void ClearInjuries(string sourceID, int stackItemUID, string source)
        {
            this.StatCollection.ModifyStat<int>(sourceID, stackItemUID, PILOTSTAT_INJURIES, StatCollection.StatOperation.Set, 0);
            this.StatCollection.ModifyStat<bool>(sourceID, stackItemUID, PILOTSTAT_LETHAL_INJURY, StatCollection.StatOperation.Set, false);
        }

        /// <summary>
        /// Adds a signed amount, so negative values heal. The validator keeps the result within
        /// 0..Health. Unlike InjurePilot, it skips bonus health, cause recording, messages and
        /// on-injured abilities.
        /// </summary>
        public void ModifyInjuries(int value, string sourceID, int stackItemUID, string source)
        {
            this.StatCollection.ModifyStat<int>(sourceID, stackItemUID, PILOTSTAT_INJURIES, StatCollection.StatOperation.Int_Add, value);
        }

        /// <summary>
        /// Always passes isLethal true, then logs the final injury count.
        /// </summary>
        public void KillPilot(CombatGameConstants constants, string sourceID, int stackItemUID, DamageType damageType, Weapon sourceWeapon, AbstractActor sourceActor)
        {
            LethalInjurePilot(constants, sourceID, stackItemUID, true, damageType, sourceWeapon, sourceActor);
            if (injuryLogger.IsLogEnabled)
            {
                injuryLogger.Log(string.Format("////// KABAAM (@_@#): {0} Incapacitated! ///// Cause: {1} ///// Injuries: {2} (Final)",
                    Description.Name, damageType.ToString(),
                    Injuries));
            }
        }

        /// <summary>
        /// Never rejects a value; it clamps instead. Example: 12 becomes 10 and 0 becomes 1.
        /// </summary>
        public bool PilotAttributeValidator<T>(ref int newValue)
        {
            newValue = Mathf.Clamp(newValue, 1, 10);
            return true;
        }

        /// <summary>
        /// The upper bound is Health at the time of the change, not TotalHealth. Example: Health 3
        /// with 2 injuries, adding 5 stores 3.
        /// </summary>
        public bool PilotInjuryValidator<T>(ref int newValue)
        {
            newValue = Mathf.Clamp(newValue, 0, Health);
            return true;
        }

        /// <summary>
        /// Reads team.GUID, so the team must not be null; RemoveFromTeam is the way to detach.
        /// </summary>
        public void AddToTeam(Team team)
        {
            this._team = team;
            this.underscoreTeamID = team.GUID;
        }

        public void RemoveFromTeam()
        {
            this._team = null;
            this.underscoreTeamID = string.Empty;
        }

        /// <summary>
        /// Builds a new def from current XP, injuries and lethal flag, copying lifetime counts,
        /// kills, tags and timeout from the old def. With recordPilotStats, this session's kills
        /// and current injuries are added on top and the recent-injury details are copied. Example:
        /// def MechKills 4 and MechsKilled 2 gives 6 when recording, 4 when not.
        /// </summary>
        public PilotDef ToPilotDef(bool recordPilotStats)
        {
            PilotDef pilotDef = new PilotDef(this.pilotDef, SpentXP, UnspentXP, Injuries, LethalInjuries, this.pilotDef.LifetimeInjuries, this.pilotDef.MechKills, this.pilotDef.OtherKills, this.pilotDef.PilotTags);
            pilotDef.SetTimeoutTime(this.pilotDef.TimeoutRemaining);
            if (recordPilotStats)
            {
                pilotDef.AddMechKillCount(MechsKilled);
                pilotDef.AddOtherKillCount(OthersKilled);
                pilotDef.AddLifetimeIjuriesCount(Injuries);
                pilotDef.SetRecentInjuryDamageType(this.pilotDef.RecentInjuryDamageType);
                pilotDef.SetRecentInjuryPilotedActorID(this.pilotDef.RecentInjuryPilotedActorID);
                pilotDef.SetRecentInjurySourceActorID(this.pilotDef.RecentInjurySourceActorID);
                pilotDef.SetRecentInjurySourceWeaponID(this.pilotDef.RecentInjurySourceWeaponID);
            }
            pilotDef.DataManager = this.pilotDef.DataManager;
            return pilotDef;
        }

        /// <summary>
        /// Replaces the def with a recorded copy; the statCollection is left as it is.
        /// </summary>
        public void ForceRefreshDef()
        {
            this.pilotDef = ToPilotDef(true);
        }

        /// <summary>
        /// Resets the stats before Init so InitStats seeds a clean collection. With no parent
        /// actor, InitAbilities writes passive pilot-stat effects straight into the stats.
        /// </summary>
        public void FromPilotDef(PilotDef def)
        {
            this.pilotDef = def;
            this.StatCollection.Reset(true);

            this.Init(null, null);
            this.InitAbilities(true, false);
        }

        /// <summary>
        /// Changes only the identity; stats, def and team link are unchanged.
        /// </summary>
        public void SetGuid(string newGuid)
        {
            this.GUID = newGuid;
        }

        /// <summary>
        /// Both portrait getters pass the def its own DataManager, which ToPilotDef carries over to
        /// each new def.
        /// </summary>
        public Sprite GetPortraitSprite()
        {
            return this.pilotDef.GetPortraitSprite(this.pilotDef.DataManager);
        }

        public Sprite GetPortraitSpriteThumb()
        {
            return this.pilotDef.GetPortraitSpriteThumb(this.pilotDef.DataManager);
        }

        /// <summary>
        /// ToJSON and GenerateJSONTemplate produce the same full serialization of this pilot.
        /// </summary>
        public string ToJSON()
        {
            return JSONSerializationUtility.ToJSON<Pilot>(this);
        }

        public void FromJSON(string json)
        {
            JSONSerializationUtility.FromJSON<Pilot>(this, json);
        }

        /// <summary>
        /// Starts from the parameterless constructor, so everything comes from the JSON; stats are
        /// not seeded by InitStats here.
        /// </summary>
        public static Pilot CreateFromJSON(string json)
        {
            Pilot pilot = new Pilot();
            pilot.FromJSON(json);
            return pilot;
        }

        public string GenerateJSONTemplate()
        {
            return JSONSerializationUtility.ToJSON<Pilot>(this);
        }

        /// <summary>
        /// Guarded by didCombatInitFromSave. It lets the def finish its own load and then attaches
        /// the stat validators again.
        /// </summary>
        public void CombatInitFromSave()
        {
            if (didCombatInitFromSave)
            {
                Debug.LogError("ALREADY DID A COMBAT GAME INIT");
                return;
            }
            pilotDef.InitFromSave();

            InitStatValidators();
        }

        /// <summary>
        /// The flag is set before the combat init so a second call is refused. Abilities are built
        /// without stat changes because the loaded stats are used as they are.
        /// </summary>
        public void SimGameInitFromSave()
        {
            if (didSimGameInitFromSave)
            {
                Debug.LogError("ALREADY DID A SIM GAME INIT");
                return;
            }
            didSimGameInitFromSave = true;

            CombatInitFromSave();
            InitAbilities(false, false);
        }

        /// <summary>
        /// Passes the load request to the def; a pilot without a def requests nothing.
        /// </summary>
        public void SaveGameRequestResource(LoadRequest loadRequest)
        {
            if (this.pilotDef == null)
            {
                return;
            }
            this.pilotDef.SaveGameRequestResource(loadRequest);
        }

        /// <summary>
        /// A null combat state keeps the current one. The parent actor is read back under the same
        /// key Dehydrate writes, so the two keys must match. An empty ability-state list is ensured
        /// so InitAbilities can search it.
        /// </summary>
        public void Hydrate(CombatGameState combatGameState, SerializableReferenceContainer references)
        {
            if (combatGameState != null)
            {
                this.Combat = combatGameState;
            }
            if (references != null)
            {
                this._parentActor = references.GetItem<AbstractActor>(this, "_parentActor");
            }
            if (SerializedAbilityStates == null)
            {
                SerializedAbilityStates = new List<AbilityStateInfo>();
            }
        }

        /// <summary>
        /// Snapshots every ability's state for the save, so Abilities must already be built. The
        /// snapshot replaces any earlier list.
        /// </summary>
        public void Dehydrate(SerializableReferenceContainer references)
        {
            if (references != null)
            {
                references.AddItem<AbstractActor>(this, "_parentActor", this._parentActor);
            }
            SerializedAbilityStates = new List<AbilityStateInfo>();
            foreach (Ability ability in Abilities)
            {
                SerializedAbilityStates.Add(new AbilityStateInfo(ability));
            }
        }

        /// <summary>
        /// Converts the voice enum to the serialized integer just before writing.
        /// </summary>
        [PreSerialization]
        private void PreSerialization()
        {
            serializablePilotVoice = (int)pilotVoice;
        }

        /// <summary>
        /// Zeroes the mirror after writing so it only holds a value during serialization.
        /// </summary>
        [PostSerialization]
        private void PostSerialization()
        {
            serializablePilotVoice = 0;
        }

        /// <summary>
        /// Restores the voice and attaches validators only when the loaded collection has stats; an
        /// empty collection gets none.
        /// </summary>
        [PostDeserialization]
        private void PostDeserialization()
        {
            pilotVoice = (AudioSwitch_dialog_character_type_pilots)serializablePilotVoice;
            serializablePilotVoice = 0;
            if (statCollection != null && statCollection.Items.Count > 0)
            {
                InitStatValidators();
            }
        }

        [SerializeField]
        [JsonSerialized]
        [SerializableMember(SerializationTarget.SaveGame)]
        [Obsolete("needsConsciousnessTest is no longer used.")]
        public bool needsConsciousnessTest;

        /// <summary>
        /// Set by SetNeedsInjury and cleared with injuryReason by ClearNeedsInjury; both are saved.
        /// </summary>
        [SerializeField]
        [JsonSerialized]
        [SerializableMember(SerializationTarget.SaveGame)]
        private bool needsInjury;

        [SerializeField]
        [JsonSerialized]
        [SerializableMember(SerializationTarget.SaveGame)]
        private InjuryReason injuryReason;

        [SerializeField]
        [JsonSerialized]
        [SerializableMember(SerializationTarget.SaveGame)]
        public bool needsMoraleTest;

        [SerializeField]
        [JsonSerialized]
        [SerializableMember(SerializationTarget.SaveGame)]
        [Obsolete("needsSurvivalTest is no longer used.")]
        public bool needsSurvivalTest;

        /// <summary>
        /// Written by Dehydrate, one entry per ability. InitAbilities reads it only when FromSave
        /// is true, matching on AbilityDefID.
        /// </summary>
        [SerializableMember(SerializationTarget.SaveGame)]
        private List<AbilityStateInfo> SerializedAbilityStates;

        /// <summary>
        /// Guards the two save-init paths; SimGameInitFromSave sets its own flag before calling the
        /// combat init.
        /// </summary>
        private bool didCombatInitFromSave;
        private bool didSimGameInitFromSave;

        /// <summary>
        /// Ability IDs whose effects ApplyAbilityRevisionChanges cancels and rebuilds on older
        /// saves.
        /// </summary>
        private static readonly string[] DEPRECATED_ABILITIES = new string[] { "AbilityDefGu5", "AbilityDefGu8", "AbilityDefP5" };


        /// <summary>
        /// Chosen in Init from the def's voice string and saved through serializablePilotVoice.
        /// </summary>
        public AudioSwitch_dialog_character_type_pilots pilotVoice;
        public AudioBankList pilotVOBank;

        [JsonSerialized]
        [SerializeField]
        [Obsolete("Conscious is no longer used. Please track Incapacitated instead")]
        public bool IsConscious_;
    }
}
