/*
 * Callback that takes an error message string and returns nothing.
 */
namespace BattleTech.Data
{
    public delegate void LoadFailed(string error);
}
