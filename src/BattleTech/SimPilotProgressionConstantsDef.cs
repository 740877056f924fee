/*
 * Holds pilot progression strings as public fields with no logic: jagged arrays for four skills
 * and expertise names, a skill order, a generalist name and one default tooltip per skill.
 */
namespace BattleTech
{
    public class SimPilotProgressionConstantsDef
    {
        public string[][] PilotingSkills;

        public string[][] GunnerySkills;

        public string[][] TacticsSkills;

        public string[][] GutsSkills;

        public string[] SkillOrder;
        public string GeneralistName;
        public string[][] ExpertiseNames;

        public string PilotingDefaultTooltip;
        public string GunneryDefaultTooltip;
        public string TacticsDefaultTooltip;
        public string GutsDefaultTooltip;
    }
}
