using System.Collections.Generic;
using Steamworks;

namespace BattleTech.Achievements
{
    /// <summary>
    /// Achievement backend of the store client: an updated achievement is reported to the store's user stats (its
    /// counter, then the achievement once it is achieved) and stored. With no store client running nothing is sent.
    /// </summary>
    public class ISteamAchievments : IAchievmentBackEnd
    {
        private Dictionary<AchievementID, Achievement> achievements;

        public void InitializeBackend(Dictionary<AchievementID, Achievement> achievements)
        {
            this.achievements = achievements;
        }

        public void UpdateAchievement(Achievement achievement)
        {
            if (achievement == null || !SteamManager.Initialized)
            {
                return;
            }
            if (achievement.Stat != StatID.none)
            {
                SteamUserStats.SetStat(achievement.Stat.ToString(), achievement.Progress);
            }
            if (achievement.Achieved)
            {
                SteamUserStats.SetAchievement(achievement.ID.ToString());
            }
            SteamUserStats.StoreStats();
        }
    }
}
