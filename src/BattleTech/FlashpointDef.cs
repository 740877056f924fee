/*
 * Holds one flashpoint's definition: plain public fields filled from JSON, plus two properties
 * computed from those fields each time they are read.
 */
using BattleTech.Data;
using ZENVORIA.Collections;
using ZENVORIA.Util;
using System;

namespace BattleTech
{
    public class FlashpointDef : IJsonTemplated
    {
        public enum EngagementLength
        {
            SHORT = 0,
            MEDIUM = 1,
            LONG = 2,
            CAMPAIGN = 3
        }

        public BaseDescriptionDef Description;

        public int Weight = 1;

        public string InternalName;

        public SimGameEventDef.EventPublishState PublishState;

        public int Difficulty;

        public RequirementDef[] Requirements;

        public RequirementDef LocationRequirements;

        public string FlashpointDescriberCastDefId = "castDef_DariusDefault";

        public TagSet Tags = new TagSet(BattletechConstants.FlashpointTags);

        public string[] PotentialEmployers;

        public string TargetFaction;
        public FactionValue TargetFactionValue
        {
            get
            {
                // Looks the faction up by name on every read and caches nothing, so a change to
                // TargetFaction shows up on the next access.
                return FactionEnumeration.GetFactionByName(TargetFaction);
            }
        }

        public bool AllowRefitTime;

        public FlashpointDef.EngagementLength FlashpointLength;

        public bool Repeatable;

        public string MilestoneSetID;
        
        public bool UseAvailableTimeoutOverride;

        public int AvailableTimeout;
        
        public bool UseInProgressTimeoutOverride;

        public int InProgressTimeout;

        public string RewardCollectionID;

        public DropTonnageTypes UnitDropTonnageHint;

        public DropTonnageTypes LanceDropTonnageHint;
        
        public string FlashpointShortDescription;

        private const string HEAVY_METAL_CAMPAIGN_ID = "fp_HM";

        public bool isHeavyMetalCampaign
        {
            get {
                // Prefix match, so any description id beginning with these characters counts as
                // part of the campaign. Description and its Id must be non-null before this is
                // read.
                return this.Description.Id.StartsWith(HEAVY_METAL_CAMPAIGN_ID);            
            }
        }

        public void FromJSON(string json)
        {
            JSONSerializationUtility.FromJSON<FlashpointDef>(this, json);
        }

        public string GenerateJSONTemplate()
        {
            // Serializes a freshly constructed instance, so the template carries the field
            // defaults, such as Weight 1 and the default describer cast id, not this instance's
            // values.
            return new FlashpointDef().ToJSON();
        }

        public string ToJSON()
        {
            return JSONSerializationUtility.ToJSON<FlashpointDef>(this);
        }
    }
}
