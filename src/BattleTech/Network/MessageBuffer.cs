/*
 * Declares an empty class with no state beyond a parameterless constructor.
 */
using BattleTech;

namespace BattleTech.Network
{
    public class MessageBuffer
    {
        public MessageBuffer()
        {
        }
    }
}
