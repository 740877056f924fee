/*
 * Kinds of requirement list; because INVALID_UNSET is -1, Event is 0 and is the default value.
 */
namespace BattleTech.Data
{
    public enum RequirementListType
    {
        INVALID_UNSET = -1,
        Event,
        Contract
    }
}
