/*
 * Enumerates the kinds of tag set; UNDEFINED is set to 0 explicitly so an unset field reads as
 * undefined.
 */
namespace BattleTech.Data {
    public enum TagSetType {
        UNDEFINED = 0,
        Map,
        Encounter,
        Contract,
        LanceDef,
        UnitDef,
        PilotDef,
        RequirementDefRequirement,
        RequirementDefExclusion,
        BiomeRequiredMood,
        Mood,
        EventDefRequired,
        EventDefExcluded,
        EventDefOptionRequired,
        EventDefOptionExcluded,
        EventDefAdded,
        EventDefRemoved,
        /// <summary>
        /// Last member, at 17; add new kinds after it so that earlier numbers keep their values.
        /// </summary>
        UnitDef_RequiredToSpawnCompany
    }
}
