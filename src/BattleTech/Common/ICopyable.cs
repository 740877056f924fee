/*
 * Contract whose Copy method returns a value of the type parameter ObjectType.
 */
namespace BattleTech.Common
{
    public interface ICopyable<ObjectType>
    {
        ObjectType Copy();
    }
}
