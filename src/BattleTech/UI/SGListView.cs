/*
 * A UIWidgets custom list view whose rows are SGListViewItem components filled from SGListViewData
 * records. SetData runs the base list binding, then passes the record to the row component.
 * SGListViewData offers two row layouts, chosen by which constructor builds it: a text row with
 * centre and right values, or an icon row with a progress bar.
 */
using UIWidgets;
using UnityEngine;

namespace BattleTech.UI
{
    public class SGListView : ListViewCustom<SGListViewItem, SGListView.SGListViewData>
    {
        protected override void SetData(SGListViewItem component, SGListViewData item)
        {
            // The base binding runs first, so the row's own SetData applies the record after the
            // list has done its part.
            base.SetData(component, item);

            component.SetData(item);
        }

        public class SGListViewData
        {
            public bool useIcon;
            public Sprite icon;

            public bool useProgressBar;
            public float progressBarValue;
            public float progressBarMax;

            public string leftText;
            public string centerText;
            public int leftValue;
            public int centerValue;

            public string rightText;
            public int rightValue;

            public SGProgressBar.Style fillStyle;

            /// <summary>
            /// Text layout: the icon, the progress bar fields and fillStyle keep their defaults,
            /// and both use flags are false.
            /// </summary>
            public SGListViewData(string leftText, string centerText, string rightText, int centerValue, int rightValue)
            {
                this.leftText = leftText;
                this.centerText = centerText;
                this.rightText = rightText;
                this.centerValue = centerValue;
                this.rightValue = rightValue;
                this.leftValue = 0;
                useIcon = false;
                useProgressBar = false;
            }

            /// <summary>
            /// Icon and progress layout: only leftText and leftValue carry text, while centerText,
            /// rightText and their values stay null or 0.
            /// </summary>
            public SGListViewData(Sprite icon, SGProgressBar.Style fillStyle, float curVal, float maxVal, string text,
                int leftValue)
            {
                useIcon = true;
                useProgressBar = true;
                this.icon = icon;
                this.progressBarValue = curVal;
                this.progressBarMax = maxVal;
                this.leftText = text;
                this.leftValue = leftValue;
                this.fillStyle = fillStyle;
            }
        }
    }
}
