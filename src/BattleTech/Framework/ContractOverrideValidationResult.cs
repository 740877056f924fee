/*
 * Collects per-team override validation results and renders them as one text block between dashed
 * separator lines, skipping teams whose lance result list is empty.
 */
using System.Collections.Generic;
using System.Text;

namespace BattleTech.Framework
{
    public class ContractOverrideValidationResult
    {
        public List<TeamOverrideValidationResult> teamResultList = new List<TeamOverrideValidationResult>();

        /// <summary>
        /// Concatenates all the ToString() of all the ValidationResults in this instance
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder("------------------------\n");

            foreach (TeamOverrideValidationResult teamResult in this.teamResultList)
            {
                // Example: with three teams where only one has lance results, the output holds
                // just that team's text plus a blank line.
                if (teamResult.lanceResultList.Count > 0)
                {
                    sb.AppendLine(teamResult.ToString());
                    sb.AppendLine();
                }
            }

            sb.AppendLine("------------------------\n");

            return sb.ToString();
        }
    }
}
