using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace BattleTech
{
    /// <summary>
    /// Holds the AI's debug logs in memory, one text per file name, until WriteAllToDisk puts them
    /// in the AILogs folder under the persistent data path. Names carry the round, the phase and a
    /// running number, so logs of one key never overwrite each other.
    /// </summary>
    public class AILogCache
    {
        private readonly CombatGameState combat;
        private readonly Dictionary<string, string> logs = new Dictionary<string, string>();
        private int counter;

        public AILogCache(CombatGameState combat)
        {
            this.combat = combat;
        }

        /// <summary>
        /// For example "shoot_r2_p3_0007.txt" for the seventh name made in round 2, phase 3.
        /// </summary>
        public string MakeFilename(string key)
        {
            int round = combat.TurnDirector != null ? combat.TurnDirector.CurrentRound : 0;
            int phase = combat.TurnDirector != null ? combat.TurnDirector.CurrentPhase : 0;
            counter++;
            return string.Format("{0}_r{1}_p{2}_{3:D4}.txt", key, round, phase, counter);
        }

        /// <summary>
        /// Data for a name that already holds some is appended.
        /// </summary>
        public void AddLogData(string filename, string data)
        {
            string existing;
            logs[filename] = logs.TryGetValue(filename, out existing) ? existing + data : data;
        }

        /// <summary>
        /// Writes every held log and then forgets them.
        /// </summary>
        public void WriteAllToDisk()
        {
            string folder = Path.Combine(Application.persistentDataPath, "AILogs");
            Directory.CreateDirectory(folder);
            foreach (KeyValuePair<string, string> log in logs)
            {
                File.WriteAllText(Path.Combine(folder, log.Key), log.Value);
            }
            logs.Clear();
        }
    }
}
