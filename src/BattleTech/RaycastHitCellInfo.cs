/*
 * Declares an empty class with no fields or behaviour.
 */
namespace BattleTech
{
    public class RaycastHitCellInfo
    {
    }
}
