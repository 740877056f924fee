/*
 * Holds one star system's data as a plain object that the JSON serializer fills in place and
 * writes back out. The constructors make every list and tag set non-null. The derived getters turn
 * stored faction IDs into faction values on each read, so a changed ID shows at once. The faction
 * store falls back to the owner, and the core ID falls back to an empty string.
 */
using System.Collections.Generic;
using ZENVORIA.Collections;
using ZENVORIA.Util;

namespace BattleTech
{
    /// <summary>
    /// Static data of one star system, loaded from its JSON: name, map position, owner, who hires
    /// and who is fought there, shop settings, difficulty and travel requirements.
    /// </summary>
    public class StarSystemDef : IJsonTemplated
    {
        /// <summary>
        /// How strongly a faction is present in the system; used to weight contract employers.
        /// </summary>
        public class SystemInfluenceDef
        {
            public string FactionID { get; set; }
            public int Influence { get; set; }
        }

        public DescriptionDef Description { get; set; }
        public FakeVector3 Position { get; set; }
        public TagSet Tags { get; set; }
        public bool FuelingStation { get; set; }
        public int JumpDistance { get; set; }
        public string OwnerID { get; set; }
        public List<string> ContractEmployerIDs { get; set; }
        public List<string> ContractTargetIDs { get; set; }
        /// <summary>
        /// Returns the same list as ContractEmployerIDs, not a copy, so changes made through either
        /// name show in both.
        /// </summary>
        public List<string> ContractEmployerIDList { get { return ContractEmployerIDs; } }
        public int ShopRefreshRate { get; set; }
        public int ShopMaxInventory { get; set; }
        public int ShopMaxSpecials { get; set; }
        public List<SystemInfluenceDef> SystemInfluence { get; set; }
        public int Difficulty { get; set; }
        public List<RequirementDef> TravelRequirements { get; set; }
        public List<Biome.BIOMESKIN> SupportedBiomes { get; set; }
        public TagSet MapRequiredTags { get; set; }
        public TagSet MapExcludedTags { get; set; }
        public string FactionShopOwnerID { get; set; }
        public List<string> SystemShopItems { get; set; }
        public List<string> FactionShopItems { get; set; }
        public List<string> BlackMarketShopItems { get; set; }
        /// <summary>The pilot defs that the system's hiring hall offers.</summary>
        public List<string> AvailablePilots { get; set; }

        public FactionValue OwnerValue
        {
            // Looked up by name on every read; nothing is cached, so changing OwnerID changes the
            // result at once.
            get { return FactionEnumeration.GetFactionByName(OwnerID); }
        }

        /// <summary>
        /// The faction whose quartermaster runs the system's faction store; the owner when unset.
        /// </summary>
        public FactionValue FactionShopOwnerValue
        {
            get { return string.IsNullOrEmpty(FactionShopOwnerID) ? OwnerValue : FactionEnumeration.GetFactionByName(FactionShopOwnerID); }
        }

        public string CoreSystemID
        {
            // Gives an empty string rather than null when no description is set, so callers can
            // compare or key on it without a null check.
            get { return Description != null ? Description.Id : string.Empty; }
        }

        public StarSystemDef()
        {
            // Every collection starts empty, so code reading a def never meets a null list or tag
            // set unless one is later set to null.
            Tags = new TagSet();
            ContractEmployerIDs = new List<string>();
            ContractTargetIDs = new List<string>();
            SystemInfluence = new List<SystemInfluenceDef>();
            TravelRequirements = new List<RequirementDef>();
            SupportedBiomes = new List<Biome.BIOMESKIN>();
            MapRequiredTags = new TagSet();
            MapExcludedTags = new TagSet();
            SystemShopItems = new List<string>();
            FactionShopItems = new List<string>();
            BlackMarketShopItems = new List<string>();
            AvailablePilots = new List<string>();
        }

        /// <summary>
        /// Chains to the default constructor first, so the shop, biome, map tag and pilot
        /// collections it does not take still start empty; a null argument for a collection it does
        /// take is replaced by an empty one.
        /// </summary>
        public StarSystemDef(DescriptionDef description, FakeVector3 position, TagSet tags, bool fuelingStation, int jumpDistance, string ownerID, List<string> contractEmployerIDs, List<string> contractTargetIDs, List<SystemInfluenceDef> systemInfluence, List<RequirementDef> travelRequirements) : this()
        {
            Description = description;
            Position = position;
            Tags = tags ?? new TagSet();
            FuelingStation = fuelingStation;
            JumpDistance = jumpDistance;
            OwnerID = ownerID;
            ContractEmployerIDs = contractEmployerIDs ?? new List<string>();
            ContractTargetIDs = contractTargetIDs ?? new List<string>();
            SystemInfluence = systemInfluence ?? new List<SystemInfluenceDef>();
            TravelRequirements = travelRequirements ?? new List<RequirementDef>();
        }

        public void FromJSON(string json)
        {
            // Fills this instance in place rather than returning a new one.
            JSONSerializationUtility.FromJSON<StarSystemDef>(this, json);
        }

        public string ToJSON()
        {
            return JSONSerializationUtility.ToJSON<StarSystemDef>(this);
        }

        public string GenerateJSONTemplate()
        {
            // Serializes a fresh default instance, so the template shows every field with its
            // empty collection or default value.
            return JSONSerializationUtility.ToJSON<StarSystemDef>(new StarSystemDef());
        }
    }
}
