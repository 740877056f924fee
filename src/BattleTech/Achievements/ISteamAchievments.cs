using System.Collections.Generic;

namespace BattleTech.Achievements
{
    /// <summary>
    /// Achievement backend of the store client. It keeps the unlocked achievements of this run;
    /// with no store client running nothing is sent anywhere.
    /// </summary>
    public class ISteamAchievments : IAchievmentBackEnd
    {
        private Dictionary<AchievementID, Achievement> achievements;
        private readonly HashSet<AchievementID> unlocked = new HashSet<AchievementID>();

        public IEnumerable<AchievementID> Unlocked { get { return unlocked; } }

        public void InitializeBackend(Dictionary<AchievementID, Achievement> achievements)
        {
            this.achievements = achievements;
        }

        public void UpdateAchievement(Achievement achievement)
        {
            if (achievement != null && achievement.Achieved)
            {
                unlocked.Add(achievement.ID);
            }
        }
    }
}
