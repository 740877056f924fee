/*
 * Holds the fixed option lists for multiplayer lobby dropdowns: round limits, phase time limits,
 * and lance sizes capped by C-Bill total. The lance sizes live in one private list. The public
 * property hands out fresh copies, and LanceBattleValues wraps those copies as dropdown options
 * whose value is the LanceSizeDef itself. GetLanceSizeIndexByCBill maps a stored cap back to its
 * position in that list.
 */
using System.Collections.Generic;
using System.Linq;
using BattleTech.UI.TMProWrapper;

namespace BattleTech {
    public class MultiplayerMenuOptions {
        public const int DefaultPhaseTimeLimit = 2;

        /// <summary>
        /// Each OptionData pairs display text with a value; -1 is the value for the entry with no
        /// limit, here and in PhaseTimeLimits.
        /// </summary>
        public static readonly ZENVORIA_Dropdown.OptionData[] RoundLimits = new ZENVORIA_Dropdown.OptionData[] {
            new ZENVORIA_Dropdown.OptionData("None", -1),
            new ZENVORIA_Dropdown.OptionData("5", 5),
            new ZENVORIA_Dropdown.OptionData("10", 10),
            new ZENVORIA_Dropdown.OptionData("20", 20)
        };

        public static readonly ZENVORIA_Dropdown.OptionData[] PhaseTimeLimits = new ZENVORIA_Dropdown.OptionData[] {
            new ZENVORIA_Dropdown.OptionData("30 Seconds", 30),
            new ZENVORIA_Dropdown.OptionData("45 Seconds", 45),
            new ZENVORIA_Dropdown.OptionData("60 Seconds", 60),
            new ZENVORIA_Dropdown.OptionData("90 Seconds", 90),
            new ZENVORIA_Dropdown.OptionData("120 Seconds", 120),
            new ZENVORIA_Dropdown.OptionData("Unlimited", -1)
        };

        /// <summary>
        /// List order is meaningful: GetLanceSizeIndexByCBill returns positions in it and
        /// LanceBattleValues keeps it, so index 0 is Clash. Unlimited uses 999999999 as its cap.
        /// </summary>
        private static readonly List<LanceSizeDef> _defaultDefinitions = new List<LanceSizeDef>() {
            new LanceSizeDef("Clash", "Clash (15M)", 15000000),
            new LanceSizeDef("Battle", "Battle (20M)", 20000000),
            new LanceSizeDef("War", "War (25M)", 25000000),
            new LanceSizeDef("Unlimited", "Unlimited", 999999999)
        };

        /// <summary>
        /// Matches exactly only: 15000000 gives 0, 20000000 gives 1, and an in-between value such
        /// as 18000000 gives -1.
        /// </summary>
        public static int GetLanceSizeIndexByCBill(int cBillAmt) {
            for (int i = 0; i < _defaultDefinitions.Count; i++) {
                if (_defaultDefinitions[i].MaxCBills == cBillAmt) {
                    return i;
                }
            }

            return -1;
        }

        /// <summary>
        /// Builds new LanceSizeDef objects on each read, so callers can change the returned defs
        /// without touching _defaultDefinitions.
        /// </summary>
        public static List<LanceSizeDef> LanceSizeDefDefaultDefinitions {
            get {
                List<LanceSizeDef> newWarLanceSizeDefs = new List<LanceSizeDef>();
                foreach (LanceSizeDef def in _defaultDefinitions) {
                    newWarLanceSizeDefs.Add(new LanceSizeDef(def.Name, def.DisplayName, def.MaxCBills));
                }
                return newWarLanceSizeDefs;
            }
        }

        /// <summary>
        /// Each read builds a fresh array in the list's order, with each def's DisplayName as the
        /// label.
        /// </summary>
        public static ZENVORIA_Dropdown.OptionData[] LanceBattleValues {
            get {
                return LanceSizeDefDefaultDefinitions.Select(def => new ZENVORIA_Dropdown.OptionData(def.DisplayName, def)).ToArray();
            }
        }
    }
}
