/*
 * Dropdown whose options are string list items, built either from plain strings or from localized
 * Text. Both AddRange overloads wrap each option in option data, add them through the base class,
 * then set every view's world z to 0 and reset tweens. SetData shows an option's display text on
 * its item. The nested comparer orders numeric labels from largest to smallest.
 */
namespace BattleTech.UI
{
    using Localize;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using UnityEngine;

    [Serializable]
    public class ZENVORIADropdown : ZENVORIADropdownCustom<ZENVORIAStringListViewItem, ZENVORIADropdownOptionData>
    {
        public void AddRange(IEnumerable<string> options)
        {
            IEnumerable<ZENVORIADropdownOptionData> collection = from o in options select new ZENVORIADropdownOptionData(o);
            base.AddRange(collection);
            // The loop covers every view, not just the new ones, and ResetTweens is called once
            // per view.
            foreach (ZENVORIAStringListViewItem item in base.Views)
            {
                Vector3 position = item.transform.position;
                position.z = 0f;
                item.transform.position = position;
                base.ResetTweens();
            }
        }

        public void AddRange(IEnumerable<Text> options)
        {
            IEnumerable<ZENVORIADropdownOptionData> collection = from o in options select new ZENVORIADropdownOptionData(o);
            base.AddRange(collection);
            foreach (ZENVORIAStringListViewItem item in base.Views)
            {
                Vector3 position = item.transform.position;
                position.z = 0f;
                item.transform.position = position;
                base.ResetTweens();
            }
        }

        protected override void SetData(ZENVORIAStringListViewItem item, ZENVORIADropdownOptionData option)
        {
            item.SetData(option.DisplayText);
        }

        public class ZENVORIADropdownIntSorter : IComparer<ZENVORIADropdownOptionData>
        {
            /// <summary>
            /// Labels are parsed after ToString(true). A null option, a non-numeric label or a
            /// value below 1 makes the pair compare equal. Otherwise y.CompareTo(x) sorts in
            /// descending order: x=4 and y=8 return 1, so 8 comes before 4, while "Any" against "4"
            /// returns 0.
            /// </summary>
            public int Compare(ZENVORIADropdownOptionData x, ZENVORIADropdownOptionData y)
            {
                int result = 0;
                int xValue = -1;
                int yValue = -1;
                int parsedX;
                if ((x != null) && int.TryParse(x.DisplayText.ToString(true), out parsedX))
                {
                    xValue = parsedX;
                }
                int parsedY;
                if ((y != null) && int.TryParse(y.DisplayText.ToString(true), out parsedY))
                {
                    yValue = parsedY;
                }
                if ((xValue < 1) || (yValue < 1))
                {
                    return result;
                }
                result = yValue.CompareTo(xValue);
                return result;
            }
        }
    }
}
