namespace BattleTech.UI
{
    /// <summary>
    /// Front-end menu of the multiplayer skirmish screens. Src names only the type (a static
    /// import in the lobby header); no member of it is called.
    /// </summary>
    public class MultiplayerSkirmishMenu : UIModule
    {
    }
}
