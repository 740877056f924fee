/*
 * Fixed lookup from alias names to tooltip markup strings.
 */
using System.Collections.Generic;
using ZENVORIA.Scripting;

namespace BattleTech
{
    public static class TextTooltipAliases
    {
        private static Dictionary<string, string> values = new Dictionary<string, string>()
        {
            { "CurrentPilotSimple", "[[prefabNameSimple, source, {cur_Pilot}]]" },
            { "CurrentPilot", "[[prefabName, source, {cur_Pilot}]]" }
        };

        public static bool IsDefined(string alias)
        {
            return values.ContainsKey(alias);
        }

        /// <summary>
        /// TryGetTooltip and IsDefined return false for an unknown alias, while GetTooltip throws
        /// KeyNotFoundException; all three throw on a null alias.
        /// </summary>
        public static bool TryGetTooltip(string alias, out string tooltip)
        {
            return values.TryGetValue(alias, out tooltip);
        }

        public static string GetTooltip(string alias)
        {
            return values[alias];
        }     
    }
}
