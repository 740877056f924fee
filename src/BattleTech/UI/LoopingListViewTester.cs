/*
 * Fills a ServerListView with random fake network games and measures how long that takes. Awake
 * builds the channel pool from country region codes, and it must run before GenerateGame.
 * GenerateGame draws the channel, lance size, map and phase limit by shuffling with fresh Guids,
 * and the rest of the fields from the Random it is passed. AddRow adds one game. RunTest builds
 * 5000 games, then times their generation and the list's AddRange separately and prints both.
 */
namespace BattleTech.UI
{
    using BattleTech.Network.Services;
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Linq;
    using UnityEngine;

    public class LoopingListViewTester : MonoBehaviour
    {
        [SerializeField]
        private ServerListView _listView;
        [SerializeField]
        private BattleTech.UI.TMProWrapper.LocalizableText _debugText;

        private string[] playableLevels = new string[] { "Sample Map 1", "Sample Map 2" };
        private List<uint> channels;

        private void Awake()
        {
            // Each non-empty RegionCode must parse as an unsigned integer, or uint.Parse throws
            // and Awake fails.
            this.channels = (from c in BattleTech.Common.Utility.CountryInfo.GetCountryInfo()
                where !string.IsNullOrEmpty(c.RegionCode)
                select uint.Parse(c.RegionCode)).ToList<uint>();
        }

        public BattleTech.Network.EnhancedNetworkGameInfo GenerateGame(DateTime now, System.Random seed, int i)
        {
            // Ordering by a new Guid per element shuffles the sequence, and the first element is a
            // uniform random pick. First throws when channels is empty.
            uint channel = this.channels.OrderBy<uint, Guid>(g => Guid.NewGuid()).First<uint>();
            LanceSizeDef def = MultiplayerMenuOptions.LanceSizeDefDefaultDefinitions.OrderBy<LanceSizeDef, Guid>(g => Guid.NewGuid()).FirstOrDefault<LanceSizeDef>();
            string item = this.playableLevels.OrderBy<string, Guid>(g => Guid.NewGuid()).First<string>();
            // Next's upper bound is exclusive. The ids run 0 to 9999, and CreationTime lies 1–5
            // hours, 1–59 minutes and 1–59 seconds before now (for example 3, 20 and 5 give now
            // minus 3:20:05). Each boolean is a coin flip on 0 or 1, and PlayerCount is 1 or 2 out
            // of 2.
            return new BattleTech.Network.EnhancedNetworkGameInfo { 
                Name = string.Format("RGame #{0}, C#{1}", i, channel), 
                Channels = new List<uint> { channel, 0 }, 
                HostPlayerId = "FK#" + seed.Next(0, 0x2710), 
                HostPlayerName = "CMDR" + seed.Next(0, 0x2710), 
                MapName = item, 
                LanceBudget = def.DisplayName, 
                LanceBudgetDef = def, 
                CreationTime = now.AddHours(seed.Next(1, 6) * -1).AddMinutes(seed.Next(1, 60) * -1).AddSeconds(seed.Next(1, 60) * -1), 
                LobbyId = new BattleTech.Common.Events.Types.BTLobbyID(), 
                IsOnline = true, 
                PhaseTimeLimit = (short) (from ptl in MultiplayerMenuOptions.PhaseTimeLimits select (int) ptl.data).OrderBy<int, Guid>(g => Guid.NewGuid()).First<int>(), 
                StockMechsOnly = seed.Next(0, 2) > 0, 
                RequiresFullLance = seed.Next(0, 2) > 0, 
                PasswordLocked = seed.Next(0, 2) > 0, 
                MaxPlayerCount = 2, 
                PlayerCount = (byte) seed.Next(1, 3) 
            };
        }

        public void AddRow()
        {
            // A new clock-seeded Random is made per call, and its first draw becomes the number
            // shown in the game's name.
            System.Random random = new System.Random();
            this._listView.Add(this.GenerateGame(DateTime.UtcNow, random, random.Next()));
        }

        public void RunTest()
        {
            float generationMs = 0f;
            float renderMs = 0f;
            Stopwatch stopwatch = Stopwatch.StartNew();
            System.Random seed = new System.Random();
            // Game indices 0 to 4999 become the numbers in the generated names.
            int gameCount = 5000;
            List<BattleTech.Network.EnhancedNetworkGameInfo> source = new List<BattleTech.Network.EnhancedNetworkGameInfo>();
            DateTime now = DateTime.UtcNow;
            for (int i = 0; i < gameCount; i++)
            {
                source.Add(this.GenerateGame(now, seed, i));
            }
            stopwatch.Stop();
            // ElapsedMilliseconds is a whole-millisecond long, stored here as a float.
            generationMs = stopwatch.ElapsedMilliseconds;
            // The list is cleared before the second stopwatch starts, so the render time covers
            // only AddRange of the new 5000 rows.
            this._listView.Clear();
            stopwatch = Stopwatch.StartNew();
            this._listView.AddRange(source);
            stopwatch.Stop();
            renderMs = stopwatch.ElapsedMilliseconds;
            // {0} and {1} are filled from generationMs and renderMs, in milliseconds.
            this._debugText.SetText("Random Data Generation: {0}ms" + Environment.NewLine + "List Render Time: {1}ms", new object[] { generationMs, renderMs });
        }
    }
}
