namespace BattleTech.Rendering.UI
{
    /// <summary>
    /// The dots drawn along a planned move; each dot's type picks its colour from the terrain it
    /// crosses.
    /// </summary>
    public class MovementDotMgr
    {
        public enum DotType
        {
            Normal,
            Water,
            Forest,
            Rough,
            Road,
            Special,
            Dangerous
        }
    }
}
