/*
 * Counters for slots added and slots found invalid, which Clear resets together to zero.
 */
namespace BattleTech.Save.SaveGameStructure
{
    public struct SaveStrucureStats
    {
        public int SlotsAdded;
        public int InvalidSlots;

        public void Clear()
        {
            this.SlotsAdded = 0;
            this.InvalidSlots = 0;
        }
    }
}
