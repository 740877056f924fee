/*
 * Shows a stat tooltip: a title chosen from the stat type, a rating, name and value rows up to the
 * number held in the inspector list Stats, and a description that may arrive later. SetData hides
 * every row, sets the title and rating, then SetStats fills rows in order from the data list while
 * counting them. When the description is not yet set, a coroutine polls each frame, fills it in
 * and calls ForceRebuild so the layout picks up the new text.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using BattleTech.UI.TMProWrapper;

namespace BattleTech.UI.Tooltips
{
    public class TooltipPrefab_Stats : TooltipPrefab
    {
        // Stat Properties
        [SerializeField] private LocalizableText Title;
        [SerializeField] private LocalizableText StatRating;
        [SerializeField] private LocalizableText Details;

        // List of our stat options.
        [SerializeField] private List<StatComponent> Stats = new List<StatComponent>();

        [SerializeField] private RectTransform statRect, bodyTextRect;

        /// <summary>
        /// ActiveStats, Rows and customHeightMod are reset by each SetData call and advanced by
        /// SetStats.
        /// </summary>
        private int ActiveStats = 0;
        private int Rows = 1;

        private int customHeightMod = 80;

        /// <summary>
        /// One tooltip row: its GameObject toggles visibility, and its two text fields hold the
        /// stat name and value.
        /// </summary>
        [System.Serializable]
        private class StatComponent
        {
            [SerializeField] private GameObject StatObj;
            [SerializeField] private LocalizableText StatName;
            [SerializeField] private LocalizableText StatData;

            public void Display(bool display)
            {
                StatObj.SetActive(display);
            }

            public void SetData(string name, string value)
            {
                StatName.SetText(name);
                StatData.SetText(value);
            }

            /// <summary>
            /// Height of the name text's current bounds, so it depends on text that has already
            /// been laid out.
            /// </summary>
            public float GetHeight()
            {
                return StatName.textBounds.size.y;
            }
        }

        /// <summary>
        /// Hides every row so none shows before data is set.
        /// </summary>
        public override void Start()
        {
            // Hide all the other data bars.
            for (int i = 0; i < Stats.Count; ++i)
            {
                Stats[i].Display(false);
            }
        }

        public override bool SetData(object data)
        {
            StatTooltipData statData = (StatTooltipData)data;

            if (statData == null)
            {
                return false;
            }

            // Reset the active stat count.
            ActiveStats = 0;
            Rows = 1;

            // Reset the custom height mod.
            customHeightMod = 80;

            // Hide all the other data bars.
            for (int i = 0; i < Stats.Count; ++i)
            {
                Stats[i].Display(false);
            }

            // Invalid returns false after the rows have already been hidden; a type with no case
            // here keeps whatever title was set before.
            switch (statData.dataType)
            {
                case StatType.Invalid:
                    return false;

                case StatType.AvgRange:
                    Title.SetText("Avg. Range");
                    break;

                case StatType.Durability:
                    Title.SetText("Durability");
                    break;

                case StatType.Firepower:
                    Title.SetText("Firepower");
                    break;

                case StatType.HeatEffeciency:
                    Title.SetText("Heat Efficiency");
                    break;

                case StatType.Melee:
                    Title.SetText("Melee");
                    break;

                case StatType.Movement:
                    Title.SetText("Movement");
                    break;
            }

            StatRating.SetText(statData.rating);

            SetStats(statData);

            if (statData.descriptionSet)
            {
                Details.SetText(statData.description.Details);
            }
            else
            {
                Details.SetText("");
                StartCoroutine(WaitForDescription(statData));
            }

            return true;
        }

        private void SetStats(StatTooltipData data)
        {
            int curStat = 0;

            foreach (KeyValuePair<string, string> dataPair in data.dataList)
            {
                // Entries beyond the number of rows are skipped, though the loop still walks the
                // whole list.
                if (curStat <= Stats.Count - 1)
                {
                    // Only the text before the first dot is shown: 12.75 becomes 12, and a value
                    // without a dot is unchanged.
                    string[] dataString = dataPair.Value.Split('.');
                    string cleanData = dataString[0];

                    Stats[curStat].Display(true);
                    Stats[curStat].SetData(dataPair.Key, cleanData);

                    ActiveStats++;
                    curStat++; // Move onto the next stat.

                    // Rows grows at the third and fifth filled entries, adding 10 to
                    // customHeightMod each time: five entries give Rows 3 and customHeightMod 100.
                    if (ActiveStats == 3 || ActiveStats == 5)
                    {
                        customHeightMod += 10;
                        Rows++;
                    }
                }
            }
        }

        /// <summary>
        /// Yields one frame per check until descriptionSet turns true, then writes the details and
        /// rebuilds the layout.
        /// </summary>
        private IEnumerator WaitForDescription(StatTooltipData data)
        {
            // wait for the description to be set.
            while (!(data.descriptionSet))
                yield return null;

            Details.SetText(data.description.Details);
            ForceRebuild();
        }

        /// <summary>
        /// Forces a rebuild of the UI components. Especially needed due to the LocalizableText when
        /// the localization step is delayed a frame or two.
        /// </summary>
        public override void ForceRebuild()
        {
            LayoutRebuilder.ForceRebuildLayoutImmediate(statRect);
            LayoutRebuilder.ForceRebuildLayoutImmediate(bodyTextRect);
            base.ForceRebuild();
        }

        /// <summary>
        /// Empty override, so no viewport resizing runs for this tooltip.
        /// </summary>
        public override void ResizeViewport()
        {
        }
    }
}
