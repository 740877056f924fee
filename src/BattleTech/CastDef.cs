/*
 * Describes a dialogue cast member: name parts, rank, gender, faction, display flags and emote
 * portraits, with JSON and binary stream forms. Display helpers run the name parts through
 * Strings.T and join them by the show flags. The faction is held as a string id, and a
 * FactionValue is looked up from it and cached. Data that only has the older faction field is
 * moved into factionID by UpgradeToDataDrivenEnums, which runs before Size and Save, after Load,
 * and when the FactionValue getter finds the id empty. Size, Save and Load share one field order.
 */
using fastJSON;
using ZENVORIA.Util;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using BattleTech.StringInterpolation;
using System;
using BattleTech.Data;
using Localize;

namespace BattleTech
{
    public class CastDef : IJsonTemplated, ISaveable, IPerson, INamedObject
    {
        public string id;
        public string internalName; //used for querying the cast list, not displayed in game
        public string firstName;
        public string lastName;
        public string callsign;

        /// <summary>
        /// Fixed ids for team-leader slots; JsonIgnore keeps them out of serialized data.
        /// </summary>
        [JsonIgnore]
        public static readonly string castDef_TeamLeader_Current = "castDef_TeamLeader_Current";
        [JsonIgnore]
        public static readonly string castDef_TeamLeader_Employer = "castDef_TeamLeader_Employer";
        [JsonIgnore]
        public static readonly string castDef_TeamLeader_EmployersAlly = "castDef_TeamLeader_EmployersAlly";
        [JsonIgnore]
        public static readonly string castDef_TeamLeader_Target = "castDef_TeamLeader_Target";
        [JsonIgnore]
        public static readonly string castDef_TeamLeader_TargetsAlly = "castDef_TeamLeader_TargetsAlly";
        [JsonIgnore]
        public static readonly string castDef_TeamLeader_Neutral = "castDef_TeamLeader_Neutral";
        [JsonIgnore]
        public static readonly string castDef_TeamLeader_Hostile = "castDef_TeamLeader_Hostile";

        public string rank;
        public Gender gender;

        /// <summary>
        /// Starts at the invalid default so UpgradeToDataDrivenEnums can tell that no data-driven
        /// id has been set yet.
        /// </summary>
        [JsonSerialized]
        protected string factionID = FactionEnumeration.INVALID_DEFAULT_ID;

        /// <summary>
        /// Older faction field; it is read only when factionID is empty or invalid, and the binary
        /// stream never writes it.
        /// </summary>
        [JsonSerialized]
        private Faction faction;

        /// <summary>
        /// Cached lookup result, rebuilt whenever its name no longer matches factionID.
        /// </summary>
        private FactionValue factionValue;

        public FactionValue FactionValue
        {
            get
            {
                if (string.IsNullOrEmpty(factionID))
                {
                    UpgradeToDataDrivenEnums();
                }

                // Looks the faction up again when there is no cache or factionID has changed
                // since, so the getter always matches the current id.
                if ((factionValue == null) || (factionValue.Name != factionID))
                {
                    factionValue = FactionEnumeration.GetFactionByName(factionID);
                }

                return factionValue;
            }
            set
            {
                // A null value throws NullReferenceException on the Name access, after
                // factionValue has already been cleared.
                factionValue = value;
                factionID = factionValue.Name;
            }
        }

        public SimGameState.SimGameCharacterType sgCharType;
        public bool showRank;
        /// <summary>
        /// On by default, so a cast member with no flags set still shows its first name.
        /// </summary>
        public bool showFirstName = true;
        public bool showCallsign;
        public bool showLastName;
        public bool localizeName;

        public EmotePortrait defaultEmotePortrait = new EmotePortrait(CastMemberEmote.Default);

        public List<EmotePortrait> emotePotraitList = new List<EmotePortrait>();

        /// <summary>
        /// Returns the first entry whose emote matches, or the default portrait when none does or
        /// the list is empty.
        /// </summary>
        public EmotePortrait GetEmotePortait(CastMemberEmote emote)
        {
            EmotePortrait potrait = defaultEmotePortrait;
            for (int i = 0; i < emotePotraitList.Count; i++)
            {
                if (emotePotraitList[i].emote == emote)
                {
                    potrait = emotePotraitList[i];
                    break;
                }
            }
            return potrait;
        }

        [JsonIgnore]
        public static readonly string missingPortraitPath = "Assets/StreamingAssetsSource/sprites/missingPortrait.png";

        [JsonIgnore]
        public static readonly string castDef_None = "castDef_None";

        public CastDef()
        {
        }

        public string Name()
        {
            return string.Format("{0} {1}", this.FirstName(), this.LastName()).Trim();
        }

        public string ShortName()
        {
            return FirstName();
        }

        /// <summary>
        /// Rank is shown only when it is the sole flag on. For example, showFirstName and
        /// showCallsign give First "Call". When every part is empty or off, it falls back to
        /// ShortName.
        /// </summary>
        public string DisplayName()
        {
            StringBuilder stringBuilder = new StringBuilder();

            if (!showFirstName && !showLastName && !showCallsign && showRank)
            {
                stringBuilder.AppendFormat("{0} ", Rank());
            }

            if (showFirstName)
            {
                stringBuilder.AppendFormat("{0} ", FirstName());
            }

            if (showCallsign)
            {
                stringBuilder.AppendFormat("\"{0}\" ", Callsign());
            }

            if (showLastName)
            {
                stringBuilder.AppendFormat("{0} ", LastName());
            }

            // Each part adds a trailing space, which Trim removes.
            string displayName = stringBuilder.ToString().Trim();
            if (string.IsNullOrEmpty(displayName))
            {
                return ShortName();
            }

            return displayName;
        }

        public string FullTitleAndName()
        {
            // Trim and Replace remove the extra spaces that an empty rank, name or callsign leaves
            // in the joined string.
            return Strings.T("{0} {1} {2} {3}", rank, firstName, callsign, lastName).Trim().Replace("  ", " ");
        }

        /// <summary>
        /// Returns the faction's DefaultCombatLeaderCastDefId when its FactionDef exists and sets
        /// one. Otherwise it logs a warning and returns castDef_None.
        /// </summary>
        public static string GetCombatCastDefIdFromFaction(FactionValue faction, DataManager dataManager)
        {
            string defaultCombatLeaderCastDefId = castDef_None;

            FactionDef def = FactionDef.GetFactionDefByEnum(dataManager, faction.Name);
            if (def != null && !string.IsNullOrEmpty(def.DefaultCombatLeaderCastDefId))
            {
                defaultCombatLeaderCastDefId = def.DefaultCombatLeaderCastDefId;
            }

            if (defaultCombatLeaderCastDefId == castDef_None)
            {
                Debug.LogWarning(string.Format("No DefaultCombatLeaderCastDefId specified for faction [{0}]", faction));
            }

            return defaultCombatLeaderCastDefId;
        }

        /// <summary>
        /// Loads the default portrait and every emote portrait into the shared cache.
        /// </summary>
        public void LoadSpriteCache(Dictionary<string, Sprite> dialogueSpriteCache)
        {
            LoadPortrait(defaultEmotePortrait, dialogueSpriteCache);
            for (int i = 0; i < emotePotraitList.Count; i++)
            {
                LoadPortrait(emotePotraitList[i], dialogueSpriteCache);
            }
        }

        private void LoadPortrait(EmotePortrait emotePortrait, Dictionary<string, Sprite> dialogueSpriteCache)
        {
            // The cache is keyed by asset path, so portraits that share a path are loaded only
            // once, and an existing cache entry is never replaced.
            if (!dialogueSpriteCache.ContainsKey(emotePortrait.portraitAssetPath))
            {
                dialogueSpriteCache[emotePortrait.portraitAssetPath] = emotePortrait.LoadPortrait(false);
            }
        }

        public string FirstName()
        {
            return Strings.T(this.firstName);
        }

        public string LastName()
        {
            return Strings.T(this.lastName);
        }

        public string Callsign()
        {
            return Strings.T(this.callsign);
        }

        public string Rank()
        {
            return Strings.T(this.rank);
        }

        public Gender Gender()
        {
            return this.gender;
        }

        /// <summary>
        /// Goes through FactionValue, so it can trigger the upgrade and the lookup.
        /// </summary>
        public string Affiliation()
        {
            return this.FactionValue.Name;
        }

        private void UpgradeToDataDrivenEnums()
        {
            // Runs only when factionID is unset or invalid; it then takes the string form of the
            // older faction field, so a valid id is never overwritten.
            if (string.IsNullOrEmpty(this.factionID) || this.factionID == FactionEnumeration.INVALID_DEFAULT_ID)
            {
                this.factionID = this.faction.ToString();
            }
        }

        public string ToJSON()
        {
            return JSONSerializationUtility.ToJSON<CastDef>(this);
        }

        public void FromJSON(string json)
        {
            JSONSerializationUtility.FromJSON<CastDef>(this, json);
        }

        public string GenerateJSONTemplate()
        {
            return JSONSerializationUtility.ToJSON<CastDef>(new CastDef());
        }

        public bool ShouldSave()
        {
            return true;
        }

        public int Size()
        {
            // Upgrades first so the size counts the same factionID string that Save will write.
            UpgradeToDataDrivenEnums();

            int size =
                0
                + ZENVORIA.Util.Serialization.StorageSpaceString(this.id)
                + ZENVORIA.Util.Serialization.StorageSpaceString(this.internalName)
                + ZENVORIA.Util.Serialization.StorageSpaceString(this.firstName)
                + ZENVORIA.Util.Serialization.StorageSpaceString(this.lastName)
                + ZENVORIA.Util.Serialization.StorageSpaceString(this.callsign)
                + ZENVORIA.Util.Serialization.StorageSpaceString(this.rank)
                + ZENVORIA.Util.Serialization.StorageSpaceEnum<Gender>(this.gender)
                + ZENVORIA.Util.Serialization.StorageSpaceString(this.factionID)
                + defaultEmotePortrait.Size()
                + ZENVORIA.Util.Serialization.StorageSpaceArray(emotePotraitList.ToArray(), false);

            return size;
        }

        public void Save(SerializationStream stream)
        {
            // Ensures the stored factionID is resolved rather than the invalid default.
            UpgradeToDataDrivenEnums();

            stream.PutString(this.id);
            stream.PutString(this.internalName);
            stream.PutString(this.firstName);
            stream.PutString(this.lastName);
            stream.PutString(this.callsign);
            stream.PutString(this.rank);
            stream.PutEnum<Gender>(this.gender);
            stream.PutString(this.factionID);
            defaultEmotePortrait.Save(stream);
            stream.PutArray(emotePotraitList.ToArray(), false);
        }

        public void Load(SerializationStream stream)
        {
            this.id = stream.GetString();
            this.internalName = stream.GetString();
            this.firstName = stream.GetString();
            this.lastName = stream.GetString();
            this.callsign = stream.GetString();
            this.rank = stream.GetString();
            this.gender = stream.GetEnum<Gender>();
            this.factionID = stream.GetString();
            defaultEmotePortrait.Load(stream);
            // A new list is built from the loaded array, replacing any portraits set before.
            EmotePortrait[] portraits = stream.GetUniformArray<EmotePortrait>();
            emotePotraitList = new List<EmotePortrait>(portraits);

            // Runs after reading, so a saved invalid or empty id is replaced from the faction
            // field, which Load itself never sets.
            UpgradeToDataDrivenEnums();
        }

        /// <summary>
        /// No post-load work is needed.
        /// </summary>
        public void LoadComplete()
        {
        }
    }
}
