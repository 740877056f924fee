namespace BattleTech
{
    /// <summary>
    /// Levels rise in declaration order, so comparing the numbers compares the levels.
    /// </summary>
    public static class VisibilityLevelExtensions
    {
        public static bool IsGreaterThan(this VisibilityLevel level, VisibilityLevel other)
        {
            return level > other;
        }
    }
}
