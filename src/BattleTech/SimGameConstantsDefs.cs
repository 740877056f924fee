namespace BattleTech
{
    /// <summary>
    /// Star travel tuning, read from the sim game constants JSON.
    /// </summary>
    public class TravelConstantsDef
    {
        /// <summary>Farthest one jump may reach, in map units.</summary>
        public int MaxJumpDistance = 30;

        /// <summary>Days spent at a jump point recharging the drive (shorter at fuelling stations).</summary>
        public int FuelStationFuelTime = 3;

        public int DefaultFuelTime = 5;

        /// <summary>Days from the system's planet to its jump point.</summary>
        public int InSystemTravelTime = 2;

        /// <summary>C-Bills charged per jump.</summary>
        public int JumpCost = 20000;
    }

    /// <summary>
    /// Speed of the campaign clock.
    /// </summary>
    public class TimeConstantsDef
    {
        /// <summary>Real seconds per in-game day while time runs.</summary>
        public float DayElapseTimeNormal = 1.25f;

        /// <summary>Date of day 0 of a campaign.</summary>
        public string CampaignStartDate = "3025-03-14";
    }

    /// <summary>
    /// Shop tuning.
    /// </summary>
    public class ShopConstantsDef
    {
        public int RefreshRate = 30;
        public int MaxInventory = 20;
    }

    /// <summary>
    /// Pilot generation, injuries and experience.
    /// </summary>
    public class PilotConstantsDef
    {
        public string PilotPortraits;
        public string PilotVoices;
        public string FemaleNameList;
        public string MaleNameList;
        public string SurnameNameList;
        public string CallsignNameList;
        public int FemaleGenerationWeight = 1;
        public int MaleGenerationWeight = 1;
        public int NonBinaryGenerationWeight;
        public int MinimumPilotAge = 18;
        public int StartingAgeRange = 20;
        public float AgeEndingModifier;
        public float LethalDeathChance = 0.5f;
        public float IncapacitatedDeathChance = 0.1f;
        public float GutsDeathReduction = 0.01f;
        public float BaseXPGainPerMission = 500f;
        public float AdvancedPilotBaseChance;
        public float AdvancedPilotDifficultyStep;
        public int DifficultySkillFudge;
        public int SkillFloor = 1;
        public int SkillCap = 10;

        /// <summary>Days an injury keeps a pilot in the med bay, per point of injury.</summary>
        public int InjuryHealTime = 10;

        /// <summary>XP each skill level costs, indexed by level.</summary>
        public int[] SkillLevelCosts = new int[] { 0, 100, 400, 900, 1600, 2500, 3600, 4900, 6400, 8100, 10000 };
    }
}
