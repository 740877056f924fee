namespace BattleTech.Save.SaveGameStructure
{
    /// <summary>
    /// The load screens import this class's statics; they use none of them, so it holds none.
    /// </summary>
    public static class SaveGameSerializer
    {
    }
}
