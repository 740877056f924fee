namespace BattleTech.Achievements
{
    /// <summary>
    /// One achievement. Counter-driven achievements (with a StatID) unlock when their count reaches
    /// Target; the others unlock on their first update (Target 1).
    /// </summary>
    public class Achievement
    {
        public AchievementID ID { get; private set; }
        public StatID Stat { get; private set; }
        public string Name { get; private set; }
        public string Description { get; private set; }
        public int Target { get; private set; }
        public int Progress { get; set; }
        public bool Achieved { get; set; }

        public Achievement(AchievementID id, string name, string description, int target) : this(id, StatID.none, name, description, target)
        {
        }

        public Achievement(AchievementID id, StatID stat, string name, string description, int target)
        {
            ID = id;
            Stat = stat;
            Name = name;
            Description = description;
            Target = target;
        }

        /// <summary>
        /// Counts one step toward the target. Returns true when this step unlocked it.
        /// </summary>
        public bool Increment()
        {
            if (Achieved)
            {
                return false;
            }
            Progress++;
            if (Progress >= Target)
            {
                Achieved = true;
                return true;
            }
            return false;
        }
    }
}
