using System.Collections.Generic;

namespace BattleTech
{
    /// <summary>
    /// Game-wide registry of the AI teams thinking on this machine during a combat; emptied when the combat ends.
    /// </summary>
    public class AIManager
    {
        public GameInstance Game { get; private set; }

        public List<AITeam> ThinkingTeams { get; private set; }

        public AIManager(GameInstance game)
        {
            Game = game;
            ThinkingTeams = new List<AITeam>();
        }

        public void Register(AITeam team)
        {
            if (!ThinkingTeams.Contains(team))
            {
                ThinkingTeams.Add(team);
            }
        }

        public void Reset()
        {
            ThinkingTeams.Clear();
        }
    }
}
