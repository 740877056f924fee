/*
 * Serializable record pairing a road bit name with an enabled flag.
 */
namespace BattleTech
{
    [System.Serializable]
    public class ExtraRoadBit
    {
        public string roadBitName;
        public bool enabled;
    }
}
