namespace BattleTech
{
    public partial class SimGameState
    {
        /// <summary>
        /// Counts stored items filed under a kind given by name rather than by def type, e.g.
        /// "MECHPART" for mech parts or "MechDef" for stored mechs.
        /// </summary>
        public int GetItemCount(string id, string kind, ItemCountType countType)
        {
            string stat = ItemStatName(id, kind, false);
            int count = 0;
            if (countType != ItemCountType.DAMAGED_ONLY && CompanyStats.ContainsStatistic(stat))
            {
                count += CompanyStats.GetValue<int>(stat);
            }
            if (countType != ItemCountType.UNDAMAGED_ONLY && CompanyStats.ContainsStatistic(stat + DAMAGED_SUFFIX))
            {
                count += CompanyStats.GetValue<int>(stat + DAMAGED_SUFFIX);
            }
            return count;
        }
    }
}
