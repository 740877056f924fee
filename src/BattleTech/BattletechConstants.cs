namespace BattleTech
{
    /// <summary>
    /// Names of the tag lists that tag sets draw their tags from (TagSet's source file).
    /// </summary>
    public static class BattletechConstants
    {
        public const string UnitTags = "UnitTags";
        public const string PilotTags = "PilotTags";
        public const string LanceTags = "LanceTags";
        public const string EncounterTags = "EncounterTags";
        public const string SpawnEffectTags = "SpawnEffectTags";
        public const string MoodTags = "MoodTags";
        public const string EventTags = "EventTags";
        public const string SwatchTags = "SwatchTags";
        public const string FlashpointTags = "FlashpointTags";
    }
}
