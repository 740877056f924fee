/*
 * Height before and after snapping. HeightDifference is new minus original, so 5 to 7 gives 2.
 */
namespace BattleTech
{
    public class SnapHeightData
    {
        public float originalHeight;
        public float newHeight;

        public float HeightDifference
        {
            get { return newHeight - originalHeight; }
        }
    }
}
