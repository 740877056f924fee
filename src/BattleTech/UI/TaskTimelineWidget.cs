/*
 * Shows a timeline of every active work order: mech lab queue entries, med bay sub-entries, the
 * travel order, the financial report notification and the current upgrade. ActiveItems holds one
 * pooled row per entry. RegenerateEntries rebuilds everything from sim state. RefreshEntries
 * removes rows whose entries no longer exist, asks each remaining row to update itself, and sorts
 * rows by cumulativeDaysRemaining. The widget also opens the task management and mech details
 * popups, whose close callbacks resume the sim timer and refresh the rows.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using BattleTech.UI.TMProWrapper;
using ZENVORIA;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace BattleTech.UI
{
    [UIModule.PrefabNameAttr("uixPrfPanl_SIM_WorkQueue")]
    public class TaskTimelineWidget : UIModule
    {
        public static string TASK_MANAGEMENT_PREFAB = "uixPrfPanl_SIM_TaskManagement-Popup";

        /// <summary>
        /// The same key is used to take rows from the pool and return them.
        /// </summary>
        public static string WORK_ITEM_PREFAB = "uixPrfPanl_SIM_task-Element";
        [SerializeField] private LocalizableText Header;
        [SerializeField] private ScrollRect ScrollRect;
        [SerializeField] private RectTransform WorkItemParent;

        [SerializeField] private HBSDOTweenToggle ExpandToggle;
        [SerializeField] private GameObject ExpandArrowObj;
        /// <summary>
        /// Maps each shown entry to its row, so an entry is never shown twice.
        /// </summary>
        private readonly Dictionary<WorkOrderEntry, TaskManagementElement> ActiveItems =
            new Dictionary<WorkOrderEntry, TaskManagementElement>();

        private SimGameState Sim;
        private TaskManagementWidget taskManagementPanel;
        private TaskDetailsWidget mechDetailsPanel;
        private string timelineTitle;

        public void Init(SimGameState sim, string title)
        {
            Sim = sim;
            ExpandArrowObj.SetActive(false);
            timelineTitle = title;
            RefreshTitle();
        }

        public TaskManagementElement AddEntry(WorkOrderEntry entry, bool sortEntries = true)
        {
            // An entry that is already shown returns null and no row is created.
            if (ActiveItems.ContainsKey(entry)) return null;

            var taskManagementElement = CreateWorkItem();

            taskManagementElement.transform.SetParent(WorkItemParent, false);
            taskManagementElement.transform.localScale = Vector3.one;
            // A read-only row: the cancel and sort handlers are null, and only the details click
            // is wired.
            taskManagementElement.SetData(Sim, entry, false, null, null, null, OnTaskDetailsClicked);
            ActiveItems.Add(entry, taskManagementElement);

            RefreshTitle();
            // Batch callers pass false and sort once at the end.
            if (sortEntries) SortEntries();
            return taskManagementElement;
        }

        public void RemoveEntry(WorkOrderEntry entry, bool sortEntries = true)
        {
            if (!ActiveItems.ContainsKey(entry)) return;

            var taskManagementElement = ActiveItems[entry];
            ActiveItems.Remove(entry);
            // The row returns to the pool. The title count is updated afterwards.
            Sim.DataManager.PoolGameObject(WORK_ITEM_PREFAB, taskManagementElement.gameObject);
            if (sortEntries) SortEntries();
            RefreshTitle();
        }

        public TaskManagementElement GetEntry(WorkOrderEntry entry)
        {
            if (!ActiveItems.ContainsKey(entry)) return null;
            return ActiveItems[entry];
        }

        public TaskManagementElement CreateWorkItem()
        {
            var gameObject = Sim.DataManager.PooledInstantiate(WORK_ITEM_PREFAB, BattleTechResourceType.UIModulePrefabs);
            if (gameObject != null) return gameObject.GetComponent<TaskManagementElement>();

            return null;
        }

        public void ClearEntries()
        {
            // The keys are copied first because RemoveEntry changes the dictionary while the loop
            // runs. Passing false skips sorting after each removal.
            foreach (var entry in new List<WorkOrderEntry>(ActiveItems.Keys)) RemoveEntry(entry, false);

            RefreshTitle();
        }

        public void RegenerateEntries()
        {
            ClearEntries();
            // Adding order does not matter, because RefreshEntries sorts at the end.
            foreach (var entry in Sim.MechLabQueue) AddEntry(entry, false);

            foreach (var entry in Sim.MedBayQueue.SubEntries) AddEntry(entry, false);

            if (Sim.TravelOrder != null) AddEntry(Sim.TravelOrder, false);
            // The rows for the financial report and the upgrade are handed back to the sim and
            // stored there.
            if (Sim.FinancialReportNotification != null)
                Sim.FinancialReportItem = AddEntry(Sim.FinancialReportNotification, false);
            if (Sim.CurrentUpgradeEntry != null)
                Sim.CurrentUpgradeTimelineElement = AddEntry(Sim.CurrentUpgradeEntry, false);
            RefreshEntries();
        }

        public void RefreshEntries()
        {
            // A row is kept only if its entry is still in one of the five sources. Anything else
            // is removed without sorting.
            foreach (var entry in new List<WorkOrderEntry>(ActiveItems.Keys))
            {
                if (!Sim.MechLabQueue.Contains(entry) && Sim.TravelOrder != entry &&
                    !Sim.MedBayQueue.SubEntries.Contains(entry) && Sim.FinancialReportNotification !=
                    entry && Sim.CurrentUpgradeEntry != entry)
                    RemoveEntry(entry, false);
            }

            var idx = 0;
            // For mech-tech orders, the value each UpdateItem returns is passed to the next one.
            // Those rows are therefore updated in queue order, building on earlier ones. Other
            // rows start from 0.
            for (var i = 0; i < Sim.MechLabQueue.Count; i++)
            {
                var item = Sim.MechLabQueue[i];
                TaskManagementElement ele = null;
                if (ActiveItems.TryGetValue(item, out ele))
                {
                    if (Sim.WorkOrderIsMechTech(item.Type))
                        idx = ele.UpdateItem(idx);
                    else
                        ele.UpdateItem(0);
                }
            }

            for (var i = 0; i < Sim.MedBayQueue.SubEntryCount; i++)
            {
                var item = Sim.MedBayQueue.SubEntries[i];
                TaskManagementElement ele = null;
                if (ActiveItems.TryGetValue(item, out ele)) ele.UpdateItem(0);
            }

            if (Sim.TravelOrder != null)
            {
                TaskManagementElement ele = null;
                if (ActiveItems.TryGetValue(Sim.TravelOrder, out ele)) ele.UpdateItem(0);
            }

            // Unlike the other sources, a missing financial report row is created here rather than
            // skipped.
            if (Sim.FinancialReportNotification != null)
            {
                TaskManagementElement ele = null;
                if (ActiveItems.TryGetValue(Sim.FinancialReportNotification, out ele))
                    ele.UpdateItem(0);
                else Sim.FinancialReportItem = AddEntry(Sim.FinancialReportNotification, false);
            }

            if (Sim.CurrentUpgradeEntry != null)
            {
                TaskManagementElement ele = null;
                if (ActiveItems.TryGetValue(Sim.CurrentUpgradeEntry, out ele))
                    ele.UpdateItem(0);
            }

            SortEntries();
        }

        private void RefreshTitle()
        {
            // For example, title "Tasks" with 3 rows gives "Tasks (3)".
            Header.SetText(string.Format("{0} ({1})", timelineTitle, ActiveItems.Count));
        }

        public void SortEntries()
        {
            // Sorts a copy of the pairs in ascending order of cumulativeDaysRemaining. List.Sort
            // is not stable, so rows with equal values may swap.
            var keyValuePairs = ActiveItems.ToList();
            keyValuePairs.Sort(delegate (KeyValuePair<WorkOrderEntry, TaskManagementElement> pair1,
                KeyValuePair<WorkOrderEntry, TaskManagementElement> pair2) { return pair1.Value.cumulativeDaysRemaining.CompareTo(pair2.Value.cumulativeDaysRemaining); });

            // Moving each row to last sibling in sorted order leaves the children ordered from
            // fewest days remaining to most.
            foreach (var item in keyValuePairs) item.Value.transform.SetAsLastSibling();
            ForceRefreshImmediate();
            // Unity cannot start a coroutine on an inactive object, so the scroll reset is skipped
            // when the widget is hidden.
            if (gameObject.activeInHierarchy) StartCoroutine(EndOfFrameScrollBarMovement());
        }

        private IEnumerator EndOfFrameScrollBarMovement()
        {
            yield return new WaitForEndOfFrame();

            // 1 is the top of a vertical scroll rect. This is set after layout at end of frame.
            ScrollRect.verticalNormalizedPosition = 1f;
        }

        public void ToggleExpand()
        {
        }

        public void OnManageTasksClicked()
        {
            // The popup's SetData pauses the timer. TaskManagementClosed resumes it when the popup
            // closes.
            taskManagementPanel = LazySingletonBehavior<UIManager>.Instance
                .GetOrCreatePopupModule<TaskManagementWidget>();
            if (taskManagementPanel != null) taskManagementPanel.SetData(Sim, TaskManagementClosed);
        }

        public void OnTaskDetailsClicked(TaskManagementElement element)
        {
            // Only mech lab types open the details popup. The other listed types do nothing, and
            // any unlisted type logs an error.
            switch (element.Entry.Type)
            {
                case WorkOrderType.FinancialReport:
                case WorkOrderType.MedLabHeal:
                case WorkOrderType.MedLabGeneric:
                case WorkOrderType.ArgoUpgradeGeneric:
                case WorkOrderType.NotificationArgo:
                case WorkOrderType.NotificationBarracks:
                case WorkOrderType.NotificationCmdCenter:
                case WorkOrderType.NotificationCptQuarters:
                case WorkOrderType.NotificationEngineering:
                case WorkOrderType.NotificationEvent:
                case WorkOrderType.NotificationGeneric:
                case WorkOrderType.NotificationMechBay:
                case WorkOrderType.NotificationNavigation:
                case WorkOrderType.NotificationResoration:
                    break;
                case WorkOrderType.MechLabGeneric:
                case WorkOrderType.MechLabComponentRepair:
                case WorkOrderType.MechLabMechRepair:
                case WorkOrderType.MechLabComponentInstall:
                case WorkOrderType.MechLabModifyArmor:
                case WorkOrderType.MechLabReadyMech:
                    var entry = element.Entry as WorkOrderEntry_MechLab;
                    var mechDef = Sim.GetMechByID(entry.MechID);
                    mechDetailsPanel = LazySingletonBehavior<UIManager>.Instance
                        .GetOrCreatePopupModule<TaskDetailsWidget>();
                    // An error is logged when either the mech or the popup cannot be found.
                    if (mechDetailsPanel != null && mechDef != null)
                        mechDetailsPanel.SetData(Sim, mechDef, element.Entry, MechDetailsClosed);
                    else
                        Debug.LogError("Unable to show TaskDetails Widget, either the mechDef or the prefab was invalid");
                    break;
                default:
                    Debug.LogError("Timeline.OnTaskDetailsClicked found an invalid entry type: " +
                                   element.Entry.Type + " for task " + element.Entry.Description);
                    break;
            }
        }

        private void MechDetailsClosed()
        {
            SimGameState.logger.Log("[TaskTimelineWidget.MechDetailsClosed] resuming timer");
            // The popup reference is dropped, so the details panel is not closed again later.
            mechDetailsPanel = null;
            Sim.ResumeTimer();
            RefreshEntries();
        }

        public void CloseTaskManagementPanels()
        {
            // The timer is resumed even when no panel was open. Closing the task panel also runs
            // TaskManagementClosed, which resumes it too.
            if (taskManagementPanel != null) taskManagementPanel.OnClosed();
            if (mechDetailsPanel != null) mechDetailsPanel.OnCancel();
            SimGameState.logger.Log("[TaskTimelineWidget.CloseTaskManagementPanels] resuming timer");
            Sim.ResumeTimer();
        }

        private void TaskManagementClosed()
        {
            taskManagementPanel = null;
            SimGameState.logger.Log("[TaskTimelineWidget.TaskManagementClosed] resuming timer");
            Sim.ResumeTimer();
            RefreshEntries();
        }

        public override void OnPooled()
        {
            ClearEntries();
            // The popups close before the references are cleared, since mechDetailsPanel's cancel
            // path does not clear it here.
            CloseTaskManagementPanels();
            taskManagementPanel = null;
            mechDetailsPanel = null;
            base.OnPooled();
        }
    }
}
