using BattleTech.Data;
using fastJSON;
using ZENVORIA.Collections;
using ZENVORIA.Util;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace BattleTech
{
    /// <summary>
    /// Faction definition loaded from JSON. The faction identity is kept as the string factionID,
    /// and the FactionValue is resolved from it lazily and cached.
    /// </summary>
    public class FactionDef : IJsonTemplated, DataManager.ILoadDependencies
    {
        public const string ICON_PREFIX = "uixTxrLogo_";

        /// <summary>
        /// DEPRECATED!!
        /// The enum has been migrated into EnumerationDefs, but legacy content still refers to it.
        /// To get this definition's faction in a more supported way, use the FactionValue property instead.
        /// This is utilized for deserialization only.
        /// </summary>
        [JsonSerialized]
        [Obsolete("Use FactionValue instead")]
        protected Faction Faction;

        [JsonSerialized]
        protected string factionID = FactionEnumeration.INVALID_DEFAULT_ID;

        //Note: Not immutable, value may change on deserialization.
        private FactionValue factionValue = null;

        /// <summary>
        /// A UI version of the faction ID (usually the capitalized convention of "InnerSphere" -> "Inner Sphere")
        /// Use for UI purposes, generally should avoid "hard-linking" to strings, instead use a <see cref="BattleTech.FactionValue"/>.
        /// </summary>
        private string factionTag;

        /// <summary>
        /// The name of the icon that should be used to represent this faction (used for the faction selection screen)
        /// </summary>
        public string icon;

        public string heraldryDefId;

        public string storePanelImage;

        public string factionStorePlanetTag;

        public string factionStoreColor;

        public string factionMapColor = "rgba(203,203,203,1.0)";

        public string factionMapBorderOverrideColor;

        /// <summary>
        /// The values in this array are used to initialized the company's reputation with this faction's faction (see <a cref="BattleTech.FactionDef.StartingReputationModes"/>
        /// for matching SimGame types)
        /// </summary>
        public int[] StartingReputationValues;

        /// <summary>
        /// The values in this array are used as keys to initialize the <a cref="BattleTech.FactionDef.StartingReputationValues"/> array.
        /// (see <a cref="BattleTech.SimGameState.SimGameType"/> enum)
        /// </summary>
        public List<SimGameState.SimGameType> StartingReputationModes;

        private DataManager dataManager;

        public string ID { get; private set; }
        public FactionValue FactionValue
        {
            get
            {
                // An empty ID means the def only carries the legacy Faction enum, so that enum is
                // copied into factionID before the lookup.
                if (string.IsNullOrEmpty(factionID))
                {
                    UpgradeToDataDrivenEnums();
                }

                // Re-upgrade on mismatch,  can't mutate these on the fly (set them "readonly") like Unity enums
                // as they're meant to be modified as game data, so something "may" have been modified underneath us.
                if (factionValue == null || factionValue.Name != factionID)
                {
                    factionValue = FactionEnumeration.GetFactionByName(factionID);
                }
                return factionValue;
            }
            private set
            {
                factionValue = value;
                // Keeping factionID in step with the cached value stops the getter from seeing a
                // name mismatch and looking the faction up again.
                factionID = factionValue.Name;
            }
        }

        public string Name { get; private set; }
        public string CapitalizedName
        {
            get { return Utilities.UppercaseFirst(Localize.Strings.T(this.Name)); }
        }

        public string ShortName { get; private set; }
        public string Description { get; private set; }
        public string CapitalizedShortName
        {
            get { return Utilities.BeautifyName(ShortName); }
        }

        public string Demonym { get; private set; }
        public string CapitalizedDemonym
        {
            get { return Utilities.BeautifyName(Demonym); }
        }

        public string Government { get; private set; }
        public string CapitalizedGovernment
        {
            get { return Utilities.BeautifyName(Government); }
        }


        public string[] Allies { get; private set; }
        public string[] Enemies { get; private set; }
        public float Presence { get; private set; }

        public string[] ReputationStatements { get; private set; }
        public string[] MissionSuccessStatements { get; private set; }
        public string[] GoodFaithFailureStatements { get; private set; }
        public string[] BadFaithFailureStatements { get; private set; }

        public string DefaultCombatLeaderCastDefId { get; private set; }
        public string DefaultRepresentativeCastDefId { get; private set; }

        private const BattleTechResourceType iconResourceType = BattleTechResourceType.Sprite;
        private const BattleTechResourceType castResourceType = BattleTechResourceType.CastDef;

        [JsonSerialized]
        protected string factionTagOverride { get; private set; }

        public string GetFactionTag()
        {
            // Computed once and then cached. A non-empty factionTagOverride wins; otherwise the
            // localized, capitalized Name is used. Later changes to either are not picked up.
            if (factionTag == null)
            {
                if (!string.IsNullOrEmpty(factionTagOverride))
                {
                    factionTag = factionTagOverride;
                }
                else
                {
                    factionTag = CapitalizedName;
                }
            }
            return factionTag;
        }

        // dependencies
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

        public Sprite GetSprite()
        {
            // Returns null rather than failing when there is no icon or the dependencies are not
            // yet in the DataManager. The weight passed in does not change the result.
            if (string.IsNullOrEmpty(this.icon) || !this.DependenciesLoaded(10u))
            {
                return null;
            }

            return this.DataManager.SpriteCache.GetSprite(this.icon);
        }

        /// <summary>
        /// Returns the FactionDef for the given FactionID.
        /// You you need to manually make sure the dependencies for the FactionDef are loaded for
        /// functional purposes....
        /// </summary>
        public static FactionDef GetFactionDefByEnum(DataManager dataManager, string factionID)
        {
            // The dataManager argument is not consulted, because the def comes from the faction
            // enumeration entry. When factionID names no known faction, this logs an error and
            // returns null.
            var faction = FactionEnumeration.GetFactionByName(factionID);
            if (faction != null)
            {
                return faction.FactionDef;
            }

            Debug.LogError($"FactionDef - No faction def is loaded for faction [{factionID}]");
            return null;
        }

        public CastDef DefaultFactionRepresentative
        {
            get
            {                
                // Exists is checked before Get, so an unknown or unloaded cast def gives null.
                // dataManager must already be set, through GatherDependencies or the DataManager
                // setter, whenever the ID is non-empty.
                if (!string.IsNullOrEmpty(DefaultRepresentativeCastDefId) && dataManager.CastDefs.Exists(DefaultRepresentativeCastDefId))
                {
                    return dataManager.CastDefs.Get(DefaultRepresentativeCastDefId);
                }
                else
                {
                    return null;
                }
            }
        }

        public bool GetFactionStoreColor(out Color outColor)
        {
            return GetColor(factionStoreColor, out outColor);
        }

        public bool GetFactionMapColor(out Color outColor)
        {
            return GetColor(factionMapColor, out outColor);
        }

        public bool GetFactionMapBorderColor(out Color outColor)
        {
            // With no override, the border uses the map colour. Since factionMapColor has a
            // default value, the border colour is normally available.
            if (string.IsNullOrEmpty(factionMapBorderOverrideColor))
            {
                return GetColor(factionMapColor, out outColor);
            }
            else
            {
                return GetColor(factionMapBorderOverrideColor, out outColor);
            }
        }

        private static bool GetColor(string hexColor, out Color outColor)
        {
            // An empty string yields transparent black and false, so callers can tell "no colour"
            // apart from a parsed one.
            if (!string.IsNullOrEmpty(hexColor))
            {
                outColor = ColorUtil.Parse(hexColor);
                return true;
            }
            else
            {
                outColor = new Color(0f, 0f, 0f, 0f);
                return false;
            }
        }

        public int GetStartingReputation(SimGameState.SimGameType type)
        {
            // StartingReputationModes and StartingReputationValues are parallel: a mode's value
            // sits at the same index. For example, modes [A, B] with values [5, -10] give -10 for
            // B. An unlisted mode or a null mode list gives 0. For a duplicated mode, IndexOf
            // picks the first entry. Values must be at least as long as modes.
            if (StartingReputationModes != null && StartingReputationModes.Contains(type))
            {
                return StartingReputationValues[StartingReputationModes.IndexOf(type)];
            }
            else
            {
                return 0;
            }
        }

        public void FromJSON(string json)
        {
            JSONSerializationUtility.FromJSON<FactionDef>(this, json);

            // Runs after deserialization so content that only sets the legacy Faction enum still
            // gets a factionID.
            UpgradeToDataDrivenEnums();
        }

        public string GenerateJSONTemplate()
        {
            throw new NotImplementedException();
        }

        public string ToJSON()
        {
            // Fills factionID before writing so the serialized form carries the string ID.
            UpgradeToDataDrivenEnums();

            return JSONSerializationUtility.ToJSON<FactionDef>(this);
        }

        private void UpgradeToDataDrivenEnums()
        {
            //data migration such that we can now store this as an enum `value` versus entry
            if (string.IsNullOrEmpty(factionID) || factionID == FactionEnumeration.INVALID_DEFAULT_ID)
            {
#pragma warning disable 618
                // The enum member name becomes the key used with
                // FactionEnumeration.GetFactionByName.
                factionID = this.Faction.ToString();
#pragma warning restore 618
            }
        }

        /// <summary>
        /// True only when every non-empty dependency ID is already present in the DataManager.
        /// Special heraldry IDs are skipped here, exactly as in GatherDependencies. loadWeight does
        /// not affect the result.
        /// </summary>
        public bool DependenciesLoaded(uint loadWeight)
        {
            // If we don't have a DataManager we don't have anything to load
            if (this.dataManager == null)
            {
                return false;
            }

            // If we have a valid resource entry, query if it's already loaded
            if (!string.IsNullOrEmpty(this.icon) && !this.dataManager.Exists(iconResourceType, this.icon))
            {
                return false;
            }

            if (!string.IsNullOrEmpty(this.DefaultRepresentativeCastDefId) && !this.dataManager.Exists(castResourceType, this.DefaultRepresentativeCastDefId))
            {
                return false;
            }

            // Not all factions have heraldry, forego loading it for migrated corp specific icons you can select in SCS
            if (!string.IsNullOrEmpty(this.heraldryDefId) && !HeraldryDef.IsSpecialHeraldryDefId(this.heraldryDefId) && !this.dataManager.Exists(BattleTechResourceType.HeraldryDef, this.heraldryDefId))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Must request the same resources that DependenciesLoaded checks, or that check can never
        /// pass.
        /// </summary>
        public void GatherDependencies(DataManager dataManager, DataManager.DependencyLoadRequest dependencyLoad, uint activeRequestWeight)
        {
            // Remembered so later sprite, cast and DependenciesLoaded queries have a DataManager
            // to use.
            this.dataManager = dataManager;

            // Store icon in the DependencyLoad if we have one, so we can pull it next frame
            if (!string.IsNullOrEmpty(this.icon))
            {
                dependencyLoad.RequestResource(iconResourceType, this.icon);
            }

            if (!string.IsNullOrEmpty(this.DefaultRepresentativeCastDefId))
            {
                dependencyLoad.RequestResource(castResourceType, this.DefaultRepresentativeCastDefId);
            }

            // Store our heraldry's def in the DependencyLoad if we have one, so we can pull it next frame
            if (!string.IsNullOrEmpty(this.heraldryDefId) && !HeraldryDef.IsSpecialHeraldryDefId(this.heraldryDefId))
            {
                dependencyLoad.RequestResource(BattleTechResourceType.HeraldryDef, this.heraldryDefId);
            }
        }
    }
}
