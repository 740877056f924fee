/*
 * Abstract Steam variant of BaseLoginStrategy that adds nothing, so subclasses must implement
 * Login.
 */
namespace BattleTech.Save
{
    public abstract class ParadoxSteamLoginStrategy : BaseLoginStrategy
    {
    }
}
