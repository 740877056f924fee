namespace BattleTech
{
    /// <summary>
    /// A requirement checked against the campaign: a RequirementDef whose scope picks the tags and
    /// stats it is tested on (see SimGameState.MeetsRequirements).
    /// </summary>
    public class SimGameRequirement
    {
        public RequirementDef Def { get; private set; }

        public SimGameRequirement(RequirementDef def)
        {
            Def = def;
        }

        public static implicit operator SimGameRequirement(RequirementDef def)
        {
            return def == null ? null : new SimGameRequirement(def);
        }
    }
}
