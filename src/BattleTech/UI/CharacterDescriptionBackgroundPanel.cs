/*
 * Shows a background's logo and a description made of its translated details plus a line listing
 * its stat bonuses. GetStatsBonusText turns the background's stat results into a comma-separated
 * list, where each entry carries a token referring to a stat description. SetData raises a flag so
 * that the next LateUpdate forces a canvas rebuild for the new text.
 */
using System.Text;
using BattleTech.Data;
using BattleTech.StringInterpolation;
using BattleTech.UI.TMProWrapper;
using Localize;
using UnityEngine;
using UnityEngine.UI;

namespace BattleTech.UI
{
    public class CharacterDescriptionBackgroundPanel : MonoBehaviour
    {
        public Image logoImage;
        public LocalizableText descriptionText;

        /// <summary>
        /// Stat count at which values are shown relative to the lowest one.
        /// </summary>
        private const int numStats = 4;
        /// <summary>
        /// Set by SetData and cleared by LateUpdate.
        /// </summary>
        private bool updated;
        
        public void SetData(BackgroundDef backgroundDef, DataManager dataManager)
        {
            logoImage.sprite = backgroundDef.GetLogoSprite(dataManager);

            StringBuilder builder = new StringBuilder();
            builder.AppendLine(Strings.T(backgroundDef.Description.Details));
            builder.AppendLine(GetStatsBonusText(backgroundDef));

            descriptionText.SetText(builder.ToString());
            updated = true;
        }

        void OnEnable()
        {
            // Canvases are rebuilt when the panel is enabled, as well as after new data arrives.
            Canvas.ForceUpdateCanvases();
        }

        void LateUpdate()
        {
            // The rebuild happens once, in the frame after SetData, and then the flag clears.
            if (updated)
            {
                Canvas.ForceUpdateCanvases();
                updated = false;
            }
        }

        private string GetStatsBonusText(BackgroundDef bgDef)
        {
            StringBuilder builder = new StringBuilder();

            // Starting minimum; it is lowered only when exactly four stats exist.
            int min = 0xFFFF;
            int numPositive = bgDef.Results.Stats.Length;

            foreach (SimGameStat stat in bgDef.Results.Stats)
            {
                int value;
                // A value that fails to parse counts as 0 here and is not logged.
                int.TryParse(stat.value, out value);

                if (value < min && numPositive == numStats)
                {
                    min = value;
                }
            }

            bool first = true;
            foreach (SimGameStat stat in bgDef.Results.Stats)
            {
                int value;
                // A value that fails to parse ends the list at that point, keeping the entries
                // before it.
                if (!int.TryParse(stat.value, out value))
                {
                    Debug.LogError("Error parsing stat value string " + stat.value);
                    break;
                }
                // Example: four stats 3, 2, 2 and 1 give a minimum of 1, so they are shown as 2, 1
                // and 1, and the last one, now 0, is left out.
                if (numPositive == numStats)
                    value -= min;

                // Zero entries are skipped and do not affect where commas go.
                if (value != 0)
                {
                    if (!first)
                        builder.Append(", ");
                    else
                        first = false;

                    // Stats flagged as set get no sign prefix; added stats with a positive value
                    // get "+".
                    if (!stat.set)
                    {
                        if (value > 0)
                            builder.Append("+");
                        else if (value < 0)
                            builder.Append("-");
                    }
                    builder.Append(value);
                    builder.Append(" ");
                    // Appends a double-bracketed token naming the BaseDescriptionDef
                    // "StatMechWarrior" plus the stat name, followed by the translated stat name.
                    // Example: a stat named Gunnery with value 2 yields "+2
                    // [[DM.BaseDescriptionDefs[StatMechWarriorGunnery],...]]".
                    builder.Append("[[DM.BaseDescriptionDefs[StatMechWarrior");
                    builder.Append(stat.name);
                    builder.Append("],");
                    builder.Append(Strings.T(stat.name));
                    builder.Append("]]");
                }
            }
            // Returns an empty string when every entry was zero or the first entry failed to
            // parse.
            if (builder.Length > 0)
            {
                StringBuilder resultBuilder = new StringBuilder();
                resultBuilder.Append(builder.ToString());
                return resultBuilder.ToString();
            }
            else
            {
                return "";
            }
        }

        private void OnDestroy()
        {
            // Clears the sprite reference when the panel is destroyed.
            logoImage.sprite = null;
        }
    }
}
