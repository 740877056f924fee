using ZENVORIA;

namespace BattleTech.UI
{
    /// <summary>
    /// The combat scene's holder of the in-world UX prefab names, set on its scene object.
    /// </summary>
    public class CombatUXCreator : SceneSingletonBehavior<CombatUXCreator>
    {
        public string ObjectiveBeaconName;
        public string ObjectiveBeaconSecondaryName;
        public string MiniObjectiveBeaconName;
    }
}
