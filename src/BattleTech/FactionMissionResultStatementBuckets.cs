/*
 * Picks the next employer statement for a faction from its FactionDef, cycling through each list
 * in order and keeping a separate position for each faction and statement kind.
 */
using System.Collections.Generic;

namespace BattleTech
{
    /// <summary>
    /// Employer lines shown after a contract. Each faction's statements are dealt in turn so the
    /// same line does not repeat until all were used.
    /// </summary>
    public class FactionMissionResultStatementBuckets
    {
        private readonly Dictionary<string, int> nextIndex = new Dictionary<string, int>();

        /// <summary>
        /// Returns an empty string without moving any position when the faction, its def or the
        /// list is missing or empty.
        /// </summary>
        private string Next(FactionValue faction, string kind, string[] statements)
        {
            if (faction == null || statements == null || statements.Length == 0)
            {
                return string.Empty;
            }
            string key = faction.Name + "." + kind;
            int index;
            // A key seen for the first time leaves index at 0, so each list starts at its first
            // statement; with three statements, successive calls return indices 0, 1, 2, 0.
            nextIndex.TryGetValue(key, out index);
            nextIndex[key] = index + 1;
            return statements[index % statements.Length];
        }

        /// <summary>
        /// Returns null when there is no game, no simulation or no faction, which Next then treats
        /// as having no statements.
        /// </summary>
        private static FactionDef Def(FactionValue faction)
        {
            SimGameState sim = UnityGameInstance.BattleTechGame != null ? UnityGameInstance.BattleTechGame.Simulation : null;
            return sim != null && faction != null ? sim.GetFactionDef(faction.Name) : null;
        }

        public string GetMissionSuccessStatement(FactionValue faction)
        {
            FactionDef def = Def(faction);
            return Next(faction, "success", def != null ? def.MissionSuccessStatements : null);
        }

        public string GetGoodFaithStatement(FactionValue faction)
        {
            FactionDef def = Def(faction);
            return Next(faction, "goodfaith", def != null ? def.GoodFaithFailureStatements : null);
        }

        public string GetBadFaithStatement(FactionValue faction)
        {
            FactionDef def = Def(faction);
            return Next(faction, "badfaith", def != null ? def.BadFaithFailureStatements : null);
        }
    }
}
