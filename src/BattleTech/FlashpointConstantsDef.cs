/*
 * Groups flashpoint settings as plain public fields with no behavior, and unset fields read as
 * zero or null. No code here links a Min field to its Max partner, so their ordering depends
 * entirely on whatever assigns them.
 */
namespace BattleTech
{
    public class FlashpointConstantsDef
    {
        public int MaxActiveFlashpoints;

        public int DefaultAvailableFlashpointTimeout;

        public int DefaultInProgressFlashpointTimeout;

        public string InitialFlashpointTag;

        public int InitialFlashpointMinCooldown;

        public int InitialFlashpointMaxCooldown;

        public int FlashpointMinCooldown;

        public int FlashpointMaxCooldown;

        public int MaxGenFlashpointsPerDay;

        public string SystemUseFlashpointsTag;

        public string ShortEngagementLengthString;

        public string MediumEngagementLengthString;

        public string LongEngagementLengthString;

        public string CampaignEngagementLengthString;

        public string AbleToRefitString;

        public string CannotRefitString;

        public int LessThanThisWeightIsLightUnit;

        public int GreaterThanThisWeightIsHeavyUnit;

        public int LessThanThisTotalWeightIsLightLance;

        public int GreaterThanThisTotalWeightIsHeavyLance;
    }
}
