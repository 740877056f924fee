/*
 * Shows one work order entry as a row with a title, a remaining-days label, a progress reticle and
 * milestone hash marks, and nests its sub-entries as smaller rows below it. Rows come from and go
 * back to the owning SGWorkQueue pool. Initialize sizes and fills the row and builds its children.
 * UpdateItem refreshes progress from a daily cost, and Pool returns the whole subtree. GetLength
 * reports the row's height plus any expanded children, so the queue can size its scroll area.
 */
using System.Collections.Generic;
using DG.Tweening;
using ZENVORIA;
using SVGImporter;
using UnityEngine;
using UnityEngine.UI;

namespace BattleTech.UI
{
    public class SGWorkItem : MonoBehaviour
    {
        [SerializeField] private CanvasGroup CanvasGroup;
        [SerializeField] private Image Border;
        [SerializeField] private Image Background;
        [SerializeField] private HBSDOTweenToggle Toggle;
        [SerializeField] private RectTransform LargeRect;
        [SerializeField] private RectTransform SmallRect;
        [SerializeField] private HBSDOTweenButton IconButton;
        [SerializeField] private SVGImage Icon;
        [SerializeField] private TMProWrapper.LocalizableText Title;
        [SerializeField] private TMProWrapper.LocalizableText Time;
        [SerializeField] private SVGImage Arrow;
        [SerializeField] private RectTransform Reticle;
        [SerializeField] private Image Timeline;
        [SerializeField] private List<Image> HashMarks;
        [SerializeField] private RectTransform SubItemParent;

        private WorkOrderEntry entry;

        public WorkOrderEntry Entry => entry;

        /// <summary>
        /// Owning queue, used to create child rows and to return rows to the pool; Initialize sets
        /// it before any child is added.
        /// </summary>
        private SGWorkQueue Queue;
        private RectTransform _rectTransform;

        private RectTransform RectTransform
        {
            get
            {
                if (_rectTransform == null)
                {
                    _rectTransform = GetComponent<RectTransform>();
                }
                return _rectTransform;
            }
        }

        private List<SGWorkItem> children = new List<SGWorkItem>();

        private int costMileStone;

        /// <summary>
        /// Daily cost given at Initialize; zero means the row never shows time, progress or hash
        /// marks, and it is the fallback when UpdateItem gets null.
        /// </summary>
        private int defaultCost;

        public void Initialize(SGWorkQueue queue, WorkOrderEntry entry, int costMileStone, int cost, bool isSmall = false)
        {

            this.entry = entry;

            this.Queue = queue;

            this.costMileStone = costMileStone;
            // Small rows take the SmallRect size and hide the expand arrow and sub-item list.
            var size = isSmall ? SmallRect.sizeDelta : LargeRect.sizeDelta;

            Border.rectTransform.sizeDelta = size;
            RectTransform.sizeDelta = size;

            this.Title.SetText(entry.Description);
            this.Arrow.gameObject.SetActive(!isSmall);
            this.SubItemParent.gameObject.SetActive(!isSmall);

            defaultCost = cost;
            if (!isSmall)
            {
                Toggle.SetState(ButtonState.Enabled, true);
            }
            else
            {
                Toggle.SetState(ButtonState.Disabled, false);
            }

            // AddChild reads Queue, costMileStone and defaultCost, so these must already be
            // assigned above; each child is built small and inherits them.
            foreach (var subEntry in entry.SubEntries)
            {
                AddChild(subEntry);
            }

            // The label is blanked here because UpdateItem returns before writing any time text
            // when the cost is zero.
            if (cost == 0)
            {
                this.Time.SetText("");
            }
            UpdateItem(cost);
        }

        /// <summary>
        /// Builds a small row for a sub-entry from this row's milestone and default cost and
        /// parents it under the sub-item list.
        /// </summary>
        public void AddChild(WorkOrderEntry entry)
        {
            var item = Queue.CreateWorkItem();
            item.Initialize(Queue, entry, costMileStone, defaultCost, true);
            item.transform.SetParent(SubItemParent);
            item.transform.localScale = Vector3.one;
            children.Add(item);
        }

        /// <summary>
        /// Pools the first child showing this entry; returning right after the removal stops the
        /// loop from going on over the changed list, and no match does nothing.
        /// </summary>
        public void RemoveChild(WorkOrderEntry entry)
        {
            foreach(var child in children)
            {
                if(child.Entry == entry)
                {
                    children.Remove(child);
                    child.Pool();
                    return;
                }
            }
        }

        /// <summary>
        /// Children are pooled first and the list is cleared, so a reused row starts with no
        /// children.
        /// </summary>
        public void Pool()
        {
            for(int i = 0; i < children.Count; i++)
            {
                children[i].Pool();
            }
            children.Clear();
            Queue.PoolItem(this);
        }

        public void UpdateItem(int? cost)
        {
            for (int i = 0; i < children.Count; i++)
            {
                children[i].UpdateItem(cost);
            }

            if (defaultCost == 0)
            {
                return;
            }

            // Example: a total cost of 250 with a milestone of 100 gives CeilToInt(2.5) = 3, so
            // hash marks 0 to 3 are active; 50 paid of 200 anchors the reticle at 0.25 of its
            // parent's width.
            var mileStone = Mathf.CeilToInt(entry.GetCost() / (float)costMileStone);
            var timerReticle = entry.GetCostPaid() / (float)entry.GetCost();
            this.Reticle.anchorMin = this.Reticle.anchorMax = new Vector2(timerReticle,0.5f);
            for (int i = 0; i < HashMarks.Count; i++)
            {
                HashMarks[i].gameObject.SetActive(i <= mileStone);
            }
            // A null cost falls back to the default; a remaining cost of 250 at 100 a day rounds
            // up to 3, shown as "3 Days", while 1 gives "1 Day".
            var totalCost = cost.HasValue ? cost.Value : defaultCost;
            int days = Mathf.CeilToInt(entry.GetRemainingCost() / (float)totalCost);
            if (entry.IsCostPaid())
            {
                this.Time.SetText("Done");
            }
            else
            {
                this.Time.SetText("{0} Day{1}", days, (days > 1) ? "s" : "");
            }
        }

        public void ReceiveButtonPress(string button)
        {
            if(button == "OnExpand")
            {
                SubItemParent.gameObject.SetActive(!Toggle.IsToggled());
            }
        }

        /// <summary>
        /// Recursive height: the row's own height, plus each child's length and 2 units of padding
        /// while the sub-item list is active; small children add only their own height while their
        /// list stays hidden.
        /// </summary>
        public float GetLength()
        {
            float retVal = RectTransform.sizeDelta.y;

            if (SubItemParent.gameObject.activeSelf)
            {
                for (int i = 0; i < children.Count; i++)
                {
                    retVal += children[i].GetLength();
                }
                retVal += 2; // Add some padding
            }

            return retVal;
        }

    }
}
