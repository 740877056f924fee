/*
 * Achievement back-end contract: it is initialized with a dictionary of achievements keyed by
 * AchievementID, then updated with single achievements.
 */
using System.Collections.Generic;

namespace BattleTech.Achievements {
    public interface IAchievmentBackEnd {
        void InitializeBackend(Dictionary<AchievementID, Achievement> achievements);

        void UpdateAchievement(Achievement achievement);
    }
}
