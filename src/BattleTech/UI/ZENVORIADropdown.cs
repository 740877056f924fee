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
            // Every view, not only the new ones, is flattened to world z 0. ResetTweens runs once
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

        /// <summary>
        /// Orders options by their text read as an integer, highest first. For example, "16" sorts
        /// before "8".
        /// </summary>
        public class ZENVORIADropdownIntSorter : IComparer<ZENVORIADropdownOptionData>
        {
            public int Compare(ZENVORIADropdownOptionData x, ZENVORIADropdownOptionData y)
            {
                int num = 0;
                int num2 = -1;
                int num3 = -1;
                int num4;
                if ((x != null) && int.TryParse(x.DisplayText.ToString(true), out num4))
                {
                    num2 = num4;
                }
                int num5;
                if ((y != null) && int.TryParse(y.DisplayText.ToString(true), out num5))
                {
                    num3 = num5;
                }
                // If either side is null, not an integer, or below 1, the two count as equal and
                // keep no defined order.
                if ((num2 < 1) || (num3 < 1))
                {
                    return num;
                }
                num = num3.CompareTo(num2);
                return num;
            }
        }
    }
}
