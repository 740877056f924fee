using ZENVORIA;

namespace BattleTech.Rendering
{
    /// <summary>
    /// The scene's one holder of sensor blips: PilotableActorRepresentation parents each unit's
    /// blip objects under this GameObject, so they no longer follow the unit.
    /// </summary>
    public class BlipManager : SceneSingletonBehavior<BlipManager>
    {
    }
}
