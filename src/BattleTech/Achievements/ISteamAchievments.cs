using System.Collections.Generic;
using Steamworks;

namespace BattleTech.Achievements
{
    /// <summary>
    /// Achievement backend of the store client: at start each achievement's progress and state are read from the store's
    /// user stats; an updated achievement is reported to them (its counter, then the achievement once it is achieved) and
    /// stored. With no store client running nothing is read or sent.
    /// </summary>
    public class ISteamAchievments : IAchievmentBackEnd
    {
        private Dictionary<AchievementID, Achievement> achievements;

        /// <summary>
        /// Each achievement takes its progress and state from the store's user stats, as the last StoreStats kept them.
        /// </summary>
        public void InitializeBackend(Dictionary<AchievementID, Achievement> achievements)
        {
            this.achievements = achievements;
            if (!SteamManager.Initialized || !SteamUserStats.RequestCurrentStats())
            {
                return;
            }
            foreach (Achievement achievement in achievements.Values)
            {
                int progress;
                bool achieved;
                if (achievement.Stat != StatID.none && SteamUserStats.GetStat(achievement.Stat.ToString(), out progress))
                {
                    achievement.Progress = progress;
                }
                if (SteamUserStats.GetAchievement(achievement.ID.ToString(), out achieved))
                {
                    achievement.Achieved = achieved;
                }
            }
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
