/*
 * Serves random gameplay tips, grouped by category, from text files in the streaming assets
 * GameTips folder. GameTipManager is a lazily created single instance that maps each category to a
 * file name. It builds a GameTipList for a category only the first time that category is
 * requested. Each GameTipList reads its file once, keeps one tip per non-blank line, and picks
 * tips at random while avoiding the few it returned most recently. A category that yields no tips
 * falls back to the General category.
 */
using System;
using System.Collections.Generic;
using System.IO;

using fastJSON;
using UnityEngine;
using Random = System.Random;

namespace BattleTech
{
    public class GameTipList
    {
        [JsonSerialized]
        public List<string> tips;

        /// <summary>
        /// Indices of recently returned tips, oldest first; PickTip caps the count at
        /// historyLength.
        /// </summary>
        private List<int> usedIndices;
        private int historyLength;
        private Random randomGenerator;
        private String filename;
        
        /// <summary>
        /// The file is read only here, at construction. If it is missing, tips stays null and
        /// HasTips reports false for the life of the object.
        /// </summary>
        public GameTipList(String filename, int historyLength)
        {
            this.filename = filename;

            String filepath = Path.Combine(Path.Combine(UnityEngine.Application.streamingAssetsPath, "GameTips"), filename);

            this.usedIndices = new List<int>();
            this.historyLength = historyLength;

            this.randomGenerator = new Random();

            if (File.Exists(filepath))
            {
                // Splitting on '\n' and then trimming also removes a trailing '\r' from Windows
                // line endings, so blank and whitespace-only lines are dropped.
                String[] newLineSeparatedTips = File.ReadAllText(filepath).Split('\n');
                this.tips = new List<string>();

                for (int i = 0; i < newLineSeparatedTips.Length; i++)
                {
                    String trimmedTip = newLineSeparatedTips[i].Trim();

                    if (trimmedTip.Length > 0)
                    {
                        this.tips.Add(trimmedTip);
                    }
                }
            }
        }

        public String PickTip()
        {
            if (this.tips == null || this.tips.Count == 0)
            {
                return "NO TIPS IN " + this.filename;
            }

            // The random start makes the pick random; the loop below walks forward from it,
            // wrapping around, to the first index not in the history. Example: 5 tips, history
            // {3,4}, start 3: indices 3 and 4 are skipped, 0 is taken, and the history becomes
            // {3,4,0}.
            int initialIndex = randomGenerator.Next(this.tips.Count);

            if (this.usedIndices.Count < this.tips.Count)
            {
                for (int i = 0; i < this.tips.Count; i++)
                {
                    int candidateIndex = (initialIndex + i) % this.tips.Count;
                    if (!this.usedIndices.Contains(candidateIndex))
                    {
                        this.usedIndices.Add(candidateIndex);

                        // Dropping the oldest entries makes those tips eligible again, so with a
                        // history length of 3 only the last three picks are excluded.
                        while (this.usedIndices.Count > this.historyLength)
                        {
                            this.usedIndices.RemoveAt(0);
                        }

                        return this.tips[candidateIndex];
                    }
                }
            }

            // Reached only when every index is already in the history, which needs no more tips
            // than the history length. The random start is then returned and the history is left
            // unchanged.
            return this.tips[initialIndex];
        }

        public Boolean HasTips()
        {
            if (this.tips == null || this.tips.Count == 0)
            {
                return false;
            }

            return true;
        }
    }

    public class GameTipManager
    {
        public enum GameTipType
        {
            None,
            Combat,
            Sim,
            Lore,
            General,
            Any
        }

        /// <summary>
        /// Filled lazily by GetGameTip. A list is cached even when its file gave no tips, so that
        /// file is not read again.
        /// </summary>
        private Dictionary<GameTipType, GameTipList> tipListsByType;
        private Dictionary<GameTipType, String> filenamesByType;

        private const int HISTORY_LENGTH = 3;

        private static GameTipManager _singleton;

        private GameTipManager()
        {
            this.tipListsByType = new Dictionary<GameTipType, GameTipList>();

            this.filenamesByType = new Dictionary<GameTipType, string>();
            this.filenamesByType[GameTipType.Combat] = "combat.txt";
            this.filenamesByType[GameTipType.Lore] = "lore.txt";
            this.filenamesByType[GameTipType.Sim] = "sim.txt";
            this.filenamesByType[GameTipType.General] = "general.txt";
        }

        /// <summary>
        /// Creates the instance on the first call and returns that same instance afterwards.
        /// </summary>
        public static GameTipManager GetSingleton()
        {
            if (_singleton == null)
            {
                _singleton = new GameTipManager();
            }

            return _singleton;
        }

        private GameTipType GetRandomTipType()
        {
            List<GameTipType> candidateValues = new List<GameTipType>();

            foreach (GameTipType val in Enum.GetValues(typeof(GameTipType)))
            {
                if (val != GameTipType.Any && val != GameTipType.None)
                {
                    candidateValues.Add(val);
                }
            }

            // The integer overload of UnityEngine.Random.Range excludes the upper bound, so each
            // of the four real categories (all but None and Any) is equally likely.
            int index = UnityEngine.Random.Range(0, candidateValues.Count);

            return candidateValues[index];
        }

        public String GetGameTip(GameTipType tipType)
        {
            // if Any, pick a random tip type
            if (tipType == GameTipType.Any)
            {
                tipType = this.GetRandomTipType();
            }

            if (!this.tipListsByType.ContainsKey(tipType))
            {
                this.tipListsByType[tipType] = new GameTipList(this.filenamesByType[tipType], HISTORY_LENGTH);
            }

            // General is excluded from the fallback so the recursion ends. An empty General list
            // yields PickTip's "NO TIPS IN" message.
            if (tipType != GameTipType.General && !this.tipListsByType[tipType].HasTips())
            {
                return this.GetGameTip(GameTipType.General);
            }

            return this.tipListsByType[tipType].PickTip();
        }
    }
}
