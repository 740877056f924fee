/*
 * Weather kinds numbered NotSet 0, Clear 1, Fog 2, Rain 3 and Snow 4.
 */
namespace BattleTech
{
    public enum Weather
    {
        NotSet,
        Clear,
        Fog = 2,
        Rain,
        Snow
    }
}
